/*
 * Keeps a cached yes/no answer on whether the Management Server's license covers Incident Manager.
 * InitVerifyLicenseValidationStatus must be called once first: it stores the registry, web client,
 * logger and OEM services, reads the server address and runs a first check synchronously.
 * StartVerifyLicenseValidationStatusAsync then repeats the check on a background task every
 * interval until StopVerifyLicenseValidationStatus cancels it, and IsLicenseValid reads the latest
 * result. Each check rereads the address from the registry, asks the server's REST API for its
 * sites, then for the first site's installed products, and looks for the Incident Manager entry
 * and its expiration date. Separate reader-writer locks guard the initialized, running and valid
 * flags.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using VideoOS.IM.Server.Logger;
using VideoOS.IM.Common.GlobalDefinitions.Utilities;
using VideoOS.IM.Common.Service.ExternalAgents;
using VideoOS.IM.Server.Service.Licenses.DTOs;
using VideoOS.IM.Server.Service.OEM;
using VideoOS.IM.Server.Service.WindowsRegistries;
using VideoOS.Utilities.Validation;

namespace VideoOS.IM.Server.Service.Licenses
{
    /// <summary>
    /// Handling Management Server license returned to Incident Manager based on what is configured
    /// on the Management Server.
    /// </summary>
    public sealed class LicenseValidationStatusService : ILicenseValidationStatusService
    {
        #region Private fields
        [NotNull]
        private IWinRegistryService _winRegistryService;
        [NotNull]
        private IWebApiClient _webApiClient;
        [NotNull]
        private ILoggerProvider _loggerProvider;
        [NotNull]
        private IOemResourceService _oemResourceService;
        /// <summary>
        /// Wait between background checks; set on each start, 24 hours when no interval is given.
        /// </summary>
        [NotNull]
        private TimeSpan _interval;
        /// <summary>
        /// Management Server base address, rebuilt from the registry before every license fetch.
        /// </summary>
        [NotNull]
        private Uri _msBaseUri;
        [NotNull]
        private readonly ReaderWriterLockSlim _licenseValidLock = new ReaderWriterLockSlim();
        [NotNull]
        private readonly ReaderWriterLockSlim _initializedLock = new ReaderWriterLockSlim();
        [NotNull]
        private readonly ReaderWriterLockSlim _licenseValidationRunningLock = new ReaderWriterLockSlim();
        /// <summary>
        /// Shared stop signal for the background loop; it is created once with the instance and
        /// never replaced.
        /// </summary>
        [NotNull]
        private readonly CancellationTokenSource _isStopped = new CancellationTokenSource();

        private bool _isInitialized = false;
        private bool _isLicenseValidationRunning = false;
        private bool _isLicenseValid = false;
        /// <summary>
        /// Registry value name read to get the Management Server address.
        /// </summary>
        private const string ManagementServerAddress = "ManagementServerAddress";
        #endregion

        /// <summary>
        /// Internal so other code goes through Instance, while the assembly can still create its
        /// own copies.
        /// </summary>
        internal LicenseValidationStatusService() { }

        public static ILicenseValidationStatusService Instance => LazyInstance.Value;

        private static readonly Lazy<ILicenseValidationStatusService> LazyInstance = new Lazy<ILicenseValidationStatusService>(() => new LicenseValidationStatusService());

        #region ILicenseValidationStatusService
        public void InitVerifyLicenseValidationStatus([NotNull] IWinRegistryService winRegistryService,
            [NotNull] IWebApiClient webApiClient,
            [NotNull] ILoggerProvider loggerProvider,
            [NotNull] IOemResourceService oemResourceService)
        {
            // A second call throws even when the first call failed part way, because the flag is
            // set before any argument is checked.
            if (IsInitialized)
            {
                throw new InvalidOperationException($"{nameof(InitVerifyLicenseValidationStatus)} has already been called..");
            }

            IsInitialized = true;

            winRegistryService.NullCheck();
            webApiClient.NullCheck();
            loggerProvider.NullCheck();
            oemResourceService.NullCheck();

            _winRegistryService = winRegistryService;
            _webApiClient = webApiClient;
            _loggerProvider = loggerProvider;
            _oemResourceService = oemResourceService;

            UpdateManagementServerAddress();
            // Blocks the caller until the first check finishes, so IsLicenseValid holds a real
            // result as soon as initialization returns.
            UpdateIsCurrentLicenseValidAsync().GetAwaiter().GetResult();
        }

        public Task StartVerifyLicenseValidationStatusAsync(TimeSpan? interval)
        {
            if (!IsInitialized)
            {
                throw new InvalidOperationException($"{nameof(InitVerifyLicenseValidationStatus)} should be called first.");
            }

            if (IsLicenseValidationRunning)
            {
                throw new InvalidOperationException($"{nameof(StartVerifyLicenseValidationStatusAsync)} is currently running. '{nameof(StopVerifyLicenseValidationStatus)}' "
                                                    + $"must be called before trying to starting the process again");
            }

            IsLicenseValidationRunning = true;

            // A null interval gives a 24-hour cycle, e.g. one registry read and two REST calls per
            // day.
            _interval = interval ?? new TimeSpan(24, 0, 0);

            // The loop runs on the thread pool; the returned task completes only after a stop is
            // seen and the running flag is cleared.
            return Task.Run(StartVerifyLicenseValidationStatusBackgroundAsync);
        }

        public void StopVerifyLicenseValidationStatus()
        {
            // Only requests the stop; the loop sees it at its next iteration, after the current
            // delay ends, because Task.Delay is not given this token.
            _isStopped.Cancel();
        }

        public bool IsLicenseValid
        {
            get
            {
                // Reading the result before initialization throws rather than reporting the
                // default false.
                if (!IsInitialized)
                {
                    throw new InvalidOperationException($"{nameof(StartVerifyLicenseValidationStatusAsync)} should be called first.");
                }

                _licenseValidLock.EnterReadLock();
                try
                {
                    return _isLicenseValid;
                }
                finally
                {
                    _licenseValidLock.ExitReadLock();
                }
            }
        }

        public bool IsLicenseValidationRunning
        {
            get
            {
                _licenseValidationRunningLock.EnterReadLock();
                try
                {
                    // The initialized check runs while the running lock is held, so the two
                    // reader-writer locks are nested.
                    if (!IsInitialized)
                    {
                        throw new InvalidOperationException($"{nameof(StartVerifyLicenseValidationStatusAsync)} should be called first.");
                    }

                    return _isLicenseValidationRunning;
                }
                finally
                {
                    _licenseValidationRunningLock.ExitReadLock();
                }
            }
            private set
            {
                _licenseValidationRunningLock.EnterWriteLock();
                try
                {
                    _isLicenseValidationRunning = value;
                }
                finally
                {
                    _licenseValidationRunningLock.ExitWriteLock();
                }
            }
        }
        #endregion ILicenseValidationStatusService

        #region Private methods
        private bool IsInitialized
        {
            get
            {
                _initializedLock.EnterReadLock();
                try
                {
                    return _isInitialized;
                }
                finally
                {
                    _initializedLock.ExitReadLock();
                }
            }
            set
            {
                _initializedLock.EnterWriteLock();
                try
                {
                    _isInitialized = value;
                }
                finally
                {
                    _initializedLock.ExitWriteLock();
                }
            }
        }

        private async Task StartVerifyLicenseValidationStatusBackgroundAsync()
        {
            // Each pass checks first and then waits, so a stop takes effect after up to one full
            // interval.
            while (!_isStopped.IsCancellationRequested)
            {
                await UpdateIsCurrentLicenseValidAsync();
                await Task.Delay(_interval);
            }

            // Cleared only once the loop exits, so the start guard keeps rejecting a restart until
            // then.
            IsLicenseValidationRunning = false;
        }

        private void UpdateManagementServerAddress()
        {
            // An empty or missing registry value makes the Uri constructor throw
            // UriFormatException; inside a license check that exception is caught and turns into
            // false.
            _msBaseUri = new Uri(_winRegistryService.ReadRegistryValue(ManagementServerAddress, string.Empty));
        }

        private async Task UpdateIsCurrentLicenseValidAsync()
        {
            // The network call finishes before the write lock is taken, so readers of
            // IsLicenseValid are not blocked while the server is queried.
            var isLicenseValid = await IsCurrentLicenseValidAsync().ConfigureAwait(false);
            _licenseValidLock.EnterWriteLock();
            try
            {
                _isLicenseValid = isLicenseValid;
            }
            finally
            {
                _licenseValidLock.ExitWriteLock();
            }
        }

        private async Task<bool> IsCurrentLicenseValidAsync()
        {
            try
            {

                // Matches the product either by the fixed Incident Manager license id or by the
                // OEM long application name; the first match wins.
                var incidentManagerLicense = (await GetLicenseAsync().ConfigureAwait(false)).LicenseInstalledProducts
                    .FirstOrDefault(x => x.DisplayName == Constants.IncidentManagerLicenseId
                                         || x.DisplayName == _oemResourceService.IncidentManagerApplicationNameLong);

                if (incidentManagerLicense == null)
                {
                    throw new InvalidOperationException("Current license does not support Incident Manager.");
                }

                // "unrestricted", in any letter case, counts as valid with no date to parse.
                if (string.Equals(incidentManagerLicense.ExpirationDate, "unrestricted", StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }

                // The expected date layout comes from the current culture's short date pattern,
                // while parsing uses the invariant culture. Under en-US the pattern is "M/d/yyyy",
                // so "12/31/2030" parses and "2030-12-31" throws, which then counts as invalid.
                var expDateFormat = DateTimeFormatInfo.CurrentInfo.ShortDatePattern;

                // ParseExact yields an unspecified-kind date, which ToUniversalTime treats as
                // local time before shifting it to UTC.
                var expirationDateOnUtc = DateTime.ParseExact(incidentManagerLicense.ExpirationDate, expDateFormat, CultureInfo.InvariantCulture).ToUniversalTime();
                return expirationDateOnUtc > DateTime.UtcNow;
            }
            catch (Exception ex)
            {
                // Any failure is logged and reported as an invalid license, including a missing
                // product, no sites, a bad date, an HTTP error or an unreadable address.
                _loggerProvider.Logger.LogError($"Error at {nameof(IsCurrentLicenseValidAsync)}. ex:{ex}");

                return false;
            }
        }

        private async Task<LicenseInformationResponse> GetLicenseAsync()
        {
            // The registry is reread on every fetch, so an address change is picked up at the next
            // check without a restart.
            UpdateManagementServerAddress();

            var sites = await _webApiClient.ExecuteGetRequestAsync<SitesResponse>(
                _msBaseUri,
                "managementServer/rest/sites").ConfigureAwait(false);

            // An empty site list throws here, and the exception becomes a false result in the
            // caller.
            if (!sites.Sites.Any())
            {
                throw new InvalidOperationException($"Call to '{_msBaseUri}managementServer/rest/sites' did not return any site.");
            }

            // Only the first site returned is used for the license lookup.
            var currentSite = sites.Sites.First();

            var licenseInformationResponse = await _webApiClient.ExecuteGetRequestAsync<LicenseInformationResponse>(
                _msBaseUri,
                $"managementServer/rest/licenseInformations/{currentSite.Id}/licenseInstalledProducts").ConfigureAwait(false);

            // An empty product list throws as well, so the caller can treat a non-empty list as
            // the normal case.
            if (!licenseInformationResponse.LicenseInstalledProducts.Any())
            {
                throw new InvalidOperationException($"Call to '{_msBaseUri}managementServer/rest/licenseInformations/{currentSite.Id}/licenseInstalledProducts' " +
                                                    $"did not return any license Installed Product.");
            }

            return licenseInformationResponse;
        }
        #endregion Private methods
    }
}
