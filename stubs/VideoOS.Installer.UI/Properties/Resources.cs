// Stand-in for the installer framework's VideoOS.Installer.UI resources: the framework's messages that plug-ins reuse.
namespace VideoOS.Installer.UI.Properties
{
    public static class Resources
    {
        public static string ErrorMessage_ServerIsRunningUnsecure => "The management server runs without encryption, but this server is set up to use encryption. Use the same setting on both.";

        public static string ErrorMessage_ServerIsRunningSecure => "The management server runs with encryption, but this server is set up without encryption. Use the same setting on both.";

        public static string btn_Cancel => "Cancel";
    }
}
