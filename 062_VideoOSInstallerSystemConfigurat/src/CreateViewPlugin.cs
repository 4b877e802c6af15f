/*
 * Creates public views on the local management server that show the given devices, with at most 16
 * devices in each view. Start finds or creates a root group named "Default group" and a "Default
 * view group" inside it. It then hands the devices to CallActionWithCameraBatches, which calls
 * CreateView once per batch. Each view gets one camera view item per device. Its layout definition
 * is copied from the server's existing view layout named "n x n", where n is the ceiling of the
 * square root of the batch size.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

using VideoOS.Installer.Logging;
using VideoOS.Installer.SystemConfigurationPlugin.Properties;
using VideoOS.Management.VmoClient;
using System.ComponentModel;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// Plugin to add views to VMS
    /// </summary>
    public class CreateViewPlugin : ProgressPlugin
    {
        /// <summary>
        /// Construct the plugin
        /// </summary>
        public CreateViewPlugin(int serverPort)
            : base(serverPort)
        {
        }

        /// <summary>
        /// Create views with the cameras found
        /// </summary>
        /// <param name="devices">Devices</param>
        public void Start(IEnumerable<DeviceConfiguration> devices)
        {
            using (ServerConnection serverConnection = new ServerConnection("localhost"))
            {
                serverConnection.ServerPort = ServerPort;
                using (VmoClient client = new VmoClient(serverConnection))
                {
                    LogManager.Write($"Adding views...", TraceEventType.Information);
                    // The groups must exist before any view is created, because each View is
                    // constructed with its parent group.
                    PublicViewGroup rootGroup = CreateRootGroup(client.ManagementServer, "Default group", "Default group created by the installer");
                    PublicViewGroup newViewGroup = CreateViewGroup(rootGroup, "Default view group", "Default view group created by the installer");
                    // The lambda captures the open client and the group, so it must run before the
                    // using blocks dispose the connection.
                    CallActionWithCameraBatches(devices, (devicesInView, viewName) => CreateView(client.ManagementServer, devicesInView, newViewGroup, viewName));
                }
            }
        }

        /// <summary>
        /// Create views in batch of maximum 16 cameras each
        /// </summary>
        public void CallActionWithCameraBatches(IEnumerable<DeviceConfiguration> devices, Action<IEnumerable<DeviceConfiguration>, string> action)
        {
            if(devices is null)
                throw new ArgumentNullException(nameof(devices));
            if (action is null)
                throw new ArgumentNullException(nameof(action));

            // Count enumerates the sequence once, and the batching below enumerates it again
            // through Skip and Take for each batch.
            int devicesCount = devices.Count();

            // do not add a view if there are no devices
            if (devicesCount == 0)
            {
                LogManager.Write($"No devices, no view added.", TraceEventType.Information);
                return;
            }

            OnProgressChanged(0, Resources.StartAddingViews);

            // if there are 16 or less cameras create a single view
            if (devicesCount <= 16)
            {
                // A count of exactly 16 still produces one view, named "Default view" with no
                // number.
                action(devices, "Default view");
                LogManager.Write($"Number of devices <= 16, added a single view", TraceEventType.Information);
                OnProgressChanged(100, Resources.AddedDefaultView);
            }
            else
            {
                int numberOfViews = 0;
                for (int i = 0; i < devicesCount;)
                {
                    // Skip and Take form a deferred query, so the action receives a lazy sequence
                    // that is evaluated when it is used. For example, 40 devices give batches of
                    // 16, 16 and 8 named "Default view 1" through "Default view 3", and the
                    // progress after the first batch is 16 * 100 / 40 = 40.
                    var devicesInView = devices.Skip(i).Take(16);
                    string name = string.Format(CultureInfo.CurrentUICulture, "Default view {0}", numberOfViews + 1);
                    action(devicesInView, name);
                    numberOfViews++;
                    // The next start index is recomputed from the number of views created so far,
                    // giving 16, 32, and so on.
                    i = numberOfViews * 16;
                    LogManager.Write($"Added Default view {numberOfViews}", TraceEventType.Information);
                    OnProgressChanged(Convert.ToInt32((i * 100d) / devicesCount), string.Format(CultureInfo.CurrentUICulture, Resources.AddedDefaultViewNumberN, numberOfViews + 1));
                }
            }
        }

        /// <summary>
        /// Creates a view with up to 16 cameras
        /// </summary>
        static void CreateView(ManagementServer managementServer, IEnumerable<DeviceConfiguration> devices, PublicViewGroup parentViewGroup, string name)
        {
            // An empty batch creates nothing, and this check also keeps GetLayout from being
            // called with zero.
            int deviceCount = devices.Count();
            if (deviceCount < 1)
                return;

            const string viewItemDisplayName = "Camera View Item";

            var viewItems = devices.Select(camera => GenerateCustomViewItem(camera, viewItemDisplayName));
            // ToArray runs GenerateCustomViewItem exactly once per device, so every item keeps the
            // single id it was given.
            View view = new View(parentViewGroup, viewItems.ToArray())
            {
                Name = name
            };

            // For example, 5 devices give the square root 2.236, rounded up to 3, so the layout is
            // "3 x 3". 16 devices give "4 x 4".
            string layout = GetLayout(deviceCount);
            // The definition must be set before Create. GenerateDefinitionXml throws
            // InvalidOperationException if the server has no layout with exactly this name.
            view.DefinitionXml = GenerateViewXml(name, GenerateDefinitionXml(managementServer, layout));
            view.Create();
        }

        /// <summary>
        /// Get the layout based on the number of cameras
        /// </summary>
        public static string GetLayout(int numberOfDevices)
        {
            const string layoutTemplate = "{0} x {0}";
            int dim = Convert.ToInt32(Math.Ceiling(Math.Sqrt(numberOfDevices)));
            return string.Format(CultureInfo.InvariantCulture, layoutTemplate, dim);
        }

        /// <summary>
        /// Creates a view group
        /// </summary>
        static PublicViewGroup CreateViewGroup(PublicViewGroup publicViewGroup, string name, string description)
        {
            // Group names are compared without regard to letter case, and a match is reused, so
            // running again does not add a second group with the same name.
            var existingViewGroup = publicViewGroup.PublicViewGroups.FirstOrDefault(v => v.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
            if (existingViewGroup is null)
            {
                PublicViewGroup newViewGroup = new PublicViewGroup(publicViewGroup);
                newViewGroup.Name = name;
                newViewGroup.Description = description;
                newViewGroup.Create();
                return newViewGroup;
            }

            return existingViewGroup;
        }

        /// <summary>
        /// Create a new root group
        /// </summary>
        static PublicViewGroup CreateRootGroup(ManagementServer managementServer, string name, string description)
        {
            // This works like CreateViewGroup, but it searches and creates directly under the
            // management server instead of under a parent group.
            var existingViewGroup = managementServer.PublicViewGroups.FirstOrDefault(v => v.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
            if (existingViewGroup is null)
            {
                PublicViewGroup newViewGroup = new PublicViewGroup(managementServer);
                newViewGroup.Name = name;
                newViewGroup.Description = description;
                newViewGroup.Create();
                return newViewGroup;
            }

            return existingViewGroup;
        }

        /// <summary>
        /// Generates a CustomViewItem
        /// </summary>
        static CustomViewItem GenerateCustomViewItem(DeviceConfiguration device, string name)
        {
            // The same Guid becomes both the id attribute in the XML and the id of the
            // CustomViewItem object, which keeps the two in step.
            var customViewItemId = Guid.NewGuid();
            var xmlAttributes = new object[]
            {
                    new XAttribute("id", customViewItemId.ToString()),
                    new XAttribute("displayname", name),
                    new XAttribute("shortcut", ""),
                    new XAttribute("type", "VideoOS.RemoteClient.Application.Data.ContentTypes.CameraContentType.CameraViewItem, VideoOS.RemoteClient.Application"),
                    new XAttribute("smartClientId", Guid.NewGuid().ToString().ToUpper(CultureInfo.InvariantCulture))
            };
            
            var xml = new XElement("viewitem", xmlAttributes,
                new XElement("iteminfo",
                    new XAttribute("cameraid", device.Id),
                    new XAttribute("lastknowncameradisplayname", device.Name),
                    new XAttribute("livestreamid", "00000000-0000-0000-0000-000000000000"),
                    new XAttribute("imagequality", 100),
                    new XAttribute("framerate", 0),
                    new XAttribute("maintainimageaspectratio", "True"),
                    new XAttribute("usedefaultdisplaysettings", "True"),
                    new XAttribute("showtitlebar", "True"),
                    new XAttribute("keepimagequalitywhenmaximized", "False"),
                    new XAttribute("updateonmotiononly", "False"),
                    new XAttribute("soundonmotion", 0),
                    new XAttribute("soundonevent", 0),
                    new XAttribute("smartsearchgridwidth", 0),
                    new XAttribute("smartsearchgridheight", 0),
                    new XAttribute("smartsearchgridmask", ""),
                    new XAttribute("pointandclickmode", 0),
                    new XAttribute("usingproperties", "True")),
                new XElement("properties",
                    new XElement("property",
                        new XAttribute("name", "cameraid"),
                        new XAttribute("value", device.Id)),
                    new XElement("property",
                    new XAttribute("name", "framerate"),
                    new XAttribute("value", 0)),
                    new XElement("property",
                    new XAttribute("name", "imagequality"),
                    new XAttribute("value", 100)),
                    new XElement("property",
                    new XAttribute("name", "lastknowncameradisplayname"),
                    new XAttribute("value", device.Name))));

            CustomViewItem customViewItem = new CustomViewItem(customViewItemId);
            customViewItem.DefinitionXml = xml.ToString();
            return customViewItem;
        }

        /// <summary>
        /// Generates the xml definition of the view
        /// </summary>
        static XElement GenerateDefinitionXml(ManagementServer managementServer, string layoutName)
        {
            // This searches the layouts of every layout group and takes the first one whose name
            // matches exactly. Its DefinitionXml must parse as XML.
            return XElement.Parse(
                    managementServer.ViewLayoutGroups.SelectMany(g => g.ViewLayouts)
                    .First(l => l.Name == layoutName).DefinitionXml);

        }

        /// <summary>
        /// Generates the view xml
        /// </summary>
        static string GenerateViewXml(string name, XElement definitionXml)
        {
            // Each call produces fresh upper-case Guids for id and smartClientId. The whole layout
            // definition is embedded as the escaped string value of the LayoutProperty property.
            return new XElement("view",
                new XAttribute("id", Guid.NewGuid().ToString().ToUpper(CultureInfo.InvariantCulture)),
                new XAttribute("displayname", name),
                new XAttribute("shortcut", ""),
                new XAttribute("smartClientId", Guid.NewGuid().ToString().ToUpper(CultureInfo.InvariantCulture)),
                new XElement("properties", new XElement("property",
                        new XAttribute("name", "LayoutProperty"),
                        new XAttribute("value", definitionXml.ToString())))
            ).ToString();
        }
    }
}
