using System;
#pragma warning disable 1591
#pragma warning disable 693

namespace VideoOS.IM.Server.RepositoryModel.Annotations
{
  /// <summary>
  /// This attribute specifies what is means to say that denotes symbol uses
  /// </summary>
  [Flags]
  public enum ImplicitUseKindFlags
  {
      /// <summary>
      /// Default combines the bits 1, 2 and 4, giving 7.
      /// </summary>
      Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
    /// <summary>
    /// Symbol is directly accessible from outside of his context (class, method).
    /// For fields, means that field can be just read without explicit assignment from outside.
    /// For methods, means that method can be invoked from outside.
    /// </summary>
    Access = 1,
    /// <summary>
    /// Symbol is instantiated from outside of his context (class).
    /// For fields, means that field can be just assigned without explicit reading from outside.
    /// For methods, means that methods can be indirectly invoked through hierarchy.
    /// </summary>
    Assign = 2,
    /// <summary>
    /// Class instances are directly created somewhere in code with specified fixed constructor signature or as a result of deserialize process.
    /// </summary>
    InstantiatedWithFixedConstructorSignature = 4,
    /// <summary>
    /// Class instances are created somewhere in code with unpredictable constructor signature (e.g. via Reflection)
    /// If you specify this flag then other partial mean also will be implicitly set: 
    ///   Access - because if the class instances can be created via Reflection then it has public (probably) constructor that means it may be called from outside too
    ///   Assign - because if the instances can be created then we can set any arbitrary field
    ///   etc.
    /// </summary>
    InstantiatedNoFixedConstructorSignature = 8,
  }

  /// <summary>
  /// Flag bits that can be combined with bitwise or.
  /// </summary>
  [Flags]
  public enum ImplicitUseTargetFlags
  {
        Default = Itself,
    Itself = 1,
    /// <summary>
    /// Method can be just invoked without explicit calling: e.g callbacks from virtual calls and delegates invocations; 
    /// </summary>
    Members = 2,
    /// <summary>
    /// WithMembers is 1 plus 2, giving 3.
    /// </summary>
    WithMembers = Itself | Members
  }
}
