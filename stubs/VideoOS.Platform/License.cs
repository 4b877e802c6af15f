// Stands in for the host SDK (VideoOS.Platform.License): the host's licence store as a plug-in sees it.
// A plug-in licence query answers unlicensed (no information) unless a test sets one with SetLicenseInformation.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace VideoOS.Platform.License
{
    [Serializable]
    public class LicenseItem
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public bool ItemTrial { get; set; }
        public DateTime ItemTrialEnd { get; set; }
    }

    [Serializable]
    public class LicenseInformation
    {
        public Guid PluginId { get; set; }
        public string LicenseType { get; set; }
        public string Name { get; set; }
        public int Counter { get; set; }
        public int CounterUsed { get; set; }
        public bool TrialMode { get; set; }
        public DateTime Expire { get; set; }
        public Collection<LicenseItem> ItemIdentifications { get; set; } = new Collection<LicenseItem>();
        public string CustomData { get; set; }
    }

    public class SystemLicense
    {
        public string ProductCode { get; set; } = "0";
        public DateTime Expire { get; set; } = DateTime.MinValue;
    }

    public class LicenseManager
    {
        private static LicenseManager _instance;
        private readonly Dictionary<string, LicenseInformation> _granted = new Dictionary<string, LicenseInformation>();
        private readonly Dictionary<string, LicenseInformation> _saved = new Dictionary<string, LicenseInformation>();
        public static LicenseManager Instance { get => _instance ?? (_instance = new LicenseManager()); set => _instance = value; }

        private static string Key(Guid pluginId, string licenseType) => pluginId + "/" + licenseType;

        /// <summary>The granted licence, or null (unlicensed) when none was set.</summary>
        public LicenseInformation GetLicenseInformation(Guid pluginId, string licenseType)
        {
            lock (_granted) return _granted.TryGetValue(Key(pluginId, licenseType), out var l) ? l : null;
        }

        /// <summary>Stores a plug-in's request or device list; it grants nothing.</summary>
        public void SaveLicenseInformation(LicenseInformation licenseInformation)
        {
            lock (_granted) _saved[Key(licenseInformation.PluginId, licenseInformation.LicenseType)] = licenseInformation;
        }

        public LicenseInformation GetSavedLicenseInformation(Guid pluginId, string licenseType)
        {
            lock (_granted) return _saved.TryGetValue(Key(pluginId, licenseType), out var l) ? l : null;
        }

        /// <summary>For tests only: grant a licence.</summary>
        public void SetLicenseInformation(LicenseInformation licenseInformation)
        {
            lock (_granted) _granted[Key(licenseInformation.PluginId, licenseInformation.LicenseType)] = licenseInformation;
        }
    }
}
