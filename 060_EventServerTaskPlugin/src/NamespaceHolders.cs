// Namespaces that the files import and that hold no type they use: each names its place so the imports resolve.
namespace EventServerTaskPlugin.CustomActions
{
    internal static class NamespaceHolder { }
}

namespace EventServerInstallerCommon.MsiUtility.PasswordManager.PasswordDecryptors
{
    internal static class NamespaceHolder { }
}

namespace VideoOS.ServiceHost.EventServer.Configuration
{
    internal static class NamespaceHolder { }
}
