/*
 * Exception raised by ConfigXmlUtilities when a product version string is not in major.minor form
 * with an optional letter. The session overload of UpdateConfigFileVersion catches it and logs its
 * message.
 */
using System;
using System.Runtime.Serialization;

namespace VideoOS.Installer.Common.Utilities
{
    [Serializable]
    public class ConfigXmlParseVersionFailedException : Exception
    {
        public ConfigXmlParseVersionFailedException() { }

        public ConfigXmlParseVersionFailedException(string message) : base(message) { }

        public ConfigXmlParseVersionFailedException(string message, Exception inner) : base(message, inner) { }

        protected ConfigXmlParseVersionFailedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
