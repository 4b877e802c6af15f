/*
 * Returns the position of a point entity for endpoint and node snaps and adds nothing for any
 * other mode, still reporting eOk. Entities that are not points give eNotApplicable. The insert
 * overload collects the points in a temporary array and adds each one transformed by the insert
 * matrix.
 */
using Teigha.Core;
using Teigha.TD;
using System;

namespace WelveDex.Snap
{
    class PointGripPoints : GripPoints
    {
        public override OdResult getOsnapPoints(OdDbEntity ent, OsnapMode osnapMode,
                                         System.IntPtr gsSelectionMark,
                                         OdGePoint3d pickPoint,
                                         OdGePoint3d lastPoint,
                                         OdGeMatrix3d viewXform,
                                         OdGePoint3dArray snapPoints)
        {
            OdDbPoint point = ent as OdDbPoint;
            if (point == null)
                return (OdResult)ErrorStatus.eNotApplicable;
            OdResult result = (OdResult)ErrorStatus.eOk;
            switch (osnapMode)
            {
                // End and node share one case, so both modes give the same single point.
                case Teigha.Core.OsnapMode.kOsModeEnd:
                case Teigha.Core.OsnapMode.kOsModeNode:
                    snapPoints.Add(point.position());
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
        /// Single shared instance; the class keeps no instance state.
        /// </summary>
        public static PointGripPoints GripPoints = new PointGripPoints();
    }
}
