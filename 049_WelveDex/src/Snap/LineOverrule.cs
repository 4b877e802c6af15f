/*
 * Supplies object snap points for line entities by overriding the snap-point hook of the base
 * overrule in this namespace; the base getOsnapPoints methods append the returned points to the
 * host's array, mapping them by the insertion matrix when one is passed. End, midpoint, center,
 * perpendicular and nearest modes are answered from the line's end points. Perpendicular and
 * nearest project a point onto the infinite line through those ends, first moving it into
 * block-local coordinates when SystemHelper holds an insertion matrix. Other modes give no points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Teigha.Core;
using Teigha.TD;
using QualenixLib.Extensions;
using WelveDex.Helpers;

namespace WelveDex.Snap
{
    public class LineOverrule : Overrule
    {

        /// <summary>
        /// Single shared instance for callers to use; the class keeps no per-instance state.
        /// </summary>
        public static LineOverrule Overrule = new LineOverrule();

        /// <summary>
        /// Is overrule applicable for specified subject entity
        /// </summary>
        public override bool isApplicable(OdRxObject pOverruledSubject)
        {
            // Accepts every object; entities that are not lines are filtered out by the cast in
            // GetSnapPoints, which then returns no points.
            return true;
        }

        /// <summary>
        /// Returns collection of snap points for specified subject entity following snap mode
        /// </summary>
        protected override IEnumerable<OdGePoint3d> GetSnapPoints(OdDbEntity pSubject, OsnapMode osnapMode, IntPtr gsSelectionMark, OdGePoint3d pickPoint, OdGePoint3d lastPoint, OdGeMatrix3d xWorldToEye, OdGePoint3dArray snapPoints)
        {
            var result = Enumerable.Empty<OdGePoint3d>();

            var Line = pSubject as OdDbLine;
            if (Line == null)
                return result;

            var endPoints = Line.GetEndPoints();
            switch (osnapMode)
            {
                case OsnapMode.kOsModeEnd:
                    result = endPoints;

                    break;
                case OsnapMode.kOsModeMid:
                    result = EnumerateSegmentsMidpoints(EnumerateSegments(endPoints, Line.isClosed()));
                    break;

                case OsnapMode.kOsModeCen:
                    if (Line.isClosed())
                    {
                        result = new OdGePoint3d[] { GetGravityCenter(endPoints) };
                    }
                    break;

                case OsnapMode.kOsModePerp:
                    if (SystemHelper.StartPoint == null) return result;
                    OdGePoint3d Point = SystemHelper.StartPoint.Clone();
                    // Taking the point through the inverse insertion matrix puts it in the same
                    // space as the line's end points, the inverse of the mapping the base class
                    // applies afterwards.
                    if (SystemHelper.BlkInsertionMatrix != null) Point = Point.transformBy(SystemHelper.BlkInsertionMatrix.inverse());
                    OdGeLineSeg3d lPerpSeg = new OdGeLineSeg3d(endPoints.First(), endPoints.Last());
                    // The projection is not clamped, so the snap can fall beyond either end of the
                    // line.
                    OdGePoint3d PerpPoint = PerpLinePoint(lPerpSeg, Point);
                    result = new OdGePoint3d[] { PerpPoint };
                    break;

                case OsnapMode.kOsModeNear:
                    OdGeLineSeg3d lSeg = new OdGeLineSeg3d(endPoints.First(), endPoints.Last());
                    OdGePoint3d nearPick = pickPoint;
                    if (SystemHelper.BlkInsertionMatrix != null) nearPick = pickPoint.Clone().transformBy(SystemHelper.BlkInsertionMatrix.inverse());
                    OdGePoint3d lPoint = PerpLinePoint(lSeg, nearPick);
                    result = new OdGePoint3d[] { lPoint };

                    break;

                case OsnapMode.kOsModeIns:
                    break;
            }
            return result;
        }
    }
}
