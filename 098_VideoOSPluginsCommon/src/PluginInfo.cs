using System;

namespace VideoOS.Plugins.Common
{
    /// <summary>
    /// Identifies a plug-in: its id, display name, license type and the kind and name of its
    /// stored configuration.
    /// </summary>
    public class PluginInfo
    {
        public Guid Id { get; }
        public string Name { get; }
        public string LicenseType { get; }
        public Guid ConfigurationKind { get; }
        public string ConfigurationName { get; }

        public PluginInfo(Guid id, string name, string licenseType, Guid configurationKind, string configurationName)
        {
            Id = id;
            Name = name;
            LicenseType = licenseType;
            ConfigurationKind = configurationKind;
            ConfigurationName = configurationName;
        }
    }
}
