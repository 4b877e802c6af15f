/*
 * Gives object-snap points for 3D solids through the Overrule path, returning them as a sequence
 * rather than adding them to snapPoints. The solid's boundary representation yields pointsOut,
 * used as consecutive segment pairs and returned for endpoints, and pointsMid, returned for
 * midpoints. With a stored start point, the segment closest to the pick point yields a
 * perpendicular point from the start point. When that distance is under AperturePixelRadius, it
 * also yields a nearest point from the pick.
 */
using System;
using System.Collections.Generic;
using Teigha.TD;
using Teigha.Core;
using System.Linq;
using QualenixLib.Extensions;
using WelveDex.Helpers;
using QualenixLib.Utils;
using WelveDex.Snap;
using System.Windows;
using Point = System.Drawing.Point;
using WelveDex.Properties;

namespace WelveDex.Snap
{
    class Solid3DOverrule : Overrule
    {
        #region Static

        public static Solid3DOverrule Overrule = new Solid3DOverrule();

        #endregion Static

        public override bool isApplicable(OdRxObject pOverruledSubject)
        {
            return true;
        }

        protected override IEnumerable<OdGePoint3d> GetSnapPoints(OdDbEntity pSubject, OsnapMode osnapMode, IntPtr gsSelectionMark, OdGePoint3d pickPoint, OdGePoint3d lastPoint, OdGeMatrix3d xWorldToEye, OdGePoint3dArray snapPoints)
        {
            var res = Enumerable.Empty<OdGePoint3d>();

            var brep = pSubject as OdDb3dSolid;
            // Entities that are not 3D solids get the empty sequence.
            if (brep == null) return res;

            var odBrBrep = new OdBrBrep();
            brep.brep(odBrBrep);
            OdGePoint3dArray pointsOut = new OdGePoint3dArray();
            OdGePoint3dArray pointsMid = new OdGePoint3dArray();
            odBrBrep.processBrepToEdgeOnly(pointsOut, pointsMid, true);

            OdGePoint3d perpPoint = null;
            OdGePoint3d perpPointStartPoint = null;

            if (SystemHelper.StartPoint != null)
            {
                OdGePoint3d transformedStartPoint = SystemHelper.StartPoint.Clone();
                if (SystemHelper.BlkInsertionMatrix != null) transformedStartPoint = transformedStartPoint.transformBy(SystemHelper.BlkInsertionMatrix.inverse());

                bool isFirstPass = true;
                double minDist = 0;
                // Pairs i, i+1 are segments, and an odd trailing point is skipped. The first
                // segment always seeds minDist. A later one replaces it only when strictly closer,
                // so ties keep the earlier segment.
                for (int i = 0; i < pointsOut.Count - 1; i += 2)
                {
                    var line = new OdGeLineSeg3d(pointsOut[i], pointsOut[i + 1]);
                    var perp = PerpLinePoint(line, pickPoint).Clone();
                    var dist = perp.distanceTo(pickPoint);

                    if (isFirstPass || dist < minDist) 
                    {

                        minDist = dist;
                        perpPoint = PerpLinePoint(line, transformedStartPoint).Clone();
                        isFirstPass = false;

                        // Without a start point this search never runs, so the nearest mode then
                        // returns nothing as well.
                        if (dist < Settings.Default.AperturePixelRadius) perpPointStartPoint = perp;
                    }                    

                }
            }

            // Modes with no case keep the empty default, as do the perpendicular and nearest modes
            // when no point was found.
            switch (osnapMode)
            {
                case OsnapMode.OsMode_End:
                    res = pointsOut;
                    break;
                case OsnapMode.OsMode_Mid:
                    res = pointsMid;
                    break;
                case OsnapMode.OsMode_Perp:
                    if (perpPoint != null) res = new OdGePoint3d[] { perpPoint };
                    break;
                case OsnapMode.OsMode_Nto:
                    if (perpPointStartPoint != null) res = new OdGePoint3d[] { perpPointStartPoint };
                    break;
                default:
                    break;
            }

            return res;

        }

    }
}
