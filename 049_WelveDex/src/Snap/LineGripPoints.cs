/*
 * Provides object snaps for line entities from their two endpoints: the ends, the midpoint, a
 * centre when the line reports closed, and the foot of a perpendicular. In perpendicular mode the
 * foot is dropped from the shared start point; in nearest mode it is dropped from the pick point.
 * Both projections use PerpLinePoint onto the infinite line through the endpoints, after the input
 * point is taken out of block-insert coordinates when an insertion matrix is set. The insert
 * overload transforms each result, and grip requests by subentity path succeed without adding any
 * grips.
 */
using Teigha.Core;
using Teigha.TD;
using QualenixLib.Extensions;
using WelveDex.Helpers;
using System;
using System.Linq;

namespace WelveDex.Snap
{
    public class LineGripPoints : GripPoints
    {
        public override OdResult getOsnapPoints(OdDbEntity ent, OsnapMode osnapMode,
                                            System.IntPtr gsSelectionMark,
                                            OdGePoint3d pickPoint,
                                            OdGePoint3d lastPoint,
                                            OdGeMatrix3d viewXform,
                                            OdGePoint3dArray snapPoints)
        {
            OdDbLine line = ent as OdDbLine;
            if (line == null)
                return (OdResult)ErrorStatus.eNotApplicable;

            var tempPoints = line.GetEndPoints();
          
            var closePolygon = line.isClosed();
            OdResult result = (OdResult)ErrorStatus.eOk;
            switch (osnapMode)
            {

                case Teigha.Core.OsnapMode.kOsModeEnd:
                    foreach (var point in tempPoints)
                        snapPoints.Add(point);
                    break;
                case Teigha.Core.OsnapMode.kOsModeMid:
                    // Two distinct endpoints form one segment and give one midpoint; equal
                    // endpoints form none, so nothing is added.
                    var midpoints = EnumerateSegmentsMidpoints(EnumerateSegments(tempPoints, closePolygon));
                    foreach (var point in midpoints)
                        snapPoints.Add(point);
                    break;
                // Объект должен быть замкнут
                case OsnapMode.kOsModeCen:
                    if (line.isClosed())
                    {
                        snapPoints.Add(GetGravityCenter(tempPoints));
                    }
                    break;
                case OsnapMode.kOsModePerp:
                    if (SystemHelper.StartPoint == null)
                        break;
                    OdGePoint3d perpPoint = SystemHelper.StartPoint.Clone();
                    if (SystemHelper.BlkInsertionMatrix != null)
                        perpPoint = perpPoint.transformBy(SystemHelper.BlkInsertionMatrix.inverse());
                    // The projection is not clamped to the segment, so the snap may fall beyond
                    // either end. A zero-length line makes PerpLinePoint divide by zero.
                    OdGeLineSeg3d l = new OdGeLineSeg3d(tempPoints.First(), tempPoints.Last());
                    OdGePoint3d p = PerpLinePoint(l, perpPoint);
                    snapPoints.Add(p);
                    break;
                // Nearest mode projects the pick point rather than the start point, in the same
                // way.
                case OsnapMode.kOsModeNear:
                    OdGeLineSeg3d pl = new OdGeLineSeg3d(tempPoints.First(), tempPoints.Last());
                    OdGePoint3d nearPick = pickPoint.Clone();
                    if (SystemHelper.BlkInsertionMatrix != null)
                        nearPick = nearPick.transformBy(SystemHelper.BlkInsertionMatrix.inverse());
                    OdGePoint3d pt = PerpLinePoint(pl, nearPick);
                    snapPoints.Add(pt);
                    break;
            }
            return result;
        }



        public override OdResult getOsnapPoints(OdDbEntity pEntity, OsnapMode osnapMode, IntPtr gsSelectionMark, OdGePoint3d pickPoint, OdGePoint3d lastPoint, OdGeMatrix3d xWorldToEye, OdGePoint3dArray snapPoints, OdGeMatrix3d insert)
        {
            OdGePoint3dArray array = new OdGePoint3dArray();
            OdResult res = this.getOsnapPoints(pEntity, osnapMode, gsSelectionMark, pickPoint, lastPoint, xWorldToEye, array);

            foreach (OdGePoint3d pt in array)
            {
                snapPoints.Add(pt.transformBy(insert));
            }

            return res;
        }


        /// <summary>
        /// Reports success while leaving grips empty.
        /// </summary>
        public override OdResult getGripPointsAtSubentPath(OdDbEntity pEntity, OdDbFullSubentPath path, OdDbGripDataPtrArray grips, double curViewUnitSize, int gripSize, OdGeVector3d curViewDir, uint bitflags)
        {
            return (OdResult)ErrorStatus.eOk;
        }

        public static LineGripPoints GripPoints = new LineGripPoints();
    }
}
