using System;

namespace VideoOS.IM.Server.Registrars.Properties
{
    /// <summary>
    /// Indicates whether the marked element should be localized.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public sealed class LocalizationRequiredAttribute : Attribute
    {
        /// <summary>
        /// The parameterless form means localization is required.
        /// </summary>
        public LocalizationRequiredAttribute() : this(true) { }
        public LocalizationRequiredAttribute(bool required) { Required = required; }

        /// <summary>
        /// This is marked as used implicitly so that code analysis does not report it as unused.
        /// </summary>
        [UsedImplicitly]
        public bool Required { get; private set; }

        /// <summary>
        /// Two instances are equal only when both are this attribute type and their Required flags
        /// match.
        /// </summary>
        public override bool Equals(object obj)
        {
            var attribute = obj as LocalizationRequiredAttribute;
            return attribute != null && attribute.Required == Required;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    /// <summary>
    /// Indicates that the marked method builds a string by a format pattern and arguments.
    /// The parameter that holds the format string is given by name.
    /// </summary>
    /// <example><code>
    /// [StringFormatMethod("message")]
    /// public void LogInfo(string message, params object[] args)
    /// </code></example>
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class StringFormatMethodAttribute : Attribute
    {
        /// <summary>
        /// This holds the name of the parameter that carries the format string, not the format
        /// string itself.
        /// </summary>
        public StringFormatMethodAttribute(string formatParameterName) { FormatParameterName = formatParameterName; }

        /// <summary>
        /// This is marked as used implicitly because it is only read by analysis tools.
        /// </summary>
        [UsedImplicitly]
        public string FormatParameterName { get; private set; }
    }

    /// <summary>
    /// Indicates that the marked parameter takes the name of a parameter of the calling method.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false, Inherited = true)]
    public sealed class InvokerParameterNameAttribute : Attribute
    {
        public InvokerParameterNameAttribute() { }
    }

    /// <summary>
    /// When applied to an attribute, types marked with it must derive from the given base type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    [BaseTypeRequired(typeof(Attribute))]
    public sealed class BaseTypeRequiredAttribute : Attribute
    {
        /// <summary>
        /// A single base type is wrapped in a one-element array. Multiple requirements are
        /// expressed by applying the attribute more than once, which AllowMultiple permits.
        /// </summary>
        public BaseTypeRequiredAttribute(Type baseType) { BaseTypes = new[] { baseType }; }

        public Type[] BaseTypes { get; private set; }
    }

    /// <summary>
    /// Marks publicly available API which should not be removed and so is treated as used.
    /// </summary>
    [MeansImplicitUse]
    public sealed class PublicAPIAttribute : Attribute
    {
        /// <summary>
        /// These constructors only mark the API; the comment argument is accepted but not stored.
        /// </summary>
        public PublicAPIAttribute() { }
        public PublicAPIAttribute(string comment) { }
    }

    /// <summary>
    /// Indicates that the delegate passed in the marked parameter is executed while the method runs.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter, Inherited = true)]
    public sealed class InstantHandleAttribute : Attribute
    {
        /// <summary>
        /// This attribute is a marker only and carries no data.
        /// </summary>
        public InstantHandleAttribute() { }
    }

    /// <summary>
    /// Indicates that the marked method does not make any observable state changes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = true)]
    public sealed class PureAttribute : Attribute
    {
        public PureAttribute() { }
    }

    /// <summary>
    /// ASP.NET MVC: the parameter is a master page name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcMasterAttribute : Attribute
    {
        public AspMvcMasterAttribute() { }
    }

    /// <summary>
    /// ASP.NET MVC: the parameter is a model type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcModelTypeAttribute : Attribute
    {
        public AspMvcModelTypeAttribute() { }
    }

    /// <summary>
    /// ASP.NET MVC: the parameter or method refers to a partial view.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
    public sealed class AspMvcPartialViewAttribute : PathReferenceAttribute
    {
        /// <summary>
        /// This inherits from PathReferenceAttribute, so the value is treated as a path reference.
        /// </summary>
        public AspMvcPartialViewAttribute() { }
    }

    /// <summary>
    /// ASP.NET MVC: suppresses view errors for the marked class or method.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public sealed class AspMvcSupressViewErrorAttribute : Attribute
    {
        public AspMvcSupressViewErrorAttribute() { }
    }

    /// <summary>
    /// ASP.NET MVC: the parameter is a display template name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcDisplayTemplateAttribute : Attribute
    {
        public AspMvcDisplayTemplateAttribute() { }
    }

    /// <summary>
    /// ASP.NET MVC: the parameter is an editor template name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcEditorTemplateAttribute : Attribute
    {
        public AspMvcEditorTemplateAttribute() { }
    }

    /// <summary>
    /// ASP.NET MVC: the parameter or method refers to a view.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
    public sealed class AspMvcViewAttribute : PathReferenceAttribute
    {
        /// <summary>
        /// Like the partial view attribute, this inherits path reference semantics.
        /// </summary>
        public AspMvcViewAttribute() { }
    }

    /// <summary>
    /// ASP.NET MVC: the property or parameter is an action selector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
    public sealed class AspMvcActionSelectorAttribute : Attribute
    {
        public AspMvcActionSelectorAttribute() { }
    }

    /// <summary>
    /// Razor: the parameter or method refers to a section name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter, Inherited = true)]
    public sealed class RazorSectionAttribute : Attribute
    {
        /// <summary>
        /// This marker applies to both methods and parameters and is inherited by overrides.
        /// </summary>
        public RazorSectionAttribute() { }
    }
}
