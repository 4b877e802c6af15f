/*
 * Bundles source and destination bank paths and IDs with one progress entry per archive pool.
 */
namespace VideoOS.Database
{
	public struct ArchiveLinkProgress
	{
		public string SourceBankPath;

		public string SourceBankID;

		public string DestinationBankPath;

		public string DestinationBankID;

		public ArchivePoolProgress[] PoolProgress;
	}
}
