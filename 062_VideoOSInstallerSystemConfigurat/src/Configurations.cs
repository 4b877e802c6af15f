/*
 * Converts hardware entries to and from a CameraConfigurations XML document in which each entry
 * carries its devices as nested device elements. GetAsXml writes one CameraConfiguration element
 * per entry and lets each device append its own element through AppendXml. GetFromXml reads the
 * same layout back and rebuilds each device with DeviceFromXml. DeviceConfigurationFactory links
 * three things: the lowercase strings stored in each device's type attribute, the concrete
 * DeviceConfiguration subclasses, and the item-type names used in ItemPath. A type string or
 * subclass it does not know raises ArgumentException.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Xml;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// Represents the HardwareConfiguration collection
    /// </summary>
    public class HardwareConfigurations : Collection<HardwareConfiguration>
    {
        /// <summary>
        /// Returns an xml string form of the HardwareConfigurations
        /// </summary>
        /// <param name="hardwareConfigurations">Array of HardwareConfigurations to be serialized to xml string</param>
        /// <returns>XML string with the HardwareConfigurations</returns>
        public static string GetAsXml(HardwareConfigurations hardwareConfigurations)
        {
            if (hardwareConfigurations is null)
                throw new ArgumentNullException(nameof(hardwareConfigurations));

            // The collection is copied to an array so that both overloads share a single
            // serialization path.
            return GetAsXml(hardwareConfigurations.ToArray());
        }

        /// <summary>
        /// Returns an xml string form of the HardwareConfigurations
        /// </summary>
        /// <param name="hardwareConfigurations">Array of HardwareConfigurations to be serialized to xml string</param>
        /// <returns>XML string with the HardwareConfigurations</returns>
        public static string GetAsXml(HardwareConfiguration[] hardwareConfigurations)
        {
            if (hardwareConfigurations is null)
                throw new ArgumentNullException(nameof(hardwareConfigurations));

            var xmlDoc = new XmlDocument();
            // The root element is fixed, and GetFromXml reads entries only when the root has
            // exactly this name.
            xmlDoc.LoadXml("<CameraConfigurations></CameraConfigurations>");
            if (hardwareConfigurations != null)
            {
                foreach (var camera in hardwareConfigurations)
                {
                    var cameraNode = xmlDoc.CreateNode(XmlNodeType.Element, "CameraConfiguration", null);
                    var xmlAttribute = xmlDoc.CreateNode(XmlNodeType.Attribute, "userName", null);
                    xmlAttribute.Value = camera.UserName;
                    cameraNode.Attributes.SetNamedItem(xmlAttribute);
                    xmlAttribute = xmlDoc.CreateNode(XmlNodeType.Attribute, "password", null);
                    xmlAttribute.Value = camera.Password;
                    cameraNode.Attributes.SetNamedItem(xmlAttribute);
                    xmlAttribute = xmlDoc.CreateNode(XmlNodeType.Attribute, "driverPath", null);
                    xmlAttribute.Value = camera.DriverPath;
                    cameraNode.Attributes.SetNamedItem(xmlAttribute);
                    xmlAttribute = xmlDoc.CreateNode(XmlNodeType.Attribute, "ipAddress", null);
                    xmlAttribute.Value = camera.IPAddress;
                    cameraNode.Attributes.SetNamedItem(xmlAttribute);
                    xmlAttribute = xmlDoc.CreateNode(XmlNodeType.Attribute, "validated", null);
                    // bool.ToString writes "True" or "False", which bool.Parse in GetFromXml
                    // accepts again, so the flag survives a round trip.
                    xmlAttribute.Value = camera.Validated.ToString();
                    cameraNode.Attributes.SetNamedItem(xmlAttribute);
                    xmlAttribute = xmlDoc.CreateNode(XmlNodeType.Attribute, "cameraName", null);
                    xmlAttribute.Value = camera.Name;
                    cameraNode.Attributes.SetNamedItem(xmlAttribute);
                    xmlAttribute = xmlDoc.CreateNode(XmlNodeType.Attribute, "id", null);
                    xmlAttribute.Value = camera.Id;
                    cameraNode.Attributes.SetNamedItem(xmlAttribute);
                    xmlAttribute = xmlDoc.CreateNode(XmlNodeType.Attribute, "added", null);
                    xmlAttribute.Value = camera.Added.ToString();
                    cameraNode.Attributes.SetNamedItem(xmlAttribute);

                    // When Devices is null, no devices element is written at all. Reading such XML
                    // back yields an empty list, so a null Devices becomes an empty list after a
                    // round trip.
                    if (camera.Devices != null)
                    {
                        var devicesNode = xmlDoc.CreateNode(XmlNodeType.Element, "devices", null);
                        foreach (var device in camera.Devices)
                        {
                            device.AppendXml(xmlDoc, devicesNode);
                        }

                        cameraNode.AppendChild(devicesNode);
                    }

                    xmlDoc.DocumentElement.AppendChild(cameraNode);
                }
            }

            return xmlDoc.OuterXml;
        }

        /// <summary>
        /// Returns an HardwareConfigurations instance from the xml form
        /// </summary>
        /// <param name="hardwareConfigurationsXml">XML string to be deserialized</param>
        /// <returns>Deserialized HardwareConfigurations</returns>
        public static HardwareConfigurations GetFromXml(string hardwareConfigurationsXml)
        {
            var result = new HardwareConfigurations();
            // A null or empty string gives an empty collection without parsing. Malformed XML
            // makes LoadXml throw XmlException.
            if (!string.IsNullOrEmpty(hardwareConfigurationsXml))
            {
                var doc = new XmlDocument();
                doc.LoadXml(hardwareConfigurationsXml);
                var docElement = doc.DocumentElement;
                // If the root element has any other name, the method returns an empty collection
                // rather than throwing.
                if (docElement.Name == "CameraConfigurations")
                {
                    foreach (XmlNode cameraNode in docElement.ChildNodes)
                    {
                        // Child nodes with any other name are skipped, including comments and
                        // unknown elements.
                        if (cameraNode.Name == "CameraConfiguration")
                        {
                            // These defaults stay in place when an attribute is missing: empty
                            // strings for the text fields, null for driverPath and ipAddress, and
                            // false for both flags.
                            var userName = string.Empty;
                            var password = string.Empty;
                            string driverPath = null;
                            string ipAddress = null;
                            bool validated = default;
                            var name = string.Empty;
                            var id = string.Empty;
                            bool added = default;
                            // The device list is always created, so every parsed entry has a
                            // non-null Devices even when no devices element is present.
                            List<DeviceConfiguration> devices = new List<DeviceConfiguration>();

                            var attribute = cameraNode.Attributes.GetNamedItem("userName");
                            if (attribute != null)
                            {
                                userName = attribute.Value;
                                // The password attribute is read only when a userName attribute
                                // exists. Otherwise the password stays empty even if the XML
                                // contains one.
                                attribute = cameraNode.Attributes.GetNamedItem("password");
                                if (attribute != null)
                                    password = attribute.Value;
                            }

                            attribute = cameraNode.Attributes.GetNamedItem("driverPath");
                            if (attribute != null)
                                driverPath = attribute.Value;
                            attribute = cameraNode.Attributes.GetNamedItem("ipAddress");
                            if (attribute != null)
                                ipAddress = attribute.Value;
                            attribute = cameraNode.Attributes.GetNamedItem("validated");
                            // bool.Parse throws FormatException for anything other than "true" or
                            // "false" in any letter case, so a bad value aborts the whole parse.
                            if (attribute != null)
                                validated = bool.Parse(attribute.Value);
                            attribute = cameraNode.Attributes.GetNamedItem("cameraName");
                            if (attribute != null)
                                name = attribute.Value;
                            attribute = cameraNode.Attributes.GetNamedItem("id");
                            if (attribute != null)
                                id = attribute.Value;
                            attribute = cameraNode.Attributes.GetNamedItem("added");
                            if (attribute != null)
                                added = bool.Parse(attribute.Value);

                            // Both lookups are relative XPath queries, so they match only a direct
                            // devices child and the device elements directly under it.
                            var devicesNode = cameraNode.SelectSingleNode("devices");
                            if (devicesNode != null)
                            {
                                var deviceNodeSet = devicesNode.SelectNodes("device");
                                if(deviceNodeSet != null)
                                    foreach (XmlNode deviceNode in deviceNodeSet)
                                        devices.Add(DeviceConfiguration.DeviceFromXml(deviceNode));
                            }

                            // Id, Added and Devices are set through the initializer because the
                            // constructor takes only the first six values.
                            var camera = new HardwareConfiguration(userName, password, driverPath, ipAddress,
                                                                            validated, name)
                            {
                                Id = id,
                                Added = added,
                                Devices = devices,
                            };
                            result.Add(camera);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Checks if a string of Camera Configurations is empty
        /// </summary>
        public static bool IsEmpty(string cameraConfigurationsXml)
        {
            // The string is fully parsed, so a null or empty string returns true, while malformed
            // XML throws instead of returning a result.
            if (HardwareConfigurations.GetFromXml(cameraConfigurationsXml).Count == 0)
                return true;
            return false;
        }
    }

    /// <summary>
    /// CameraConfiguration class
    /// </summary>
    public class CameraConfiguration : DeviceConfiguration { }

    /// <summary>
    /// Microphone Configuration class
    /// </summary>
    public class MicrophoneConfiguration : DeviceConfiguration { }

    /// <summary>
    /// SpeakerConfiguration class
    /// </summary>
    public class SpeakerConfiguration : DeviceConfiguration { }

    /// <summary>
    /// Metadata Configuration class
    /// </summary>
    public class MetadataConfiguration : DeviceConfiguration { }

    /// <summary>
    /// Input Configuration class
    /// </summary>
    public class InputConfiguration : DeviceConfiguration { }

    /// <summary>
    /// Output Configuration class
    /// </summary>
    public class OutputConfiguration : DeviceConfiguration { }

    /// <summary>
    /// DeviceConfiguration class
    /// </summary>
    public class DeviceConfiguration
    {
        /// <summary>
        /// Name, Id, Added and Enabled are the values AppendXml writes and DeviceFromXml reads, one
        /// attribute each.
        /// </summary>
        public string Name { get; set; }
        public string Id { get; set; }
        public bool Added { get; set; }
        public bool Enabled { get; set; }
        
        public string ItemPath
        {
            get
            {
                // The item path is built from the factory's item-type name and the Id. For
                // example, a CameraConfiguration with Id "abc" gives "Camera[abc]". A plain
                // DeviceConfiguration instance makes GetType throw ArgumentException.
                return $"{DeviceConfigurationFactory.GetItemType(DeviceConfigurationFactory.GetType(this))}[{Id}]"; 
            }
        }

        /// <summary>
        /// Writes one device element under the given node with the attributes type, name, id, added
        /// and enabled, where type comes from the factory. The element is appended only after all
        /// of its attributes are set.
        /// </summary>
        public void AppendXml(XmlDocument doc, XmlNode node)
        {
            if (doc is null)
                throw new ArgumentNullException(nameof(doc));
            if (node is null)
                throw new ArgumentNullException(nameof(node));

            XmlNode deviceNode = doc.CreateNode(XmlNodeType.Element, "device", null);

            XmlNode attribute = doc.CreateNode(XmlNodeType.Attribute, "type", null);
            // This step throws ArgumentException before anything is appended when the instance is
            // not one of the six known subclasses.
            attribute.Value = DeviceConfigurationFactory.GetType(this);
            deviceNode.Attributes.SetNamedItem(attribute);

            attribute = doc.CreateNode(XmlNodeType.Attribute, "name", null);
            attribute.Value = this.Name;
            deviceNode.Attributes.SetNamedItem(attribute);

            attribute = doc.CreateNode(XmlNodeType.Attribute, "id", null);
            attribute.Value = this.Id;
            deviceNode.Attributes.SetNamedItem(attribute);

            attribute = doc.CreateNode(XmlNodeType.Attribute, "added", null);
            attribute.Value = this.Added.ToString();
            deviceNode.Attributes.SetNamedItem(attribute);

            attribute = doc.CreateNode(XmlNodeType.Attribute, "enabled", null);
            attribute.Value = this.Enabled.ToString();
            deviceNode.Attributes.SetNamedItem(attribute);

            node.AppendChild(deviceNode);
        }

        /// <summary>
        /// The type attribute decides which subclass is created, and the remaining attributes then
        /// fill in its properties. An unknown type string makes the factory throw
        /// ArgumentException.
        /// </summary>
        public static DeviceConfiguration DeviceFromXml(XmlNode deviceNode)
        {
            if (deviceNode is null)
                throw new ArgumentNullException(nameof(deviceNode));

            DeviceConfiguration result = null;

            XmlNode attribute = deviceNode.Attributes.GetNamedItem("type");
            if (attribute != null)
            {
                result = DeviceConfigurationFactory.GetDevice(attribute.Value);
            }
            attribute = deviceNode.Attributes.GetNamedItem("id");
            if (attribute != null)
            {
                result.Id = attribute.Value;
            }
            attribute = deviceNode.Attributes.GetNamedItem("name");
            if (attribute != null)
            {
                result.Name = attribute.Value;
            }
            attribute = deviceNode.Attributes.GetNamedItem("added");
            if (attribute != null)
            {
                // As with the camera flags, this accepts the "True" and "False" written by
                // AppendXml.
                result.Added = bool.Parse(attribute.Value);
            }
            attribute = deviceNode.Attributes.GetNamedItem("enabled");
            if (attribute != null)
            {
                result.Enabled = bool.Parse(attribute.Value);
            }

            return result;
        }
    }

    /// <summary>
    /// The switches below match these strings case-sensitively. They are the values stored in the
    /// XML type attribute, so changing one would stop existing XML from loading.
    /// </summary>
    public static class DeviceConfigurationFactory
    {
        const string _cameraType = "camera";
        const string _microphoneType = "microphone";
        const string _speakerType = "speaker";
        const string _metadataType = "metadata";
        const string _inputType = "inputevent";
        const string _outputType = "output";

        /// <summary>
        /// Maps a stored type string to its item-type name. For example, "inputevent" gives
        /// "InputEvent". Any other string, including one in different letter case such as "Camera",
        /// throws ArgumentException.
        /// </summary>
        public static string GetItemType(string type)
        {
            switch (type)
            {
                case _cameraType:
                    return "Camera";
                case _microphoneType:
                    return "Microphone";
                case _speakerType:
                    return "Speaker";
                case _metadataType:
                    return "Metadata";
                case _inputType:
                    return "InputEvent";
                case _outputType:
                    return "Output";
                default:
                    throw new ArgumentException("Invalid input type");
            }
        }

        /// <summary>
        /// Creates a new, empty instance of the subclass for a stored type string and throws
        /// ArgumentException for any other string.
        /// </summary>
        public static DeviceConfiguration GetDevice(string type)
        {
            switch (type)
            {
                case _cameraType:
                    return new CameraConfiguration();
                case _microphoneType:
                    return new MicrophoneConfiguration();
                case _speakerType:
                    return new SpeakerConfiguration();
                case _metadataType:
                    return new MetadataConfiguration();
                case _inputType:
                    return new InputConfiguration();
                case _outputType:
                    return new OutputConfiguration();
                default:
                    throw new ArgumentException("Invalid input type");
            }
        }

        /// <summary>
        /// The reverse of GetDevice. The checks use "is", so a class derived from one of these six
        /// subclasses matches its base class's branch.
        /// </summary>
        public static string GetType(DeviceConfiguration device)
        {
            if (device is CameraConfiguration)
            {
                return _cameraType;
            }
            else if (device is MicrophoneConfiguration)
            {
                return _microphoneType;
            }
            else if (device is SpeakerConfiguration)
            {
                return _speakerType;
            }
            else if (device is MetadataConfiguration)
            {
                return _metadataType;
            }
            else if (device is InputConfiguration)
            {
                return _inputType;
            }
            else if (device is OutputConfiguration)
            {
                return _outputType;
            }
            else
            {
                throw new ArgumentException("Invalid input type");
            }
        }
    }
}
