/*
 * Holds one pool's type, a ushort progress value and the time it began.
 */
using System;

namespace VideoOS.Database
{
	public struct ArchivePoolProgress
	{
		public ArchivePoolType Pool;

		public ushort Progress;

		public DateTime BeginTime;
	}
}
