/*
 * Produces object-snap points for polyface mesh entities by walking the mesh's records once.
 * Vertex records collect positions, and each face record after them turns its three or four vertex
 * indices into edges. Every edge adds its midpoint. When SystemHelper holds a start point, the
 * edge whose PerpLinePoint result for the pick lies nearest the pick decides the single
 * perpendicular snap. The snap mode then chooses which of the three results is copied out, and the
 * eight-argument overload runs the same search and maps every point through the insertion matrix.
 */
using System;
using System.Linq;
using WelveDex.Helpers;
using Teigha.Core;
using Teigha.TD;
using QualenixLib.Extensions;

namespace WelveDex.Snap
{
    internal class PolyFaceMeshGripPoints : GripPoints
    {
        /// <summary>
        /// Returns eNotImplemented for anything that is not an OdDbPolyFaceMesh and eOk otherwise,
        /// even when no point was added. Modes other than End, Mid and Perp still walk the whole
        /// mesh but add nothing.
        /// </summary>
        public override OdResult getOsnapPoints(OdDbEntity ent, OsnapMode osnapMode, IntPtr gsSelectionMark, OdGePoint3d pickPoint,
            OdGePoint3d lastPoint, OdGeMatrix3d viewXform, OdGePoint3dArray snapPoints)
        {
            var entPolyFaceMesh = ent as OdDbPolyFaceMesh;

            if (entPolyFaceMesh == null)
                return OdResult.eNotImplemented;

            // The start point is moved by the inverse of the block insertion matrix so it lies in
            // the same local space as the mesh vertices. The public overload later maps results
            // back with the insert matrix. It stays null without a start point, which turns off
            // the perpendicular search.
            OdGePoint3d osnapPoint = null;

            if (SystemHelper.StartPoint != null)
            {
                osnapPoint = SystemHelper.StartPoint.Clone();

                if (SystemHelper.BlkInsertionMatrix!=null)
                    osnapPoint = osnapPoint.transformBy(SystemHelper.BlkInsertionMatrix.inverse());
            }

            // minVal only means something once firstPoint is false; the first edge tested always
            // becomes the current best, whatever its distance.
            var minVal = 0.0;

            var firstPoint = true;

            // vertexList holds positions in iterator order, so vertex record n sits at index n-1.
            // segMentList gets one midpoint per edge, in face order.
            var vertexList = new OdGePoint3dArray();

            var segMentList = new OdGePoint3dArray();

            OdGePoint3d perpPoint = null;

            // Create an OdDbObjectIterator over the vertices
            var pVerticesIterator = entPolyFaceMesh.vertexIterator();

            // The iterator yields vertex records and face records mixed. Only a face whose indices
            // are already covered by collected vertices is used, so this relies on vertices coming
            // first.
            while (!pVerticesIterator.done())
            {
                var pVertexId = pVerticesIterator.objectId();

                // Records of any other kind are opened but fall through both branches and are
                // ignored.
                var pVertex = pVertexId.safeOpenObject();

                if (pVertex.isKindOf(OdDbPolyFaceMeshVertex.desc()))
                {
                    var pFaceVertex = (OdDbPolyFaceMeshVertex)pVertex;

                    var facevertex = pFaceVertex.position(); /* gets the rectangular coordinates for this mesh vertex*/

                    vertexList.Add(facevertex);
                }
                else if (pVertex.isKindOf(OdDbFaceRecord.desc()))
                {
                    var pFaceRecord = (OdDbFaceRecord)pVertex;

                    // Vertex indices are 1-based. A negative index marks an invisible edge in the
                    // polyface format, and Abs drops that sign, so hidden edges snap like visible
                    // ones.
                    var vertexIndex1 = Math.Abs(pFaceRecord.getVertexAt(0));

                    var vertexIndex2 = Math.Abs(pFaceRecord.getVertexAt(1));

                    var vertexIndex3 = Math.Abs(pFaceRecord.getVertexAt(2));

                    // A fourth index of 0 means a triangle. Reusing the first index makes edge 3-4
                    // become edge 3-1 and lets the closing edge below be skipped. Example: indices
                    // (1, 2, -3, 0) become 1, 2, 3, 1.
                    var vertexIndex4 = pFaceRecord.getVertexAt(3) == 0 ? vertexIndex1 : Math.Abs(pFaceRecord.getVertexAt(3));

                    // Each face gives four edges in a fixed order: 1-2, 2-3, 3-4, 4-1; a triangle
                    // gives 1-2, 2-3, 3-1. A face whose indices reach past the vertices seen so
                    // far adds nothing.
                    if (vertexIndex1 > 0 && vertexIndex2 > 0 && vertexIndex3 > 0 &&
                        vertexList.Count() >= vertexIndex1 && vertexList.Count() >= vertexIndex2 &&
                        vertexList.Count() >= vertexIndex3 && vertexList.Count() >= vertexIndex4)
                    {
                        var vertex1 = vertexList[vertexIndex1 - 1];
                        var vertex2 = vertexList[vertexIndex2 - 1];
                        // Midpoint by averaging each coordinate. For example, (0,0,0) and (2,4,6)
                        // give (1,2,3).
                        var midPoint = new OdGePoint3d((vertex1.x + vertex2.x) / 2, (vertex1.y + vertex2.y) / 2, (vertex1.z + vertex2.z) / 2);
                        segMentList.Add(midPoint);

                        if (osnapPoint != null)
                        {
                            OdGeLineSeg3d seg = new OdGeLineSeg3d(vertex1 , vertex2);
                            // The edge is ranked by how far the pick point is from its
                            // PerpLinePoint result. The snap point itself is computed from the
                            // start point on that same edge below.
                            var tempdistance = PerpLinePoint(seg, pickPoint).distanceTo(pickPoint);
                            // firstPoint only appears on the first edge of a face. It is cleared
                            // here, so later edges in this and every other face compare against
                            // minVal alone.
                            if (firstPoint || tempdistance < minVal)
                            {
                                firstPoint = false;
                                perpPoint = PerpLinePoint(seg, osnapPoint);
                                minVal = tempdistance;
                            }
                        }

                        vertex1 = vertexList[vertexIndex2 - 1];
                        var vertex3 = vertexList[vertexIndex3 - 1];
                        midPoint = new OdGePoint3d((vertex1.x + vertex3.x) / 2, (vertex1.y + vertex3.y) / 2, (vertex1.z + vertex3.z) / 2);
                        segMentList.Add(midPoint);

                        if (osnapPoint != null)
                        {
                            OdGeLineSeg3d seg = new OdGeLineSeg3d(vertex1, vertex3);
                            var tempdistance = PerpLinePoint(seg, pickPoint).distanceTo(pickPoint);
                            // A strict less-than keeps the earlier edge when two distances tie.
                            if (tempdistance < minVal)
                            {
                                perpPoint = PerpLinePoint(seg, osnapPoint);
                                minVal = tempdistance;
                            }
                        }

                        vertex1 = vertexList[vertexIndex3 - 1];
                        var vertex4 = vertexList[vertexIndex4 - 1];
                        midPoint = new OdGePoint3d((vertex1.x + vertex4.x) / 2, (vertex1.y + vertex4.y) / 2, (vertex1.z + vertex4.z) / 2);
                        segMentList.Add(midPoint);

                        if (osnapPoint != null)
                        {
                            OdGeLineSeg3d seg = new OdGeLineSeg3d(vertex1, vertex4);
                            var tempdistance = PerpLinePoint(seg, pickPoint).distanceTo(pickPoint);
                            if (tempdistance < minVal)
                            {
                                perpPoint = PerpLinePoint(seg, osnapPoint);
                                minVal = tempdistance;
                            }
                        }

                        // Only true for a quad face. A triangle already closed itself with edge
                        // 3-1 above, and would otherwise add a zero-length edge and a duplicate
                        // midpoint.
                        if (vertexIndex4 != vertexIndex1)
                        {
                            vertex1 = vertexList[vertexIndex4 - 1];
                            vertex2 = vertexList[vertexIndex1 - 1];
                            midPoint = new OdGePoint3d((vertex1.x + vertex2.x) / 2, (vertex1.y + vertex2.y) / 2, (vertex1.z + vertex2.z) / 2);
                            segMentList.Add(midPoint);

                            if (osnapPoint != null)
                            {
                                OdGeLineSeg3d seg = new OdGeLineSeg3d(vertex1, vertex2);
                                var tempdistance = PerpLinePoint(seg, pickPoint).distanceTo(pickPoint);
                                if (tempdistance < minVal)
                                {
                                    perpPoint = PerpLinePoint(seg, osnapPoint);
                                    minVal = tempdistance;
                                }
                            }
                        }
                    }

                }

                pVerticesIterator.step();
            }

            // End returns every collected vertex, including ones no face uses. Mid returns one
            // midpoint per edge, so an edge shared by two faces appears twice.
            switch (osnapMode)
            {
                case OsnapMode.kOsModeEnd:
                    foreach (var vertexItg in vertexList)
                        snapPoints.Add(vertexItg);
                    break;

                case OsnapMode.kOsModeMid:
                    foreach (var segMentItg in segMentList)
                        snapPoints.Add(segMentItg);
                    break;

                // perpPoint is still null when no start point was set or no face passed the index
                // check, and then nothing is added.
                case OsnapMode.kOsModePerp:
                    if (perpPoint != null)
                        snapPoints.Add(perpPoint);
                    break;
            }
            return OdResult.eOk;
        }

        /// <summary>
        /// Collects points in the entity's own space into a fresh array, then adds each one to
        /// snapPoints after transforming it by insert. The result code from the first overload is
        /// passed through unchanged.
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

        /// <summary>
        /// A single shared instance, so callers reuse one object rather than creating their own.
        /// </summary>
        public static PolyFaceMeshGripPoints GripPoints = new PolyFaceMeshGripPoints();
    }
}
