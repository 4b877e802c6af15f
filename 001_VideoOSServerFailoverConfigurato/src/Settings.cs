/*
 * Keeps the wizard's choices (maintenance mode, HTTPS, primary node, external SQL) in
 * failoverwizard.json under the common application data folder. Load returns defaults with every
 * flag false when the file is absent, and deserializes it otherwise; both Load and Save log
 * failures and rethrow. The private Log is attached after loading and is not serialized, so Save
 * relies on an instance obtained from Load.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using VideoOS.Diagnostics.Logging;
using VideoOS.Utilities.Validation;

namespace VideoOS.Server.Failover.Configurator
{
    internal class Settings
    {
        private static string SettingsPath => Path.Combine(ProductLocationHelper.CommonApplicationDataFolder, @"failoverwizard.json");
        
        private ILog Log { get; set; }

        [JsonProperty]
        public bool MaintenanceMode { get; set; }

        [JsonProperty]
        public bool IsHttps { get; set; }
        
        [JsonProperty]
        public bool IsPrimary { get; set; }
        
        [JsonProperty]
        public bool IsExternalSqlSetup { get; set; }
        
        public static Settings Load(ILog log)
        {
            log.NullCheck();
            if (!File.Exists(SettingsPath))
            {
                return new Settings { Log = log };
            }

            try
            {
                // A field absent from the JSON leaves that flag at its default of false.
                var result = JsonConvert.DeserializeObject<Settings>(File.ReadAllText(SettingsPath));
                result.Log = log;
                return result;
            }
            catch (Exception ex)
            {
                log.LogError("Error loading wizard configuration. {0}", ex.Message);
                throw;
            }
        }
        
        private Settings()
        { }

        public void Save()
        {
            try
            {
                string data = JsonConvert.SerializeObject(this);
                // WriteAllText replaces the whole file and throws if the folder does not exist;
                // that error is logged and rethrown.
                File.WriteAllText(SettingsPath, data);
            }
            catch (Exception ex)
            {
                Log.LogError("Error saving wizard configuration. {0}", ex.Message);
                throw;
            }
        }
    }
}
