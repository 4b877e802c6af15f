/*
 * Adds object-snap points for 3D solids through the grip-points interface. The solid's boundary
 * representation is broken into edge points. pointsOut is read as consecutive pairs forming
 * segments, and its points are returned for the endpoint mode; pointsMid is returned for the
 * midpoint mode. For the perpendicular and nearest modes, the segment closest to the pick point is
 * chosen. The second overload maps the pick point into block space, calls the first, and maps its
 * results back. Points are appended to the caller's snapPoints.
 */
using System;
using Teigha.TD;
using Teigha.Core;
using QualenixLib.Extensions;
using WelveDex.Helpers;
using QualenixLib.Utils;
using WelveDex.Snap;
using System.Windows;
using Point = System.Drawing.Point;
using WelveDex.Properties;

namespace WelveDex.Snap
{
    class Solid3DGripPoints : GripPoints
    {
        #region Static

        public static Solid3DGripPoints GripPoints = new Solid3DGripPoints();

        #endregion Static

        public override OdResult getOsnapPoints(OdDbEntity ent, OsnapMode osnapMode, IntPtr gsSelectionMark, OdGePoint3d pickPoint, OdGePoint3d lastPoint, OdGeMatrix3d viewXform, OdGePoint3dArray snapPoints)
        {
            var brep = ent as OdDb3dSolid;
            // Only OdDb3dSolid is handled. Any other entity gets eNotApplicable and nothing is
            // added.
            if (brep == null) return OdResult.eNotApplicable;

            var odBrBrep = new OdBrBrep();
            brep.brep(odBrBrep);
            OdGePoint3dArray pointsOut = new OdGePoint3dArray();
            OdGePoint3dArray pointsMid = new OdGePoint3dArray();
            odBrBrep.processBrepToEdgeOnly(pointsOut, pointsMid, true);

            OdGePoint3d perpPoint = null;
            OdGePoint3d perpPointStartPoint = null;
            OdResult res;

            if (SystemHelper.StartPoint != null)
            {
                OdGePoint3d transformedStartPoint = SystemHelper.StartPoint.Clone();
                if (SystemHelper.BlkInsertionMatrix != null) transformedStartPoint = transformedStartPoint.transformBy(SystemHelper.BlkInsertionMatrix.inverse());

                bool isFirstPass = true;
                double minDist = 0;
                // Each pair i, i+1 forms one segment, and an odd last point is ignored. The
                // segment whose PerpLinePoint for the pick point lies closest to the pick sets
                // perpPoint from the mapped start point. The whole search runs only with a stored
                // start point, so the nearest mode also needs one.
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

                        // The nearest point is set only when the chosen distance is below the
                        // AperturePixelRadius setting.
                        if (dist < Settings.Default.AperturePixelRadius) perpPointStartPoint = perp; 
                    }                    
                }            
            }

            // eOk is returned for any solid, even when no point was added.
            res = OdResult.eOk;
            switch (osnapMode)
            {
                case OsnapMode.OsMode_End:
                    foreach (var point in pointsOut) snapPoints.Add(point);
                    break;
                case OsnapMode.OsMode_Mid:
                    foreach (var point in pointsMid) snapPoints.Add(point);
                    break;
                case OsnapMode.OsMode_Perp:
                    if (perpPoint != null) snapPoints.Add(perpPoint);
                    break;
                case OsnapMode.OsMode_Nto:
                    if (perpPointStartPoint != null) snapPoints.Add(perpPointStartPoint);
                    break;
                default:
                    break;
            }

            return res;
        }

        public override OdResult getOsnapPoints(OdDbEntity pEntity, OsnapMode osnapMode, IntPtr gsSelectionMark, OdGePoint3d pickPoint, OdGePoint3d lastPoint, OdGeMatrix3d xWorldToEye, OdGePoint3dArray snapPoints, OdGeMatrix3d insert)
        {
            OdGePoint3dArray odGePoint3dArray = new OdGePoint3dArray();
            // The pick point is mapped by the inverse insertion matrix into the block's space. The
            // results gather in a separate array so each can be mapped back by insert before
            // reaching snapPoints.
            OdGePoint3d blockPickPoint = pickPoint.Clone().transformBy(insert.inverse());
            OdResult osnapPoints = getOsnapPoints(pEntity, osnapMode, gsSelectionMark, blockPickPoint, lastPoint, xWorldToEye, odGePoint3dArray);
            foreach (OdGePoint3d odGePoint3d in odGePoint3dArray)
            {
                snapPoints.Add(odGePoint3d.transformBy(insert));
            }
            return osnapPoints;
        }
    }
}
