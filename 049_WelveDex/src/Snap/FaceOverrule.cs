/*
 * Gives object-snap points for OdDbFace entities. GetSnapPoints reads the four corner vertices,
 * returns them for the endpoint mode, and turns them into edge midpoints for the midpoint mode.
 * Any other mode or entity type gets an empty sequence.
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

namespace WelveDex.Snap
{
    class FaceOverrule : Overrule
    {
        #region Static

        public static FaceOverrule Overrule = new FaceOverrule();

        #endregion Static

        public override bool isApplicable(OdRxObject pOverruledSubject)
        {
            return true;
        }

        protected override IEnumerable<OdGePoint3d> GetSnapPoints(OdDbEntity pSubject, OsnapMode osnapMode, IntPtr gsSelectionMark, OdGePoint3d pickPoint, OdGePoint3d lastPoint, OdGeMatrix3d xWorldToEye, OdGePoint3dArray snapPoints)
        {
            var res = Enumerable.Empty<OdGePoint3d>();

            var face = pSubject as OdDbFace;
            if (face == null) return res;

            var points = new OdGePoint3dArray();
            // Always four vertices, indices 0 to 3, whatever isReallyClosing reports.
            for (ushort i = 0; i < 4; i++)
            {
                var point = new OdGePoint3d();
                face.getVertexAt(i, point);
                points.Add(point);
            }

            switch (osnapMode)
            {
                case OsnapMode.OsMode_End:
                    res = points;
                    break;
                case OsnapMode.OsMode_Mid:
                    // Appending vertex 0 again closes the loop, so the segment pairs include the
                    // edge from the last vertex back to the first.
                    var lastPoint2 = new OdGePoint3d();
                    face.getVertexAt(0, lastPoint2);
                    points.Add(lastPoint2);
                    res = EnumerateSegmentsMidpoints(EnumerateSegments(points, face.isReallyClosing()));
                    break;
                default:
                    break;
            }

            return res;
        }
    }
}
