namespace VideoOS.IM.Server.Service.Licenses
{
    // The annotation the licence files use without importing the Annotations namespace.
    [System.AttributeUsage(System.AttributeTargets.Method | System.AttributeTargets.Parameter | System.AttributeTargets.Property | System.AttributeTargets.Field)]
    public sealed class NotNullAttribute : System.Attribute { }
}
