/*
 * Collects object-snap points for the drawables a graphics selection pass reports, called once per
 * drawable through the selected override. Each drawable is checked against a set of excluded exact
 * types and against its parent chain; entities that pass are queried for every active snap mode,
 * using the nested block-insertion transform when block references enclose them. Points accumulate
 * in an instance list, and ids of plain lines, circles and polylines go into a static array shared
 * by all instances. Callers reset both with InitializeResearch before a pass and read
 * GetDetectedPoints after it, which adds pairwise intersections when intersection mode is on.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Teigha.Core;
using Teigha.TD;
using QualenixExtensions = QualenixLib.Extensions.QualenixExtensions;

using WelveDex.Helpers;

namespace WelveDex.Snap
{
    public class SnapSelectionReactor : OdGsSelectionReactor
    {
        /// <summary>
        /// Block table records whose names begin with this prefix are treated as dimension blocks
        /// and rejected by IsAncestryTypeNotSnappable, but only once _isDimensionNotSnappable has
        /// been set.
        /// </summary>
        private const string DimensionBlockNamePrefix = "*D";
        /// <summary>
        /// Set by DefineTypesNotSnappable&lt;T&gt; when T is OdDbDimension or one of its
        /// subclasses; it turns on the block-name check on ancestors and is never cleared.
        /// </summary>
        private bool _isDimensionNotSnappable = false;

        /// <summary>
        /// Accumulates points across every selected callback until DeleteDetectedPoints disposes
        /// and clears them; GetDetectedPoints returns this very list when intersection mode is off.
        /// </summary>
        private readonly List<SnappedPoint> _detectedPoints;

        // set this with the -O-SNAP methods
        private readonly List<OsnapMode> _snapModes;

        //there are some types that we dont want be snappable
        private readonly HashSet<Type> _notSnappableEntityTypes;

        // all the ents id that are selected when press the first snap point
        private static OdDbObjectIdArray _detectedEntsId;

        /// <summary>
        /// Every construction replaces the static id array that all instances share. OdDbLayout is
        /// excluded by exact type only, without its subclasses.
        /// </summary>
        public SnapSelectionReactor()
        {
            _notSnappableEntityTypes = new HashSet<Type>();
            _snapModes = new List<OsnapMode>();
            _detectedPoints = new List<SnappedPoint>();
            _detectedEntsId = new OdDbObjectIdArray();

            InitializeTypesNotSnappable();
        }

        private void InitializeTypesNotSnappable()
        {
            DefineTypesNotSnappable(typeof(OdDbLayout), false);
        }

        /// <summary>
        /// Copied into each getOsnapPoints call as the pick point, so it has to be set before a
        /// selection pass starts.
        /// </summary>
        public OdGePoint3d TargetPoint { get; set; }

        public int CountSnapMode()
        {
            Debug.Assert(_snapModes != null);
            return _snapModes.Count;
        }

        public void ClearSnapMode()
        {
            Debug.Assert(_snapModes != null);
            _snapModes.Clear();
        }

        /// <summary>
        /// Duplicates are not filtered, so adding a mode twice runs that snap query twice per
        /// entity and yields repeated points.
        /// </summary>
        public void AddSnapMode(OsnapMode snapMode)
        {
            Debug.Assert(_snapModes != null);
            _snapModes.Add(snapMode);
        }

        /// <summary>
        /// List.Remove drops only the first occurrence, so a mode added twice stays active after
        /// one call.
        /// </summary>
        public void RemoveSnapMode(OsnapMode snapMode)
        {
            Debug.Assert(_snapModes != null);
            if (_snapModes.Contains(snapMode)) _snapModes.Remove(snapMode);
        }

        /// <summary>
        /// Replaces the modes with the sequence exactly as given, duplicates included.
        /// </summary>
        public void SetSnapMode(IEnumerable<OsnapMode> modes)
        {
            Debug.Assert(_snapModes != null);
            _snapModes.Clear();
            _snapModes.AddRange(modes);
        }

        /// <summary>
        /// Rebuilds the mode list from an integer mode value: each QualenixLib SnapMode that
        /// HasSnap reports as present in osmode is converted to its Teigha OsnapMode, and
        /// conversions that return null are dropped. Distinct removes repeated enum values, so
        /// aliases sharing one numeric value are tested only once.
        /// </summary>
        public void SetSnapMode(int osmode)
        {
            _snapModes.Clear();
            var values = Enum.GetValues(typeof(QualenixLib.Utils.SnapMode)).Cast<QualenixLib.Utils.SnapMode>().Distinct();
            foreach (var snapMode in values)
            {
                // CIR2P3P is skipped before the HasSnap test, so it is never converted even when
                // set in osmode.
                if (snapMode == QualenixLib.Utils.SnapMode.CIR2P3P) continue;

                if (!QualenixLib.Utils.QualenixOsnap.HasSnap(osmode, snapMode)) continue;

                var snapModeTeigha = QualenixLib.Utils.QualenixOsnap.SnapModeToOsnapMode(snapMode);
                if (snapModeTeigha != null) _snapModes.Add(snapModeTeigha.Value);
            }
        }

        /// <summary>
        /// Excludes T and, optionally, every type derived from it. If T is a dimension type,
        /// dimension blocks among ancestors are also rejected from then on, whatever
        /// addDerivedTypes is.
        /// </summary>
        public void DefineTypesNotSnappable<T>(bool addDerivedTypes)
            where T : OdDbEntity
        {
            DefineTypesNotSnappable(typeof(T), addDerivedTypes);
            // FindDerivedClasses includes its argument itself, so the second test alone would also
            // match T == OdDbDimension.
            if (typeof(T) == typeof(OdDbDimension) || FindDerivedClasses(typeof(OdDbDimension)).Contains(typeof(T))) _isDimensionNotSnappable = true;
        }

        /// <summary>
        /// Entries are later matched by exact runtime type, so without addDerivedTypes a subclass
        /// of an excluded type stays snappable. The HashSet ignores repeated additions.
        /// </summary>
        private void DefineTypesNotSnappable(Type typeNotSnappable, bool addDerivedTypes)
        {
            Debug.Assert(_notSnappableEntityTypes != null);
            _notSnappableEntityTypes.Add(typeNotSnappable);
            if (!addDerivedTypes) return;
            var types = FindDerivedClasses(typeNotSnappable);
            foreach (var type in types)
                _notSnappableEntityTypes.Add(type);
        }

        //unclear method
        public void InitializeResearch()
        {
            // Resets state between passes by disposing and clearing the collected points and
            // emptying the remembered entity ids. Without this call, points and intersection
            // candidates from earlier selections stay in the results.
            DeleteDetectedPoints();
            ClearDetectedEnts();
        }

        /// <summary>
        /// Without intersection mode the live internal list is returned, so later callbacks or a
        /// reset change what the caller holds. With it, a new list is built and intersections are
        /// recomputed on every call; those extra points are not stored in _detectedPoints, so
        /// DeleteDetectedPoints does not dispose them.
        /// </summary>
        public IEnumerable<SnappedPoint> GetDetectedPoints()
        {
            //ESPECIAL PARA INTERSECCION
            if (!_snapModes.Contains(OsnapMode.kOsModeIntersec))
                return _detectedPoints;

            var result = new List<SnappedPoint>(_detectedPoints);
            result.AddRange(GetIntersecSnappingPoints());
            return result;
        }

        /// <summary>
        /// Scans only the assembly that defines type, and the result includes type itself because a
        /// type is assignable from itself. The query is lazy, so GetTypes runs again each time the
        /// result is enumerated.
        /// </summary>
        public IEnumerable<Type> FindDerivedClasses(Type type)
        {
            var assembly = type.Assembly;
            return assembly.GetTypes().Where(t => type.IsAssignableFrom(t));
        }

        /// <summary>
        /// On eInvalidInput the entity's exact runtime type joins the exclusion set, so later
        /// selections of that type are filtered out before any snap query; other Teigha errors are
        /// only logged.
        /// </summary>
        private void ParseException(OdError exception, OdDbEntity objetTeigha)
        {
            if (exception.code() == OdResult.eInvalidInput)
            {
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "GetOSnapPoints not implemented for the requested entity type : {0}. The type is included into the not snappable list", objetTeigha.GetType()));
                DefineTypesNotSnappable(objetTeigha.GetType(), false);
            }
            else Console.WriteLine("Teigha Error: " + exception.description());
        }


        // OdGiSelectionReactor region
        public override bool selected(OdGiDrawableDesc pDrawableDesc)
        {
            // Snap points are gathered only for drawables that pass the exclusion checks; the
            // drawable is marked to skip and true is returned either way.
            if (!IsEntityNotSnappable(pDrawableDesc))
                SearchSnapping(pDrawableDesc);
            pDrawableDesc.markToSkip(true);
            return true;
        }

        public override uint selected(OdGiPathNode arg0, OdGiViewport arg1)
        {
            return 0x80000000;
        }
        // OdGiSelectionReactor region

        private bool IsEntityNotSnappable(OdGiDrawableDesc pDrawableDesc)
        {
            // A drawable is rejected when it has no persistent id, cannot be opened as an entity,
            // has an excluded exact type, or has an ancestor that IsAncestryTypeNotSnappable
            // rejects.
            var result = false;

            var entityPersistId = new OdDbObjectId(pDrawableDesc.persistId);
            if (entityPersistId.isNull()) return true;

            using (var entity = QualenixExtensions.OpenAs<OdDbEntity>(entityPersistId, OpenMode.kForRead))
            {
                if (entity == null)
                {
                    result = true;
                }
                else
                {
                    var entityType = entity.GetType();
                    if (_notSnappableEntityTypes.Contains(entityType))
                    {
                        result = true;
                    }
                    else
                    {
                        // Only the parent chain goes through the dimension-block name test; the
                        // entity's own id does not.
                        var parent = pDrawableDesc.pParent;
                        if (parent != null)
                        {
                            if (IsAncestryTypeNotSnappable(parent))
                            {
                                result = true;
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Walks the parents recursively, and a null id counts as excluded. When dimensions are
        /// excluded, an ancestor that opens as a block table record whose name carries the
        /// dimension prefix ends the walk with true.
        /// </summary>
        private bool IsAncestryTypeNotSnappable(OdGiDrawableDesc pDrawableDesc)
        {
            var result = false;

            var entityPersistId = new OdDbObjectId(pDrawableDesc.persistId);
            if (entityPersistId.isNull()) return true;

            if (_isDimensionNotSnappable)
            {
                using (var blkRef = QualenixExtensions.OpenAs<OdDbBlockTableRecord>(entityPersistId, OpenMode.kForRead))
                    if (blkRef != null)
                        if (blkRef.getName().StartsWith(DimensionBlockNamePrefix, StringComparison.Ordinal))
                            return true;
            }
            
            // An ancestor that does not open as an entity, such as a block table record, returns
            // false at once, so the ancestors above it are not examined.
            using (var entity = QualenixExtensions.OpenAs<OdDbEntity>(entityPersistId, OpenMode.kForRead))
            {
                if (entity == null) return false;

                var entityType = entity.GetType();
                if (_notSnappableEntityTypes.Contains(entityType))
                {
                    result = true;
                }
                else
                {
                    var parent = pDrawableDesc.pParent;
                    if (parent != null)
                    {
                        result = IsAncestryTypeNotSnappable(parent);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// This walks from the drawable up to the root and pre-multiplies the transform of each
        /// block reference it finds. The result is the nested insertion transform, taken from the
        /// innermost reference outward. idBlockRef ends up holding the outermost block reference
        /// that was found.
        /// </summary>
        private static OdGeMatrix3d GetInsertionMatrix(OdGiDrawableDesc pDrawableDesc, OdGeMatrix3d matrix, ref OdDbObjectId idBlockRef)
        {
            var entityPersistId = new OdDbObjectId(pDrawableDesc.persistId);
            // A null persistent id ends the walk here, returning the matrix built so far and
            // leaving any higher parents unvisited.
            if (entityPersistId.isNull()) return matrix;

            using (var blkRef = QualenixExtensions.OpenAs<OdDbBlockReference>(entityPersistId, OpenMode.kForRead))
            {
                if (blkRef != null)
                {
                    // The transform is pre-multiplied, so the inner reference's transform is
                    // applied to points first, followed by those of the outer references.
                    matrix = matrix.preMultBy(blkRef.blockTransform());
                    //this z is blockId from OdGiDrawableDesc, so it is OdDbBlockReference idm
                    idBlockRef = entityPersistId;
                }
            }

            //this if it is browsing the tree backwards
            var parent = pDrawableDesc.pParent;
            // For a drawable outside any block reference the matrix stays identity and idBlockRef
            // keeps its initial null id, which SearchSnapping uses to choose the untransformed
            // path.
            if (parent != null)
                matrix = GetInsertionMatrix(parent, matrix, ref idBlockRef);

            return matrix;
        }



        /// <summary>
        /// The helper's return value is read as a count: 1 adds only point1, 2 adds both, and 0 or
        /// less adds nothing.
        /// </summary>
        private List<SnappedPoint> IntersLineCircle(OdDbLine line, OdDbCircle circle)
        {
            var result = new List<SnappedPoint>();

            OdGePoint3d point1, point2;
            int valreturn = Overrule.IntersLineCircle2D(line, circle, out point1, out point2);

            if (valreturn > 0)
            {
                var snapped = new SnappedPoint(point1, OsnapMode.kOsModeIntersec);
                result.Add(snapped);
            }
            if (valreturn > 1)
            {
                var snapped = new SnappedPoint(point2, OsnapMode.kOsModeIntersec);
                result.Add(snapped);
            }

            return result;
        }

        /// <summary>
        /// Tests the line against each straight segment only; arcs and other segment types are
        /// skipped, so crossings with polyline arcs are not found.
        /// </summary>
        private List<SnappedPoint> IntersLinePoly(OdDbLine line, OdDbPolyline polyline)
        {
            var result = new List<SnappedPoint>();

            var numVerts = polyline.numVerts();
            for (uint i = 0; i < numVerts; i++)
            {
                var typeSegment = polyline.segType(i);
                if (typeSegment == OdDbPolyline.SegType.kLine)
                {
                    var segment = new OdGeLineSeg3d();
                    polyline.getLineSegAt(i, segment);

                    OdGePoint3d point;
                    if (Overrule.IntersLineLine(line, segment, out point))
                    {
                        var snapped = new SnappedPoint(point, OsnapMode.kOsModeIntersec);
                        result.Add(snapped);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Dispatches on the runtime kind of obj; any type other than line, circle or polyline
        /// yields an empty list.
        /// </summary>
        private List<SnappedPoint> IntersLine(OdDbLine pLine, OdDbObject obj)
        {
            var result = new List<SnappedPoint>();

            var line = OdDbLine.cast(obj);
            if (line != null)
            {
                OdGePoint3d point;
                if (Overrule.IntersLineLine(pLine, line, out point))
                {
                    var snapped = new SnappedPoint(point, OsnapMode.kOsModeIntersec);
                    result.Add(snapped);
                }
            }
            else
            {
                var circle = OdDbCircle.cast(obj);
                if (circle != null)
                {
                    var intersPoints = IntersLineCircle(pLine, circle);
                    if (intersPoints != null) result.AddRange(intersPoints);
                }
                else
                {
                    var polyline = OdDbPolyline.cast(obj);
                    if (polyline != null)
                    {
                        var intersPoints = IntersLinePoly(pLine, polyline);
                        if (intersPoints != null) result.AddRange(intersPoints);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Uses the same count convention as IntersLineCircle: 1 adds point1, 2 adds both points.
        /// </summary>
        private List<SnappedPoint> IntersCircleCircle(OdDbCircle circle, OdDbCircle circle2)
        {
            var result = new List<SnappedPoint>();

            OdGePoint3d point1, point2;
            int valreturn = Overrule.IntersCircleCircle(circle, circle2, out point1, out point2);

            if (valreturn > 0)
            {
                var snapped = new SnappedPoint(point1, OsnapMode.kOsModeIntersec);
                result.Add(snapped);
            }
            if (valreturn > 1)
            {
                var snapped = new SnappedPoint(point2, OsnapMode.kOsModeIntersec);
                result.Add(snapped);
            }

            return result;
        }

        /// <summary>
        /// Each straight segment is passed by its endpoints together with the circle's centre and
        /// radius; arc segments are skipped.
        /// </summary>
        private List<SnappedPoint> IntersCirclePoly(OdDbCircle pCircle, OdDbPolyline polyline)
        {
            var result = new List<SnappedPoint>();

            var numVerts = polyline.numVerts();
            for (uint i = 0; i < numVerts; i++)
            {
                var typeSegment = polyline.segType(i);
                if (typeSegment == OdDbPolyline.SegType.kLine)
                {
                    var segment = new OdGeLineSeg3d();
                    polyline.getLineSegAt(i, segment);

                    var point1 = segment.startPoint();
                    var point2 = segment.endPoint();

                    var center = pCircle.center();
                    var radio = pCircle.radius();
                    OdGePoint3d inters1, inters2;
                    int valreturn = Overrule.IntersLineCircle2D(point1, point2, center, radio, out inters1, out inters2);
                    if (valreturn > 0)
                    {
                        var snapped = new SnappedPoint(inters1, OsnapMode.kOsModeIntersec);
                        result.Add(snapped);
                    }
                    if (valreturn > 1)
                    {
                        var snapped = new SnappedPoint(inters2, OsnapMode.kOsModeIntersec);
                        result.Add(snapped);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Mirrors IntersLine with the circle as the fixed operand, calling IntersLineCircle with
        /// the arguments swapped when obj is a line.
        /// </summary>
        private List<SnappedPoint> IntersCircle(OdDbCircle pCircle, OdDbObject obj)
        {
            var result = new List<SnappedPoint>();

            var line = OdDbLine.cast(obj);
            if (line != null)
            {
                var intersPoints = IntersLineCircle(line, pCircle);
                if (intersPoints != null) result.AddRange(intersPoints);
            }
            else
            {
                var circle = OdDbCircle.cast(obj);
                if (circle != null)
                {
                    var intersPoints = IntersCircleCircle(pCircle, circle);
                    if (intersPoints != null) result.AddRange(intersPoints);
                }
                else
                {
                    var polyline = OdDbPolyline.cast(obj);
                    if (polyline != null)
                    {
                        var intersPoints = IntersCirclePoly(pCircle, polyline);
                        if (intersPoints != null) result.AddRange(intersPoints);
                    }
                }

            }

            return result;
        }

        /// <summary>
        /// Compares every straight segment of pPoly with every straight segment of polyline, so the
        /// work grows with the product of the vertex counts; 3 and 4 vertices give up to 12 segment
        /// tests.
        /// </summary>
        private List<SnappedPoint> IntersPolyPoly(OdDbPolyline pPoly, OdDbPolyline polyline)
        {
            var result = new List<SnappedPoint>();

            var numVertsPoly = pPoly.numVerts();
            var numVerts = polyline.numVerts();
            for (uint iPoly = 0; iPoly < numVertsPoly; iPoly++)
            {
                var typeSegment = pPoly.segType(iPoly);
                if (typeSegment == OdDbPolyline.SegType.kLine)
                {
                    for (uint i = 0; i < numVerts; i++)
                    {
                        typeSegment = polyline.segType(i);
                        if (typeSegment == OdDbPolyline.SegType.kLine)
                        {
                            var segment1 = new OdGeLineSeg3d();
                            pPoly.getLineSegAt(iPoly, segment1);

                            var segment2 = new OdGeLineSeg3d();
                            polyline.getLineSegAt(i, segment2);

                            var p1 = segment1.startPoint();
                            var p2 = segment1.endPoint();
                            var p3 = segment2.startPoint();
                            var p4 = segment2.endPoint();

                            OdGePoint3d point;
                            if (Overrule.IntersLineLine(p1, p2, p3, p4, out point))
                            {
                                var snapped = new SnappedPoint(point, OsnapMode.kOsModeIntersec);
                                result.Add(snapped);
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// A line or circle partner is handled by the line- or circle-centred helper, with the
        /// arguments reordered.
        /// </summary>
        private List<SnappedPoint> IntersPolyline(OdDbPolyline pPoly, OdDbObject obj)
        {
            var result = new List<SnappedPoint>();

            var line = OdDbLine.cast(obj);
            if (line != null)
            {
                var intersPoints = IntersLinePoly(line, pPoly);
                if (intersPoints != null) result.AddRange(intersPoints);
            }
            else
            {
                var circle = OdDbCircle.cast(obj);
                if (circle != null)
                {
                    var intersPoints = IntersCirclePoly(circle, pPoly);
                    if (intersPoints != null) result.AddRange(intersPoints);
                }
                else
                {
                    var polyline = OdDbPolyline.cast(obj);
                    if (polyline != null)
                    {
                        var intersPoints = IntersPolyPoly(pPoly, polyline);
                        if (intersPoints != null) result.AddRange(intersPoints);
                    }
                }

            }

            return result;
        }


        /// <summary>
        /// Opens every remembered id, keeps only lines, circles and polylines, and intersects each
        /// unordered pair once. Only entities that went through GetSnappingPoints are listed, so
        /// geometry reached inside block references is never intersected.
        /// </summary>
        private List<SnappedPoint> GetIntersecSnappingPoints()
        {
            var result = new List<SnappedPoint>();
            
            var arrOdDbObjects = new List<OdDbObject>();
            for (int i = 0; i < _detectedEntsId.Count; i++)
            {
                OdDbObjectId entId = _detectedEntsId[i];

                var obj = entId.safeOpenObject(OpenMode.kForRead);
                if (obj != null)
                {
                    if (obj.isKindOf(OdDbLine.desc()))
                    {
                        arrOdDbObjects.Add(obj);
                    }
                    else if (obj.isKindOf(OdDbCircle.desc()))
                    {
                        arrOdDbObjects.Add(obj);
                    }
                    else if (obj.isKindOf(OdDbPolyline.desc()))
                    {
                        arrOdDbObjects.Add(obj);
                    }
                    else obj.Dispose();
                }
            }
            

            // Only the first 80 kept objects serve as the first member of a pair, while the inner
            // loop still runs to the end. With 100 objects, i runs from 0 to 79 and j up to 99;
            // with 3 objects the pairs are (0,1), (0,2) and (1,2).
            int n = arrOdDbObjects.Count > 80 ? 80 : arrOdDbObjects.Count;
            for (int i = 0; i < n; i++)
            {
                var firstEnt = arrOdDbObjects[i];
                for (int j = i + 1; j < arrOdDbObjects.Count; j++)
                {
                    var secondEnt = arrOdDbObjects[j];
                    // The same id is recorded again each time an entity is selected, so pairs of
                    // an entity with itself are skipped.
                    if (firstEnt.objectId().Equals(secondEnt.objectId()))
                    {
                        continue;
                    }


                    OdDbLine line = OdDbLine.cast(firstEnt);
                    if (line != null)
                    {
                        var intersPoints = IntersLine(line, secondEnt);
                        if (intersPoints != null) result.AddRange(intersPoints);
                    }
                    else
                    {
                        OdDbCircle circle = OdDbCircle.cast(firstEnt);
                        if (circle != null)
                        {
                            var intersPoints = IntersCircle(circle, secondEnt);
                            if (intersPoints != null) result.AddRange(intersPoints);
                        }
                        else
                        {
                            OdDbPolyline pPoly = OdDbPolyline.cast(firstEnt);
                            if (pPoly != null)
                            {
                                var intersPoints = IntersPolyline(pPoly, secondEnt);
                                if (intersPoints != null) result.AddRange(intersPoints);
                            }
                        }
                    }
                }
            }
            // The kept objects stay open until every pair has been tested and are disposed only
            // here.
            foreach (var odDbObject in arrOdDbObjects)
            {
                odDbObject.Dispose();
            }
            arrOdDbObjects.Clear();
            return result;
        }

        /// <summary>
        /// Search snapping without transformation matrix
        /// </summary>
        /// <param name="ent"></param>
        private void GetSnappingPoints(OdDbEntity ent)
        {
            // Only lines, circles and polylines are remembered as intersection candidates; each
            // call appends the id again, so repeated selection duplicates it.
            if (ent != null)
            {
                if (ent.isKindOf(OdDbLine.desc())) _detectedEntsId.Add(ent.objectId());
                if (ent.isKindOf(OdDbCircle.desc())) _detectedEntsId.Add(ent.objectId());
                if (ent.isKindOf(OdDbPolyline.desc())) _detectedEntsId.Add(ent.objectId());
            }

            try
            {
                using (var osnapPoints = new OdGePoint3dArray())
                {
                    // For each mode the shared output array is cleared, then getOsnapPoints runs
                    // with a copy of TargetPoint, the origin as projection point and an identity
                    // view transform.
                    foreach (var snapMode in _snapModes)
                    {
                        osnapPoints.Clear();
                        using (var targetPoint = new OdGePoint3d(TargetPoint))
                        using (OdGePoint3d projPoint = new OdGePoint3d(OdGePoint3d.kOrigin))
                        using (var viewXformMat = new OdGeMatrix3d().setToIdentity())
                        {
                            var gsMark = new IntPtr(1);
                            try
                            {
                                var result = ent.getOsnapPoints(snapMode, gsMark, targetPoint, projPoint, viewXformMat, osnapPoints);
                                // An eInvalidInput result is only logged here; ParseException,
                                // which excludes the entity's type, runs only when an OdError
                                // reaches the outer catch.
                                if (result == OdResult.eInvalidInput)
                                {
                                    Debug.WriteLine("GetSnappingPoints. Snap not implemented (Snap:{0} Entity:{1})", snapMode, ent.isA().dxfName());
                                }
                            }
                            catch (Exception e)
                            {
                                Debug.Fail(e.ToString());
                            }
                        }

                        // Each returned point is copied into a new SnappedPoint, which then owns
                        // the copy, and the array element itself is disposed.
                        foreach (var pt in osnapPoints)
                        {
                            OdGePoint3d point = new OdGePoint3d(pt);
                            OdDbStub stub = ent.id();
                            if (stub != null)
                            {
                                _detectedPoints.Add(new SnappedPoint(point, snapMode));
                            }
                            pt.Dispose();
                        }
                    }
                }
            }
            catch (OdError ex)
            {
                ParseException(ex, ent);
            }
        }

        /// <summary>
        /// Runs the same per-mode loop as GetSnappingPoints, but passes the nested insertion matrix
        /// to getOsnapPoints and publishes it through SystemHelper.BlkInsertionMatrix for the
        /// duration of each call. These entities' ids are not recorded, so they take no part in
        /// intersection search.
        /// </summary>
        private void GetSnappingPointsWithTransformationMatrix(OdDbEntity ent, OdGeMatrix3d transformationMatrix, OdDbObjectId idBlocRef)
        {
            try
            {
                using (var osnapPoints = new OdGePoint3dArray())
                {
                    foreach (var snapMode in _snapModes)
                    {
                        osnapPoints.Clear();
                        using (var targetPoint = new OdGePoint3d(TargetPoint))
                        using (OdGePoint3d projPoint = new OdGePoint3d(OdGePoint3d.kOrigin))
                        using (var viewXformMat = new OdGeMatrix3d().setToIdentity())
                        {
                            var blkInsertionMatrix = transformationMatrix;
                            SystemHelper.BlkInsertionMatrix = transformationMatrix;
                            try
                            {
                                var gsMark = new IntPtr(1);
                                var result = ent.getOsnapPoints(snapMode, gsMark, targetPoint, projPoint, viewXformMat, osnapPoints, blkInsertionMatrix);
                                if (result == OdResult.eInvalidInput)
                                {
                                    Debug.WriteLine("GetSnappingPoints. Snap not implemented (Snap:{0} Entity:{1})", snapMode, ent.GetType());
                                }
                            }
                            catch (Exception exception)
                            {
                                Console.WriteLine(exception);
                            }
                            // Cleared after each mode so the matrix is not left set between calls;
                            // an exception caught by the inner handler still reaches this line.
                            SystemHelper.BlkInsertionMatrix = null;
                        }
                        foreach (var pt in osnapPoints)
                        {
                            OdGePoint3d point = new OdGePoint3d(pt);
                            _detectedPoints.Add(new SnappedPoint(point, snapMode));
                            pt.Dispose();
                        }
                    }
                }
            }
            catch (OdError ex)
            {
                ParseException(ex, ent);
            }
        }

        /// <summary>
        /// The path is chosen by whether GetInsertionMatrix found any block reference among the
        /// drawable and its parents, not by the value of the matrix.
        /// </summary>
        private void SearchSnapping(OdGiDrawableDesc pDrawableDesc)
        {
            using (var entity = QualenixExtensions.OpenAs<OdDbEntity>(new OdDbObjectId(pDrawableDesc.persistId), OpenMode.kForRead))
            {
                var matrix = new OdGeMatrix3d().setToIdentity();
                OdDbObjectId idBlocRef = OdDbObjectId.kNull;

                var transformationMatrix = GetInsertionMatrix(pDrawableDesc, matrix, ref idBlocRef);

                if ((idBlocRef == null) || (idBlocRef.isNull()))
                    GetSnappingPoints(entity);
                else GetSnappingPointsWithTransformationMatrix(entity, transformationMatrix, idBlocRef);
            }
        }

        /// <summary>
        /// Disposes each SnappedPoint, and with it its OdGePoint3d, before clearing, so points
        /// obtained earlier from GetDetectedPoints must not be used after this.
        /// </summary>
        private void DeleteDetectedPoints()
        {
            foreach (var point in _detectedPoints)
            {
                point.Dispose();
            }
            _detectedPoints.Clear();
        }

        private void ClearDetectedEnts()
        {
            if (_detectedEntsId != null) _detectedEntsId.Clear();
        }
    }
}
