/*
 * Adds the hardware listed in an XML configuration to the single recording server found through
 * the Configuration API, and later applies device names and enabled states. DoAddHardware parses
 * the XML and starts an AddHardware task on the recorder for each hardware entry, polling it until
 * it finishes. For each hardware that was added, it enables the hardware, enables or disables each
 * of its devices, and puts cameras, microphones and speakers into default device groups. Hardware
 * that could not be added is returned with Added set to false. EnableAndRenameDevices acts only on
 * entries flagged Added, so it depends on the result of DoAddHardware. Server calls go through
 * CallWithRetry, and progress is reported through OnProgressChanged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.ServiceModel;
using System.Threading;

using VideoOS.ConfigurationAPI;
using ConfigurationFaultException = VideoOS.ConfigurationAPI.ConfigurationFaultException;
using VideoOS.Installer.Common.Utilities;
using VideoOS.Installer.Logging;
using VideoOS.Installer.SystemConfigurationPlugin.Properties;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    public class AddHardwarePlugin : ProgressPlugin
    {
        public AddHardwarePlugin(int serverPort) : base(serverPort, 16) { }

        /// <summary>
        /// Returns the added hardware in input order, followed by every entry that was not added.
        /// Exceptions are logged rather than thrown, except for a null serviceManager. When the XML
        /// holds no hardware, or there is not exactly one recording server, the result is an empty
        /// list and no failed entries are appended.
        /// </summary>
        public List<HardwareConfiguration> DoAddHardware(string configurationXml, ConfigurationApiServiceManager serviceManager)
        {
            if (serviceManager == null) throw new ArgumentNullException("serviceManager");
            var hardware = new List<HardwareConfiguration>();
            // These start empty so that, if GetFromXml throws, GetFailedHardware compares two
            // empty collections and appends nothing.
            var hardwareConfigurations = new HardwareConfigurations();
            var addedHardware = new HardwareConfigurations();
            try
            {
                hardwareConfigurations = HardwareConfigurations.GetFromXml(configurationXml);
                // hardwareCount is later the divisor for the progress percentage, so the zero case
                // must return before the loop.
                int hardwareCount = hardwareConfigurations.Count();
                if (hardwareCount == 0)
                {
                    return hardware;
                }

                var recorderItems = serviceManager.CallWithRetry(client => client.GetChildItems("/RecordingServerFolder"));

                // Zero recorders or several recorders both end the run here with an empty result.
                if (recorderItems.Length != 1)
                {
                    //Currently only add hardware on one RecordingServer
                    return hardware;
                }
                var recorderItem = recorderItems[0];

                var count = 0;
                foreach (var cameraConfiguration in hardwareConfigurations)
                {
                    if (Uri.TryCreate(cameraConfiguration.IPAddress, UriKind.Absolute, out var uriVideo))
                    {
                        // The percentage uses count before it is incremented, so it shows the
                        // share already finished. For the third of four items it is 2 / 4 * 100 =
                        // 50, while the label shows 3 of 4.
                        OnProgressChanged(Convert.ToInt32(((double)count) / hardwareCount * 100),
                            string.Format(CultureInfo.CurrentCulture, Resources.AddingCameras,
                                string.Format(CultureInfo.CurrentCulture, ":   {0}:{1}", cameraConfiguration.Name, uriVideo.Port), count + 1, hardwareCount));
                    }
                    else
                    {
                        OnProgressChanged(Convert.ToInt32(((double)count) / hardwareCount * 100),
                            string.Format(CultureInfo.CurrentCulture, Resources.AddingCameras, ":   " + cameraConfiguration.Name, count + 1, hardwareCount));
                    }

                    count++;

                    string addedHardwareId = null;
                    // A failure on one hardware is logged and leaves addedHardwareId null, so the
                    // loop moves on to the next entry.
                    try
                    {
                        addedHardwareId = AddHardwareToConfigApi(cameraConfiguration, recorderItem, serviceManager);
                    }
                    catch (Exception exception)
                    {
                        LogManager.Write(exception);
                    }

                    // The value is the Path returned by the completed task, and
                    // AddDevicesToDeviceGroup uses it as the hardware path. Null or empty means
                    // the task did not succeed.
                    if (!string.IsNullOrEmpty(addedHardwareId))
                    {
                        // The entry is counted as added before its devices are processed.
                        // Exceptions from AddDevicesToDeviceGroup are not caught here; they reach
                        // the outer catch, which ends the loop for all remaining entries.
                        addedHardware.Add(cameraConfiguration);
                        var addedHardwareWithDevices = AddDevicesToDeviceGroup(addedHardwareId, serviceManager, cameraConfiguration);
                        hardware.Add(addedHardwareWithDevices);
                    }
                }
            }
            catch (Exception exception)
            {
                LogManager.Write(exception);
            }

            // This runs after the outer catch too, so entries never reached after an exception are
            // still reported as not added.
            hardware.AddRange(GetFailedHardware(addedHardware, hardwareConfigurations));

            return hardware;
        }

        /// <summary>
        /// Returns the selected entries that are missing from addedHardware, with Added set to
        /// false on those same objects. Except uses the equality defined for HardwareConfiguration.
        /// For example, with 5 selected and 3 added, 2 are returned. The Select is deferred, so the
        /// flags change only when the caller enumerates the result, as AddRange does.
        /// </summary>
        private static IEnumerable<HardwareConfiguration> GetFailedHardware(HardwareConfigurations addedHardware, HardwareConfigurations selectedHardware)
        {
            if (addedHardware.Count == selectedHardware.Count)
            {
                return new List<HardwareConfiguration>();
            }

            // Added entries are taken from the selected ones, so a larger added count breaks that
            // relation and is rejected.
            if (addedHardware.Count > selectedHardware.Count)
            {
                throw new ArgumentException("Number of added hardware is bigger that selected hardware");
            }

            return selectedHardware.Except(addedHardware).Select(h => { h.Added = false; return h; });
        }

        /// <summary>
        /// Enable and rename devices
        /// </summary>
        public void EnableAndRenameDevices(ConfigurationApiServiceManager serviceManager, HardwareConfigurations hardwareConfigurations)
        {
            // Both arguments are checked before the try block, so these two are the only
            // exceptions that leave the method.
            if (serviceManager == null) throw new ArgumentNullException("serviceManager");
            if (hardwareConfigurations == null) throw new ArgumentNullException("hardwareConfigurations");

            try
            {
                var count = 0;
                // The total counts devices of all entries, including those not added. In that case
                // progress stays below 100. With no devices the division is never reached.
                var totalDevices = hardwareConfigurations.SelectMany(f => f.Devices).Count();
                OnProgressChanged(0, Resources.ProgressEnablingHardware);
                foreach (var cameraConfiguration in hardwareConfigurations)
                {
                    // Entries that DoAddHardware marked as not added have no server item to
                    // change.
                    if (!cameraConfiguration.Added)
                        continue;

                    try
                    {
                        // Id was overwritten from the server's Id property by
                        // AddDevicesToDeviceGroup, so it identifies the created hardware.
                        var hardwarePath = "Hardware[" + cameraConfiguration.Id.ToUpperInvariant() + "]";
                        var hardwareItem =
                            serviceManager.CallWithRetry(client => client.GetItem(hardwarePath));

                        // The hardware is saved only when its server name differs from the
                        // configured name.
                        if (hardwareItem.Properties.TryGetPropertyValue("Name", out string value))
                        {
                            if (value != cameraConfiguration.Name)
                            {
                                hardwareItem.Properties.SetValue("Name", cameraConfiguration.Name);
                                serviceManager.CallWithRetry(client => client.SetItem(hardwareItem));
                                LogManager.Write(
                                    string.Format(CultureInfo.InvariantCulture, "Renaming hardware from: {0} to {1}",
                                        value, cameraConfiguration.Name), System.Diagnostics.TraceEventType.Information);
                            }
                        }
                    }
                    catch (FaultException<ConfigurationFaultException.PathNotFoundExceptionFault>)
                    {
                        LogManager.Write(
                            string.Format(CultureInfo.InvariantCulture, "Path not found for hardware: {0}",
                                cameraConfiguration.Name), System.Diagnostics.TraceEventType.Warning);
                        continue;
                    }

                    foreach (var device in cameraConfiguration.Devices)
                    {
                        try
                        {
                            // The device is found by its ItemPath. A missing path is handled by
                            // the inner catch, and other exceptions go to the outer catch, which
                            // stops processing of all remaining hardware.
                            var deviceItem = serviceManager.CallWithRetry(client => client.GetItem(device.ItemPath));

                            // The enabled flag is applied whether or not the name changes, so
                            // SetItem below runs for every device that is found.
                            deviceItem.EnableProperty.Enabled = device.Enabled;
                            if (deviceItem.Properties.TryGetPropertyValue("Name", out string originalDeviceName))
                            {
                                if (originalDeviceName != device.Name)
                                {
                                    deviceItem.Properties.SetValue("Name", device.Name);

                                    LogManager.Write(
                                        string.Format(CultureInfo.InvariantCulture, "Renaming device from: {0} to {1}",
                                            originalDeviceName, device.Name), System.Diagnostics.TraceEventType.Information);
                                }
                            }

                            serviceManager.CallWithRetry(client => client.SetItem(deviceItem));
                            // Progress is count over totalDevices as a double. For example, the
                            // 2nd of 8 devices gives 2 * 100.0 / 8 = 25.
                            count++;

                            if (device.Enabled)
                            {
                                OnProgressChanged(Convert.ToInt32(count * 100.0 / totalDevices),
                                    string.Format(CultureInfo.CurrentCulture, Resources.ProgressEnablingDeviceN,
                                        device.Name));
                                LogManager.Write(
                                    string.Format(CultureInfo.InvariantCulture, "Enabling device: {0}", device.Name),
                                    System.Diagnostics.TraceEventType.Information);
                            }
                            else
                            {
                                OnProgressChanged(Convert.ToInt32(count * 100.0 / totalDevices),
                                    string.Format(CultureInfo.CurrentCulture, Resources.ProgressDisablingDeviceN,
                                        device.Name));
                                LogManager.Write(
                                    string.Format(CultureInfo.InvariantCulture, "Disabling device: {0}", device.Name),
                                    System.Diagnostics.TraceEventType.Information);
                            }
                        }
                        catch (FaultException<ConfigurationFaultException.PathNotFoundExceptionFault>)
                        {
                            LogManager.Write(
                                string.Format(CultureInfo.InvariantCulture, "Path not found for device: {0}",
                                    device.Name), System.Diagnostics.TraceEventType.Warning);
                            // A missing device still advances the count so that later progress
                            // values stay in step.
                            count++;
                            continue;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                LogManager.Write(exception);
            }
        }

        /// <summary>
        ///  Adds all devices to correct devicegroup
        /// </summary>
        private static HardwareConfiguration AddDevicesToDeviceGroup(string hardwarePath, ConfigurationApiServiceManager serviceManager, HardwareConfiguration hardwareConfiguration)
        {
            // hardwarePath is the Path returned by the AddHardware task. The hardware is enabled
            // first, then its devices are handled in a fixed order: cameras are enabled and
            // grouped, microphones and speakers are disabled and grouped, and metadata, inputs and
            // outputs are disabled with no group. The passed configuration object is updated and
            // returned.
            if (serviceManager == null) throw new ArgumentNullException("serviceManager");
            var devices = new List<DeviceConfiguration>();

            var hardware = serviceManager.CallWithRetry(client => client.GetItem(hardwarePath));

            // Id and Name are read before the SetItem below and then copied into the
            // configuration, replacing the values that came from the XML.
            var hardwareIdProperty = hardware.Properties.FirstOrDefault(p => p.Key.Equals("Id", StringComparison.OrdinalIgnoreCase));
            var hardwareNameProperty = hardware.Properties.FirstOrDefault(p => p.Key.Equals("Name", StringComparison.OrdinalIgnoreCase));

            //Set hardware enabled
            hardware.EnableProperty.Enabled = true;
            serviceManager.CallWithRetry(client => client.SetItem(hardware));

            // Each AddX call changes the devices on the server when it is called. The Select
            // mapping runs when AddRange enumerates it.
            var cameras = AddCameras(hardwarePath, serviceManager);
            devices.AddRange(cameras);

            var microphones = AddMicrophones(hardwarePath, serviceManager);
            devices.AddRange(microphones);

            var speakers = AddSpeakers(hardwarePath, serviceManager);
            devices.AddRange(speakers);

            var metadata = AddMetaData(hardwarePath, serviceManager);
            devices.AddRange(metadata);

            var inputs = AddInput(hardwarePath, serviceManager);
            devices.AddRange(inputs);

            var outputs = AddOutput(hardwarePath, serviceManager);
            devices.AddRange(outputs);

            // The hardware entry becomes the one EnableAndRenameDevices acts on, because Added is
            // true and Id now matches the server.
            hardwareConfiguration.Id = hardwareIdProperty.Value;
            hardwareConfiguration.Name = hardwareNameProperty.Value;
            hardwareConfiguration.Added = true;
            hardwareConfiguration.Devices = devices;
            return hardwareConfiguration;
        }

        private static IEnumerable<DeviceConfiguration> AddCameras(string hardwarePath, ConfigurationApiServiceManager serviceManager)
        {
            // The same constant is sent to the server and stored in each CameraConfiguration, so
            // the reported state matches what was set.
            const bool enabled = true;
            // This runs for every added hardware. CreateDeviceGroup finds the existing group by
            // name, so every hardware after the first reuses that group.
            var cameragroup = CreateCameraGroup(serviceManager);

            var cameras = AddDevices(hardwarePath, serviceManager, cameragroup, "CameraFolder", enabled)
                .Select(s => new CameraConfiguration()
                {
                    Id = s.Item1,
                    Name = s.Item2,
                    Added = true,
                    Enabled = enabled
                });
            return cameras;
        }

        private static IEnumerable<DeviceConfiguration> AddMicrophones(string hardwarePath, ConfigurationApiServiceManager serviceManager)
        {
            const bool enabled = false;
            // Microphones are grouped like cameras but are set disabled on the server.
            var microphoneGroup = CreateMicrophoneGroup(serviceManager);
            var microphones = AddDevices(hardwarePath, serviceManager, microphoneGroup, "MicrophoneFolder", enabled)
                .Select(s => new MicrophoneConfiguration()
                {
                    Id = s.Item1,
                    Name = s.Item2,
                    Added = true,
                    Enabled = enabled
                });
            return microphones;
        }

        private static IEnumerable<DeviceConfiguration> AddSpeakers(string hardwarePath, ConfigurationApiServiceManager serviceManager)
        {
            const bool enabled = false;
            // Speakers use their own default group and are also set disabled.
            var speakerGroup = CreateSpeakerGroup(serviceManager);

            var speakers = AddDevices(hardwarePath, serviceManager, speakerGroup, "SpeakerFolder", enabled)
                .Select(s => new SpeakerConfiguration()
                {
                    Id = s.Item1,
                    Name = s.Item2,
                    Added = true,
                    Enabled = enabled
                });
            return speakers;
        }

        private static IEnumerable<DeviceConfiguration> AddMetaData(string hardwarePath, ConfigurationApiServiceManager serviceManager)
        {
            const bool enabled = false;
            const ConfigurationItem metaDataGroup = null;//We don't want to create metadata device groups since they currently don't exist

            // With a null group folder, AddDevices sets the enabled flag but skips group
            // membership.
            var metaDatas = AddDevices(hardwarePath, serviceManager, metaDataGroup, "MetadataFolder", enabled)
                .Select(s => new MetadataConfiguration()
                {
                    Id = s.Item1,
                    Name = s.Item2,
                    Added = true,
                    Enabled = enabled
                });
            return metaDatas;
        }

        private static IEnumerable<DeviceConfiguration> AddInput(string hardwarePath, ConfigurationApiServiceManager serviceManager)
        {
            const bool enabled = false;
            const ConfigurationItem metaDataGroup = null;//We don't want to create metadata device groups since they currently don't exist

            // Inputs are read from the hardware's InputEventFolder and are set disabled.
            var inputs = AddDevices(hardwarePath, serviceManager, metaDataGroup, "InputEventFolder", enabled)
                .Select(s => new InputConfiguration()
                {
                    Id = s.Item1,
                    Name = s.Item2,
                    Added = true,
                    Enabled = enabled
                });
            return inputs;
        }

        private static IEnumerable<DeviceConfiguration> AddOutput(string hardwarePath, ConfigurationApiServiceManager serviceManager)
        {
            const bool enabled = false;
            const ConfigurationItem metaDataGroup = null;//We don't want to create metadata device groups since they currently don't exist

            // Outputs are handled the same way as inputs, from OutputFolder.
            var outputs = AddDevices(hardwarePath, serviceManager, metaDataGroup, "OutputFolder", enabled)
                .Select(s => new OutputConfiguration()
                {
                    Id = s.Item1,
                    Name = s.Item2,
                    Added = true,
                    Enabled = enabled
                });
            return outputs;
        }

        /// <summary>
        /// Lists the children of "{hardwarePath}/{deviceFolderName}" sorted by DisplayName and
        /// returns (Id, Name) pairs in that order. A pair is added only when both properties exist,
        /// but every child is still set to the given enabled state and added to the group.
        /// </summary>
        private static List<Tuple<string, string>> AddDevices(string hardwarePath, ConfigurationApiServiceManager serviceManager, ConfigurationItem deviceGroupFolder, string deviceFolderName, bool enabled)
        {
            var devices = new List<Tuple<string, string>>();

            var deviceFolderPath = string.Format(CultureInfo.InvariantCulture, "{0}/{1}", hardwarePath, deviceFolderName);

            var cameraItems = serviceManager.CallWithRetry(client => client.GetChildItems(deviceFolderPath))
                        .OrderBy(f => f.DisplayName);

            foreach (var device in cameraItems)
            {
                var devicePropertyId = device.Properties.FirstOrDefault(p => p.Key.Equals("Id", StringComparison.OrdinalIgnoreCase));
                var devicePropertyName = device.Properties.FirstOrDefault(p => p.Key.Equals("Name", StringComparison.OrdinalIgnoreCase));

                // A device without Id or Name is left out of the returned list, though it is still
                // updated on the server below.
                if (devicePropertyId != null && devicePropertyName != null)
                {
                    devices.Add(new Tuple<string, string>(devicePropertyId.Value, devicePropertyName.Value));
                }

                device.EnableProperty.Enabled = enabled;

                serviceManager.CallWithRetry(client => client.SetItem(device));

                if (deviceGroupFolder != null)
                {
                    // Group membership takes two calls. The first InvokeMethod returns an item
                    // whose properties must be filled in. Invoking that item with the same method
                    // name then performs the action.
                    var invokeInfoAddDeviceGroupMember = serviceManager.CallWithRetry(client => client.InvokeMethod(deviceGroupFolder, "AddDeviceGroupMember"));

                    //Set device group member
                    invokeInfoAddDeviceGroupMember.Properties.First(p => p.Key.Equals("ItemSelection")).Value = device.Path;
                    serviceManager.CallWithRetry(client => client.InvokeMethod(invokeInfoAddDeviceGroupMember, "AddDeviceGroupMember"));
                }
            }

            return devices;
        }

        /// <summary>
        /// Cameras are grouped under "CameraGroupFolder" in a group named "Default camera group",
        /// using its "CameraFolder" subfolder.
        /// </summary>
        private static ConfigurationItem CreateCameraGroup(ConfigurationApiServiceManager serviceManager)
        {
            return CreateDeviceGroup(serviceManager, "CameraGroupFolder", "CameraFolder", "Default camera group",
                "Default group created by the installer");
        }

        private static ConfigurationItem CreateMicrophoneGroup(ConfigurationApiServiceManager serviceManager)
        {
            return CreateDeviceGroup(serviceManager, "MicrophoneGroupFolder", "MicrophoneFolder",
                "Default microphone group", "Default microphone group created by the installer");
        }

        private static ConfigurationItem CreateSpeakerGroup(ConfigurationApiServiceManager serviceManager)
        {
            return CreateDeviceGroup(serviceManager, "SpeakerGroupFolder", "SpeakerFolder", "Default speaker group",
                "Default speaker group created by the installer");
        }

        /// <summary>
        /// Returns the device subfolder of the named group under "/{groupFolderName}", which is the
        /// item AddDevices invokes AddDeviceGroupMember on. The group is created only when no child
        /// has exactly this display name.
        /// </summary>
        private static ConfigurationItem CreateDeviceGroup(ConfigurationApiServiceManager serviceManager, string groupFolderName, string deviceFolder, string defaultDeviceGroupName, string defaultDeviceGroupDescription)
        {
            var deviceGroupFolder = serviceManager.CallWithRetry(client => client.GetItem(string.Format(CultureInfo.InvariantCulture, "/{0}", groupFolderName)));
            var childItems = serviceManager.CallWithRetry(client => client.GetChildItems(string.Format(CultureInfo.InvariantCulture, "/{0}", groupFolderName)));
            // The match is ordinal and case sensitive, so a group whose name differs only in case
            // leads to another group being created.
            var deviceGroup = childItems.FirstOrDefault(c => c.DisplayName.Equals(defaultDeviceGroupName, StringComparison.Ordinal));
            if (deviceGroup == null)
            {
                //Add default device group
                var invokeInfoAddDeviceGroup = serviceManager.CallWithRetry(client => client.InvokeMethod(deviceGroupFolder, "AddDeviceGroup"));

                invokeInfoAddDeviceGroup.Properties.First(p => p.Key.Equals("GroupName", StringComparison.OrdinalIgnoreCase)).Value = defaultDeviceGroupName;
                invokeInfoAddDeviceGroup.Properties.First(p => p.Key.Equals("GroupDescription", StringComparison.OrdinalIgnoreCase)).Value = defaultDeviceGroupDescription;
                var addDeviceGroup = serviceManager.CallWithRetry(client => client.InvokeMethod(invokeInfoAddDeviceGroup, "AddDeviceGroup"));

                // The Path property of the result is the new group's path, and the device
                // subfolder name is appended to it.
                var path = addDeviceGroup.Properties.FirstOrDefault(p => string.Equals(p.Key, "Path", StringComparison.Ordinal));

                return serviceManager.CallWithRetry(client => client.GetItem(string.Format(CultureInfo.InvariantCulture, "{0}/{1}", path.Value, deviceFolder)));
            }

            // For an existing group, the path comes from the found child item.
            return serviceManager.CallWithRetry(client => client.GetItem(string.Format(CultureInfo.InvariantCulture, "{0}/{1}", deviceGroup.Path, deviceFolder)));
        }

        /// <summary>
        /// Add camera to ConfigurationApi
        /// </summary>
        private static string AddHardwareToConfigApi(HardwareConfiguration cameraConfiguration, ConfigurationItem recorderItem, ConfigurationApiServiceManager serviceManager)
        {
            if (serviceManager == null) throw new ArgumentNullException("serviceManager");
            // Starts the task, then re-reads the task item every 500 ms while its State is Idle or
            // InProgress. On Success it returns the task's Path property, which is the new
            // hardware's path. Any other final state, or a missing Path, returns null, and
            // DoAddHardware treats that as a failed add.
            var taskPath = InvokeAddHardwareTask(cameraConfiguration, recorderItem, serviceManager);

            //Wait for task to complete
            var addHardwareTask = serviceManager.CallWithRetry(client => client.GetItem(taskPath));
            var addHardwareTaskState = addHardwareTask.Properties.FirstOrDefault(f => f.Key.Equals("State", StringComparison.OrdinalIgnoreCase));

            while (addHardwareTaskState.Value.Equals("Idle", StringComparison.Ordinal) ||
                   addHardwareTaskState.Value.Equals("InProgress", StringComparison.Ordinal))
            {
                Thread.Sleep(500);
                addHardwareTask = serviceManager.CallWithRetry(client => client.GetItem(taskPath));
                addHardwareTaskState = addHardwareTask.Properties.FirstOrDefault(f => f.Key.Equals("State", StringComparison.OrdinalIgnoreCase));
            }

            // string.Equals without a comparison argument is ordinal and case sensitive, so only
            // "Success" exactly counts.
            if (addHardwareTaskState.Value.Equals("Success"))
            {
                var addHardwareResult = addHardwareTask.Properties.FirstOrDefault(p => p.Key.Equals("Path"));

                if (addHardwareResult != null)
                {
                    return addHardwareResult.Value;
                }
            }

            return null;
        }

        private static string InvokeAddHardwareTask(HardwareConfiguration cameraConfiguration, ConfigurationItem recorderItem, ConfigurationApiServiceManager serviceManager)
        {
            // The same two-step invoke: the first call returns the AddHardware parameter item,
            // which is filled from the configuration and then invoked.
            var addHardwareItem = serviceManager.CallWithRetry(client => client.InvokeMethod(recorderItem, "AddHardware"));
            // FirstOrDefault returns null when a property is missing, so setting Value throws and
            // the add fails for that hardware only, through the catch in DoAddHardware.
            addHardwareItem.Properties.FirstOrDefault(p => p.Key.Equals("HardwareAddress", StringComparison.OrdinalIgnoreCase)).Value = cameraConfiguration.IPAddress;
            addHardwareItem.Properties.FirstOrDefault(p => p.Key.Equals("HardwareDriverPath", StringComparison.OrdinalIgnoreCase)).Value = cameraConfiguration.DriverPath;
            addHardwareItem.Properties.FirstOrDefault(p => p.Key.Equals("UserName", StringComparison.OrdinalIgnoreCase)).Value = cameraConfiguration.UserName;
            addHardwareItem.Properties.FirstOrDefault(p => p.Key.Equals("Password", StringComparison.OrdinalIgnoreCase)).Value = cameraConfiguration.Password;
            // The Path returned by the invoke is the task item's path, which the caller then
            // polls.
            return serviceManager.CallWithRetry(client => client.InvokeMethod(addHardwareItem, "AddHardware")).Properties.FirstOrDefault(p => p.Key.Equals("Path")).Value;
        }
    }
}
