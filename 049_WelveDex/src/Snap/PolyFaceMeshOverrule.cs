/*
 * Computes the same polyface mesh snap points as the grip-point handler, but as an overrule that
 * returns them as a sequence instead of filling the caller's array. One pass over the mesh's
 * records gathers vertex positions, builds edges from face records, keeps every edge midpoint,
 * and, with a SystemHelper start point, tracks the edge nearest the pick to derive one
 * perpendicular point. The snap mode then selects the vertices, the midpoints or that single
 * point. No insertion transform is applied to the returned points here.
 */
using System.Collections.Generic;
using System.Linq;
using Teigha.Core;
using Teigha.TD;
using WelveDex.Helpers;
using QualenixLib.Extensions;

namespace WelveDex.Snap
{
    /// <summary>
    /// A single static instance is exposed as Overrule for shared use.
    /// </summary>
    internal class PolyFaceMeshOverrule : Overrule
    {
        public static PolyFaceMeshOverrule Overrule = new PolyFaceMeshOverrule();

        /// <summary>
        /// Accepts every subject. Anything that is not a polyface mesh is filtered out later, when
        /// GetSnapPoints returns an empty sequence.
        /// </summary>
        public override bool isApplicable(OdRxObject pOverruledSubject)
        {
            return true;
        }

        protected override IEnumerable<OdGePoint3d> GetSnapPoints(
        OdDbEntity pSubject,
        OsnapMode osnapMode,
        System.IntPtr gsSelectionMark,
        OdGePoint3d pickPoint,
        OdGePoint3d lastPoint,
        OdGeMatrix3d xWorldToEye,
        OdGePoint3dArray snapPoints)
        {
            // This empty sequence is the answer for non-mesh subjects and for any mode the switch
            // below does not handle.
            IEnumerable<OdGePoint3d> snapPts = Enumerable.Empty<OdGePoint3d>();

            var pPolyFaceMesh = pSubject as OdDbPolyFaceMesh;

            if (pPolyFaceMesh == null)
                return snapPts;

            // The start point is brought into the mesh's local space with the inverse block
            // insertion matrix. When no start point exists it stays null, and Perp then yields
            // nothing.
            OdGePoint3d osnapPoint = null;

            if (SystemHelper.StartPoint != null)
            {
                osnapPoint = SystemHelper.StartPoint.Clone();

                if (SystemHelper.BlkInsertionMatrix != null)
                    osnapPoint = osnapPoint.transformBy(SystemHelper.BlkInsertionMatrix.inverse());
            }
                

            // The first edge tested always becomes the current best, because firstPoint
            // short-circuits the comparison with minVal.
            var minVal = 0.0;

            var firstPoint = true;

            var vertexList = new OdGePoint3dArray();

            var segMentList = new OdGePoint3dArray();

            OdGePoint3d perpPoint = null;

            // Create an OdDbObjectIterator over the vertices
            var pVerticesIterator = pPolyFaceMesh.vertexIterator();

            // Face records refer back to vertices by 1-based position in vertexList, so vertex
            // records have to be met before the faces that use them.
            while (!pVerticesIterator.done())
            {
                var pVertexId = pVerticesIterator.objectId();

                var pVertex = pVertexId.safeOpenObject();

                if (pVertex.isKindOf(OdDbPolyFaceMeshVertex.desc()))
                {
                    var pFaceVertex = (OdDbPolyFaceMeshVertex)pVertex;

                    var facevertex = pFaceVertex.position();	/* gets the rectangular coordinates for this mesh vertex*/

                    vertexList.Add(facevertex);
                }
                else if (pVertex.isKindOf(OdDbFaceRecord.desc()))
                {
                    var pFaceRecord = (OdDbFaceRecord)pVertex;

                    // Abs drops the sign a face record uses to hide an edge, so hidden edges are
                    // treated like visible ones.
                    var vertexIndex1 = System.Math.Abs(pFaceRecord.getVertexAt(0));

                    var vertexIndex2 = System.Math.Abs(pFaceRecord.getVertexAt(1));

                    var vertexIndex3 = System.Math.Abs(pFaceRecord.getVertexAt(2));

                    var vertexIndex4 = System.Math.Abs(pFaceRecord.getVertexAt(3));

                    // A fourth index of 0 marks a triangle. The closing edge is then routed back
                    // to the first vertex, and the separate fourth edge below is skipped.
                    var isTriangle = vertexIndex4 == 0;
                    if (isTriangle)
                        vertexIndex4 = vertexIndex1;

                    // Faces whose indices reach past the collected vertices are skipped. Each kept
                    // face yields edges 1-2, 2-3, 3-4 and 4-1 in that order; a triangle yields
                    // edges 1-2, 2-3 and 3-1.
                    if (vertexList.Count() > vertexIndex1 && vertexList.Count() >= vertexIndex2 &&
                        vertexList.Count() >= vertexIndex3 && vertexList.Count() >= vertexIndex4)
                    {
                        var vertex1 = vertexList[vertexIndex1 - 1];
                        var vertex2 = vertexList[vertexIndex2 - 1];
                        // Averaging coordinates gives the midpoint, e.g. (2,0,0) and (4,2,0) give
                        // (3,1,0).
                        var midPoint = new OdGePoint3d((vertex1.x + vertex2.x) / 2, (vertex1.y + vertex2.y) / 2, (vertex1.z + vertex2.z) / 2);
                        segMentList.Add(midPoint);

                        if (osnapPoint != null)
                        {

                            OdGeLineSeg3d seg = new OdGeLineSeg3d(vertex1, vertex2);
                            // Ranking uses the distance from the pick point to its PerpLinePoint
                            // result on this edge. The stored snap point is the PerpLinePoint
                            // result for the start point on the winning edge.
                            var tempdistance = PerpLinePoint(seg, pickPoint).distanceTo(pickPoint);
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
                            // Later edges replace the best only when strictly closer, so the first
                            // of equally close edges wins.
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

                        // Skipped for triangles, whose third edge already returned to vertex 1.
                        // Example: face (1, 2, 3, 0) yields edges 1-2, 2-3 and 3-1 and three
                        // midpoints.
                        if (!isTriangle)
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

           
            switch (osnapMode)
            {
                case OsnapMode.kOsModeEnd:
                    // The collected array itself is returned, including vertices that no face
                    // refers to.
                    snapPts = vertexList;
                    break;

                case OsnapMode.kOsModeMid:
                    // Edges shared by neighbouring faces are listed once per face, so the same
                    // midpoint can appear more than once.
                    snapPts = segMentList;
                    break;

                case OsnapMode.kOsModePerp:
                    // Zero or one point is returned. If no edge was tested or no start point
                    // exists, the empty default from the start is kept.
                    if (perpPoint != null)
                        snapPts = new[] { perpPoint };
                    break;
            }
            return snapPts;
        }
    }
}
