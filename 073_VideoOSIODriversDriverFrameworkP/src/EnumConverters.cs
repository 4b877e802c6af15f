/*
 * Three switches translate the shared enums sent from the other process into
 * VideoOS.Platform.DriverFramework.Data values. SequenceType and NavigateCriteria map one to one
 * by name, while MoveCriteria folds AtOrBefore into Before and AtOrAfter into After. Any value
 * without a case, including a member later added to a shared enum, throws
 * ArgumentOutOfRangeException carrying the value.
 */
using System;
using Shared = VideoOS.IO.Drivers.DriverFrameworkShared;
using PlatformData = VideoOS.Platform.DriverFramework.Data;

namespace VideoOS.IO.Drivers.DriverFrameworkProcess
{
    /// <summary>
    /// Turns the playback values sent across the process boundary into the driver framework's own.
    /// The framework has no "at or" moves: they map to the move that includes the given time's side.
    /// </summary>
    public static class EnumConverters
    {
        /// <summary>
        /// Unlike the other two converters, this is not an extension method; call it as
        /// EnumConverters.ToPlatform(value).
        /// </summary>
        public static PlatformData.SequenceType ToPlatform(Shared.SequenceType sequenceType)
        {
            switch (sequenceType)
            {
                case Shared.SequenceType.Recording: return PlatformData.SequenceType.Recording;
                case Shared.SequenceType.Motion: return PlatformData.SequenceType.Motion;
                default: throw new ArgumentOutOfRangeException(nameof(sequenceType), sequenceType, null);
            }
        }

        public static PlatformData.MoveCriteria ToDriverFrameworkMoveCriteria(this Shared.MoveCriteria moveCriteria)
        {
            switch (moveCriteria)
            {
                case Shared.MoveCriteria.Nearest: return PlatformData.MoveCriteria.Nearest;
                // Both shared values reach the framework as Before, so the at-or distinction is
                // dropped here and cannot be recovered downstream.
                case Shared.MoveCriteria.Before:
                case Shared.MoveCriteria.AtOrBefore: return PlatformData.MoveCriteria.Before;
                case Shared.MoveCriteria.After:
                case Shared.MoveCriteria.AtOrAfter: return PlatformData.MoveCriteria.After;
                // Also reached by an integer cast to the enum that names no member.
                default: throw new ArgumentOutOfRangeException(nameof(moveCriteria), moveCriteria, null);
            }
        }

        public static PlatformData.NavigateCriteria ToDriverFrameworkNavigateCriteria(this Shared.NavigateCriteria navigateCriteria)
        {
            switch (navigateCriteria)
            {
                case Shared.NavigateCriteria.First: return PlatformData.NavigateCriteria.First;
                case Shared.NavigateCriteria.Last: return PlatformData.NavigateCriteria.Last;
                case Shared.NavigateCriteria.Next: return PlatformData.NavigateCriteria.Next;
                case Shared.NavigateCriteria.Previous: return PlatformData.NavigateCriteria.Previous;
                case Shared.NavigateCriteria.NextSequence: return PlatformData.NavigateCriteria.NextSequence;
                case Shared.NavigateCriteria.PreviousSequence: return PlatformData.NavigateCriteria.PreviousSequence;
                // Same rule as the other switches: a value without a case throws rather than
                // falling back to some default navigation.
                default: throw new ArgumentOutOfRangeException(nameof(navigateCriteria), navigateCriteria, null);
            }
        }
    }
}
