/*
 * Exposes a sticker's id and the start and end of its time span.
 */
using System;

namespace VideoOS.Database
{
    public interface IStickerData
    {
        string Id { get; }
        DateTime StartTime { get; }
        DateTime EndTime { get; }
    }
}
