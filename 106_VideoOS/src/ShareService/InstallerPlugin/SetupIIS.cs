using System;
using System.Diagnostics;
using System.DirectoryServices;
using System.IO;
using VideoOS.Installer.Logging;
using VideoOS.Server.Admin.Utilities;
using ApplicationPool = Microsoft.Web.Administration.ApplicationPool;

namespace VideoOS.ShareService.InstallerPlugin
{
    /// <summary>
    /// Performs the IIS installation of the ShareService AppPool and virtual directory.
    /// </summary>
    public class SetupIIS
    {
        private IisHelper _iisHelper;
        private LogManagerWrapper _logComponent;

        public const string ShareServiceAppPoolName = "VideoOS ShareService AppPool";
        public const string ShareServiceVirtualDirName = "Share";

        internal SetupIIS(LogManagerWrapper logComponent)
        {
            _logComponent = logComponent;
            _iisHelper = new IisHelper(_logComponent);            
        }

        /// <summary>
        /// Installs the ShareService AppPool and virtual directory on IIS.
        /// </summary>
        public void Install(string virtualDirectoryPhysicalPath, string websiteId, string websiteAddress, AccountInfo serviceAccount)
        {
            _logComponent.Write("Start of SetupIIS Install", TraceEventType.Information);

            if (serviceAccount == null)
            {
                throw new ArgumentException("serviceAccount");
            }

            if (string.IsNullOrEmpty(virtualDirectoryPhysicalPath))
            {
                throw new ArgumentException("virtualDirectoryPhysicalPath");
            }

            if (string.IsNullOrEmpty(websiteId))
            {
                throw new ArgumentException("websiteId");
            }

            if (string.IsNullOrEmpty(websiteAddress))
            {
                throw new ArgumentException("websiteAddress");
            }

            if (!Directory.Exists(virtualDirectoryPhysicalPath))
            {
                throw new DirectoryNotFoundException(virtualDirectoryPhysicalPath);
            }

            // The pool is created before the virtual directory because the directory is bound to
            // the pool by name.
            SetupAppPools(serviceAccount);
            CreateVirtualDirectory(
                websiteId,
                ShareServiceVirtualDirName,
                AuthorizationTypes.Anonymous | AuthorizationTypes.AnonymousOnly,
                virtualDirectoryPhysicalPath,
                ShareServiceAppPoolName);

            // IIS is started last, after the pool and directory are in place.
            _iisHelper.Control(IisAction.Start);
        }

        /// <summary>
        /// Deletes the ShareService virtual directory and then removes the ShareService AppPool.
        /// </summary>
        public void Uninstall(string websiteId)
        {
            VirtualDirectory.DeleteVirtualDirectory(websiteId, ShareServiceVirtualDirName);

            using (var appPool = new AppPoolHelper(_logComponent))
            {
                DeleteAppPool(appPool, ShareServiceAppPoolName);
            }
        }

        /// <summary>
        /// Creates the ShareService AppPool running as the service account.
        /// </summary>
        private void SetupAppPools(AccountInfo serviceAccount)
        {
            using (AppPoolHelper helper = new AppPoolHelper(_logComponent))
            {
                helper.CreateApplicationPool(
                    ShareServiceAppPoolName,
                    serviceAccount,
                    enable32BitAppOnWin64: false,
                    startupMode: AppPoolHelper.StartMode.AlwaysRunning);
            }
            _logComponent.Write("Share Service AppPool is created.", TraceEventType.Information);
        }

        /// <summary>
        /// Create a virtual directory on the child site
        /// </summary>
        private void CreateVirtualDirectory(
            string websiteId,
            string virtualApplicationPath,
            AuthorizationTypes authorization,
            string physicalPath,
            string appPoolName)
        {
            var virtualDirectory = new VirtualDirectory(websiteId, appPoolName, virtualApplicationPath, physicalPath);
            virtualDirectory.Authorization = authorization;

            virtualDirectory.SslSettings = SslFlags.Ssl;

            virtualDirectory.CommitChanges();
            _logComponent.Write("Virtual directory is created: " + virtualDirectory.VirtualLocation, TraceEventType.Information);
        }

        /// <summary>
        /// Deletes the application pool when it exists.
        /// </summary>
        private static void DeleteAppPool(AppPoolHelper appPoolHelper, string appPoolName)
        {
            try
            {
                ApplicationPool appPool = appPoolHelper.GetAppPool(appPoolName);
                if (appPool != null)
                {
                    appPoolHelper.DeleteApplicationPool(appPool);
                }
            }
            // Invalid application pool name causes DirectoryNotFoundException. Just do nothing because we try to delete anyway
            catch (DirectoryNotFoundException)
            {
            }
            // Application pool no longer exists causes DirectoryServicesCOMException. Just do nothing because we try to delete anyway.
            catch (DirectoryServicesCOMException)
            {
            }
        }
    }
}
