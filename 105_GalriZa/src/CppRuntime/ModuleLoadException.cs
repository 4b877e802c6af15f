/*
 * Defines a serializable exception for a module that fails to load. It adds no state beyond
 * System.Exception and passes each constructor straight through. Its Nested constant holds message
 * text describing an exception that occurred after the primary load failure.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Policy;
using System.Security.Permissions;

namespace CppRuntime
{
    [Serializable]
    internal class ModuleLoadException : System.Exception
    {
        // Fields
        public const string Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";

        // Methods
		protected ModuleLoadException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

		/// <summary>
		/// Keeps the causing exception as InnerException, so callers can still reach the primary
		/// failure.
		/// </summary>
		public ModuleLoadException(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }

		public ModuleLoadException(string message)
            : base(message)
        {
        }
    }
}
