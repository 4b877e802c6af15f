/*
 * Flags naming table kinds that can be combined bitwise; for example, Table | LocalArchivesOfTable
 * gives 0x3.
 */
using System;

namespace VideoOS.Database
{
    [Flags]
    public enum TableClass
    {
        Table = 0x1,
        LocalArchivesOfTable = 0x2,
        NonLocalArchivesOfTable = 0x4,
        StickerLockedData = 0x10
    }
}
