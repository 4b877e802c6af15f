// Stand-in for the installer framework's VideoOS.Installer.UI.Framework: an error a page reports to the wizard,
// which shows it; a fatal one ends the wizard.
using System;

namespace VideoOS.Installer.UI.Framework
{
    [Serializable]
    public class UIFrameworkErrorException : Exception
    {
        public UIFrameworkErrorException(string message) : this(message, false)
        {
        }

        public UIFrameworkErrorException(string message, bool fatal) : base(message)
        {
            Fatal = fatal;
        }

        public UIFrameworkErrorException(Exception innerException, bool fatal) : base(innerException?.Message, innerException)
        {
            Fatal = fatal;
        }

        public bool Fatal { get; }
    }
}
