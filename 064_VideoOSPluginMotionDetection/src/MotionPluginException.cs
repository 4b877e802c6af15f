/*
 * Signals that AddMetadataDelayed found no motion transition at or before a frame's timestamp;
 * every constructor, including the serialization one, passes straight to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace VideoOS.Plugin.MotionDetection
{
    [Serializable]
    public class MotionPluginException
        : Exception
    {
        public MotionPluginException()
            : base() { }

        public MotionPluginException(string message)
            : base(message) { }

        public MotionPluginException(string message, Exception inner)
            : base(message, inner) { }

        protected MotionPluginException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
    }
}
