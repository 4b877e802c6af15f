/*
 * Pairs a table name with an enumerable set of sticker entries.
 */
using System.Collections.Generic;

namespace VideoOS.Database
{
    public interface ITableStickerData
    {
        string TableName { get; }
        IEnumerable<IStickerData> Stickers { get; }
    }
}
