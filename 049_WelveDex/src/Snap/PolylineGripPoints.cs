/*
 * Supplies object-snap points for lightweight polylines. End and Mid modes copy points from
 * extension methods on the polyline. Perp and Near share one nearest-segment search that looks
 * only at straight segments and keeps a foot point only if it falls within the segment. Perp
 * projects the SystemHelper start point, moved into block space, onto the segment nearest the
 * pick. Near projects the pick point itself, limited by the aperture radius setting. The
 * eight-argument overload maps every result through the insertion matrix.
 */
using System;
using System.Collections.Generic;
using WelveDex.Helpers;
using Teigha.Core;
using Teigha.TD;
using QualenixLib.Extensions;
using WelveDex.Properties;

namespace WelveDex.Snap
{
    internal class PolylineGripPoints : GripPoints
    {
        public static PolylineGripPoints GripPoints = new PolylineGripPoints();

        /// <summary>
        /// Returns at most one point. mp chooses the segment, and lp is projected onto the chosen
        /// segment to give the snap.
        /// </summary>
        private IEnumerable<OdGePoint3d> PerpPoint(OdDbPolyline pline, OdGePoint3d mp, OdGePoint3d lp, OsnapMode osnapMode)
        {
            var result = new List<OdGePoint3d>();

            OdGePoint3d perpPoint = null;

            var minVal = 0.0;

            var firstPoint = true;


            // Visits every index from 0 to numVerts - 1. Indices whose segment type is not kLine,
            // such as arc segments, are ignored entirely.
            for (uint curVert = pline.numVerts(), i = 0; i < curVert; i++)
            {
                var segType = pline.segType(i);

                if (segType == OdDbPolyline.SegType.kLine)
                {
                    var line = new OdGeLineSeg3d();
                    pline.getLineSegAt(i, line);

                    // perpTempPoint is the PerpLinePoint result for the pick on this segment, and
                    // tempDistance is how far the pick is from it.
                    var perpTempPoint = PerpLinePoint(line, mp).Clone();

                    var tempDistance = perpTempPoint.distanceTo(mp);

                    // to be sure that point belongs to line section not only to line - check 
                    // the vector's cosine for line section's two vertices
                    var vectorCosBegin = perpTempPoint - line.startPoint();
                    // Example on segment (0,0)-(10,0): a foot at (12,0) gives (12,0) and (2,0),
                    // which point the same way, so it lies past the end and is rejected. A foot at
                    // (4,0) gives (4,0) and (-6,0), which point opposite ways, so it is inside.
                    var vectorCosEnd = perpTempPoint - line.endPoint();

                    // The distance test comes first. A segment rejected by the within-segment test
                    // or the aperture test leaves minVal and firstPoint untouched.
                    if (firstPoint || tempDistance < minVal)
                    {
                        if (!vectorCosBegin.isCodirectionalTo(vectorCosEnd))
                        {
                            // For Near the distance must also be under AperturePixelRadius. The
                            // raw distance is compared directly with that setting, with no unit
                            // conversion in this code.
                            if (osnapMode != OsnapMode.kOsModeNear || tempDistance < Settings.Default.AperturePixelRadius)
                            {
                                minVal = tempDistance;

                                perpPoint = PerpLinePoint(line, lp).Clone();

                                firstPoint = false;
                            }
                        }
                    }
                }
            }

            if (perpPoint != null)
                result.Add(perpPoint);
            return result;
        }

        /// <summary>
        /// Returns eNotImplemented for non-polylines and eOk otherwise. Cen and Intersec, like any
        /// unlisted mode, add no points.
        /// </summary>
        public override OdResult getOsnapPoints(OdDbEntity ent, OsnapMode osnapMode, IntPtr gsSelectionMark, OdGePoint3d pickPoint, OdGePoint3d lastPoint, OdGeMatrix3d viewXform,
            OdGePoint3dArray snapPoints)
        {
            var entPline = ent as OdDbPolyline;
            if (entPline == null)
                return OdResult.eNotImplemented;

            OdResult res = OdResult.eOk;

            switch (osnapMode)
            {
                case OsnapMode.kOsModeCen:
                    break;
                case OsnapMode.kOsModeEnd:
                    foreach (var pt in entPline.GetAllPoints())
                        snapPoints.Add(pt);
                    break;
                case OsnapMode.kOsModeMid:
                    foreach (var pt in entPline.GetAllMidPoints())
                        snapPoints.Add(pt);
                    break;
                case OsnapMode.kOsModePerp:

                    // Without a start point there is nothing to be perpendicular from, so no point
                    // is added.
                    if (SystemHelper.StartPoint == null)
                        break;

                    var osnapPoint = SystemHelper.StartPoint.Clone();

                    if (SystemHelper.BlkInsertionMatrix != null)
                        osnapPoint = osnapPoint.transformBy(SystemHelper.BlkInsertionMatrix.inverse());

                    foreach (var point in PerpPoint(entPline, pickPoint, osnapPoint, osnapMode))
                        snapPoints.Add(point);

                    break;
                case OsnapMode.kOsModeNear:
                    // Near passes the pick point twice, so the result is its own foot on the
                    // nearest straight segment.
                    foreach (var point in PerpPoint(entPline, pickPoint, pickPoint, osnapMode))
                        snapPoints.Add(point);
                    break;
                case OsnapMode.kOsModeIntersec:
                    break;
            }

            return res;
        }

        /// <summary>
        /// Gathers points in the entity's space into a separate array, then adds each to snapPoints
        /// after transforming it by insert.
        /// </summary>
        public override OdResult getOsnapPoints(OdDbEntity pEntity, OsnapMode osnapMode,
            IntPtr gsSelectionMark, OdGePoint3d pickPoint, OdGePoint3d lastPoint,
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
