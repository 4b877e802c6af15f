using System.IO;

namespace VideoOS.EventServer.Util.Resources
{
    /// <summary>The event server's branded names and its data folder (%ProgramData%\Company\Event Server).</summary>
    public static class OemResources
    {
        private static VideoOS.Common.Integration.IOemResources Oem => VideoOS.Common.Integration.OemResources.Instance;

        public static string EventServerServiceName => Oem.Server.EventServerServiceName;

        public static string DataDirectory =>
            Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), Oem.App.CompanyName, "Event Server");

        /// <summary>The event server's settings key under HKEY_LOCAL_MACHINE (32-bit view).</summary>
        public static string RegistryKey => @"SOFTWARE\" + Oem.App.CompanyName + @"\Event Server";
    }
}
