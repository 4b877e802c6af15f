namespace VideoOS.IM.Server.Repository.EntityFramework.Properties
{
    // Annotation attribute that callers of this assembly (053) import from this namespace.
    [System.AttributeUsage(System.AttributeTargets.All)]
    public sealed class NotNullAttribute : System.Attribute { }
}
