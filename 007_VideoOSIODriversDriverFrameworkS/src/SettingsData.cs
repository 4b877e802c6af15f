using System;

namespace VideoOS.IO.Drivers.DriverFrameworkShared
{
    /// <summary>
    /// Configuration data to setup connection with hardware - shared properties of the hardware as such
    /// </summary>
    [Serializable]
    public class HardwareSetting
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HardwareSetting"/> class.
        /// </summary>
        public HardwareSetting()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HardwareSetting"/> class.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public HardwareSetting(string key, string value)
        {
            // The key and the value are stored as given. Null or duplicate keys are not rejected
            // here, so consumers have to decide how to handle them.
            Key = key;
            // All values travel as strings. Any conversion to a number or a flag is left to the
            // driver that reads them.
            Value = value;
        }

        /// <summary>
        /// Gets or sets the name of the property.
        /// </summary>
        /// <value>
        /// The name of the property.
        /// </value>
        public string Key { get; set; }

        /// <summary>
        /// Gets or sets the value of the property.
        /// </summary>
        /// <value>
        /// The property value.
        /// </value>
        public string Value { get; set; }
    }

    /// <summary>
    /// Configuration data to setup connection with hardware - device specific setting
    /// </summary>
    [Serializable]
    public class DeviceSetting
    {
        /// <summary>
        /// Gets or sets the device id.
        /// </summary>
        /// <value>
        /// The device id.
        /// </value>
        public string DeviceId { get; set; }

        /// <summary>
        /// Gets or sets the name of the property.
        /// </summary>
        /// <value>
        /// The name of the property.
        /// </value>
        public string Key { get; set; }

        /// <summary>
        /// Gets or sets the value of the property.
        /// </summary>
        /// <value>
        /// The property value.
        /// </value>
        public string Value { get; set; }
    }


    /// <summary>
    /// Configuration data to setup connection with hardware - stream specific setting
    /// </summary>
    [Serializable]
    public class StreamSetting
    {
        /// <summary>
        /// Gets or sets the device id this stream belongs to - will be null if this is a driver stream.
        /// </summary>
        /// <value>
        /// The device id.
        /// </value>
        public string DeviceId { get; set; }

        /// <summary>
        /// Gets or sets id of the stream.
        /// </summary>
        /// <value>
        /// Stream id.
        /// </value>
        public Guid StreamId { get; set; }


        /// <summary>
        /// Gets or sets the name of the property.
        /// </summary>
        /// <value>
        /// The name of the property.
        /// </value>
        public string Key { get; set; }

        /// <summary>
        /// Gets or sets the value of the property.
        /// </summary>
        /// <value>
        /// The property value.
        /// </value>
        public string Value { get; set; }
    }

    /// <summary>
    /// Configuration data to setup connection with hardware - metadata stream type specific setting
    /// </summary>
    [Serializable]
    public class MetadataSetting
    {

        /// <summary>
        /// Gets or sets the device id this metadata belongs to - will be null if this is a driver metadata.
        /// </summary>
        /// <value>
        /// The device id.
        /// </value>
        public string DeviceId { get; set; }

        /// <summary>
        /// Gets or sets the stream id - on which stream this metadata is published on.
        /// </summary>
        /// <value>
        /// The stream id.
        /// </value>
        public Guid StreamId { get; set; }

        /// <summary>
        /// Gets or sets the type of the metadata.
        /// </summary>
        /// <value>
        /// The type of the metadata.
        /// </value>
        public Guid MetadataType { get; set; }

        /// <summary>
        /// Gets or sets the name of the property.
        /// </summary>
        /// <value>
        /// The name of the property.
        /// </value>
        public string Key { get; set; }

        /// <summary>
        /// Gets or sets the value of the property.
        /// </summary>
        /// <value>
        /// The property value.
        /// </value>
        public string Value { get; set; }
    }

    /// <summary>
    /// Configuration data sent from driver to setup connection with hardware
    /// </summary>
    [Serializable]
    public class SetupField
    {
        /// <summary>
        /// Gets or sets the field key.
        /// </summary>
        /// <value>
        /// The key.
        /// </value>
        public string Key { get; set; }

        /// <summary>
        /// Gets or sets the display name of the property.
        /// </summary>
        /// <value>
        /// The display name of the property.
        /// </value>
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets the reference id.
        /// </summary>
        /// <value>
        /// The reference id.
        /// </value>
        public string ReferenceId { get; set; }

        /// <summary>
        /// Gets or sets the display name reference id.
        /// </summary>
        /// <value>
        /// The display name reference id.
        /// </value>
        public string DisplayNameReferenceId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="SetupField"/> is read only.
        /// </summary>
        /// <value>
        ///   <c>true</c> if read only; otherwise, <c>false</c>.
        /// </value>
        public bool ReadOnly { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="SetupField"/> is visible.
        /// </summary>
        /// <value>
        ///   <c>true</c> if visible; otherwise, <c>false</c>.
        /// </value>
        public bool Visible { get; set; }

        /// <summary>
        /// Gets or sets the default value.
        /// </summary>
        /// <value>
        /// The default value.
        /// </value>
        public string DefaultValue { get; set; }

        /// <summary>
        /// Gets or sets the type of the field - can be DisplayString, DisplayDouble, DisplayUrl, DisplayInteger, DisplayString, DisplayPassword, DisplayCheckBox, DisplayEnum, DisplayMultiValue.
        /// </summary>
        /// <value>
        /// The type of the field.
        /// </value>
        public string FieldType { get; set; }

        /// <summary>
        /// Gets or sets the enum options.
        /// </summary>
        /// <value>
        /// The enum options.
        /// </value>
        public System.Collections.Generic.ICollection<EnumOption> EnumOptions { get; set; }

        /// <summary>
        /// Gets or sets the minimum int value.
        /// </summary>
        /// <value>
        /// The minimum int value.
        /// </value>
        public long MinIntValue { get; set; }

        /// <summary>
        /// Gets or sets the maximum int value.
        /// </summary>
        /// <value>
        /// The maximum int value.
        /// </value>
        public long MaxIntValue { get; set; }

        /// <summary>
        /// Gets or sets the int resolution.
        /// </summary>
        /// <value>
        /// The int resolution.
        /// </value>
        public long IntResolution { get; set; }

        /// <summary>
        /// Gets or sets the minimum double value.
        /// </summary>
        /// <value>
        /// The minimum double value.
        /// </value>
        public double MinDoubleValue { get; set; }

        /// <summary>
        /// Gets or sets the maximum double value.
        /// </summary>
        /// <value>
        /// The maximum double value.
        /// </value>
        public double MaxDoubleValue { get; set; }

        /// <summary>
        /// Gets or sets the double resolution.
        /// </summary>
        /// <value>
        /// The double resolution.
        /// </value>
        public double DoubleResolution { get; set; }

        /// <summary>
        /// Gets or sets the streams.
        /// </summary>
        /// <value>
        /// The streams.
        /// </value>
        public System.Collections.Generic.ICollection<StreamDefinition> Streams { get; set; }
    }

    /// <summary>
    /// There can be many DisplayXXXXXEnum objects that use this object
    /// </summary>
    [Serializable]
    public class EnumOption
    {
        /// <summary>
        /// Gets or sets the enum key.
        /// </summary>
        /// <value>
        /// The key.
        /// </value>
        public string Key { get; set; }

        /// <summary>
        /// Gets or sets the display name.
        /// </summary>
        /// <value>
        /// The name of the display.
        /// </value>
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets the reference id.
        /// </summary>
        /// <value>
        /// The reference id.
        /// </value>
        public Guid ReferenceId { get; set; }

        /// <summary>
        /// Gets or sets the display name reference id.
        /// </summary>
        /// <value>
        /// The display name reference id.
        /// </value>
        public Guid DisplayNameReferenceId { get; set; }
    }

    /// <summary>
    /// A Stream definition
    /// </summary>
    [Serializable]
    public class StreamDefinition
    {
        /// <summary>
        /// Gets or sets the display name.
        /// </summary>
        /// <value>
        /// The name of the display.
        /// </value>
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets the reference id.
        /// </summary>
        /// <value>
        /// The reference id.
        /// </value>
        public string ReferenceId { get; set; }

        /// <summary>
        /// Gets or sets the type of the stream.
        /// </summary>
        /// <value>
        /// The type of the stream. Can be "Video", "Audio", "AudioCapture", "Metadata".
        /// </value>
        public string StreamType { get; set; }
        /// <summary>
        /// Gets or sets the metadata support definitions.
        /// </summary>
        /// <value>
        /// The metadata support definitions.
        /// </value>
        public System.Collections.Generic.ICollection<MetadataSupport> MetadataSupport { get; set; }

        /// <summary>
        /// Gets or sets the settings.
        /// </summary>
        /// <value>
        /// The settings.
        /// </value>
        public System.Collections.Generic.IDictionary<string, string> Settings { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether stream supports playback.
        /// </summary>
        /// <value>
        ///   <c>true</c> if  [remote playback support]; otherwise, <c>false</c>.
        /// </value>
        public bool RemotePlaybackSupport { get; set; }
    }

    /// <summary>
    /// Stream data with name, id and properties
    /// </summary>
    [Serializable]
    public class StreamDataType
    {
        /// <summary>
        /// Gets or sets the name of the stream.
        /// </summary>
        /// <value>
        /// The name of the stream.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the stream id.
        /// </summary>
        /// <value>
        /// The stream id.
        /// </value>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the properties.
        /// </summary>
        /// <value>
        /// The properties.
        /// </value>
        public System.Collections.Generic.Dictionary<string, string> Properties { get; set; }
    }

    /// <summary>
    /// Supported products
    /// </summary>
    [Serializable]
    public class SupportedProductInformation
    {
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>
        /// The id.
        /// </value>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }
    }
}
