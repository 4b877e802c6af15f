/*
 * Supplies endpoint and midpoint object snaps for 3D face entities by reading the face's four
 * vertices. Endpoint mode returns the vertices unchanged. Midpoint mode closes the outline by
 * repeating vertex 0, then uses the base-class helpers to return the midpoint of each consecutive
 * pair of distinct points. The insert overload runs the same logic into a temporary array and
 * transforms every point by the insert matrix.
 */
using Teigha.Core;
using Teigha.TD;
using System;

namespace WelveDex.Snap
{
    class FaceGripPoints : GripPoints
    {
        public override OdResult getOsnapPoints(OdDbEntity ent, OsnapMode osnapMode,
                                          System.IntPtr gsSelectionMark,
                                          OdGePoint3d pickPoint,
                                          OdGePoint3d lastPoint,
                                          OdGeMatrix3d viewXform,
                                          OdGePoint3dArray snapPoints)
        {
            OdDbFace face = ent as OdDbFace;
            if (face == null)
                return (OdResult)ErrorStatus.eNotApplicable;
            OdResult result = (OdResult)ErrorStatus.eOk;
            OdGePoint3dArray tempPoints = new OdGePoint3dArray();
            // Always reads four vertices. Equal consecutive vertices form no segment in the
            // midpoint helper, so repeated corners add no midpoint.
            for (ushort i = 0; i < 4; ++i)
            {
                OdGePoint3d point = new OdGePoint3d();
                face.getVertexAt(i, point);
                tempPoints.Add(point);
            }
            switch (osnapMode)
            {
                case Teigha.Core.OsnapMode.kOsModeEnd:
                    foreach (var point in tempPoints)
                        snapPoints.Add(point);
                    break;
                case Teigha.Core.OsnapMode.kOsModeMid:
                    // Appending vertex 0 closes the outline, so A, B, C, D becomes A, B, C, D, A
                    // and yields four midpoints. The closing segment EnumerateSegments might add
                    // is skipped because the last and first points are now equal.
                    OdGePoint3d point0 = new OdGePoint3d();
                    face.getVertexAt(0, point0);
                    tempPoints.Add(point0);
                    var midpoints1 = EnumerateSegmentsMidpoints(EnumerateSegments(tempPoints, face.isReallyClosing()));
                    foreach (var point in midpoints1)
                        snapPoints.Add(point);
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


        public static FaceGripPoints GripPoints = new FaceGripPoints();
    }
}
