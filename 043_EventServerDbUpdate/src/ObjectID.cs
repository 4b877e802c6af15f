/*
 * Holds one MD5 identifier string and its SHA1 replacement; both start as null.
 */
namespace EventServerDbUpdate
{
    public class ObjectID
    {
        public string MD5 { get; set; }
        public string Sha1 { get; set; }

        public ObjectID()
        {
        }

        public ObjectID(string md5, string sha1)
        {
            MD5 = md5;
            Sha1 = sha1;
        }
    }
}
