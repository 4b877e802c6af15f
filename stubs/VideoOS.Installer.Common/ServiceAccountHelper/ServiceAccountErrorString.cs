// Stand-in for the installer framework's VideoOS.Installer.Common.ServiceAccountHelper: the outcome of a
// service-account check or change (None and errorNoError both mean success).
using System.ServiceProcess;

namespace VideoOS.Installer.Common.ServiceAccountHelper
{
    public enum ServiceAccountErrorString
    {
        None = 0,
        errorNoError = None,
        errorAccountNotFound,
        errorInvalidPassword,
        errorRightNotGranted,
        errorSystemCallFailed
    }

    /// <summary>A service account as the account lists of the pages show it.</summary>
    public class ServiceAccountItem
    {
        public ServiceAccountItem(string accountName, ServiceAccount serviceAccount)
        {
            AccountName = accountName;
            ServiceAccount = serviceAccount;
        }

        public string AccountName { get; }

        public ServiceAccount ServiceAccount { get; }

        public override string ToString() => AccountName;
    }
}
