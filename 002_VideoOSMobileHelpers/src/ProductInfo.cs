using System.Diagnostics.CodeAnalysis;

namespace VideoOS.Mobile.Helpers
{
	/// <summary>
	/// Growing branches doesn't have version info in file. assembly shows the last found version
	/// </summary>
	public abstract class ProductInfo
	{
		public const string Major = "23";
		public const string Minor = "2";
		public const string Build = "34";
		public const string BuildDate = "6/6/2023 11:54:57 AM";
		public const string Revision = "1";
		public const string ProductVersion = Major + "." + Minor + "." + Build +"."+ Revision;
		/// <summary>
		/// Major and minor only, e.g. "23.2", so builds and revisions of one release match.
		/// </summary>
		public const string CommunicationVersion = Major + "." + Minor;
		public const string ServerProductCodeCode = "1";
	}
}
