/*
 * Pairs an MD5 identifier string with its SHA1 replacement; both stay null by default.
 */
namespace EventServerDbUpdate
{
    public class MessageID
    {
        public string MD5 { get; set; }
        public string Sha1 { get; set; }

        public MessageID()
        {
        }

        public MessageID(string md5, string sha1)
        {
            MD5 = md5;
            Sha1 = sha1;
        }
    }
}
