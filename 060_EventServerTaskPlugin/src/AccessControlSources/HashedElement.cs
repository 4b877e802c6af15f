/*
 * Carries one element's MD5 and SHA-1 GUID strings with their special-format variants, compared by
 * value across all four.
 */
namespace EventServerTaskPlugin.AccessControlSources
{
    /// <summary>
    /// Contains hashed guids, where the md5 guid is a pointer to the unhashed
    /// So md5 guid is the key
    /// </summary>
    public class HashedElement : IHashedSourceGuid
    {
        public string Md5Guid { get; set; }
        public string Md5SpecialFormatGuid { get; set; }
        public string Sha1Guid { get; set; }
        public string Sha1SpecialFormatGuid { get; set; }

        public override bool Equals(object obj)
        {
            // The pattern test also rejects null, so Equals(null) returns false.
            if (!(obj is HashedElement inputHashedElemnt))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            return Md5Guid == inputHashedElemnt.Md5Guid && Sha1Guid == inputHashedElemnt.Sha1Guid && Md5SpecialFormatGuid == inputHashedElemnt.Md5SpecialFormatGuid && Sha1SpecialFormatGuid == inputHashedElemnt.Sha1SpecialFormatGuid;
        }

        public override int GetHashCode()
        {
            // Every property must be non-null here, or a NullReferenceException is thrown. XOR of
            // the four string hashes gives equal codes to elements that Equals treats as equal.
            return Md5Guid.GetHashCode() ^ Sha1Guid.GetHashCode() ^ Md5SpecialFormatGuid.GetHashCode() ^ Sha1SpecialFormatGuid.GetHashCode();
        }
    }
}
