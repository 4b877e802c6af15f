/*
 * Translates object-snap settings between an integer bit mask, the SnapMode flags enum and the
 * OsnapMode enum. The integer is cast straight to SnapMode, so its bits are read as SnapMode
 * flags. Each OsnapMode value is mapped to one SnapMode flag and tested against that mask with
 * HasFlag. The two mapping switches are not exact inverses: kOsModeStart and kOsModeEnd both
 * become Endpoint, while None, Quick and Extension have no OsnapMode.
 */
using System;
using System.Collections.Generic;
using Teigha.Core;

namespace QualenixLib.Utils
{
    /// <summary>
    /// Extensions and helper functions for AutoCAD OSNAP enumerator
    /// </summary>
    public static class QualenixOsnap
    {
        /// <summary>
        /// There is no validation, so bits matching no named SnapMode survive the cast and still
        /// take part in HasFlag tests.
        /// </summary>
        public static SnapMode IntToSnapMode(int osmode)
        {
            return (SnapMode)osmode;
        }

        /// <summary>
        /// Builds the same list as GetListOfSnaps, going through HasSnap for each OsnapMode value.
        /// Entries follow the enum's value order, and kOsModeStart and kOsModeEnd both appear
        /// whenever the Endpoint bit is set.
        /// </summary>
        public static List<OsnapMode> GetListOfQualenixSnaps(int osmode)
        {
            var lOsNaps = new List<OsnapMode>();

            foreach (var item in Enum.GetValues(typeof(OsnapMode)))
            {
                if (HasSnap(osmode, (OsnapMode)item))
                    lOsNaps.Add((OsnapMode)item);
            }

            return lOsNaps;
        }

        /// <summary>
        /// The mask is converted once, then each OsnapMode is mapped to its flag and tested. An
        /// OsnapMode with no mapping ends the whole call with an exception rather than being
        /// skipped.
        /// </summary>
        public static List<OsnapMode> GetListOfSnaps(int osmode)
        {
            var snapMode = IntToSnapMode(osmode);
            var lOsNaps = new List<OsnapMode>();

            foreach (OsnapMode item in Enum.GetValues(typeof(OsnapMode)))
            {
                if (snapMode.HasFlag(OsnapModeToSnapMode(item)))
                    lOsNaps.Add(item);
            }

            return lOsNaps;
        }

        public static SnapMode OsnapModeToSnapMode(OsnapMode mode)
        {
            switch (mode)
            {
                case OsnapMode.kOsModeEnd:
                    return SnapMode.Endpoint;

                case OsnapMode.kOsModeMid:
                    return SnapMode.Midpoint;

                case OsnapMode.kOsModeCen:
                    return SnapMode.Center;

                case OsnapMode.kOsModeNode:
                    return SnapMode.Node;

                case OsnapMode.kOsModeQuad:
                    return SnapMode.Quadrant;

                case OsnapMode.kOsModeIns:
                    return SnapMode.Insertion;

                case OsnapMode.kOsModePerp:
                    return SnapMode.Perpendicular;

                case OsnapMode.kOsModeTan:
                    return SnapMode.Tangent;

                case OsnapMode.kOsModeNear:
                    return SnapMode.Nearest;

                case OsnapMode.kOsModeApint:
                    return SnapMode.ApparentIntersection;

                case OsnapMode.kOsModePar:
                    return SnapMode.Parallel;

                case OsnapMode.kOsModeStart:
                    return SnapMode.Endpoint;

                case OsnapMode.kOsModeIntersec:
                    return SnapMode.Intersection;

                default:
                    // OsnapMode values with no case here throw, which stops GetListOfSnaps and
                    // GetListOfQualenixSnaps as well.
                    throw new ArgumentOutOfRangeException(mode.ToString(), mode, null);
            }
        }

        /// <summary>
        /// Returns null for snap modes that have no OsnapMode equivalent.
        /// </summary>
        public static OsnapMode? SnapModeToOsnapMode(SnapMode mode)
        {
            // Each named single flag maps back, but a value holding several flags matches no case
            // and throws, unless it equals a named member.
            switch (mode)
            {
                case SnapMode.Endpoint:
                    return OsnapMode.kOsModeEnd;

                case SnapMode.Midpoint:
                    return OsnapMode.kOsModeMid;

                case SnapMode.Center:
                    return OsnapMode.kOsModeCen;

                case SnapMode.Node:
                    return OsnapMode.kOsModeNode;

                case SnapMode.Quadrant:
                    return OsnapMode.kOsModeQuad;

                case SnapMode.Insertion:
                    return OsnapMode.kOsModeIns;

                case SnapMode.Perpendicular:
                    return OsnapMode.kOsModePerp;

                case SnapMode.Tangent:
                    return OsnapMode.kOsModeTan;

                case SnapMode.Nearest:
                    return OsnapMode.kOsModeNear;

                case SnapMode.ApparentIntersection:
                    return OsnapMode.kOsModeApint;

                case SnapMode.Intersection:
                    return OsnapMode.kOsModeIntersec;

                case SnapMode.Parallel:
                    return OsnapMode.kOsModePar;

                case SnapMode.None:
                case SnapMode.Quick:
                case SnapMode.Extension:
                    return null;

                default:
                    throw new ArgumentOutOfRangeException(mode.ToString(), mode, null);
            }
        }

        /// <summary>
        /// Tests the mask directly, so it never throws and can test the Quick, Extension and None
        /// flags too.
        /// </summary>
        public static bool HasSnap(int osmode, SnapMode snMode)
        {
            return IntToSnapMode(osmode).HasFlag(snMode);
        }

        /// <summary>
        /// Maps the OsnapMode first, so it throws for any mode OsnapModeToSnapMode does not cover
        /// before the mask is ever read.
        /// </summary>
        public static bool HasSnap(int osmode, OsnapMode mode)
        {
            var snMode = IntToSnapMode(osmode);
            return snMode.HasFlag(OsnapModeToSnapMode(mode));
        }
    }
}
