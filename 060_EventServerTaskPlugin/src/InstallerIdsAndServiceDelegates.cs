using System.CodeDom.Compiler;

namespace EventServerTaskPlugin
{
    internal static class InstallerIds
    {
        internal const string EventServerInstallerId = "0E672E09-1D0E-4E72-AA8C-235CC5AB8FF6";
    }

    [GeneratedCode("wsdl", "2.0.50727.3038")]
    public delegate void RegisterServiceCompletedEventHandler(object sender, RegisterServiceCompletedEventArgs e);

    [GeneratedCode("wsdl", "2.0.50727.3038")]
    public delegate void SetServiceDataCompletedEventHandler(object sender, SetServiceDataCompletedEventArgs e);

    [GeneratedCode("wsdl", "2.0.50727.3038")]
    public delegate void UnregisterServiceCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
