/*
 * Supplies object-snap points for region entities by first building a boundary representation and
 * reading points from it through extension methods. End uses its vertices and Mid its edge
 * midpoints. Cen falls back to the entity's grip points only when the brep gives exactly one
 * vertex. Perp and Near treat the edge points as start/end pairs and choose one segment, skipping
 * zero-length ones and feet outside the segment. Perp projects the block-space start point onto
 * that segment, and Near projects the pick. The eight-argument overload maps each result through
 * the insertion matrix.
 */
using WelveDex.Helpers;
using Teigha.Core;
using Teigha.TD;
using QualenixLib.Extensions;
using WelveDex.Properties;

namespace WelveDex.Snap
{
    internal class RegionGripPoints : GripPoints
    {
        public static RegionGripPoints GripPoints = new RegionGripPoints();

        // perpendicular point calculation
        private OdGePoint3d PerpPoint(OdGePoint3dArray ptVert, OdGePoint3d mp, OsnapMode osnapMode)
        {
            OdGePoint3d osnapPoint;

            if (osnapMode == OsnapMode.kOsModePerp)
            {
                if (SystemHelper.StartPoint == null)
                    return null;

                osnapPoint = SystemHelper.StartPoint.Clone();

                if (SystemHelper.BlkInsertionMatrix != null)
                    osnapPoint = osnapPoint.transformBy(SystemHelper.BlkInsertionMatrix.inverse());
            }
            else if (osnapMode == OsnapMode.kOsModeNear)
            {
                // For Near the pick itself is projected, so the result is the point on the chosen
                // segment beside the pick.
                osnapPoint = mp.Clone();
            }
            else
                return null;

            OdGePoint3d perpPoint = null;

            var firstPoint = true;

            var distance = 0.0;

            // ptVert is read as consecutive start/end pairs (0,1), (2,3) and so on. With an odd
            // count the last point is left unpaired and ignored.
            for (var i = 0; i < ptVert.Count - 1; i += 2)
            {
                // A zero-length pair is skipped, since it has no direction to project onto.
                if (ptVert[i].isEqualTo(ptVert[i + 1])) continue;
                var segLine = new OdGeLineSeg3d(ptVert[i], ptVert[i + 1]);
                var perpTempPoint = PerpLinePoint(segLine, mp).Clone();
                var tempDistance = perpTempPoint.distanceTo(mp);
                // The filters run in this order: strictly closer than the current best, then
                // within the aperture for Near, then inside the segment. A candidate that fails
                // any of them leaves the current best as it was.
                if (!firstPoint && !(tempDistance < distance)) continue;
                if (osnapMode != OsnapMode.kOsModePerp && !(tempDistance < Settings.Default.AperturePixelRadius)) continue;
                var vectorCosBegin = perpTempPoint - segLine.startPoint();
                var vectorCosEnd = perpTempPoint - segLine.endPoint();
                // When both vectors from the segment ends point the same way, the foot lies beyond
                // an end and the segment is passed over.
                if (vectorCosBegin.isCodirectionalTo(vectorCosEnd)) continue;
                distance = tempDistance;
                perpPoint = PerpLinePoint(segLine, osnapPoint).Clone();
                firstPoint = false;
            }

            return perpPoint;
        }

        public override OdResult getOsnapPoints(OdDbEntity ent, OsnapMode osnapMode, System.IntPtr gsSelectionMark, OdGePoint3d pickPoint,
            OdGePoint3d lastPoint, OdGeMatrix3d viewXform, OdGePoint3dArray snapPoints)
        {
            var entRegion = ent as OdDbRegion;

            if (entRegion == null)
                return OdResult.eNotImplemented;

            var pBrep = new OdBrBrep();

            entRegion.brep(pBrep);

            var res = OdResult.eOk;
            var Vertices = new OdGePoint3dArray();
            var resCrvs = new OdGePoint3dArray();

            switch (osnapMode)
            {
                case OsnapMode.kOsModeEnd:
                    // The final true argument is passed the same way to both brep extension calls
                    // throughout this switch.
                    QualenixExtensions.ProcessBrepToVertexOnly(pBrep, Vertices, true);
                    foreach (var pt in Vertices)
                        snapPoints.Add(pt);
                    break;
                case OsnapMode.kOsModeMid:
                    // For Mid only the second array, resCrvs, is reported. Vertices is filled too
                    // but is not used here.
                    QualenixExtensions.processBrepToEdgeOnly(pBrep, Vertices, resCrvs, true);
                    foreach (var pt in resCrvs)
                        snapPoints.Add(pt);
                    break;
                case OsnapMode.kOsModeCen:
                    QualenixExtensions.ProcessBrepToVertexOnly(pBrep, Vertices, true);
                    // Grip points are used only when the brep yields exactly one vertex. Any other
                    // count adds no centre point.
                    if (Vertices.Count == 1)
                    {
                        Vertices.Clear();
                        ent.getGripPoints(Vertices);
                        foreach (var pt in Vertices)
                            snapPoints.Add(pt);
                    }
                    break;
                case OsnapMode.kOsModePerp:
                case OsnapMode.kOsModeNear:
                    QualenixExtensions.processBrepToEdgeOnly(pBrep, Vertices, resCrvs, true);
                    // Fewer than two points cannot form a single pair, so PerpPoint is not called.
                    if (Vertices.Count < 2) break;
                    var perpPoint = PerpPoint(Vertices, pickPoint, osnapMode);
                    if (perpPoint != null) snapPoints.Add(perpPoint);
                    break;
            }
            return res;
        }

        /// <summary>
        /// Calls the first overload with a fresh array, then adds each point to snapPoints after
        /// transforming it by insert, returning the first overload's result.
        /// </summary>
        public override OdResult getOsnapPoints(OdDbEntity pEntity, OsnapMode osnapMode,
            System.IntPtr gsSelectionMark, OdGePoint3d pickPoint, OdGePoint3d lastPoint,
            OdGeMatrix3d xWorldToEye, OdGePoint3dArray snapPoints, OdGeMatrix3d insert)
        {
            var pnts = new OdGePoint3dArray();

            var result = getOsnapPoints(pEntity, osnapMode, gsSelectionMark, pickPoint,
                lastPoint, xWorldToEye, pnts);

            foreach (var pt in pnts)
            {
                snapPoints.Add(pt.transformBy(insert));
            }

            return result;
        }        
    }
}
