/*
 * Lists signing choices, with None as the default value 0, followed by Md5 and Sha256.
 */
namespace VideoOS.Database
{
    public enum SigningAlgorithm
    {
        None,
        Md5,
        Sha256
    }
}
