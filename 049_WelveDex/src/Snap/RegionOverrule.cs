/*
 * Computes region snap points as an overrule that returns a sequence rather than filling an array.
 * Each call builds a boundary representation of the region and reads vertices or edge points from
 * it through extension methods. End gives the vertices and Mid gives the edge midpoints. Cen gives
 * the entity's grip points only for a single-vertex brep. Perp and Near search the edge pairs for
 * the nearest usable segment and return at most one point. Unlike the grip-point variant, no
 * insertion transform is applied.
 */
using System.Collections.Generic;
using System.Linq;
using Teigha.Core;
using Teigha.TD;
using WelveDex.Helpers;
using QualenixLib.Extensions;
using WelveDex.Properties;

namespace WelveDex.Snap
{
    internal class RegionOverrule : Overrule
    {
        public static RegionOverrule Overrule = new RegionOverrule();

        /// <summary>
        /// Accepts every subject. Non-region subjects are answered with an empty sequence by
        /// GetSnapPoints.
        /// </summary>
        public override bool isApplicable(OdRxObject pOverruledSubject)
        {
            return true;
        }

        // perpendicular point calculation
        private OdGePoint3d PerpPoint(OdGePoint3dArray ptVert, OdGePoint3d mp, OsnapMode osnapMode)
        {
            OdGePoint3d osnapPoint;

            if(osnapMode == OsnapMode.kOsModePerp)
            {
                if (SystemHelper.StartPoint == null)
                    return null;

                // The start point is taken into the region's local space with the inverse block
                // insertion matrix before projection.
                osnapPoint = SystemHelper.StartPoint.Clone();

                if (SystemHelper.BlkInsertionMatrix != null)
                    osnapPoint = osnapPoint.transformBy(SystemHelper.BlkInsertionMatrix.inverse());
            }
            else if(osnapMode == OsnapMode.kOsModeNear)
            {
                osnapPoint = mp.Clone();
            }
            else
                return null;
            
            OdGePoint3d perpPoint = null;

            var firstPoint = true;

            var distance = 0.0;

            // Points are taken two at a time as segment ends. A trailing unpaired point is never
            // read.
            for (var i = 0; i < ptVert.Count - 1; i += 2)
            {
                if (ptVert[i].isEqualTo(ptVert[i + 1])) continue;
                var segLine = new OdGeLineSeg3d(ptVert[i], ptVert[i + 1]);
                var perpTempPoint = PerpLinePoint(segLine, mp).Clone();
                var tempDistance = perpTempPoint.distanceTo(mp);
                if (!firstPoint && !(tempDistance < distance)) continue;
                // Only Near is limited by the aperture setting. Perp accepts the nearest
                // in-segment foot at any distance.
                if (osnapMode != OsnapMode.kOsModePerp && !(tempDistance < Settings.Default.AperturePixelRadius)) continue;
                var vectorCosBegin = perpTempPoint - segLine.startPoint();
                var vectorCosEnd = perpTempPoint - segLine.endPoint();
                // The foot must sit between the two ends: vectors from both ends that point the
                // same way place it outside, and the segment is skipped.
                if (vectorCosBegin.isCodirectionalTo(vectorCosEnd)) continue;
                distance = tempDistance;
                perpPoint = PerpLinePoint(segLine, osnapPoint).Clone();
                firstPoint = false;
            }

            return perpPoint;
        }

        protected override IEnumerable<OdGePoint3d> GetSnapPoints(
            OdDbEntity pSubject,
            OsnapMode osnapMode,
            System.IntPtr gsSelectionMark,
            OdGePoint3d pickPoint,
            OdGePoint3d lastPoint,
            OdGeMatrix3d xWorldToEye,
            OdGePoint3dArray snapPoints)
        {
            // Stays empty for non-regions, for unhandled modes, and whenever a case below finds
            // nothing.
            IEnumerable<OdGePoint3d> snapPts = Enumerable.Empty<OdGePoint3d>();

            var entRegion = pSubject as OdDbRegion;

            if (entRegion == null)
                return snapPts;

            var pBrep = new OdBrBrep();

            entRegion.brep(pBrep);

            var Vertices = new OdGePoint3dArray();

            var resCrvs = new OdGePoint3dArray();

            switch (osnapMode)
            {
                case OsnapMode.kOsModeEnd:
                    QualenixExtensions.ProcessBrepToVertexOnly(pBrep, Vertices, true);
                    snapPts = Vertices;
                    break;
                case OsnapMode.kOsModeMid:
                    QualenixExtensions.processBrepToEdgeOnly(pBrep, Vertices, resCrvs, true);
                    // Only the midpoints array is returned. The vertex pairs filled by the same
                    // call are not used for this mode.
                    snapPts = resCrvs;
                    break;
                case OsnapMode.kOsModeCen:
                    QualenixExtensions.ProcessBrepToVertexOnly(pBrep, Vertices, true);
                    // Any vertex count other than one leaves the result empty.
                    if (Vertices.Count == 1)
                    {
                        Vertices.Clear();
                        pSubject.getGripPoints(Vertices);
                        snapPts = Vertices;
                    }
                    break;
                case OsnapMode.kOsModePerp:
                case OsnapMode.kOsModeNear:
                    QualenixExtensions.processBrepToEdgeOnly(pBrep, Vertices, resCrvs, true);
                    // A pair needs at least two points. With fewer, the empty default is returned.
                    if (Vertices.Count < 2) break;
                    var perpPoint = PerpPoint(Vertices, pickPoint, osnapMode);
                    if(perpPoint!=null) snapPts = new [] { perpPoint };
                    break;
            }
            return snapPts;
        }
    }   
}
