/*
 * Two pool kinds, numbered from 0: LowPriority is 0 and HighPriority is 1.
 */
namespace VideoOS.Database
{
	public enum ArchivePoolType
	{
		LowPriority,
		HighPriority
	}
}
