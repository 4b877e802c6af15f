/*
 * Supplies JWTs for VMS calls from a token cache built out of the registration id in configuration
 * and a stored secret. Start resolves the identity provider address, watches the data folder for
 * the temporary secret file, then converts that secret if needed, rebuilds the cache and tries one
 * token fetch. A change to that file reruns the same steps. A manual-reset event is cleared while
 * either path runs, so GetTokenAsync(true) blocks until it ends. A semaphore keeps replacing the
 * cache and refreshing from it from overlapping. Token failures surface as
 * VmsTokenProviderException.
 */
using System;
using System.IdentityModel.Tokens.Jwt;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using VideoOS.Common.EnvironmentServices;
using VideoOS.IdentityServer.Common.Exceptions;
using VideoOS.IdentityServer.Common.Handlers;
using VideoOS.Utilities.Cryptography;

namespace VideoOS.GatewayService.WebSocketProxy
{
    public class VmsTokenProvider : IVmsTokenProvider, IAsyncDisposable
    {
        /// <summary>
        /// Static, so one lock is shared by every instance; it guards both swapping _tokenCache and
        /// calling RefreshToken on it, so a refresh never runs on a cache that is being disposed.
        /// </summary>
        private static SemaphoreSlim _tokenCacheLock = new(1, 1);
        /// <summary>
        /// Starts unsignalled, so GetTokenAsync(true) blocks until Start has finished at least
        /// once; it is reset again for each file-change reload.
        /// </summary>
        private readonly ManualResetEvent _waitForInitialization = new(false);
        /// <summary>
        /// Cancelled in DisposeAsync, which ends pending address resolution and lock waits with
        /// OperationCanceledException.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource = new();

        private ITokenCache _tokenCache;
        private IFileSystemWatcher _fileSystemWatcher;
        private readonly IConfiguration _configuration;
        private readonly ISecretHandlerCheckExt _secretHandler;
        private readonly ITokenCacheFactory _tokenCacheFactory;
        private readonly IVmsAddressResolver _vmsAddressResolver;
        private readonly IDataLocation _dataLocation;
        private readonly ILogger<VmsTokenProvider> _logger;

        /// <summary>
        /// Result of the latest HandleSecret run; GetTokenAsync refuses to use the cache while it
        /// is false, even if an older cache is still held.
        /// </summary>
        private bool _secretIsPresent;
        private bool _disposed;

        public VmsTokenProvider(
            IConfiguration configuration,
            ISecretHandlerCheckExt secretHandler,
            IDataLocation dataLocation,
            ITokenCacheFactory tokenCacheFactory,
            IVmsAddressResolver vmsAddressResolver,
            IFileSystemWatcher fileSystemWatcher,
            ILogger<VmsTokenProvider> logger)
        {
            _tokenCacheFactory = tokenCacheFactory ?? throw new ArgumentNullException(nameof(tokenCacheFactory));
            _vmsAddressResolver = vmsAddressResolver;
            _configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));
            _secretHandler = secretHandler ?? throw new ArgumentNullException(nameof(secretHandler));
            _dataLocation = dataLocation ?? throw new ArgumentNullException(nameof(dataLocation));
            _fileSystemWatcher = fileSystemWatcher ?? throw new ArgumentNullException(nameof(fileSystemWatcher));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        public async Task Start()
        {
            // Resetting first makes waiting callers block again on a repeated Start; the finally
            // signals the event even on cancellation or another exception, so waiters are released
            // even when start fails.
            _waitForInitialization.Reset();
            try
            {
                var authorizationServerUri = await _vmsAddressResolver.ResolveIdpAddressesAsync(_cancellationTokenSource.Token);
            
                // The watcher is set up before the secret is handled, so a temp secret written
                // while the first attempt runs still raises a Changed event and a reload.
                SetupTempSecretFileWatcher(_dataLocation.AbsolutePath, "idp.tmp");
                _logger.LogInformation("Successfully setup temp secret file watcher");
            
                await HandleAndValidateSecret(authorizationServerUri);
            }
            catch (OperationCanceledException)
            {
                // Normal if we are shutting down.
            }
            finally
            {
                _waitForInitialization.Set();
            }
        }

        private async Task HandleAndValidateSecret(Uri authorizationServerUri)
        {
            // The flag is set before the token attempt so GetTokenAsync can check it; a failed
            // first fetch is only logged, leaving the provider started so later callers can retry.
            _secretIsPresent = await HandleSecret(authorizationServerUri);
            try
            {
                await GetTokenAsync(false);
                _logger.LogInformation("Successfully created/updated token cache");
            }
            catch (VmsTokenProviderException e) // Failed to get token
            {
                _logger.LogInformation($"GetToken failed with exception:{e}");
            }
        }

        /// <summary>
        /// Returns true only when a new cache was built; each failure is logged and yields false
        /// instead of throwing, except cancellation while waiting for the lock.
        /// </summary>
        private async Task<bool> HandleSecret(Uri authorizationServerUri)
        {
            // Upgrade Secret if it is still in temporary format
            if (_secretHandler.TempSecretExists())
            {
                try
                {
                    // A failed conversion stops here, so an old user-encrypted secret is not used
                    // while a temp secret is pending.
                    _secretHandler.EnsureUserEncryptedSecret();
                    _logger.LogInformation("Successfully convert temp secret to a secret encrypted with current user credentials");
                }
                catch (SecretException e)
                {
                    _logger.LogError($"Unable to convert temp secret to a secret encrypted with current user credentials, try doing a re-registration: {e}");
                    return false;
                }
            }

            if (_secretHandler.SecretExists())
            {
                var clientRegistrationId = GetClientRegistrationId();
                // A missing configuration key gives null, which Guid.TryParse rejects, so that
                // case also returns false before the secret is read.
                if (!Guid.TryParse(clientRegistrationId, out var id))
                {
                    _logger.LogError("Invalid client registration id : " + clientRegistrationId);
                    return false;
                }

                // Guid.Empty parses successfully, so it needs its own check.
                if (id == Guid.Empty)
                {
                    _logger.LogError("client registration id is 'empty'");
                    return false;
                }

                try
                {
                    // The secret is read before taking the lock, so a read failure leaves the
                    // existing cache untouched while the flag still turns false.
                    var secret = new string(_secretHandler.ReadSecret());
                    await _tokenCacheLock.WaitAsync(_cancellationTokenSource.Token);
                    try
                    {
                        // The old cache is disposed under the lock so no concurrent RefreshToken
                        // is using it during the swap.
                        _tokenCache?.Dispose();
                        _tokenCache = _tokenCacheFactory.Create(authorizationServerUri, clientRegistrationId, secret);
                    }
                    finally
                    {
                        _tokenCacheLock.Release();
                    }

                    return true;
                }
                catch (SecretNotFoundException e)
                {
                    _logger.LogError($"Secret not found, try doing a re-registration: {e}");
                    return false;
                }
                catch (SecretException e)
                {
                    _logger.LogError($"Invalid secret, try doing a re-registration: {e}");
                    return false;
                }
            }

            _logger.LogError("Secret not found, try doing a re-registration");

            return false;
        }
        
        /// <summary>
        /// Virtual so a subclass can supply the id another way.
        /// </summary>
        public virtual string GetClientRegistrationId()
        {
            return _configuration.GetValue<string>("ClientRegistration:RegistrationId");
        }
        
        private void SetupTempSecretFileWatcher(string folder, string filename)
        {
            // Only the named file in the data folder is watched, and only Changed events are
            // subscribed to start a reload.
            _fileSystemWatcher.Path = folder;
            _fileSystemWatcher.Filter = filename;
            _fileSystemWatcher.Changed += FileSystemWatcher_Changed;
            _fileSystemWatcher.Error += FileSystemWatcher_Error;
            _fileSystemWatcher.EnableRaisingEvents = true;
        }

        private void FileSystemWatcher_Error(object sender, ErrorEventArgs e)
        {
            _logger.LogError("Error while waiting for temp secret to be created, Error {0}", e.GetException());
        }

        /// <summary>
        /// This is async void because it is an event handler. Exceptions other than cancellation
        /// that escape HandleAndValidateSecret are logged here.
        /// </summary>
        private async void FileSystemWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            // Clearing the event makes GetTokenAsync(true) callers wait until the reload finishes,
            // so they do not read the flag or cache mid-replacement.
            _waitForInitialization.Reset();
            try
            {
                var authorizationServerUri = await _vmsAddressResolver.ResolveIdpAddressesAsync(_cancellationTokenSource.Token);
                await HandleAndValidateSecret(authorizationServerUri);
            }
            catch (OperationCanceledException)
            {
                // Normal if we are shutting down.
            }
            catch (Exception ex)
            {
                _logger.LogError($"Failed to reload temp secret: {ex}");
            }
            finally
            {
                _waitForInitialization.Set();
            }
        }
        /// <summary>
        /// With waitForInitialization true the thread blocks on the event with no timeout; the
        /// internal caller passes false because it runs while the event is cleared and would
        /// otherwise wait on itself.
        /// </summary>
        public async Task<JwtSecurityToken> GetTokenAsync(bool waitForInitialization)
        {
            if (waitForInitialization)
            {
                _waitForInitialization.WaitOne();
            }
            
            if (!_secretIsPresent)
            {
                // Thrown with no inner exception; WebSocketMessageRelayFactory relies on that to
                // map this case to 500.
                throw new VmsTokenProviderException("IDP secret is invalid. Registration of API Gateway may be required");
            }

            try
            {
                await _tokenCacheLock.WaitAsync(_cancellationTokenSource.Token);

                try
                {
                    // Each known failure below is logged and rewrapped with the original as inner
                    // exception; cancellation of the lock wait is not caught and propagates
                    // unchanged.
                    return await _tokenCache.RefreshToken(_cancellationTokenSource.Token);
                }
                finally
                {
                    _tokenCacheLock.Release();
                }
            }
            catch (IdentityServerTokenException ex)
            {
                _logger.LogError($"Failed to get a token. The token is unreadable.\r\n {ex}");
                throw new VmsTokenProviderException(
                    "Failed to get a token. The token is unreadable.", ex);
            }
            catch (HttpRequestException ex)
            {
                _logger.LogError($"The request to the identity server failed, because a token could not be obtained from the authorization server.\r\n {ex}");
                throw new VmsTokenProviderException(
                    "The request to the identity server failed, because a token could not be obtained from the authorization server.", ex);
            }
            catch (UnauthorizedException ex)
            {
                _logger.LogError($"Failed to get a token from the authorization server. API Gatway is not authorized to get a token from the authorization server.\r\n {ex}");
                throw new VmsTokenProviderException(
                    "Failed to get a token from the authorization server. API Gatway is not authorized to get a token from the authorization server.", ex);
            }
            catch (IdpException ex)
            {
                _logger.LogError(
                    $"Failed to get a token from the authorization server. The server returned an invalid HTTP status code.\r\n {ex}");
                throw new VmsTokenProviderException(
                    "Failed to get a token from the authorization server. The server returned an invalid HTTP status code.",
                    ex);
            }
        }

        public async ValueTask DisposeAsync()
        {
            if (_disposed)
                return;

            // Takes the lock without the cancellation token, so it waits for an in-flight refresh
            // to finish before disposing the cache; the token source is cancelled only after that
            // wait.
            await _tokenCacheLock.WaitAsync();
            try
            {
                _tokenCache?.Dispose();
                _tokenCache = null;
                if (_fileSystemWatcher != null)
                {
                    // Handlers are detached before disposing so no late change event starts a
                    // reload on a disposed provider.
                    _fileSystemWatcher.Changed -= FileSystemWatcher_Changed;
                    _fileSystemWatcher.Error -= FileSystemWatcher_Error;
                    _fileSystemWatcher.Dispose();
                }

                _cancellationTokenSource.Cancel();
                _cancellationTokenSource.Dispose();
            }
            finally
            {
                _tokenCacheLock.Release();
            }

            _disposed = true;
        }
    }
}
