/*
 * Turns a string into a GUID by MD5-hashing its bytes in Encoding.Default and using the 16-byte
 * hash directly as the Guid bytes. Encoding.Default depends on the runtime and system, so the
 * result can differ between machines for non-ASCII input.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using VideoOS.Utilities.Validation;

namespace EventServerTaskPlugin.AccessControlCategories
{
    internal class Md5GuidHashingCreator : IMd5GuidHashingCreator
    {
        private static readonly object LockObject = new object();
        private static MD5 _md5;

        public Guid Create(string value)
        {
            value.NullCheck(nameof(value));

            // A single static MD5 instance is shared by all callers, and the lock keeps concurrent
            // ComputeHash calls from overlapping.
            lock (LockObject)
            {
                _md5 = _md5 ?? MD5.Create();
                var byteHash = _md5.ComputeHash(Encoding.Default.GetBytes(value));

                return new Guid(byteHash);
            }
        }
    }
}
