/*
 * Extends the module-load exception with a second, nested exception, so that a primary failure,
 * kept as InnerException, and a later failure are reported together. The nested exception is
 * written to serialization data and read back under the key NestedException. ToString prints the
 * type, the message and both exception texts, each in its own delimited block.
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
    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
	{
        // Fields
        private const string formatString = "\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";
        private System.Exception _nestedException;

		protected ModuleLoadExceptionHandlerException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Must read the same key that GetObjectData writes, or an instance that is serialized
            // and read back loses its nested exception.
            this._nestedException = (System.Exception) info.GetValue("NestedException", typeof(System.Exception));
        }

		public ModuleLoadExceptionHandlerException(string message, System.Exception innerException, System.Exception nestedException)
            : base(message, innerException)
        {
            this._nestedException = nestedException;
        }

        public System.Exception NestedException
        {
            get
            {
                return this._nestedException;
            }
            set
            {
                this._nestedException = value;
            }
        }

        public override string ToString()
        {
            string innerText;
            string nestedText;
            // A missing inner or nested exception prints as an empty block instead of failing; the
            // later null checks on the texts only cover ToString overrides that return null.
            if (base.InnerException == null)
            {
                innerText = string.Empty;
            }
            else
            {
                innerText = base.InnerException.ToString();
            }
            if (this.NestedException == null)
            {
                nestedText = string.Empty;
            }
            else
            {
                nestedText = this.NestedException.ToString();
            }

            string v0 = GetType().ToString();
            string v1 = (Message == null ? string.Empty: Message);
            string v2 = (innerText == null ? string.Empty : innerText);
            string v3 = (nestedText == null ? string.Empty : nestedText);

            // For example, the message "load failed" with no nested exception yields the type
            // name, then "load failed", then the primary block, then an empty nested block between
            // its start and end markers.
            return string.Format(formatString, v0,v1,v2,v3);
        }

        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // The base data is written first, then the nested exception under the key that the
            // deserialization constructor reads.
            info.AddValue("NestedException", this._nestedException, typeof(System.Exception));
        }
	}
}
