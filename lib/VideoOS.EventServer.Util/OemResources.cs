using System.IO;

namespace VideoOS.EventServer.Util.Resources
{
    /// <summary>
    /// The event server's branded names, its data folder (%ProgramData%\Calbevia\Event Server) and its registry key
    /// (HKLM\SOFTWARE\Calbevia\XProtect Event Server): the names the event server's installer task (060) uses.
    /// </summary>
    public static class OemResources
    {
        private const string CompanyNameShort = "Calbevia";

        private static VideoOS.Common.Integration.IOemResources Oem => VideoOS.Common.Integration.OemResources.Instance;

        public static string EventServerServiceName => Oem.Server.EventServerServiceName;

        public static string DataDirectory =>
            Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), CompanyNameShort, "Event Server");

        /// <summary>The event server's settings key under HKEY_LOCAL_MACHINE (32-bit view).</summary>
        public static string RegistryKey => @"SOFTWARE\" + CompanyNameShort + @"\XProtect Event Server";
    }
}
