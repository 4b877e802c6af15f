// Stand-in for the installer framework's VideoOS.Installer.Interfaces.Content: how a server was set up before the
// certificate page existed: unknown (Empty), without encryption, or encrypted with the certificate of a thumbprint.
namespace VideoOS.Installer.Interfaces.Content
{
    public sealed class LegacyEncryption
    {
        private LegacyEncryption(bool hasValue, bool isEncrypted, string thumbprint)
        {
            HasValue = hasValue;
            IsEncrypted = isEncrypted;
            Thumbprint = thumbprint;
        }

        public static LegacyEncryption Empty { get; } = new LegacyEncryption(false, false, null);

        public static LegacyEncryption Unencrypted { get; } = new LegacyEncryption(true, false, null);

        public bool HasValue { get; }

        public bool IsEncrypted { get; }

        public string Thumbprint { get; }

        public static LegacyEncryption Encrypted(string thumbprint) => new LegacyEncryption(true, true, thumbprint);

        public override string ToString() => !HasValue ? "(none)" : IsEncrypted ? "encrypted, certificate " + Thumbprint : "unencrypted";
    }
}
