// Stand-in for the installer framework's VideoOS.Installer.UI.ErrorHandling: the error a page has met, kept until
// ErrorHandler.ShowError shows it.
namespace VideoOS.Installer.UI.ErrorHandling
{
    public static class ErrorInfo
    {
        public static string Caption { get; private set; }

        public static string Message { get; private set; }

        public static string HelpLink { get; private set; }

        public static string Details { get; private set; }

        /// <summary>A fatal error ends the installation.</summary>
        public static bool Fatal { get; private set; }

        public static void SetErrorInfo(string caption, string message, string helpLink, string details, bool fatal)
        {
            Caption = caption;
            Message = message;
            HelpLink = helpLink;
            Details = details;
            Fatal = fatal;
        }
    }
}
