using System;
using System.Linq;
using System.Security.Cryptography;
using VideoOS.Diagnostics.Logging;

namespace VideoOS.Utilities.KeyManagement
{
    /// <summary>
    /// Guards the installation's master keys with the system password. The password itself is not
    /// stored: only a salted PBKDF2 verifier. The master keys (random, 32 bytes) are stored
    /// encrypted (AES) with a key derived from the password, so they can only be read back by
    /// someone who knows it.
    /// </summary>
    public class KeyManagementHelper
    {
        internal const string PasswordVerifierKey = "SystemPasswordVerifier";
        internal const string MasterKeyName = "MasterKey";
        internal const string MasterKeyV2Name = "MasterKeyV2";
        private const int SaltLength = 16;
        private const int Iterations = 10000;

        private readonly IKeyStorage _keyStorage;
        private readonly bool _reuseDatabase;
        private readonly ILog _log;
        private string _password;

        public KeyManagementHelper(IKeyStorage keyStorage, bool reuseDatabase, ILog log)
        {
            _keyStorage = keyStorage ?? throw new ArgumentNullException(nameof(keyStorage));
            _reuseDatabase = reuseDatabase;
            _log = log;
        }

        /// <summary>
        /// With a reused database that already has a system password, the password must match it
        /// (else UnauthorizedAccessException); otherwise the password becomes the system password.
        /// </summary>
        public void EnsureSystemPassword(string password, string account)
        {
            if (string.IsNullOrEmpty(password))
                throw new ArgumentException("The system password is empty.", nameof(password));

            byte[] verifier = _reuseDatabase ? _keyStorage.ReadKey(PasswordVerifierKey) : null;
            if (verifier != null)
            {
                byte[] salt = verifier.Take(SaltLength).ToArray();
                if (!Derive(password, salt).SequenceEqual(verifier.Skip(SaltLength)))
                    throw new UnauthorizedAccessException("The system password does not match the one the database was set up with.");
                _log?.LogInfo("System password verified for account {0}.", account);
            }
            else
            {
                byte[] salt = RandomBytes(SaltLength);
                _keyStorage.WriteKey(PasswordVerifierKey, salt.Concat(Derive(password, salt)).ToArray());
                _log?.LogInfo("System password set for account {0}.", account);
            }
            _password = password;
        }

        /// <summary>
        /// The two master keys, made and stored on first use. EnsureSystemPassword must run first.
        /// </summary>
        public (byte[] masterKey, byte[] masterKeyV2) ObtainMasterKeys()
        {
            if (_password == null)
                throw new InvalidOperationException("EnsureSystemPassword must run before the master keys are obtained.");
            return (ObtainKey(MasterKeyName), ObtainKey(MasterKeyV2Name));
        }

        private byte[] ObtainKey(string name)
        {
            byte[] stored = _keyStorage.ReadKey(name);
            if (stored != null)
                return Decrypt(stored);
            byte[] key = RandomBytes(32);
            _keyStorage.WriteKey(name, Encrypt(key));
            _log?.LogInfo("{0} created.", name);
            return key;
        }

        /// <summary>Salt, IV, then the AES-CBC cipher text.</summary>
        private byte[] Encrypt(byte[] plain)
        {
            byte[] salt = RandomBytes(SaltLength);
            using (var aes = Aes.Create())
            {
                aes.Key = Derive(_password, salt);
                aes.GenerateIV();
                using (var encryptor = aes.CreateEncryptor())
                    return salt.Concat(aes.IV).Concat(encryptor.TransformFinalBlock(plain, 0, plain.Length)).ToArray();
            }
        }

        private byte[] Decrypt(byte[] stored)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = Derive(_password, stored.Take(SaltLength).ToArray());
                aes.IV = stored.Skip(SaltLength).Take(16).ToArray();
                byte[] cipher = stored.Skip(SaltLength + 16).ToArray();
                using (var decryptor = aes.CreateDecryptor())
                    return decryptor.TransformFinalBlock(cipher, 0, cipher.Length);
            }
        }

        private static byte[] Derive(string password, byte[] salt)
        {
            using (var pbkdf2 = new Rfc2898DeriveBytes(password, salt, Iterations))
                return pbkdf2.GetBytes(32);
        }

        private static byte[] RandomBytes(int length)
        {
            var bytes = new byte[length];
            using (var random = RandomNumberGenerator.Create())
                random.GetBytes(bytes);
            return bytes;
        }
    }
}
