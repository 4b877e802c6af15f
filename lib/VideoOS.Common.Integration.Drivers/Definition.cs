using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using VideoOS.Common.Integration.Definition.Schema;

namespace VideoOS.Common.Integration.Definition.Schema
{
    /// <summary>One named value of a settings section.</summary>
    public class settingType
    {
        [XmlAttribute] public string name;
        [XmlAttribute] public string value;
    }

    /// <summary>The settings of one section: "hardware", or a device or stream by its hwid.</summary>
    public class settingsType
    {
        [XmlAttribute] public string hwid;
        [XmlElement("setting")] public settingType[] setting;
    }

    /// <summary>Which class of the driver assembly implements a hardware, device or stream.</summary>
    public class implementationType
    {
        [XmlAttribute("class")] public string @class;
    }

    public class streamType
    {
        [XmlAttribute] public string hwid;
        [XmlAttribute] public string name;
        [XmlAttribute("class")] public string @class;
    }

    public class deviceType
    {
        [XmlAttribute] public string hwid;
        [XmlAttribute] public string name;
        [XmlAttribute("class")] public string @class;
        [XmlElement("stream")] public streamType[] stream;
    }

    public class hardwareType
    {
        [XmlElement] public implementationType implementation;
        [XmlElement("device")] public deviceType[] device;

        /// <summary>Takes the implementation of the hardware from another definition (the recorder's activation request).</summary>
        public void InitializeImplementationDetails(hardwareType other)
        {
            if (other?.implementation != null)
                implementation = other.implementation;
        }
    }

    /// <summary>The root of a driver definition: its hardware, its fixed properties and the default settings.</summary>
    [XmlRoot("driver")]
    public class driverType
    {
        [XmlAttribute] public int number;
        [XmlElement] public hardwareType hardware;
        [XmlElement("properties")] public settingsType[] properties;
        [XmlElement("settings")] public settingsType[] settings;

        /// <summary>A property of the "hardware" section; null when it is not there.</summary>
        public settingType FindHardwareSettingByName(string name)
        {
            return properties?.Where(p => p.hwid == "hardware").SelectMany(p => p.setting ?? new settingType[0]).FirstOrDefault(s => s.name == name);
        }
    }
}

namespace VideoOS.Common.Integration.Definition
{
    /// <summary>A driver definition (XML, root &lt;driver&gt;): what the hardware holds and the defaults of its settings.</summary>
    public class MainDefinition
    {
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(driverType));

        public MainDefinition(driverType definition)
        {
            Base = definition ?? throw new ArgumentNullException(nameof(definition));
            if (Base.hardware == null) Base.hardware = new hardwareType();
            HardwareDefinition = new HardwareDefinition(Base.hardware);
        }

        public driverType Base { get; }

        public HardwareDefinition HardwareDefinition { get; }

        public static MainDefinition LoadXml(string xml)
        {
            using (var reader = new StringReader(xml))
                return new MainDefinition((driverType)Serializer.Deserialize(reader));
        }

        public static MainDefinition LoadFromFile(string fileName)
        {
            return LoadXml(File.ReadAllText(fileName));
        }

        public string SaveAsXml()
        {
            using (var writer = new StringWriter())
            {
                Serializer.Serialize(writer, Base);
                return writer.ToString();
            }
        }

        /// <summary>The default settings of one section (hwid).</summary>
        public IDictionary<string, string> DefaultSettings(string hwid)
        {
            return (Base.settings ?? new settingsType[0]).Where(s => s.hwid == hwid).SelectMany(s => s.setting ?? new settingType[0])
                .ToDictionary(s => s.name, s => s.value);
        }
    }

    public class HardwareDefinition
    {
        public HardwareDefinition(hardwareType hardware)
        {
            Base = hardware;
        }

        public hardwareType Base { get; }

        public IEnumerable<DeviceDefinition> Devices => (Base.device ?? new deviceType[0]).Select(d => new DeviceDefinition(d));
    }

    /// <summary>A device of the hardware; its hwid is "&lt;kind&gt;:&lt;group&gt;.&lt;index&gt;", e.g. "device:8.0".</summary>
    public class DeviceDefinition
    {
        public DeviceDefinition(deviceType device)
        {
            Base = device;
        }

        public deviceType Base { get; }

        public string Hwid => Base.hwid;

        public int Index => int.Parse(Base.hwid.Substring(Base.hwid.LastIndexOf('.') + 1), System.Globalization.CultureInfo.InvariantCulture);

        public IEnumerable<StreamHwid> Streams => (Base.stream ?? new streamType[0]).Select(s => new StreamHwid(s.hwid, s.name, s.@class));
    }

    /// <summary>A stream of a device, by its hwid.</summary>
    public class StreamHwid
    {
        public StreamHwid(string hwid, string name, string className)
        {
            Hwid = hwid;
            Name = name;
            ClassName = className;
        }

        public string Hwid { get; }

        public string Name { get; }

        public string ClassName { get; }
    }
}
