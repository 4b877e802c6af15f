/*
 * Exception AccessControlUpdater throws for failures while reading or applying access rules, with
 * the original failure kept as the inner exception.
 */
using System;
using System.Runtime.Serialization;

namespace VideoOS.Installer.Common.Utilities
{
    [Serializable]
    public class FileAccessControlException : Exception
    {
        public FileAccessControlException() { }

        public FileAccessControlException(string message) : base(message) { }

        public FileAccessControlException(string message, Exception innerException) : base(message, innerException) { }

        protected FileAccessControlException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
