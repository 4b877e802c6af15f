using System;
using System.Collections.Generic;

namespace VideoOS.IO.Drivers.DriverFrameworkShared
{
    /// <summary>
    /// Information retrieved from Plugin Driver by loader
    /// </summary>
    [Serializable]
    public class SchemeInformation
    {
        /// <summary>
        /// The driver scheme name.
        /// </summary>
        public string SchemeName { get; set; }

        /// <summary>
        /// Gets the scheme parameters.
        /// </summary>
        /// <value>
        /// The scheme parameters.
        /// </value>
        public Dictionary<string, string> SchemeParameters { get; } = new Dictionary<string, string>();
    }
}
