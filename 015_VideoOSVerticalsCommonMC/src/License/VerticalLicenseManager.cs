/*
 * Aggregates license state for a whole vertical through one BundleLicenseManager per bundle. All
 * of them share the single PlatformProvider and LicenseWrapper created here. The class flattens
 * license requests across bundles and lets callers look up a bundle's manager by id.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using VideoOS.Platform.License;
using VideoOS.Plugins.Common.License;
using VideoOS.Plugins.Common.Platform;
using VideoOS.UI.Common.WPF.Annotations;

namespace VideoOS.Verticals.Common.MC.License
{
    public sealed class VerticalLicenseManager
    {
        private readonly IEnumerable<BundleLicenseManager> _bundleLicenseManagers;

        public IVerticalAdmin Vertical { get; }

        /// <summary>
        /// All on an empty sequence is true, so a vertical with no bundles counts as licensed,
        /// unlike a bundle with no plugins.
        /// </summary>
        public bool IsLicensed => _bundleLicenseManagers.All(x => x.IsLicensed);

        public VerticalLicenseManager([NotNull] IVerticalAdmin vertical)
        {
            Vertical = vertical;
            var platformProvider = new PlatformProvider();
            var licenseWrapper = new LicenseWrapper(platformProvider);
            // Deferred, so each loop or lookup creates new BundleLicenseManager instances, and
            // GetBundleLicenseManager returns a different object on each call.
            _bundleLicenseManagers = Vertical.Bundles
                .Select(x => new BundleLicenseManager(x, licenseWrapper, platformProvider));
        }

        public Collection<LicenseInformation> GetLicenseRequests()
        {
            var licenseRequests = new Collection<LicenseInformation>();
            foreach (var bundleManager in _bundleLicenseManagers)
            {
                foreach (var request in bundleManager.GetLicenseRequests())
                {
                    licenseRequests.Add(request);
                }
            }
            return licenseRequests;
        }

        public bool IsBundleLicensed(System.Guid bundleId)
        {
            return GetBundleLicenseManager(bundleId)?.IsLicensed ?? false;
        }

        public BundleLicenseManager GetBundleLicenseManager(System.Guid bundleId)
        {
            return _bundleLicenseManagers.FirstOrDefault(x => x.Bundle.Id == bundleId);
        }
    }
}
