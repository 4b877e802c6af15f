// The transaction add-on's licensing (VideoOS.Transact.Common.Licensing): each source takes one licence of the
// granted count, in the order the sources were registered. The count comes from the host's licence query only.
using System;
using System.Collections.Generic;
using System.Linq;
using VideoOS.Platform;
using VideoOS.Platform.License;
using VideoOS.Transact.Common.Configuration;

namespace VideoOS.Transact.Common.Licensing
{
    public class LicenseManager
    {
        public const string SourceLicenseType = "TransactSource";

        /// <summary>The product code of the corporate edition.</summary>
        private const string CorporateProductCode = "XPCO";

        private readonly List<Guid> _sources = new List<Guid>();
        private LicenseInformation _license;

        /// <summary>Corporate editions show no version and stay out of the about box.</summary>
        public static bool IsCorporateSku => EnvironmentManager.Instance.SystemLicense?.ProductCode == CorporateProductCode;

        /// <summary>Reads the granted licence (none: unlicensed) and forgets earlier registrations.</summary>
        public void Init(bool administration)
        {
            _license = Platform.License.LicenseManager.Instance.GetLicenseInformation(Constants.TransactPluginId, SourceLicenseType);
            lock (_sources) _sources.Clear();
        }

        private int Granted => _license == null || (_license.TrialMode && _license.Expire < DateTime.Now) ? 0 : _license.Counter;

        public int AvailableLicenses
        {
            get { lock (_sources) return Math.Max(0, Granted - _sources.Count); }
        }

        /// <summary>The request the host shows in its licence overview: the granted count and the sources that use it.</summary>
        public LicenseInformation LicenseRequest
        {
            get
            {
                lock (_sources)
                    return new LicenseInformation
                    {
                        PluginId = Constants.TransactPluginId,
                        LicenseType = SourceLicenseType,
                        Counter = Granted,
                        CounterUsed = Math.Min(Granted, _sources.Count),
                        ItemIdentifications = new System.Collections.ObjectModel.Collection<LicenseItem>(_sources.Select(id => new LicenseItem { Id = id.ToString() }).ToList())
                    };
            }
        }

        public void RegisterConfiguration(IEnumerable<Item> items)
        {
            foreach (var item in items) RegisterSource(item);
        }

        public void RegisterSource(Item source)
        {
            lock (_sources)
                if (!_sources.Contains(source.FQID.ObjectId)) _sources.Add(source.FQID.ObjectId);
        }

        public void UnregisterSource(Guid sourceId)
        {
            lock (_sources) _sources.Remove(sourceId);
        }

        /// <summary>A source is licensed while it is among the first registered sources that the granted count covers.</summary>
        public void ApplyLicense(TransactSourceItem source)
        {
            lock (_sources)
            {
                var index = _sources.IndexOf(source.FQID.ObjectId);
                source.IsLicensed = index >= 0 && index < Granted;
                source.LicenseExpirationDate = source.IsLicensed && _license.TrialMode ? _license.Expire : DateTime.MaxValue;
            }
        }
    }
}
