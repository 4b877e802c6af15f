// Stands in for the host SDK (VideoOS.Platform.Background): the base the host runs background plug-ins from.
using System;
using System.Collections.Generic;

namespace VideoOS.Platform.Background
{
    public abstract class BackgroundPlugin
    {
        public abstract Guid Id { get; }
        public abstract string Name { get; }
        public abstract void Init();
        public abstract void Close();
        public virtual List<EnvironmentType> TargetEnvironments => new List<EnvironmentType> { EnvironmentType.Service };

        // The plug-in's properties as the host stores them for it (by plug-in id, in memory): LoadProperties reads the
        // stored set, SaveProperties stores the set that SetProperty changed.
        private static readonly Dictionary<Guid, Dictionary<string, string>> _stored = new Dictionary<Guid, Dictionary<string, string>>();
        private Dictionary<string, string> _properties = new Dictionary<string, string>();
        public void LoadProperties(bool refresh) { lock (_stored) _properties = _stored.TryGetValue(Id, out var p) ? new Dictionary<string, string>(p) : new Dictionary<string, string>(); }
        public string GetProperty(string key) => _properties.TryGetValue(key, out var value) ? value : null;
        public void SetProperty(string key, string value) { _properties[key] = value; }
        public void SaveProperties() { lock (_stored) _stored[Id] = new Dictionary<string, string>(_properties); }
    }
}
