/*
 * Builds license hardware records, each with its cameras as devices, by reading recording servers,
 * hardware and drivers through the configuration API. FetchHardware creates a pool of API clients,
 * reads the recording servers with one borrowed client, then handles every recording server in
 * parallel, each worker borrowing a client and giving it back in a finally block. For each server,
 * GetHardwareForRecordingServer skips hardware with no usable Id or an ICP driver and calls
 * GetHardware, which reads driver settings and then adds cameras through GetDevicesForHardware.
 * Per-server results are merged into one list under a lock, and disposing the pool disposes the
 * clients left in its queue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VideoOS.ConfigurationAPI;
using VideoOS.Installer.Common.Utilities;
using VideoOS.Management.Common;
using LicenseInfoFactory = VideoOS.Common.Integration.LicenseInfo.LicenseFactory;
using ServicesManagerInterface = VideoOS.Common.Interfaces.ServiceManager.ISystemConfiguration;
using VideoOS.Common.Interfaces.Licensing;
using VideoOS.Common.Integration;
using VideoOS.Common.Interfaces;

namespace VideoOS.Installer.ServerPagesSetupPlugin
{
    /// <summary>
    /// Interface to VideoOS configuration APIs
    /// </summary>
    public sealed class SystemConfigurationApiServiceManager : ServicesManagerInterface
    {

        /// <summary>
        /// Constants starting with "/" are appended to a parent item's path; the last two have no
        /// slash because one follows an explicit "/" in a path and the other is compared against
        /// ItemType.
        /// </summary>
        private const string RecordingServerFolderPath = "/RecordingServerFolder";
        private const string HardwareFolderPath = "/HardwareFolder";
        private const string CameraFolderPath = "/CameraFolder";
        private const string HardwareDriverFolder = "/HardwareDriverFolder";
        private const string HardwareDriverSettingsFolder = "HardwareDriverSettingsFolder";
        private const string HardwareDriverSettings = "HardwareDriverSettings";

        /// <summary>
        /// The port of the website.
        /// </summary>
        public int WebsitePort { get; set; } = 80;
        /// <summary>
        /// Method to fetch the list of hardware in VMS from configuration API.
        /// </summary>
        /// <returns>List of hardware.</returns>
        public IEnumerable<IHardwareInfo> FetchHardware()
        {
            // The factory reads WebsitePort each time the pool has to create a client. Leaving the
            // using block disposes the queued clients, but the returned list stays usable.
            using (Pool<ConfigurationApiServiceManager> serviceManagerPool = new Pool<ConfigurationApiServiceManager>(() => new ConfigurationApiServiceManager(WebsitePort)))
            {
                // Shared by all parallel workers; List is not thread-safe, so every AddRange goes
                // through the lock below.
                List<IHardwareInfo> hardwareInfos = new List<IHardwareInfo>();

                // Recording servers are read once before the loop. Parallel.ForEach returns only
                // after all workers finish, so the result order does not follow the server order,
                // and a worker exception comes out as an AggregateException.
                Parallel.ForEach(GetRecordingServers(serviceManagerPool), recordingServer =>
                {
                    // When the queue is empty the pool makes a new client, so the number of
                    // clients grows up to the number of workers running at once.
                    ConfigurationApiServiceManager configurationApiServiceManager = serviceManagerPool.Acquire();
                    try
                    {
                        List<IHardwareInfo> hardwareForRecordingServer = GetHardwareForRecordingServer(configurationApiServiceManager, recordingServer);
                        lock (hardwareInfos)
                        {
                            hardwareInfos.AddRange(hardwareForRecordingServer);
                        }
                    }
                    finally
                    {
                        // Handing the client back in finally keeps it reusable and in the queue,
                        // so the pool disposes it even when a call throws.
                        serviceManagerPool.Return(configurationApiServiceManager);
                    }
                });

                return hardwareInfos;
            }
        }

        #region private

        private static ConfigurationItem[] GetRecordingServers(Pool<ConfigurationApiServiceManager> serviceManagerPool)
        {
            ConfigurationItem[] recordingServers;

            ConfigurationApiServiceManager configurationApiServiceManager = serviceManagerPool.Acquire();
            try
            {
                // One borrowed client is enough here because this is a single call made before any
                // parallel work starts.
                recordingServers = configurationApiServiceManager.CallWithRetry(client => client.GetChildItems(RecordingServerFolderPath));
            }
            finally
            {
                serviceManagerPool.Return(configurationApiServiceManager);
            }

            return recordingServers;
        }

        private static List<IHardwareInfo> GetHardwareForRecordingServer(ConfigurationApiServiceManager serviceManager, ConfigurationItem recordingServer)
        {
            List<IHardwareInfo> hardwareInHardwareFolder = new List<IHardwareInfo>();
            // Child paths are built by appending to the server path, for example
            // "RecordingServer[a]" becomes "RecordingServer[a]/HardwareFolder".
            string hardwarePath = recordingServer.Path + HardwareFolderPath;
            string hardwareDriversFolderPath = recordingServer.Path + HardwareDriverFolder;
            // Drivers are read once per recording server, so matching each hardware item to its
            // driver is an in-memory path comparison.
            ConfigurationItem[] hardwareDrivers = serviceManager.CallWithRetry(client => client.GetChildItems(hardwareDriversFolderPath));

            var hardwares = serviceManager.CallWithRetry(client => client.GetChildItems(hardwarePath));
            foreach (var hardware in hardwares)
            {
                Guid hardwareId = GetConfigurationItemId(hardware);
                // Guid.Empty means the item has no Id property or an empty one; such hardware is
                // left out.
                if (hardwareId.Equals(Guid.Empty))
                {
                    continue;
                }

                // A missing HardwareDriverPath gives null, no driver path equals null, and the
                // hardware is then kept.
                var driverPath = hardware.Properties.FirstOrDefault(prop => prop.Key.Equals("HardwareDriverPath"))?.Value;
                ConfigurationItem hardwareDriver = hardwareDrivers.FirstOrDefault(d => d.Path.Equals(driverPath));
                // Hardware is skipped only when the driver is found, has a Number property, that
                // value parses as an int, and DriverNumbering flags it. If any of these fails, the
                // hardware is included.
                if (hardwareDriver?.Properties.FirstOrDefault(prop => prop.Key.Equals("Number")) is { } driverNumber &&
                    int.TryParse(driverNumber.Value, out int driverNumberValue) &&
                    DriverNumbering.IsIcpDriver(driverNumberValue))
                {
                    continue; // Skip processing for ICP drivers
                }
                // The recording server Id is parsed again for each hardware item; it is Guid.Empty
                // when the server has no Id.
                IHardwareInfo hardwareInfo = GetHardware(serviceManager, hardware, hardwareId, GetConfigurationItemId(recordingServer));
                hardwareInHardwareFolder.Add(hardwareInfo);
            }

            return hardwareInHardwareFolder;
        }
        
        private static IHardwareInfo GetHardware(ConfigurationApiServiceManager serviceManager, ConfigurationItem hardware, Guid hardwareId, Guid recordingServerId)
        {
            // Name and Model are null when the property is missing.
            string name = hardware.Properties.FirstOrDefault(prop => prop.Key.Equals("Name"))?.Value;
            string model = hardware.Properties.FirstOrDefault(prop => prop.Key.Equals("Model"))?.Value;
            bool enabled = hardware.EnableProperty.Enabled;
            // Null when the settings folder has no matching item, which leaves driverName,
            // macAddress and serialNumber null below.
            Property[] propertiesForHardware = GetPropertiesForHardware(serviceManager, hardwareId.ToString());
            // Contains, not Equals, so the first key that includes "ProductID" anywhere is used.
            var driverNameProperty = propertiesForHardware?.FirstOrDefault(prop => prop.Key.Contains("ProductID"));
            string driverName = driverNameProperty?.Value;
            //Map driverName to ValueTypeInfo
            if (driverNameProperty != null && driverNameProperty.ValueTypeInfos?.Length > 0)
            {
                // The setting holds a raw value; the first ValueTypeInfo whose Value equals it
                // supplies the display Name, and with no match the raw value stays.
                ValueTypeInfo mappedNameType = driverNameProperty.ValueTypeInfos.Where(vt => vt.Value.Equals(driverName)).FirstOrDefault();
                if (mappedNameType != null)
                {
                    driverName = mappedNameType.Name;
                }
            }

            string macAddress = propertiesForHardware?.FirstOrDefault(prop => prop.Key.Contains("MacAddress"))?.Value;
            string serialNumber = propertiesForHardware?.FirstOrDefault(prop => prop.Key.Contains("SerialNumber"))?.Value;

            // An empty device list is passed in, and cameras are added to hardwareInfo.Devices
            // afterwards.
            IHardwareInfo s = LicenseInfoFactory.CreateNewHardwareInfo(
                hardwareId,
                recordingServerId,
                name,
                enabled,
                macAddress,
                serialNumber,
                driverName,
                string.Empty,
                321,
                model,
                string.Empty,
                false,
                new List<IDeviceInfo>()
            );
            GetDevicesForHardware(serviceManager, s);
            return s;
        }

        private static Property[] GetPropertiesForHardware(ConfigurationApiServiceManager serviceManager, string hardwareId)
        {
            // This path starts from the hardware Id alone, not from the recording server path, for
            // example "Hardware[<id>]/HardwareDriverSettingsFolder".
            string hardwareSettingsPath = $"Hardware[{hardwareId}]/{HardwareDriverSettingsFolder}";
            // Takes the first HardwareDriverSettings item in the folder, then its first child of
            // the same type; a miss at either step gives null.
            ConfigurationItem driverSetting = serviceManager.CallWithRetry(client => client.GetChildItems(hardwareSettingsPath))
                .FirstOrDefault(c => c.ItemType.Equals(HardwareDriverSettings))?
                .Children.FirstOrDefault(c => c.ItemType.Equals(HardwareDriverSettings));
            
            return driverSetting?.Properties;
        }

        private static void GetDevicesForHardware(ConfigurationApiServiceManager serviceManager, IHardwareInfo hardwareInfo)
        {
            string cameraFolderPath = "Hardware[" + hardwareInfo.Id + "]" + CameraFolderPath;
            ConfigurationItem[] cameras = serviceManager.CallWithRetry(client => client.GetChildItems(cameraFolderPath));
            // With a null result the hardware keeps its empty device list.
            if (cameras != null)
            {
                // The channel is the camera's position in the returned list, counting from 0: the
                // third camera gets channel 2.
                int channel = 0;
                foreach (ConfigurationItem camera in cameras)
                {
                    Guid cameraId = GetConfigurationItemId(camera);
                    string cameraKind = camera.ItemType;
                    bool enabled = camera.EnableProperty.Enabled;
                    // The camera Id is passed for both of the first two arguments.
                    IDeviceInfo deviceInfo = LicenseInfoFactory.CreateNewDeviceInfo(cameraId, cameraId, cameraKind, channel, enabled, hardwareInfo);
                    hardwareInfo.Devices.Add(deviceInfo);
                    channel++;
                }
            }
        }

        private static Guid GetConfigurationItemId(ConfigurationItem configurationItem)
        {
            string configurationItemId = configurationItem.Properties.FirstOrDefault(prop => prop.Key.Equals("Id"))?.Value ?? string.Empty;

            // A missing or empty Id gives Guid.Empty, which callers use as a skip signal; a
            // non-empty value that is not a GUID makes new Guid throw FormatException, ending the
            // whole fetch.
            return string.IsNullOrEmpty(configurationItemId) ? Guid.Empty : new Guid(configurationItemId);
        }

        #endregion

        /// <summary>
        /// Thread safe pool. Can create as many items as needed, but will reuse items as
        /// they return to pool.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        private class Pool<T> : IDisposable where T : IDisposable
        {
            private Func<T> _createFunc;
            /// <summary>
            /// The queue holds only idle items; items that are out on loan are not tracked.
            /// </summary>
            private Queue<T> _pool = new Queue<T>();

            public Pool(Func<T> createFunc)
            {
                _createFunc = createFunc;
            }

            /// <summary>
            /// The create function runs inside the lock, so client construction is serialized
            /// across workers.
            /// </summary>
            public T Acquire()
            {
                lock (_pool)
                {
                    if (_pool.Count == 0)
                        return _createFunc();

                    return _pool.Dequeue();
                }
            }
            /// <summary>
            /// The queue has no size limit and does not check where an item came from.
            /// </summary>
            public void Return(T item)
            {
                lock (_pool)
                {
                    _pool.Enqueue(item);
                }
            }

            /// <summary>
            /// Drains without taking the lock, so it must only run after every borrower has
            /// returned its item, as happens when Parallel.ForEach has finished.
            /// </summary>
            public void Dispose()
            {
                while (_pool.Any())
                {
                    T item = _pool.Dequeue();
                    item.Dispose();
                }
            }
        }
    }
}
