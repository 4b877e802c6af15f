using System;
using System.Configuration;

namespace VideoOS.Utilities.Configuration
{
    public interface IConfigurationFileController
    {
        /// <summary>The appSettings value as a URI; null when the key is missing or empty.</summary>
        Uri GetUriAppSetting(string key);

        /// <summary>Sets the appSettings value, adding the key when missing, and saves the file.</summary>
        void SetOrUpdateAppSetting(string key, string value);
    }

    /// <summary>
    /// Reads and writes the appSettings of one .config file.
    /// </summary>
    public class ConfigurationFileController : IConfigurationFileController
    {
        private readonly string _configFilePath;

        public ConfigurationFileController(string configFilePath)
        {
            _configFilePath = configFilePath ?? throw new ArgumentNullException(nameof(configFilePath));
        }

        public Uri GetUriAppSetting(string key)
        {
            string value = Open().AppSettings.Settings[key]?.Value;
            return string.IsNullOrEmpty(value) ? null : new Uri(value);
        }

        public void SetOrUpdateAppSetting(string key, string value)
        {
            var configuration = Open();
            var setting = configuration.AppSettings.Settings[key];
            if (setting == null)
                configuration.AppSettings.Settings.Add(key, value);
            else
                setting.Value = value;
            configuration.Save(ConfigurationSaveMode.Modified);
        }

        private System.Configuration.Configuration Open()
        {
            return ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = _configFilePath }, ConfigurationUserLevel.None);
        }
    }
}
