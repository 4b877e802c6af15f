using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Teigha.Core;
using Teigha.TD;
using QualenixLib.Utils;

namespace QualenixLib.Extensions
{
    public static partial class QualenixExtensions
    {
        #region OdGePoint3d

        public static OdGePoint3d Clone(this OdGePoint3d pt)
        {
            return new OdGePoint3d(pt);
        }

        /// <summary>
        ///    Generates a point X units away at a specified angle
        /// </summary>
        public static OdGePoint3d Polar(this OdGePoint3d pt, double angleRad, double dist)
        {
            double x = dist * Math.Cos(angleRad);
            double y = dist * Math.Sin(angleRad);

            return new OdGePoint3d(pt.x + x, pt.y + y, pt.z);
        }

        /// <summary>
        ///    Generates a point X units away at a specified angle
        /// </summary>
        /// <param name="angleDeg">Angle in degrees</param>
        public static OdGePoint3d Polar(this OdGePoint3d pt, int angleDeg, double dist)
        {
            // The degree overload differs from the radian one only by its int type, so a double
            // angle always selects the radian version.
            double angle = QualenixGeom.ToRadian(angleDeg);
            double x = dist * Math.Cos(angle);
            double y = dist * Math.Sin(angle);

            return new OdGePoint3d(pt.x + x, pt.y + y, pt.z);
        }

        #endregion

        #region OdGePoint2d

        public static OdGePoint2d Clone(this OdGePoint2d pt)
        {
            return new OdGePoint2d(pt);
        }

        /// <summary>
        ///    Generates a point X units away at a specified angle
        /// </summary>
        public static OdGePoint2d Polar(this OdGePoint2d pt, double angleRad, double dist)
        {
            double x = dist * Math.Cos(angleRad);
            double y = dist * Math.Sin(angleRad);

            return new OdGePoint2d(pt.x + x, pt.y + y);
        }

        /// <summary>
        ///    Generates a point X units away at a specified angle
        /// </summary>
        /// <param name="angleDeg">Angle in degrees</param>
        public static OdGePoint2d Polar(this OdGePoint2d pt, int angleDeg, double dist)
        {
            double angle = QualenixGeom.ToRadian(angleDeg);
            double x = dist * Math.Cos(angle);
            double y = dist * Math.Sin(angle);

            return new OdGePoint2d(pt.x + x, pt.y + y);
        }

        #endregion

        #region OdDbEntity

        #region OdDbPolyline

        /// <summary>
        /// Yields the start vertex of each line segment and the vertex of each arc or coincident
        /// segment; point and empty segments add nothing, so the count may be lower than numVerts.
        /// </summary>
        public static IEnumerable<OdGePoint3d> GetAllPoints(this OdDbPolyline poly)
        {
            var list = new List<OdGePoint3d>();
            uint numSegs = poly.numVerts();

            // Segment indices run over numVerts; on an open polyline the last index has no
            // following vertex, and its segType decides whether it is included.
            for (uint i = 0U; i < numSegs; ++i)
            {
                OdDbPolyline.SegType segType = poly.segType(i);

                switch (segType)
                {
                    case OdDbPolyline.SegType.kLine:
                        {
                            var lnSeg = new OdGeLineSeg3d();
                            poly.getLineSegAt(i, lnSeg);
                            list.Add(lnSeg.startPoint());
                            break;
                        }

                    case OdDbPolyline.SegType.kArc:
                        {
                            OdGePoint3d pt = new OdGePoint3d();
                            poly.getPointAt(i, pt);
                            list.Add(pt);
                            break;
                        }

                    case OdDbPolyline.SegType.kPoint:
                        continue;

                    case OdDbPolyline.SegType.kCoincident:
                        {
                            OdGePoint3d pt = new OdGePoint3d();
                            poly.getPointAt(i, pt);
                            list.Add(pt);
                            break;
                        }

                    case OdDbPolyline.SegType.kEmpty:
                        continue;
                }
            }

            return list;
        }

        /// <summary>
        /// Only line and arc segments contribute a midpoint; the other segment types are skipped.
        /// </summary>
        public static IEnumerable<OdGePoint3d> GetAllMidPoints(this OdDbPolyline poly)
        {
            var list = new List<OdGePoint3d>();
            uint numSegs = poly.numVerts();

            for (uint i = 0; i < numSegs; ++i)
            {
                OdDbPolyline.SegType segType = poly.segType(i);

                switch (segType)
                {
                    case OdDbPolyline.SegType.kLine:
                        OdGeLineSeg3d lnSeg = new OdGeLineSeg3d();
                        poly.getLineSegAt(i, lnSeg);
                        list.Add(lnSeg.midPoint());
                        break;

                    case OdDbPolyline.SegType.kArc:
                        {
                            var arc = new OdGeCircArc3d();
                            poly.getArcSegAt(i, arc);

                            double startAngle = arc.startAng();
                            double endAngle = arc.endAng();
                            // The midpoint angle is the plain average of the start and end angles,
                            // which is measured in the arc's own reference frame.
                            double midAngle = startAngle + (endAngle - startAngle) * 0.5;

                            // Calculate point on the arc
                            OdGePoint3d pt = arc.evalPoint(midAngle);

                            list.Add(pt);
                        }
                        continue;

                    case OdDbPolyline.SegType.kPoint:
                        continue;

                    case OdDbPolyline.SegType.kCoincident:
                        continue;

                    case OdDbPolyline.SegType.kEmpty:
                        continue;
                }
            }

            return list;
        }

        #endregion

        /// <summary>
        ///    Gets the mid point of the received entity.
        /// </summary>
        public static OdGePoint3d GetMidPoint(this OdDbEntity ent)
        {
            // Ellipses always return null, before the generic curve path could handle them.
            var elp = ent as OdDbEllipse;
            if (elp != null)
            {
                bool isClosed = elp.isClosed();
                return null;
            }

            var curve = ent as OdDbCurve;
            if (curve != null)
            {
                double startParam;
                OdResult res1 = curve.getStartParam(out startParam);

                double endParam;
                OdResult res2 = curve.getEndParam(out endParam);

                if (res1 == OdResult.eOk && res2 == OdResult.eOk)
                {
                    // Example: parameters 0 to 2π give π. This is the parameter midpoint, which
                    // need not be the midpoint by length.
                    double midParam = startParam + (endParam - startParam) * 0.5;
                    var midPt = new OdGePoint3d();

                    if (curve.getPointAtParam(midParam, midPt) == OdResult.eOk)
                        return midPt;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns zero, one or two points; a point is left out when the library does not return
        /// eOk for it. Non-curve entities give an empty list.
        /// </summary>
        public static IEnumerable<OdGePoint3d> GetEndPoints(this OdDbEntity ent)
        {
            var ln = ent as OdDbLine;
            if (ln != null)
            {
                return new List<OdGePoint3d> { ln.startPoint(), ln.endPoint() };
            }

            // Splines are tested before OdDbCurve because OdDbSpline is itself a curve.
            var spline = ent as OdDbSpline;
            if (spline != null)
            {
                var ptsEnd = new List<OdGePoint3d>();

                var startPt = new OdGePoint3d();
                if (spline.getStartPoint(startPt) == OdResult.eOk)
                    ptsEnd.Add(startPt);

                var endPt = new OdGePoint3d();
                if (spline.getEndPoint(endPt) == OdResult.eOk)
                    ptsEnd.Add(endPt);

                return ptsEnd;
            }

            var curve = ent as OdDbCurve;
            if (curve != null)
            {
                var ptsEnd = new List<OdGePoint3d>();

                var startPt = new OdGePoint3d();
                if (curve.getStartPoint(startPt) == OdResult.eOk)
                    ptsEnd.Add(startPt);

                var endPt = new OdGePoint3d();
                if (curve.getEndPoint(endPt) == OdResult.eOk)
                    ptsEnd.Add(endPt);

                return ptsEnd;
            }

            return new List<OdGePoint3d>();
        }

        #endregion

        #region OdBrep and OdBrBrep

        /// <summary>
        ///     //----------------------------------------------------------------
        ///     // processBrepToEdgeOnly
        ///     //----------------------------------------------------------------
        ///     //
        ///     // This method processes the specified Brep at the edge level of
        ///     // granularity.  An edge traverser is used to traverse each of the
        ///     // edges in the Brep and the each edges vertices are extracted
        ///     // converted into the appropriate coordinate space and added to the
        ///     // output array, the mid point of the edge is also calculated and
        ///     // store in a separate array. 
        ///     //
        /// </summary>
        public static void processBrepToEdgeOnly(OdBrBrep aBrep, OdGePoint3dArray ptArray,
                                                           OdGePoint3dArray ptMid, bool applyMat = true)
        {
            var edgeTraverser = new Teigha.Core.OdBrBrepEdgeTraverser();
            edgeTraverser.setBrep(aBrep);

            // numEdges is incremented in the loop header, so it counts every traversed edge.
            int numEdges = 0;

            for (; !edgeTraverser.done(); edgeTraverser.next(), numEdges++)
            {
                OdBrEdge edge = edgeTraverser.getEdge();

                var vertex1 = new OdBrVertex();
                var vertex2 = new OdBrVertex();
                edge.getVertex1(vertex1);
                edge.getVertex2(vertex2);

                OdGePoint3d a = vertex1.getPoint();
                OdGePoint3d b = vertex2.getPoint();

                if (applyMat)
                {
                    // note that the edge traverser is already aware of the matrix
                    // and the extractTopology call will return points and curves
                    // in world space.  However, the topology is NOT actually
                    // transformed to world space, which is why we need to do 
                    // matrix multiplication below.
                    var mat = new OdGeMatrix3d();
                    // The matrix is fetched again for each edge; ProcessBrepToVertexOnly fetches
                    // it once.
                    aBrep.getTransformation(mat);

                    a = a.transformBy(mat);
                    b = b.transformBy(mat);
                }

                ptArray.Add(a);
                ptArray.Add(b);

                // Get the mid point
                OdGePoint3d mid = new OdGePoint3d((a.x + b.x) / 2, (a.y + b.y) / 2, (a.z + b.z) / 2);
                ptMid.Add(mid);
            }

            Debug.Print($"\tFound {numEdges} in body.");
        }

        /// <summary>
        ///    //----------------------------------------------------------------
        ///    // processBrepToFaceOnly
        ///    //----------------------------------------------------------------
        ///    //
        ///    // This method processes the specified Brep at the face level of
        ///    // granularity. A face traverser is used to traverse each of the
        ///    // faces on the Brep.
        ///    //
        /// </summary>
        public static void ProcessBrepToFaceOnly(OdBrBrep aBrep)
        {
            var faceTraverser = new OdBrBrepFaceTraverser();
            faceTraverser.setBrep(aBrep);

            int numFaces = 0;
            for (; !faceTraverser.done(); faceTraverser.next())
            {
                numFaces++;
            }

            Debug.Print($"\tFound {numFaces} in body.");
        }

        /// <summary>
        ///    //----------------------------------------------------------------
        ///    // processBrepToVertexOnly
        ///    //----------------------------------------------------------------
        ///    //
        ///    // This method processes the specified Brep at the vertexlevel of
        ///    // granularity.  A vertex traverser is used to traverse each of the
        ///    // vertices in the Brep and the each vertex is extracted and added
        ///    // to the output array.  This is used to traverse a simple list of
        ///    // points that compose the Brep.
        ///    //
        /// </summary>
        public static void ProcessBrepToVertexOnly(OdBrBrep aBrep, OdGePoint3dArray ptArray, bool applyMat = true)
        {
            var vertexTraverser = new OdBrBrepVertexTraverser();
            vertexTraverser.setBrep(aBrep);

            OdGeMatrix3d mat = new OdGeMatrix3d();
            aBrep.getTransformation(mat);

            int numVertexes = 0;
            for (; !vertexTraverser.done(); vertexTraverser.next())
            {
                OdGePoint3d pt = vertexTraverser.getVertex().getPoint();

                // note that the vertex traverser is already aware of the matrix
                // and the extractTopology call will return points in world
                // space.  However, the topology is NOT actually transformed to
                // world space, which is why we need to do matrix multiplication
                // below.
                if (applyMat)
                    pt = pt.transformBy(mat);

                ptArray.Add(pt);
                numVertexes++;
            }

            Debug.Print($"\tFound {numVertexes} in body.");
        }

        #endregion

        #region OdDbObjectIdArray

        public static OdDbObjectIdArray Clone(this OdDbObjectIdArray arr)
        {
            return new OdDbObjectIdArray(arr);
        }

        /// <summary>
        ///    Erases the elements if an Ids array from the received array
        /// </summary>
        public static void RemoveArray(this OdDbObjectIdArray arr, OdDbObjectIdArray arrToRemove)
        {
            foreach (OdDbObjectId id in arrToRemove)
            {
                arr.Remove(id);
            }
        }

        #endregion

        #region OdDbDatabase

        public static OdDbBlockTableRecord GetModelSpace(this OdDbDatabase db)
        {
            OdDbBlockTableRecord ms = null;

            var blkTable = OpenAs<OdDbBlockTable>(db.getBlockTableId(), OpenMode.kForRead);
            OdDbSymbolTableIterator iter = blkTable.newIterator();
            for (iter.start(); !iter.done(); iter.step())
            {
                var rec = (OdDbBlockTableRecord)iter.getRecord();
                // Block names are compared case-insensitively against the model space name. The
                // matching record is returned open, and the caller owns it and must dispose it.
                if (rec.getName().ToUpperInvariant() == "*MODEL_SPACE")
                {
                    ms = rec;
                    break;
                }

                // Records that do not match are disposed at once; the match is kept open for the
                // caller.
                rec.Dispose();
            }

            iter.Dispose();
            blkTable.Dispose();

            return ms;
        }

        public static OdDbObjectIdArray GetAllModelSpaceEntities(this OdDbDatabase db)
        {
            var ids = new OdDbObjectIdArray();

            // GetModelSpace may return null, and a using block accepts that, so the check below
            // still runs.
            using (OdDbBlockTableRecord ms = db.GetModelSpace())
            {
                if (ms == null)
                    return ids;

                using (var iter = ms.newIterator())
                {
                    for (iter.start(); !iter.done(); iter.step())
                        ids.Add(iter.objectId());
                }
            }

            return ids;
        }

        /// <summary>
        ///    Removes unused objects from the specified database
        /// </summary>
        public static void PurgeDatabase(this OdDbDatabase database)
        {
            MemoryTransaction memoryTransaction = MemoryManager.GetMemoryManager().StartTransaction();

            var allTableRecordsIds = new OdDbObjectIdArray();
            var symbolTableIds = new OdDbObjectIdArray
            {
                database.getBlockTableId(),
                database.getDimStyleTableId(),
                database.getLayerTableId(),
                database.getLinetypeTableId(),
                database.getRegAppTableId(),
                database.getTextStyleTableId(),
                database.getUCSTableId(),
                database.getViewTableId()
            };

            // Each table is read to gather every record id as a purge candidate.
            foreach (OdDbObjectId lTableId in symbolTableIds)
            {
                if (lTableId.safeOpenObject() is OdDbSymbolTable lTable)
                {
                    OdDbSymbolTableIterator iter = lTable.newIterator();
                    for (iter.start(); !iter.done(); iter.step())
                        allTableRecordsIds.Add(iter.getRecordId());
                }
            }

            var dicsIds = new OdDbObjectIdArray();
            dicsIds.Add(database.getDetailViewStyleDictionaryId());
            dicsIds.Add(database.getGroupDictionaryId());
            dicsIds.Add(database.getMaterialDictionaryId());
            dicsIds.Add(database.getMLStyleDictionaryId());
            dicsIds.Add(database.getMLeaderStyleDictionaryId());
            dicsIds.Add(database.getPlotStyleNameDictionaryId());
            dicsIds.Add(database.getSectionViewStyleDictionaryId());
            dicsIds.Add(database.getTableStyleDictionaryId());
            dicsIds.Add(database.getVisualStyleDictionaryId());

            foreach (OdDbObjectId dictId in dicsIds)
            {
                if (dictId.safeOpenObject() is OdDbDictionary dic)
                {
                    OdDbDictionaryIterator iter = dic.newIterator();
                    // Dictionary iterators start positioned on the first entry, so no start call
                    // is needed.
                    for ( ; !iter.done(); iter.next())
                        allTableRecordsIds.Add(iter.objectId());
                }
            }

            OdDbObjectIdArray purged;
            // Erasing some records can leave others unused, so purge runs again until a pass finds
            // nothing left.
            do
            {
                // do not add new records inside, because it becomes
                // impossible to delete
                purged = new OdDbObjectIdArray(allTableRecordsIds);

                database.purge(purged);

                foreach (OdDbObjectId id in purged)
                {
                    OdDbObject obj;
                    try
                    {
                        obj = id.safeOpenObject(OpenMode.kForWrite);
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.Trace.WriteLine(ex.Message);
                        allTableRecordsIds.Remove(id);
                        continue;
                    }

                    try
                    {
                        obj.erase(true);
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.Trace.WriteLine(ex.Message);
                        allTableRecordsIds.Remove(id);
                        continue;
                    }

                    // Erased ids leave the candidate list; ones that failed to open or erase are
                    // removed as well, so the next purge does not offer them again.
                    allTableRecordsIds.Remove(id);
                }
            } while (purged.Count != 0);

            MemoryManager.GetMemoryManager().StopTransaction(memoryTransaction);
        }

        public static string GetCurrentSpaceName(this OdDbDatabase db)
        {
            OdDbBlockTableRecord pBlock = OdDbBlockTableRecord.cast(db.getActiveLayoutBTRId().safeOpenObject());
            if (pBlock == null)
                return string.Empty;

            string retVal = pBlock.getName();
            pBlock.Dispose();
            return retVal;
        }

        /// <summary>
        ///    Is TILEMODE variable equals to true
        /// </summary>
        public static bool IsModelSpace(this OdDbDatabase db)
        {
            return db.getTILEMODE();
        }

        public static bool IsEducational(this OdDbDatabase db)
        {
            return db.isEMR();
        }

        public static string GetDwgName(this OdDbDatabase db)
        {
            string name = db.getSysVar("DWGNAME").getString();
            string prefix = db.getSysVar("DWGPREFIX").getString();
            return $"{prefix}{name}";
        }

        public static bool SaveSvg(this OdDbDatabase pDb, string svgFilePath, StreamWriter logFile)
        {
            var pSvg = (OdGsModule)Globals.odrxDynamicLinker().loadApp("TD_SvgExport");
            if (pSvg == null)
            {
                logFile.WriteLine("TD_SvgExport not found");
                return false;
            }

            OdGsDevice pDev = pSvg.createDevice();
            // Switches the active layout to Model, which persists on the database after the
            // export.
            pDb.setCurrentLayout("Model");

            using (var file = TD_Db.odSystemServices().createFile(
                        svgFilePath,
                        FileAccessMode.kFileWrite,
                        FileShareMode.kShareDenyNo,
                        FileCreationDisposition.kCreateAlways))
            {
                // Setup the device
                OdRxDictionary props = pDev.properties();
                // The device writes to this stream, so it has to stay open until update finishes.
                props.putAt("Output", file);
                props.putAt("LineWeightScale", new OdRxVariantValue(0.5));
                props.putAt("ImageUrl", new OdRxVariantValue("./"));
                uint[] pallet = AllPalettes.getLightPalette();
                pDev.setLogicalPalette(pallet, pallet.Length);

                // We use these to set up a view of the whole extents
                OdGePoint3d ptExtMin = null;
                OdGePoint3d ptExtMax = null;

                // Use the active viewport to get the new zoom extents
                OdDbObjectId idActiveVTR = pDb.activeViewportId();
                if (!idActiveVTR.isNull())
                {
                    var pVTR = (OdDbViewportTableRecord)idActiveVTR.safeOpenObject(OpenMode.kForWrite);
                    pVTR.zoomExtents();

                    var pBlkTblRec = (OdDbBlockTableRecord)pDb.getModelSpaceId().safeOpenObject();
                    var extents = new OdGeExtents3d();
                    pBlkTblRec.getGeomExtents(extents);
                    ptExtMin = extents.minPoint();
                    ptExtMax = extents.maxPoint();
                }

                // Set up the rendering context
                OdGiContextForDbDatabase pCtx = OdGiContextForDbDatabase.createObject();
                pCtx.setDatabase(pDb);
                pCtx.setPlotGeneration(true);

                // The context (Actually OdGsLayoutHelper) needs to be the viewport
                var pBaseDbPE = OdDbBaseDatabasePE.cast((OdRxObject)pDb);
                OdGsDevice pViewDev = pBaseDbPE.setupActiveLayoutViews(pDev, pCtx);

                // Set up the viewport to see the whole drawing
                if (ptExtMin != null && ptExtMax != null && ptExtMax.x > ptExtMin.x && ptExtMax.y > ptExtMin.y)
                {
                    // The output rectangle is in pixels: the longer side of the model extents gets
                    // the 1000 pixels of the fixed area below, the other keeps the drawing's proportions.
                    double width = ptExtMax.x - ptExtMin.x, height = ptExtMax.y - ptExtMin.y;
                    double pixelsPerUnit = 1000 / Math.Max(width, height);
                    pViewDev.onSize(new OdGsDCRect(
                        0, (int)Math.Ceiling(width * pixelsPerUnit),
                        (int)Math.Ceiling(height * pixelsPerUnit), 0));
                }
                else
                {
                    // Falls back to a fixed 1000 by 1000 area when there is no active viewport to
                    // measure, or the model extents are empty or flat.
                    pViewDev.onSize(new OdGsDCRect(0, 1000, 1000, 0));
                }

                // Update the view
                pViewDev.update();

                // The stream is disposed explicitly after the update, and the using block disposes
                // it again.
                file.Dispose();
                props.Dispose();
                pBaseDbPE.Dispose();
                pViewDev.Dispose();
            }

            pDev.Dispose();
            pSvg.uninitApp();
            return true;
        }
        #endregion

        #region Layers

        /// <summary>
        /// This cache is static, so it is shared by all callers and tracks only one database at a
        /// time.
        /// </summary>
        private static OdDbDatabase _db;
        private static Dictionary<string, OdDbObjectId> _layerIdCache;

        public static void FillLayerIdCache(this OdDbDatabase db)
        {
            _db = db;
            if (db == null)
            {
                _layerIdCache = null;
                return;
            }

            _layerIdCache = new Dictionary<string, OdDbObjectId>();

            var layTable = (OdDbLayerTable)db.getLayerTableId().safeOpenObject();

            OdDbSymbolTableIterator tblIter = layTable.newIterator();

            tblIter.start();
            while (!tblIter.done())
            {
                using (var layRef = (OdDbLayerTableRecord)tblIter.getRecord())
                {
                    string layerName = layRef.getName();
                    // Add throws on a duplicate key, so the names are assumed to be unique, and
                    // the lookup is case-sensitive.
                    _layerIdCache.Add(layerName, layRef.objectId());
                    layRef.Dispose();
                }

                tblIter.step();
            }

            layTable.Dispose();
        }

        /// <summary>
        /// Finds a layer object ID from the given layer name
        /// </summary>
        public static OdDbObjectId FindLayerFromName(this OdDbDatabase db, string layerName)
        {
            // If we're using the same database as before, use the cache of layers
            if (_db != null && db.Equals(_db))
            {
                // A name missing from the cache is looked up in the table but is not added to the
                // cache.
                if (_layerIdCache != null && _layerIdCache.ContainsKey(layerName))
                {
                    return _layerIdCache[layerName];
                }
            }
            else
            {
                // A different database clears the cache, and FillLayerIdCache must be called again
                // to rebuild it.
                _layerIdCache = null;
                _db = null;
            }

            using (var layTable = (OdDbLayerTable)db.getLayerTableId().safeOpenObject())
            {
                // Returns kNull when the layer does not exist.
                return layTable.has(layerName) ? layTable.getAt(layerName) : OdDbObjectId.kNull;
            }
        }

        #endregion

        #region Highlites

        /// <summary>
        /// Hilights or unhighlites entities in the database that are on the given layer.
        /// </summary>
        public static void HilightLayer(this OdDbDatabase db, OdDbObjectId hilightLayer)
        {
            using (OdDbBlockTableRecord ms = db.GetModelSpace())
            {
                if (ms != null)
                {
                    using (var btrIter = ms.newIterator())
                    {
                        for (btrIter.start(); !btrIter.done(); btrIter.step())
                        {
                            // Every model space entity is opened for write, and those on other
                            // layers are explicitly unhighlighted.
                            using (var ent = btrIter.entity(OpenMode.kForWrite))
                            {
                                OdDbObjectId id = ent.layerId();
                                ent.highlight(id.Equals(hilightLayer));
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
