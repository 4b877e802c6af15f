using VideoOS.Plugins.Blurring.Common.Resources;
using System;
using System.Collections.Generic;
using System.Globalization;
using VideoOS.Plugins.Common.Settings;
using VideoOS.Platform;

namespace VideoOS.Plugins.Blurring.Common.Domain
{
    /// <summary>
    /// Configurations class for the Blurring plug-in
    /// </summary>
    public sealed class BlurringConfiguration : PluginConfiguration
    {
        /// <summary>
        /// Key for storing view timeout
        /// </summary>
        public const string TimeoutSettingKey = "Timeout";

        /// <summary>
        /// Default value (in minutes) for timeout.
        /// </summary>
        public const int DefaultTimeoutMinutes = 5;

        /// <summary>
        /// The minimum allowed value (in minutes) for timeout.
        /// </summary>
        public const int MinimumTimeOutMinutes = 1;

        /// <summary>
        /// The maximum allowed value (in minutes) for timeout.
        /// </summary>
        public const int MaximumTimeoutMinutes = 9999;

        /// <summary>
        /// TimeSpan for default time out
        /// </summary>
        public TimeSpan DefaultTimeout => TimeSpan.FromMinutes(DefaultTimeoutMinutes);

        /// <summary>
        /// Timeout after which the working mode of the blurred views will be changed to show blurred videos.
        /// </summary>
        public TimeSpan Timeout
        {            
            // The value is kept as the TimeSpan string form and parsed back, so five minutes reads
            // as "00:05:00". A stored string that TimeSpan.Parse cannot read throws here instead
            // of falling back to the default.
            get => GetTimeSpanProperty(TimeoutSettingKey, DefaultTimeout);
            // Nothing here checks the minimum and maximum minute constants, so callers must keep
            // values within 1 to 9999 minutes.
            set => SetProperty(TimeoutSettingKey, value);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BlurringConfiguration"/> class.
        /// </summary>
        /// <param name="pluginId">the id of the plug-in this configuration is for</param>
        /// <param name="bundleId">the bundle id of the plug-in this configuration is for</param>
        /// <param name="kind">the kind of the configuration</param>
        public BlurringConfiguration(Guid pluginId, Guid bundleId, Guid kind)
            : base(pluginId, bundleId, kind)
        {            
            // A new configuration stores the default at once, so a freshly created configuration
            // always carries a five-minute timeout rather than no value.
            SetProperty(TimeoutSettingKey, DefaultTimeout);
        }

        /// <summary>
        /// Initializes a new instance of the 
        /// <see cref="BlurringConfiguration"/> class.
        /// </summary>
        /// <param name="item">View item to fetch camera Blurring configurations from</param>
        public BlurringConfiguration(Item item) : base(item)
        {
        }

        /// <summary>
        /// Returns the name corresponding to the plug-in. 
        /// </summary>
        /// <remarks>
        /// This name will show up in log messages to give a reference which 
        /// configurations are logged.
        /// </remarks>
        /// <returns>Name of configurations</returns>
        protected override string GetName()
        {
            // The plug-in display name is reused so that log messages point to this plug-in.
            return CommonStrings.BlurringPluginName;
        }

        /// <summary>
        /// Return reporting properties
        /// </summary>
        /// <returns></returns>
        protected override Dictionary<string, string> GetReportProperties()
        {
            Dictionary<string, string> properties = new Dictionary<string, string>();

            // TotalMinutes is a double, so 90 seconds reports as "1.5" followed by the units text.
            // The invariant culture keeps the decimal point the same whatever the user's locale.
            properties.Add(key: CommonStrings.BlurringTimerSettingName, 
                value: Timeout.TotalMinutes.ToString(CultureInfo.InvariantCulture) + " " + CommonStrings.BlurringTimerSettingUnits);
            return properties;
        }

        /// <summary>
        /// Get the property.
        /// </summary>
        /// <param name="key">The name of the property.</param>
        /// <param name="defaultValue">The default value of the property. This value will be return if the property is not found.</param>
        /// <returns>The property.</returns>
        private TimeSpan GetTimeSpanProperty(string key, TimeSpan defaultValue = default(TimeSpan))
        {
            // The default is turned into a string only so that it can go through the string-based
            // property store; the value that comes back is parsed the same way as a stored one.
            return TimeSpan.Parse(GetProperty(key, defaultValue.ToString()));
        }
    }
}
