// Stand-in for the installer framework's VideoOS.Installer.Manager: the error a page action raises to stop the
// installation (the wizard shows its caption and the detailed error it carries).
using System;

namespace VideoOS.Installer.Manager
{
    public class RunActionException : Exception
    {
        public RunActionException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
