using System.Collections.Generic;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// Definition of a single hardware configuration
    /// </summary>
    public class HardwareConfiguration
    {
        /// <summary>
        /// Username used
        /// </summary>
        public string UserName { get; private set; }
        /// <summary>
        /// Password
        /// </summary>
        public string Password { get; private set; }
        /// <summary>
        /// Device driver path
        /// </summary>
        public string DriverPath { get; private set; }
        /// <summary>
        /// Ip address
        /// </summary>
        public string IPAddress { get; private set; }
        /// <summary>
        /// True if the hardware is validated
        /// </summary>
        public bool Validated { get; private set; }
        /// <summary>
        /// Name of the hareware
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Unique id for the hardware
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// List of devices on this hardware
        /// </summary>
        public IEnumerable<DeviceConfiguration> Devices { get; set; }
        /// <summary>
        /// True if hardware has been added to system config
        /// </summary>
        public bool Added { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <param name="driverPath"></param>
        /// <param name="ipAddress"></param>
        /// <param name="validated"></param>
        /// <param name="name"></param>
        public HardwareConfiguration(string userName, string password, string driverPath, string ipAddress, bool validated, string name)
        {
            // Values are stored as given, with no null or format checks.
            UserName = userName;
            Password = password;
            DriverPath = driverPath;
            IPAddress = ipAddress;
            Validated = validated;
            Name = name;
        }
    }
}
