/*
 * Exception type for the Part tree, thrown for example by Part.SetParent when removing a part from
 * its old parent fails.
 */
using System;
using System.Runtime.Serialization;

namespace TopNet
{
	/// <summary>
	/// Classe di eccezioni di Part
	/// </summary>
	[Serializable]
	public class PartException : Exception
	{
		public PartException()
		{
		}

		public PartException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// The overloads with args pass the message through String.Format, so literal braces in it
		/// must be doubled.
		/// </summary>
		public PartException(string format, params object[] args)
			: base(String.Format(format, args))
		{
		}

		public PartException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		public PartException(string format, Exception innerException, params object[] args)
			: base(String.Format(format, args), innerException)
		{
		}

		/// <summary>
		/// Lets the exception be deserialized, to go with the Serializable attribute.
		/// </summary>
		protected PartException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
