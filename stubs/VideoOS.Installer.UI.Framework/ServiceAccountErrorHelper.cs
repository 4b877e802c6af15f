// Stand-in for the installer framework's VideoOS.Installer.UI.Framework: turns a failed service-account check into
// the error the wizard shows.
using VideoOS.Installer.Common.ServiceAccountHelper;

namespace VideoOS.Installer.UI.Framework
{
    public static class ServiceAccountErrorHelper
    {
        public static void ThrowErrorMessage(ServiceAccountErrorString error)
        {
            switch (error)
            {
                case ServiceAccountErrorString.None:
                    return;
                case ServiceAccountErrorString.errorInvalidPassword:
                    throw new UIFrameworkErrorException("The user name or password of the service account is not valid.");
                case ServiceAccountErrorString.errorAccountNotFound:
                    throw new UIFrameworkErrorException("The service account was not found.");
                case ServiceAccountErrorString.errorRightNotGranted:
                    throw new UIFrameworkErrorException("The service account could not be given the rights it needs.");
                default:
                    throw new UIFrameworkErrorException("The service account could not be checked on this computer.");
            }
        }
    }
}
