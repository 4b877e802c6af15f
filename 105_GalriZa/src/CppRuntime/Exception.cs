/*
 * Defines a serializable exception type in the CppRuntime namespace that adds no state and passes
 * each constructor, including the one deserialization uses, straight to System.Exception.
 */
using System;
using System.Runtime.Serialization;

namespace CppRuntime
{
    [Serializable]
    internal class Exception : System.Exception
    {
		protected Exception(SerializationInfo info, StreamingContext context)
            : base (info, context)
        {
        }

		public Exception(string message, System.Exception innerException)
            : base (message , innerException)
        {
        }

		public Exception(string message)
            : base (message)
        {
        }
    }
}
