/*
 * Holds four settable strings: an MD5 and a SHA-1 Guid, each in both plain and special format.
 */
namespace EventServerTaskPlugin.AccessControlSources
{
    public interface IHashedSourceGuid
    {
        string Md5Guid { get; set; }

        string Sha1Guid { get; set; }

        string Md5SpecialFormatGuid { get; set; }

        string Sha1SpecialFormatGuid { get; set; }
    }
}
