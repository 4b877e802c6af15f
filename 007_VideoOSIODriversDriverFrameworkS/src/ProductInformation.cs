using System;

namespace VideoOS.IO.Drivers.DriverFrameworkShared
{
    /// <summary>
    /// Product Information supported by this driver configuration
    /// </summary>
    [Serializable]
    public class ProductInformation
    {
        /// <summary>
        /// Gets or sets the hardware unique identifier - retrieved from the driver process.
        /// </summary>
        /// <value>
        /// The hardware unique identifier.
        /// </value>
        public Guid HardwareId { get; set; }

        /// <summary>
        /// Gets or sets the full name of the product.
        /// </summary>
        /// <value>
        /// The full name of the product.
        /// </value>
        public string ProductName { get; set; }

        /// <summary>
        /// Gets or sets the product version.
        /// </summary>
        /// <value>
        /// The product version.
        /// </value>
        public string ProductVersion { get; set; }

        /// <summary>
        /// Gets or sets the product unique id.
        /// </summary>
        /// <value>
        /// The product unique id.
        /// </value>
        public Guid ProductId { get; set; }

        /// <summary>
        /// Gets or sets the MAC address the driver has queried or worked with in the communication with the hardware.
        /// </summary>
        /// <value>
        /// The mac address.
        /// </value>
        public string MacAddress { get; set; }

        /// <summary>
        /// Gets or sets the firmware version.
        /// </summary>
        /// <value>
        /// The firmware version.
        /// </value>
        public string FirmwareVersion { get; set; }

        /// <summary>
        /// Gets or sets the firmware that is currently used by the hardware.
        /// </summary>
        /// <value>
        /// The firmware.
        /// </value>
        public string Firmware { get; set; }

        /// <summary>
        /// Gets or sets the name of the hardware - representing the raw hardware type.
        /// </summary>
        /// <value>
        /// The name of the hardware.
        /// </value>
        public string HardwareName { get; set; }

        /// <summary>
        /// Gets or sets the serial number that identifies the hardware.
        /// </summary>
        /// <value>
        /// The serial number.
        /// </value>
        public string SerialNumber { get; set; }

    }
}
