namespace VideoOS.IM.Server.Registrars.Properties {
    using System;

    /// <summary>
    /// Each member is a distinct bit so kinds can be combined; new members need an unused power of
    /// two.
    /// </summary>
    [Flags]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "All")]
    public enum ImplicitUseKindFlags {
        /// <summary>
        /// Default combines Access, Assign and InstantiatedWithFixedConstructorSignature, so its
        /// value is 1 | 2 | 4 = 7.
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,

        /// <summary>
        /// Only entity marked with attribute considered used
        /// </summary>
        Access = 1,

        /// <summary>
        /// Indicates implicit assignment to a member
        /// </summary>
        Assign = 2,

        /// <summary>
        /// Indicates implicit instantiation of a type with fixed constructor signature.
        /// That means any unused constructor parameters won't be reported as such.
        /// </summary>
        InstantiatedWithFixedConstructorSignature = 4,

        /// <summary>
        /// Indicates implicit instantiation of a type
        /// </summary>
        InstantiatedNoFixedConstructorSignature = 8
    }

    /// <summary>
    /// Specify what is considered used implicitly when marked
    /// with UsedImplicitlyAttribute or MeansImplicitUseAttribute
    /// </summary>
    [Flags]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "All")]
    public enum ImplicitUseTargetFlags {
        /// <summary>
        /// Default must equal Itself, so it is declared with the same value of 1.
        /// </summary>
        Default = Itself,
        /// <summary>
        /// Itself and Members are separate bits, and WithMembers is 1 | 2 = 3.
        /// </summary>
        Itself = 1,

        /// <summary>
        /// Members of entity marked with attribute are considered used
        /// </summary>
        Members = 2,

        /// <summary>
        /// Entity marked with attribute and all its members considered used
        /// </summary>
        WithMembers = Itself | Members
    }
}
