/*
 * Supplies the event server's 32-byte master key. The first read of UnencryptedMasterKey loads the
 * key stored under EventServerMasterKey and unprotects it with Windows data protection in machine
 * scope. If no key is stored, it makes a random key, stores its protected form and logs the
 * creation. The plain key is then cached in this instance.
 */
using System.Security.Cryptography;
using EventServerTaskPlugin.Annotations;
using VideoOS.Diagnostics.Logging;
using VideoOS.Utilities.KeyManagement;
using VideoOS.Utilities.Validation;

namespace EventServerTaskPlugin.Controllers.Encryptions.MasterKeyBased
{
    /// <summary>
    /// The event server's master key, kept in the key storage protected with the machine's data protection;
    /// made (32 random bytes) and stored on first read.
    /// </summary>
    internal sealed class KeyManager : IKeyManager
    {
        internal const string MasterKeyName = "EventServerMasterKey";

        [NotNull] private readonly IKeyStorage _keyStorage;
        [CanBeNull] private readonly ILog _log;
        private byte[] _masterKey;

        private KeyManager(IKeyStorage keyStorage, ILog log)
        {
            _keyStorage = keyStorage;
            _log = log;
        }

        [NotNull]
        public static IKeyManager Instance([NotNull] IKeyStorage keyStorage, [CanBeNull] ILog log) =>
            new KeyManager(keyStorage.NullCheck(nameof(keyStorage)), log);

        public byte[] UnencryptedMasterKey => _masterKey ?? (_masterKey = ReadOrCreate());

        private byte[] ReadOrCreate()
        {
            // A null from ReadKey means there is no key yet; any non-null bytes are taken as a
            // protected key, and Unprotect throws a CryptographicException if they cannot be
            // unprotected on this machine.
            byte[] stored = _keyStorage.ReadKey(MasterKeyName);
            if (stored != null)
                return ProtectedData.Unprotect(stored, null, DataProtectionScope.LocalMachine);
            var key = new byte[32];
            using (var random = RandomNumberGenerator.Create())
                random.GetBytes(key);
            // LocalMachine scope ties the stored key to this machine: any process on it can
            // unprotect the key, and another machine cannot.
            _keyStorage.WriteKey(MasterKeyName, ProtectedData.Protect(key, null, DataProtectionScope.LocalMachine));
            _log?.LogInfo("{0} created.", MasterKeyName);
            return key;
        }
    }
}
