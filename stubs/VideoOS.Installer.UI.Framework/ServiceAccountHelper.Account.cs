// Stand-in for the installer framework's VideoOS.Installer.UI.Framework: the pages' way into the service-account
// checks (ServiceAccountHelper.Account ...), handed on to the common library's ServiceAccountHelper (part 052's callers).
using CommonAccount = VideoOS.Installer.Common.ServiceAccountHelper.Account;
using ErrorString = VideoOS.Installer.Common.ServiceAccountHelper.ServiceAccountErrorString;

namespace VideoOS.Installer.UI.Framework
{
    public static partial class ServiceAccountHelper
    {
        public static class ServiceAccountErrorString
        {
            public const ErrorString None = ErrorString.None;
        }

        public static class Account
        {
            public static bool HasAccountAccountRight(string systemName, string accountName, string right) => CommonAccount.HasAccountAccountRight(systemName, accountName, right);

            public static ErrorString SetServiceAccountRights(string right, string accountName, string password) => CommonAccount.SetServiceAccountRights(right, accountName, password);

            public static bool IsServiceAccountValid(string userName, string domain, string password) => CommonAccount.IsServiceAccountValid(userName, domain, password);

            public static bool IsUserAdministrator(string userName) => CommonAccount.IsUserAdministrator(userName);
        }
    }
}
