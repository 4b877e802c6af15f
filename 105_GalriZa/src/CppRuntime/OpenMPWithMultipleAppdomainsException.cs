using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization;
using System.Security.Policy;
using System.Security;
using System.Security.Permissions;

namespace CppRuntime
{
    /// <summary>
    /// Serializable with the protected constructor so it can cross domain boundaries.
    /// </summary>
    [Serializable]
    internal class OpenMPWithMultipleAppdomainsException : System.Exception
    {
		protected OpenMPWithMultipleAppdomainsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

		public OpenMPWithMultipleAppdomainsException()
        {
        }
    }
}
