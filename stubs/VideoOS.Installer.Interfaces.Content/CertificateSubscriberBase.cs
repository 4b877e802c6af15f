// Stand-in for the installer framework's VideoOS.Installer.Interfaces.Content: the base of a plug-in's subscription
// to the certificate page. BeforeActivate keeps the installer data as Parameters (a missing key reads as null) and
// shows the page; CollectParameters returns the enable / thumbprint values chosen for each group.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using VideoOS.Installer.Interfaces.Logging;

namespace VideoOS.Installer.Interfaces.Content
{
    public abstract class CertificateSubscriberBase : IWizardCommonPageSubscription<CertificatePageContent>
    {
        protected CertificateSubscriberBase(ILog log)
        {
            Log = log;
        }

        protected ILog Log { get; }

        public ParameterLookup Parameters { get; } = new ParameterLookup();

        public abstract Guid Id { get; }

        public abstract CertificatePageContent GetContent();

        public virtual bool BeforeActivate(Dictionary<string, string> parameters)
        {
            Parameters.Set(parameters);
            return true;
        }

        public virtual Dictionary<string, string> CollectParameters(CertificatePageContent content)
        {
            var result = new Dictionary<string, string>();
            foreach (var group in content?.ServerCertificateGroups ?? new List<ServerCertificateGroup>())
            {
                var legacy = group.LegacyEncryption;
                if (!legacy.HasValue)
                {
                    continue;
                }
                if (!string.IsNullOrEmpty(group.EnableEncryptionParameter))
                {
                    result[group.EnableEncryptionParameter] = legacy.IsEncrypted ? "true" : "false";
                }
                if (legacy.IsEncrypted && !string.IsNullOrEmpty(group.CertificateThumbprintParameter))
                {
                    result[group.CertificateThumbprintParameter] = legacy.Thumbprint;
                }
                Log?.LogWrite(group.Title + ": " + legacy, TraceEventType.Information);
            }
            return result;
        }

        /// <summary>The installer data as the page got it; an unknown key gives null.</summary>
        public class ParameterLookup
        {
            private Dictionary<string, string> _values = new Dictionary<string, string>();

            public string this[string key] => key != null && _values.TryGetValue(key, out string value) ? value : null;

            internal void Set(Dictionary<string, string> values) => _values = values ?? new Dictionary<string, string>();
        }
    }
}
