/*
 * Declares empty marker attributes that other code in this namespace puts on its members. They
 * hold no data and exist only to be read by tools that look for them.
 */
using System;

namespace VideoOS.IM.Server.Registrars.Properties
{
    // Annotation attributes the files of this assembly use and JetBrainsAnnotations.cs does not hold.
    [AttributeUsage(AttributeTargets.All)]
    public sealed class NotNullAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class CanBeNullAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class UsedImplicitlyAttribute : Attribute
    {
        /// <summary>
        /// All three constructors ignore their arguments, so no property of the attribute exposes
        /// the flags.
        /// </summary>
        public UsedImplicitlyAttribute() { }
        public UsedImplicitlyAttribute(ImplicitUseKindFlags useKindFlags) { }
        public UsedImplicitlyAttribute(ImplicitUseKindFlags useKindFlags, ImplicitUseTargetFlags targetFlags) { }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.GenericParameter)]
    public sealed class MeansImplicitUseAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Method)]
    public class PathReferenceAttribute : Attribute { }
}
