// Stand-in for the installer framework's VideoOS.Installer.Interfaces: the error a task plug-in raises when its step
// fails; the installer stops the installation and shows it.
using System;

namespace VideoOS.Installer.Interfaces
{
    [Serializable]
    public class InstallationAdapterException : Exception
    {
        public InstallationAdapterException(string message) : base(message)
        {
        }

        public InstallationAdapterException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
