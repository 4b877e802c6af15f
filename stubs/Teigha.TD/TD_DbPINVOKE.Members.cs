// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// the code walks on a drawing answer from the engine stand-in's objects (DxfEngine.cs), the others return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  partial class TD_DbPINVOKE {
    public static System.IntPtr OdDbLinetypeTable_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdDbShRevolve_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdDbBlockHorizontalConstraintParameter_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdDbBlockInsertionPoints_isA(object a0) { return default; }
    public static System.IntPtr OdDbBlockInsertionPoints_queryX(object a0, object a1) { return default; }
    public static int OdDbBlockInsertionPoints_getInsertionPoints(object a0, object a1, object a2, object a3, object a4) { return default; }
    public static string OdDbBlockInsertionPoints_getRealClassName(object a0) { return default; }
    public static System.IntPtr OdDbShRevolve_cast(object a0) { return default; }
    public static System.IntPtr OdDbDictionary_cast(object a0) { return default; }
    public static System.IntPtr OdDbDictionary_desc() { return default; }
    public static System.IntPtr OdDbShRevolve_desc() { return default; }
    public static System.IntPtr OdDbDictionary_isA(object a0) { return default; }
    public static System.IntPtr OdDbShRevolve_isA(object a0) { return default; }
    public static System.IntPtr OdDbBlockHorizontalConstraintParameter_cast(object a0) { return default; }
    public static System.IntPtr OdDbBlockHorizontalConstraintParameter_desc() { return default; }
    public static System.IntPtr OdDbBlockHorizontalConstraintParameter_isA(object a0) { return default; }
    public static System.IntPtr OdDbLinetypeTableIterator_cast(object a0) { return default; }
    public static System.IntPtr OdDbLinetypeTableIterator_desc() { return default; }
    public static System.IntPtr OdDbShRevolve_queryX(object a0, object a1) { return default; }
    public static System.IntPtr OdDbViewRepDetailDefinition_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdDbLinetypeTableIterator_isA(object a0) { return default; }
    public static System.IntPtr OdDbLinetypeTable_cast(object a0) { return default; }
    public static System.IntPtr OdDbShRevolve_createObject() { return default; }
    public static System.IntPtr OdDbViewRepDetailDefinition_cast(object a0) { return default; }
    public static System.IntPtr OdDbLinetypeTable_desc() { return default; }
    public static int OdDbShRevolve_dwgInFields(object a0, object a1) { return default; }
    public static System.IntPtr OdDbViewRepDetailDefinition_desc() { return default; }
    public static System.IntPtr OdDbLinetypeTable_isA(object a0) { return default; }
    public static void OdDbShRevolve_dwgOutFields(object a0, object a1) { }
    public static System.IntPtr OdDbViewRepDetailDefinition_isA(object a0) { return default; }
    public static System.IntPtr OdDbDictionary_queryX(object a0, object a1) { return default; }
    public static System.IntPtr OdDbViewRepDetailDefinition_queryX(object a0, object a1) { return default; }
    public static System.IntPtr OdDbBlockHorizontalConstraintParameter_queryX(object a0, object a1) { return default; }
    public static System.IntPtr OdDbViewRepDetailDefinition_createObject() { return default; }
    public static System.IntPtr OdDbLinetypeTableIterator_queryX(object a0, object a1) { return default; }
    public static void OdDbViewRepDetailDefinition_setDisplayConnectLine(object a0, object a1) { }
    public static bool OdDbViewRepDetailDefinition_displayConnectLine(object a0) { return default; }
    public static void OdDbViewRepDetailDefinition_setDisplayFullBoundary(object a0, object a1) { }
    public static System.IntPtr OdDbLinetypeTableIterator_createObject() { return default; }
    public static bool OdDbViewRepDetailDefinition_displayFullBoundary(object a0) { return default; }
    public static string OdDbLinetypeTableIterator_getRealClassName(object a0) { return default; }
    public static void OdDbViewRepDetailDefinition_setJagged(object a0, object a1) { }
    public static int OdDbShRevolve_dxfInFields(object a0, object a1) { return default; }
    public static System.IntPtr OdDbBlockHorizontalConstraintParameter_createObject() { return default; }
    public static System.IntPtr OdDbLinetypeTable_queryX(object a0, object a1) { return default; }
    public static bool OdDbViewRepDetailDefinition_jagged(object a0) { return default; }
    public static void OdDbShRevolve_dxfOutFields(object a0, object a1) { }
    public static int OdDbBlockHorizontalConstraintParameter_dwgInFields(object a0, object a1) { return default; }
    public static void OdDbViewRepDetailDefinition_setEdgeType(object a0, object a1) { }
    public static void OdDbBlockHorizontalConstraintParameter_dwgOutFields(object a0, object a1) { }
    public static int OdDbViewRepDetailDefinition_edgeType(object a0) { return default; }
    public static System.IntPtr OdDbLinetypeTable_createObject() { return default; }
    public static void OdDbViewRepDetailDefinition_setBoundaryType(object a0, object a1) { }
    public static int OdDbViewRepDetailDefinition_boundaryType(object a0) { return default; }
    public static int OdDbViewRepDetailDefinition_dwgInFields(object a0, object a1) { return default; }
    public static void OdDbViewRepDetailDefinition_dwgOutFields(object a0, object a1) { }
    public static int OdDbBlockHorizontalConstraintParameter_dxfInFields(object a0, object a1) { return default; }
    public static int OdDbViewRepDetailDefinition_dxfInFields(object a0, object a1) { return default; }
    public static int OdDbShRevolve_getRevolveOptions(object a0, object a1) { return default; }
    public static void OdDbViewRepDetailDefinition_dxfOutFields(object a0, object a1) { }
    public static string OdDbViewRepDetailDefinition_getRealClassName(object a0) { return default; }
    public static void OdDbBlockHorizontalConstraintParameter_dxfOutFields(object a0, object a1) { }
    public static System.IntPtr OdDbBlockLinearGrip_cast(object a0) { return default; }
    public static string OdDbBlockHorizontalConstraintParameter_getRealClassName(object a0) { return default; }
    public static System.IntPtr OdDbBlockLinearGrip_desc() { return default; }
    public static double OdDbShRevolve_revolveAngle(object a0) { return default; }
    public static int OdDbShRevolve_setAxisPoint(object a0, object a1) { return default; }
    public static System.IntPtr OdIdObjectToNotify_cast(object a0) { return default; }
    public static int OdDbShRevolve_setDirection(object a0, object a1) { return default; }
    public static System.IntPtr OdIdObjectToNotify_desc() { return default; }
    public static System.IntPtr OdIdObjectToNotify_isA(object a0) { return default; }
    public static System.IntPtr OdIdObjectToNotify_queryX(object a0, object a1) { return default; }
    public static int OdDbShRevolve_setRevolve(object a0, object a1, object a2, object a3, object a4) { return default; }
    public static System.IntPtr OdIdObjectToNotify_createObject() { return default; }
    public static int OdDbShRevolve_setRevolveAngle(object a0, object a1) { return default; }
    public static int OdIdObjectToNotify_dwgInFields(object a0, object a1) { return default; }
    public static int OdDbShRevolve_setRevolveOptions(object a0, object a1) { return default; }
    public static void OdIdObjectToNotify_dwgOutFields(object a0, object a1) { }
    public static int OdDbShRevolve_setStartAngle(object a0, object a1) { return default; }
    public static System.IntPtr OdIdObjectToNotify_decomposeForSave(object a0, object a1, object a2, object a3, out bool a4) { a4 = default; return default; }
    public static string OdIdObjectToNotify_getRealClassName(object a0) { return default; }
    public static double OdDbShRevolve_startAngle(object a0) { return default; }
    public static System.IntPtr OdDbBlockLinearGrip_isA(object a0) { return default; }
    public static System.IntPtr OdDbBlockLinearGrip_queryX(object a0, object a1) { return default; }
    public static System.IntPtr OdDb3dPolylineVertex_cast(object a0) { return default; }
    public static System.IntPtr OdDb3dPolylineVertex_desc() { return default; }
    public static System.IntPtr OdDb3dPolylineVertex_isA(object a0) { return default; }
    public static System.IntPtr OdDb3dPolylineVertex_queryX(object a0, object a1) { return default; }
    public static System.IntPtr OdDb3dPolylineVertex_createObject() { return default; }
    public static System.IntPtr OdDbShRevolve_sweepEntity(object a0) { return default; }
    public static System.IntPtr OdDbBlockLinearGrip_createObject() { return default; }
    public static int OdDbShRevolve_setSweepEntity(object a0, object a1) { return default; }
    public static int OdDbBlockLinearGrip_dwgInFields(object a0, object a1) { return default; }
    public static void OdDb3dPolylineVertex_setVertexType(object a0, object a1) { }
    public static string OdDbShRevolve_getRealClassName(object a0) { return default; }
    public static void OdDbBlockLinearGrip_dwgOutFields(object a0, object a1) { }
    public static void OdDb3dPolylineVertex_setPosition(object a0, object a1) { }
    public static void OdDb3dPolylineVertex_dwgOutFields(object a0, object a1) { }
    public static void OdDb3dPolylineVertex_dxfOutFields_R12(object a0, object a1) { }
    public static string OdDb3dPolylineVertex_getRealClassName(object a0) { return default; }
    public static bool OdDbDictionary_setName(object a0, object a1, object a2) { return default; }
    public static int OdDbBlockLinearGrip_dxfInFields(object a0, object a1) { return default; }
    public static void OdDbBlockLinearGrip_dxfOutFields(object a0, object a1) { }
    public static void OdDbBlockLinearGrip_setOrientation(object a0, object a1) { }
    public static string OdDbBlockLinearGrip_getRealClassName(object a0) { return default; }
    public static System.IntPtr OdDbPlaneSurface_cast(object a0) { return default; }
    public static System.IntPtr OdDbPlaneSurface_desc() { return default; }
    public static System.IntPtr OdDbPlaneSurface_isA(object a0) { return default; }
    public static System.IntPtr OdDbPlaneSurface_queryX(object a0, object a1) { return default; }
    public static bool OdDbDictionary_isTreatElementsAsHard(object a0) { return default; }
    public static void OdDbDictionary_setTreatElementsAsHard(object a0, object a1) { }
    public static System.IntPtr OdDbPlaneSurface_createObject() { return default; }
    public static int OdDbPlaneSurface_createFromRegion(object a0, object a1) { return default; }
    public static int OdDbPlaneSurface_dwgInFields(object a0, object a1) { return default; }
    public static void OdDbPlaneSurface_dwgOutFields(object a0, object a1) { }
    public static int OdDbPlaneSurface_dxfInFields(object a0, object a1) { return default; }
    public static void OdDbPlaneSurface_dxfOutFields(object a0, object a1) { }
    public static int OdDbPlaneSurface_subGetClassID(object a0, object a1) { return default; }
    public static bool OdDbPlaneSurface_isDependent(object a0) { return default; }
    public static int OdDbPlaneSurface_subExplode(object a0, object a1) { return default; }
    public static string OdDbPlaneSurface_getRealClassName(object a0) { return default; }
    public static string OdDbDictionary_suggestName__SWIG_0(object a0, object a1, object a2) { return default; }
    public static string OdDbDictionary_suggestName__SWIG_1(object a0, object a1) { return default; }
    public static int OdDbDictionary_dwgInFields(object a0, object a1) { return default; }
    public static void OdDbDictionary_dwgOutFields(object a0, object a1) { }
    public static int OdDbDictionary_dxfInFields(object a0, object a1) { return default; }
    public static void OdDbDictionary_dxfOutFields(object a0, object a1) { }
    public static int OdDbDictionary_mergeStyle(object a0) { return default; }
    public static void OdDbDictionary_setMergeStyle(object a0, object a1) { }
    public static void OdDbDictionary_goodbye(object a0, object a1) { }
    public static void OdDbDictionary_erased__SWIG_0(object a0, object a1, object a2) { }
    public static int OdDbLinetypeTable_subGetClassID(object a0, object a1) { return default; }
    public static int OdDbLinetypeTable_dwgInFields(object a0, object a1) { return default; }
    public static void OdDbLinetypeTable_dwgOutFields(object a0, object a1) { }
    public static void OdDbDictionary_erased__SWIG_1(object a0, object a1) { }
    public static int OdDbDictionary_subGetClassID(object a0, object a1) { return default; }
    public static void OdDbDictionary_applyPartialUndo(object a0, object a1, object a2) { }
    public static void OdDbDictionary_subClose(object a0) { }
    public static void OdDbLinetypeTable_dxfOut(object a0, object a1) { }
    public static string OdDbLinetypeTable_getRealClassName(object a0) { return default; }
    public static string OdDbDictionary_getRealClassName(object a0) { return default; }
    public static System.IntPtr OdDbBlockIterator_cast(object a0) { return default; }
    public static System.IntPtr OdDbBlockIterator_desc() { return default; }
    public static System.IntPtr OdDbBlockIterator_isA(object a0) { return default; }
    public static System.IntPtr OdDbBlockIterator_queryX(object a0, object a1) { return default; }
    public static System.IntPtr OdDbBlockIterator_createObject() { return default; }
    public static void OdDbBlockIterator_start(object a0) { }
    public static System.IntPtr OdDbBlockIterator_next(object a0) { return default; }
    public static System.IntPtr OdDbBlockIterator_id(object a0) { return default; }
    public static bool OdDbBlockIterator_seek(object a0, object a1) { return default; }
    public static System.IntPtr OdDbBlockIterator_newBlockIterator(object a0) { return default; }
    public static System.IntPtr OdDbLinetypeTableRecord_cast(object a0) { return default; }
    public static System.IntPtr OdDbLinetypeTableRecord_desc() { return default; }
    public static System.IntPtr OdDbLinetypeTableRecord_isA(object a0) { return default; }
    public static System.IntPtr OdDbShExtrusion_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdDbBlockIterator_newFilteredIterator(object a0, object a1) { return default; }
    public static System.IntPtr OdDbLinetypeTableRecord_queryX(object a0, object a1) { return default; }
    public static System.IntPtr OdDbBlockIterator_newCompositeIterator(object a0, object a1) { return default; }
    public static System.IntPtr OdDbLinetypeTableRecord_createObject() { return default; }
    public static string OdDbBlockIterator_getRealClassName(object a0) { return default; }
    public static string OdDbLinetypeTableRecord_comments(object a0) { return default; }
    public static System.IntPtr OdDbShExtrusion_cast(object a0) { return default; }
    public static System.IntPtr OdDbShExtrusion_desc() { return default; }
    public static void OdDbLinetypeTableRecord_setComments(object a0, object a1) { }
    public static bool OdDbLinetypeTableRecord_isScaledToFit(object a0) { return default; }
    public static void OdDbLinetypeTableRecord_setIsScaledToFit(object a0, object a1) { }
    public static double OdDbLinetypeTableRecord_patternLength(object a0) { return default; }
    public static void OdDbLinetypeTableRecord_setPatternLength(object a0, object a1) { }
    public static void OdDbDatabase_undoBack(object a0) { }
    public static System.IntPtr OdDbShExtrusion_isA(object a0) { return default; }
    public static System.IntPtr OdDbBlockVerticalConstraintParameter_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdDbShExtrusion_queryX(object a0, object a1) { return default; }
    public static int OdDbLinetypeTableRecord_numDashes(object a0) { return default; }
    public static void OdDbLinetypeTableRecord_setNumDashes(object a0, object a1) { }
    public static double OdDbLinetypeTableRecord_dashLengthAt(object a0, object a1) { return default; }
    public static void OdDbLinetypeTableRecord_setDashLengthAt(object a0, object a1, object a2) { }
    public static int OdDbDatabase_getUNDOMARKS(object a0) { return default; }
    public static System.IntPtr OdDbShExtrusion_createObject() { return default; }
    public static void OdDbDatabase_clearUndo(object a0) { }
    public static bool OdDbDatabase_hasRedo(object a0) { return default; }
    public static int OdDbShExtrusion_setExtrude(object a0, object a1, object a2) { return default; }
    public static void OdDbDatabase_redo(object a0) { }
    public static int OdDbShExtrusion_dwgInFields(object a0, object a1) { return default; }
    public static void OdDbDatabase_auditDatabase(object a0, object a1) { }
    public static System.IntPtr OdDbBlockVerticalConstraintParameter_cast(object a0) { return default; }
    public static System.IntPtr OdDbLinetypeTableRecord_shapeStyleAt(object a0, object a1) { return default; }
    public static System.IntPtr OdDbBlockVerticalConstraintParameter_desc() { return default; }
    public static void OdDbLinetypeTableRecord_setShapeStyleAt(object a0, object a1, object a2) { }
    public static ushort OdDbLinetypeTableRecord_shapeNumberAt(object a0, object a1) { return default; }
    public static System.IntPtr OdDbBlockVerticalConstraintParameter_isA(object a0) { return default; }
    public static void OdDbLinetypeTableRecord_setShapeNumberAt(object a0, object a1, object a2) { }
    public static void OdDbShExtrusion_dwgOutFields(object a0, object a1) { }
    public static int OdDbShExtrusion_dxfInFields(object a0, object a1) { return default; }
    public static void OdDbShExtrusion_dxfOutFields(object a0, object a1) { }
    public static string OdDbLinetypeTableRecord_textAt(object a0, object a1) { return default; }
    public static void OdDbDatabase_applyPartialUndo(object a0, object a1, object a2) { }
    public static void OdDbLinetypeTableRecord_setTextAt(object a0, object a1, object a2) { }
    public static System.IntPtr OdDbDatabase_undoFiler(object a0) { return default; }
    public static void OdDbLinetypeTableRecord_setShapeOffsetAt(object a0, object a1, object a2) { }
    public static int OdDbShExtrusion_setDirection(object a0, object a1) { return default; }
    public static System.IntPtr OdDbBlockVerticalConstraintParameter_queryX(object a0, object a1) { return default; }
    public static int OdDbShExtrusion_getSweepOptions(object a0, object a1) { return default; }
    public static int OdDbShExtrusion_setSweepOptions(object a0, object a1) { return default; }
    public static double OdDbLinetypeTableRecord_shapeScaleAt(object a0, object a1) { return default; }
    public static void OdDbLinetypeTableRecord_setShapeScaleAt(object a0, object a1, object a2) { }
    public static double OdDbLinetypeTableRecord_shapeRotationAt(object a0, object a1) { return default; }
    public static void OdDbLinetypeTableRecord_setShapeRotationAt(object a0, object a1, object a2) { }
    public static bool OdDbLinetypeTableRecord_shapeIsUcsOrientedAt(object a0, object a1) { return default; }
    public static double OdDbShExtrusion_height(object a0) { return default; }
    public static int OdDbShExtrusion_setHeight(object a0, object a1) { return default; }
    public static System.IntPtr OdDbDatabase_insert__SWIG_0(object a0, object a1, object a2, object a3) { return default; }
    public static System.IntPtr OdDbBlockVerticalConstraintParameter_createObject() { return default; }
    public static void OdDbLinetypeTableRecord_setShapeIsUcsOrientedAt(object a0, object a1, object a2) { }
    public static bool OdDbLinetypeTableRecord_shapeIsUprightAt(object a0, object a1) { return default; }
    public static int OdDbBlockVerticalConstraintParameter_dwgInFields(object a0, object a1) { return default; }
    public static void OdDbLinetypeTableRecord_setShapeIsUprightAt(object a0, object a1, object a2) { }
    public static void OdDbBlockVerticalConstraintParameter_dwgOutFields(object a0, object a1) { }
    public static int OdDbLinetypeTableRecord_dwgInFields(object a0, object a1) { return default; }
    public static int OdDbBlockVerticalConstraintParameter_dxfInFields(object a0, object a1) { return default; }
    public static System.IntPtr OdDbShExtrusion_sweepEntity(object a0) { return default; }
    public static void OdDbLinetypeTableRecord_dwgOutFields(object a0, object a1) { }
    public static System.IntPtr OdDbDatabase_insert__SWIG_1(object a0, object a1, object a2) { return default; }
    public static int OdDbLinetypeTableRecord_dxfInFields(object a0, object a1) { return default; }
    public static void OdDbLinetypeTableRecord_dxfOutFields(object a0, object a1) { }
    public static void OdDbBlockVerticalConstraintParameter_dxfOutFields(object a0, object a1) { }
    public static int OdDbLinetypeTableRecord_dxfInFields_R12(object a0, object a1) { return default; }
    public static void OdDbLinetypeTableRecord_dxfOutFields_R12(object a0, object a1) { }
    public static string OdDbBlockVerticalConstraintParameter_getRealClassName(object a0) { return default; }
    public static System.IntPtr OdDbShExtrusion_pathEntity(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_insert__SWIG_2(object a0, object a1, object a2, object a3, object a4) { return default; }
    public static int OdDbShExtrusion_setPathEntity(object a0, object a1) { return default; }
    public static int OdDbLinetypeTableRecord_subGetClassID(object a0, object a1) { return default; }
    public static System.IntPtr OdDbDatabase_insert__SWIG_3(object a0, object a1, object a2, object a3) { return default; }
    public static System.IntPtr OdDbLinetypeTableRecord_drawable(object a0) { return default; }
    public static void OdDbDatabase_insert__SWIG_4(object a0, object a1, object a2, object a3) { }
    public static uint OdDbLinetypeTableRecord_subSetAttributes(object a0, object a1) { return default; }
    public static void OdDbDatabase_insert__SWIG_5(object a0, object a1, object a2) { }
    public static int OdDbLinetypeTableRecord_subErase(object a0, object a1) { return default; }
    public static int OdDbShExtrusion_setSweepEntity(object a0, object a1) { return default; }
    public static int OdDbShExtrusion_getPathLength(object a0, out double a1) { a1 = default; return default; }
    public static string OdDbShExtrusion_getRealClassName(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_wblock__SWIG_0(object a0, object a1, object a2) { return default; }
    public static string OdDbLinetypeTableRecord_getRealClassName(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_wblock__SWIG_1(object a0, object a1) { return default; }
    public static System.IntPtr OdDbDatabase_wblock__SWIG_2(object a0) { return default; }
    public static System.IntPtr OdIdVersion_cast(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_subWblockClone__SWIG_0(object a0, object a1, object a2) { return default; }
    public static System.IntPtr OdIdVersion_desc() { return default; }
    public static void OdDbDatabase_setSecurityParams__SWIG_0(object a0, object a1, object a2) { }
    public static void OdDbDatabase_setSecurityParams__SWIG_1(object a0, object a1) { }
    public static System.IntPtr OdIdVersion_isA(object a0) { return default; }
    public static bool OdDbDatabase_securityParams(object a0, object a1) { return default; }
    public static System.IntPtr OdDbDatabase_fileDependencyManager(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_objectContextManager(object a0) { return default; }
    public static System.IntPtr OdIdVersion_queryX(object a0, object a1) { return default; }
    public static System.IntPtr OdDbDatabase_getLayerStateManager(object a0) { return default; }
    public static void OdDbDatabase_updateExt__SWIG_0(object a0, object a1) { }
    public static void OdDbDatabase_updateExt__SWIG_1(object a0) { }
    public static System.IntPtr OdIdVersion_createObject() { return default; }
    public static bool OdDbDatabase_isEMR(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_xrefBlockId(object a0) { return default; }
    public static bool OdDbDatabase_isPartiallyOpened(object a0) { return default; }
    public static bool OdDbDatabase_isDatabaseLoading(object a0) { return default; }
    public static bool OdDbDatabase_isDatabaseConverting(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_auditInfo(object a0) { return default; }
    public static void OdDbDatabase_setCurrentUCS__SWIG_0(object a0, object a1) { }
    public static int OdIdVersion_dwgInFields(object a0, object a1) { return default; }
    public static void OdIdVersion_dwgOutFields(object a0, object a1) { }
    public static void OdDbDatabase_setCurrentUCS__SWIG_1(object a0, object a1) { }
    public static void OdDbDatabase_setCurrentUCS__SWIG_2(object a0, object a1, object a2, object a3) { }
    public static void OdDbDatabase_setUCSBASEORG(object a0, object a1, object a2) { }
    public static void OdDbDatabase_setPUCSBASEORG(object a0, object a1, object a2) { }
    public static void OdDbDatabase_restoreOriginalXrefSymbols(object a0) { }
    public static void OdDbDatabase_restoreForwardingXrefSymbols(object a0) { }
    public static bool OdDbDatabase_isValidLineWeight(object a0) { return default; }
    public static int OdDbDatabase_getNearestLineWeight(object a0) { return default; }
    public static System.IntPtr OdIdVersion_decomposeForSave(object a0, object a1, object a2, object a3, out bool a4) { a4 = default; return default; }
    public static System.IntPtr OdDbDatabase_byLayerMaterialId(object a0) { return default; }
    public static string OdIdVersion_getRealClassName(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_byBlockMaterialId(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_globalMaterialId(object a0) { return default; }
    public static System.IntPtr OdDbLoftedSurface_cast(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_activeViewportId(object a0) { return default; }
    public static System.IntPtr OdDbLoftedSurface_desc() { return default; }
    public static System.IntPtr OdDbDatabase_formatter(object a0) { return default; }
    public static void OdDbDatabase_enableGraphicsFlush(object a0, object a1) { }
    public static System.IntPtr OdDbLoftedSurface_isA(object a0) { return default; }
    public static void OdDbDatabase_flushGraphics(object a0) { }
    public static bool OdDbDatabase_isMultiThreadedMode(object a0) { return default; }
    public static int OdDbDatabase_multiThreadedMode(object a0) { return default; }
    public static void OdDbDatabase_setMultiThreadedMode(object a0, object a1) { }
    public static void OdDbDatabase_setCannoscale(object a0, object a1) { }
    public static System.IntPtr OdDbLoftedSurface_queryX(object a0, object a1) { return default; }
    public static System.IntPtr OdDbLoftedSurface_createObject() { return default; }
    public static int OdDbLoftedSurface_createLoftedSurface__SWIG_0(object a0, object a1, object a2, object a3, object a4, object a5) { return default; }
    public static int OdDbLoftedSurface_createLoftedSurface__SWIG_1(object a0, object a1, object a2, object a3, object a4) { return default; }
    public static System.IntPtr OdDbDatabase_cannoscale(object a0) { return default; }
    public static int OdDbLoftedSurface_createBlendSurface__SWIG_0(object a0, object a1, object a2, object a3) { return default; }
    public static int OdDbLoftedSurface_createBlendSurface__SWIG_1(object a0, object a1, object a2) { return default; }
    public static int OdDbLoftedSurface_numCrossSections(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_dataLinkDictionaryId(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_dataLinkDictionary(object a0, object a1) { return default; }
    public static bool OdDbDatabase_usingCoreOnly(object a0) { return default; }
    public static int OdDbDatabase_subGetClassID(object a0, object a1) { return default; }
    public static System.IntPtr OdDbLoftedSurface_getCrossSection(object a0, object a1) { return default; }
    public static int OdDbLoftedSurface_numGuideCurves(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_cast(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_desc() { return default; }
    public static System.IntPtr OdDbLoftedSurface_getGuideCurve(object a0, object a1) { return default; }
    public static System.IntPtr OdDbDatabase_isA(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_queryX(object a0, object a1) { return default; }
    public static System.IntPtr OdDbLoftedSurface_getPathEntity(object a0) { return default; }
    public static void OdDbLoftedSurface_getLoftOptions(object a0, object a1) { }
    public static System.IntPtr OdDbDatabase_createObject() { return default; }
    public static System.IntPtr OdDbDatabase_appServices(object a0) { return default; }
    public static void OdDbDatabase_initialize__SWIG_0(object a0, object a1) { }
    public static void OdDbDatabase_initialize__SWIG_1(object a0) { }
    public static bool OdDbDatabase_newRegApp(object a0, object a1) { return default; }
    public static System.IntPtr OdDbDatabase_getTextStyleTableId(object a0) { return default; }
    /// <summary>
    /// An empty handle in this stub, so the linetype table calls in TD_DbPINVOKE.Engine.cs cannot
    /// be reached from a database here, whereas the engine returns the drawing's linetype table.
    /// </summary>
    public static System.IntPtr OdDbDatabase_getLinetypeTableId(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getViewTableId(object a0) { return default; }
    public static int OdDbLoftedSurface_setLoftOptions(object a0, object a1) { return default; }
    public static int OdDbLoftedSurface_subTransformBy(object a0, object a1) { return default; }
    public static System.IntPtr OdDbDatabase_getUCSTableId(object a0) { return default; }
    public static int OdDbLoftedSurface_dwgInFields(object a0, object a1) { return default; }
    public static void OdDbLoftedSurface_dwgOutFields(object a0, object a1) { }
    public static System.IntPtr OdDbDatabase_getViewportTableId(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getRegAppTableId(object a0) { return default; }
    public static System.IntPtr OdDbSequenceEnd_cast(object a0) { return default; }
    public static System.IntPtr OdDbSequenceEnd_desc() { return default; }
    public static int OdDbLoftedSurface_dxfInFields(object a0, object a1) { return default; }
    public static void OdDbLoftedSurface_dxfOutFields(object a0, object a1) { }
    public static int OdDbLoftedSurface_subGetClassID(object a0, object a1) { return default; }
    public static bool OdDbLoftedSurface_isDependent(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getDimStyleTableId(object a0) { return default; }
    public static System.IntPtr OdDbSequenceEnd_isA(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getMLStyleDictionaryId__SWIG_0(object a0, object a1) { return default; }
    public static System.IntPtr OdDbSequenceEnd_queryX(object a0, object a1) { return default; }
    public static System.IntPtr OdDbDatabase_getMLStyleDictionaryId__SWIG_1(object a0) { return default; }
    public static System.IntPtr OdDbSequenceEnd_createObject() { return default; }
    public static void OdDbSequenceEnd_dxfOutFields(object a0, object a1) { }
    public static System.IntPtr OdDbDatabase_getGroupDictionaryId__SWIG_0(object a0, object a1) { return default; }
    public static System.IntPtr OdDbDatabase_getGroupDictionaryId__SWIG_1(object a0) { return default; }
    public static string OdDbSequenceEnd_getRealClassName(object a0) { return default; }
    public static string OdDbLoftedSurface_getRealClassName(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getLayoutDictionaryId__SWIG_0(object a0, object a1) { return default; }
    public static System.IntPtr OdDbShSubentColor_cast(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getLayoutDictionaryId__SWIG_1(object a0) { return default; }
    public static System.IntPtr OdIdViewArc_cast(object a0) { return default; }
    public static System.IntPtr OdIdViewArc_desc() { return default; }
    public static System.IntPtr OdDbDatabase_getPlotStyleNameDictionaryId__SWIG_0(object a0, object a1) { return default; }
    public static System.IntPtr OdDbShSubentColor_desc() { return default; }
    public static System.IntPtr OdDbShSubentColor_isA(object a0) { return default; }
    public static System.IntPtr OdIdViewArc_isA(object a0) { return default; }
    public static System.IntPtr OdIdViewArc_queryX(object a0, object a1) { return default; }
    public static System.IntPtr OdIdViewLine_cast(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getPlotStyleNameDictionaryId__SWIG_1(object a0) { return default; }
    public static System.IntPtr OdIdViewLine_desc() { return default; }
    public static System.IntPtr OdDbShSubentColor_queryX(object a0, object a1) { return default; }
    public static System.IntPtr OdIdViewArc_createObject() { return default; }
    public static System.IntPtr OdIdViewArc_vportId(object a0) { return default; }
    public static System.IntPtr OdDbShSubentColor_createObject() { return default; }
    public static System.IntPtr OdIdViewLine_isA(object a0) { return default; }
    public static System.IntPtr OdIdViewLine_queryX(object a0, object a1) { return default; }
    public static void OdDbShSubentColor_dwgOutFields(object a0, object a1) { }
    public static void OdIdViewArc_setVportId(object a0, object a1) { }
    public static System.IntPtr OdDbDatabase_getPlotSettingsDictionaryId__SWIG_0(object a0, object a1) { return default; }
    public static int OdIdViewArc_dwgInFields(object a0, object a1) { return default; }
    public static void OdIdViewArc_dwgOutFields(object a0, object a1) { }
    public static System.IntPtr OdDbDatabase_getPlotSettingsDictionaryId__SWIG_1(object a0) { return default; }
    public static bool OdIdViewArc_subWorldDraw(object a0, object a1) { return default; }
    public static System.IntPtr OdIdBlockReference_cast(object a0) { return default; }
    public static void OdIdViewArc_subViewportDraw(object a0, object a1) { }
    public static void OdDbShSubentColor_dxfOutFields(object a0, object a1) { }
    public static System.IntPtr OdIdViewLine_createObject() { return default; }
    public static void OdDbShSubentColor_setColorValue(object a0, object a1) { }
    public static System.IntPtr OdIdViewLine_vportId(object a0) { return default; }
    public static string OdDbShSubentColor_getRealClassName(object a0) { return default; }
    public static System.IntPtr OdIdBlockReference_desc() { return default; }
    public static int OdIdViewArc_subExplode(object a0, object a1) { return default; }
    public static System.IntPtr OdDbDatabase_getColorDictionaryId__SWIG_0(object a0, object a1) { return default; }
    public static string OdIdViewArc_getRealClassName(object a0) { return default; }
    public static System.IntPtr OdIdBlockReference_isA(object a0) { return default; }
    public static void OdIdViewLine_setVportId(object a0, object a1) { }
    public static void OdIdViewLine_dwgOutFields(object a0, object a1) { }
    public static bool OdIdViewLine_subWorldDraw(object a0, object a1) { return default; }
    public static System.IntPtr OdIdBlockReference_queryX(object a0, object a1) { return default; }
    public static System.IntPtr OdDbDatabase_getColorDictionaryId__SWIG_1(object a0) { return default; }
    public static System.IntPtr OdIdBlockReference_createObject() { return default; }
    public static System.IntPtr OdDbViewRepImage_cast(object a0) { return default; }
    public static System.IntPtr OdDbViewRep_cast(object a0) { return default; }
    public static void OdIdViewLine_subViewportDraw(object a0, object a1) { }
    public static System.IntPtr OdDbViewRepImage_desc() { return default; }
    public static System.IntPtr OdDbViewRep_desc() { return default; }
    public static System.IntPtr OdDbViewRep_isA(object a0) { return default; }
    public static System.IntPtr OdDbViewRepImage_isA(object a0) { return default; }
    public static System.IntPtr OdDbViewRepBlockReference_cast(object a0) { return default; }
    public static string OdIdViewLine_getRealClassName(object a0) { return default; }
    public static System.IntPtr OdDbViewRepImage_queryX(object a0, object a1) { return default; }
    public static System.IntPtr OdDbViewRepBlockReference_desc() { return default; }
    public static System.IntPtr OdDbViewRepBlockReference_isA(object a0) { return default; }
    public static System.IntPtr OdDbViewRepImage_createObject() { return default; }
    public static System.IntPtr OdDbViewRep_queryX(object a0, object a1) { return default; }
    public static System.IntPtr OdIdBlockReference_vportId(object a0) { return default; }
    public static void OdIdBlockReference_setVportId(object a0, object a1) { }
    public static void OdDbViewRepImage_setCenterPoint(object a0, object a1) { }
    public static double OdDbViewRepImage_getHeight(object a0) { return default; }
    public static System.IntPtr OdDbViewRep_createObject() { return default; }
    public static void OdDbViewRepImage_setHeight(object a0, object a1) { }
    public static System.IntPtr OdDbViewRepBlockReference_queryX(object a0, object a1) { return default; }
    public static System.IntPtr OdDbDatabase_getMaterialDictionaryId__SWIG_0(object a0, object a1) { return default; }
    public static double OdDbViewRepImage_getWidth(object a0) { return default; }
    public static void OdDbViewRepImage_setWidth(object a0, object a1) { }
    public static System.IntPtr OdDbViewRepBlockReference_createObject() { return default; }
    public static int OdDbViewRep_sketchModelSpaceToModelSpaceXform(object a0, object a1) { return default; }
    public static System.IntPtr OdIdViewCircle_cast(object a0) { return default; }
    public static System.IntPtr OdDbViewRepImage_ownerViewportId(object a0) { return default; }
    public static int OdDbViewRep_sketchModelSpaceToPaperSpaceXform(object a0, object a1) { return default; }
    public static int OdIdBlockReference_dwgInFields(object a0, object a1) { return default; }
    public static void OdDbViewRepImage_setOwnerViewportId(object a0, object a1) { }
    public static System.IntPtr OdIdViewCircle_desc() { return default; }
    public static void OdIdBlockReference_dwgOutFields(object a0, object a1) { }
    public static string OdDbViewRepImage_getRealClassName(object a0) { return default; }
    public static int OdDbViewRep_viewModelSpaceToModelSpaceXform(object a0, object a1) { return default; }
    public static void OdDbViewRepBlockReference_setOwnerViewportId(object a0, object a1) { }
    public static System.IntPtr OdDbDatabase_getMaterialDictionaryId__SWIG_1(object a0) { return default; }
    public static System.IntPtr OdIdViewEllipse_cast(object a0) { return default; }
    public static System.IntPtr OdDbShSphere_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdDbViewRepBlockReference_ownerViewportId(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getVisualStyleDictionaryId__SWIG_0(object a0, object a1) { return default; }
    public static System.IntPtr OdIdViewEllipse_desc() { return default; }
    public static System.IntPtr OdIdViewCircle_isA(object a0) { return default; }
    public static bool OdIdBlockReference_subWorldDraw(object a0, object a1) { return default; }
    public static int OdDbViewRep_viewModelSpaceToPaperSpaceXform(object a0, object a1) { return default; }
    public static void OdIdBlockReference_subViewportDraw(object a0, object a1) { }
    public static System.IntPtr OdIdViewCircle_queryX(object a0, object a1) { return default; }
    public static System.IntPtr OdDbShSphere_cast(object a0) { return default; }
    public static int OdIdBlockReference_subExplode(object a0, object a1) { return default; }
    public static System.IntPtr OdDbViewRep_selSetObjId(object a0) { return default; }
    public static System.IntPtr OdDbShSphere_desc() { return default; }
    public static System.IntPtr OdDbDatabase_getVisualStyleDictionaryId__SWIG_1(object a0) { return default; }
    public static int OdDbViewRepBlockReference_subGetGeomExtents(object a0, object a1) { return default; }
    public static System.IntPtr OdIdViewEllipse_isA(object a0) { return default; }
    public static System.IntPtr OdDbShSphere_isA(object a0) { return default; }
    public static int OdDbViewRepBlockReference_subGetGsMarkersAtSubentPath(object a0, object a1, object a2) { return default; }
    public static System.IntPtr OdIdViewEllipse_queryX(object a0, object a1) { return default; }
    public static System.IntPtr OdDbDatabase_getTableStyleDictionaryId__SWIG_0(object a0, object a1) { return default; }
    public static int OdDbViewRepBlockReference_dwgInFields(object a0, object a1) { return default; }
    public static System.IntPtr OdDbShSphere_queryX(object a0, object a1) { return default; }
    public static int OdIdBlockReference_explodeGeometryToBlock(object a0, object a1, object a2) { return default; }
    public static bool OdDbViewRep_isPartialMSView(object a0) { return default; }
    public static uint OdDbViewRep_viewIndex(object a0) { return default; }
    public static System.IntPtr OdIdViewCircle_createObject() { return default; }
    public static void OdDbViewRep_setInventorDrawingViewId(object a0, object a1) { }
    public static System.IntPtr OdDbShSphere_createObject() { return default; }
    public static ulong OdDbViewRep_inventorDrawingViewId(object a0) { return default; }
    public static void OdDbViewRepBlockReference_dwgOutFields(object a0, object a1) { }
    public static System.IntPtr OdIdViewCircle_vportId(object a0) { return default; }
    public static void OdDbShSphere_dwgOutFields(object a0, object a1) { }
    public static void OdIdViewCircle_setVportId(object a0, object a1) { }
    public static System.IntPtr OdIdViewEllipse_createObject() { return default; }
    public static int OdDbViewRepBlockReference_dxfInFields(object a0, object a1) { return default; }
    public static System.IntPtr OdIdBlockReference_decomposeForSave(object a0, object a1, object a2, object a3, out bool a4) { a4 = default; return default; }
    public static System.IntPtr OdDbViewRep_layoutId(object a0) { return default; }
    public static void OdDbShSphere_dxfOutFields(object a0, object a1) { }
    public static string OdIdBlockReference_getRealClassName(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getTableStyleDictionaryId__SWIG_1(object a0) { return default; }
    public static double OdDbShSphere_radius(object a0) { return default; }
    public static System.IntPtr OdDbViewRep_getSketchManager__SWIG_0(object a0) { return default; }
    public static string OdDbShSphere_getRealClassName(object a0) { return default; }
    public static int OdIdViewCircle_dwgInFields(object a0, object a1) { return default; }
    public static void OdIdViewCircle_dwgOutFields(object a0, object a1) { }
    public static void OdDbViewRepBlockReference_dxfOutFields(object a0, object a1) { }
    public static bool OdIdViewCircle_subWorldDraw(object a0, object a1) { return default; }
    public static string OdDbViewRepBlockReference_getRealClassName(object a0) { return default; }
    public static void OdIdViewCircle_subViewportDraw(object a0, object a1) { }
    public static System.IntPtr OdDbUCSTable_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdDbDatabase_getScaleListDictionaryId__SWIG_0(object a0, object a1) { return default; }
    public static System.IntPtr OdDbTextIterator_createObject(object a0, object a1, object a2, object a3, object a4) { return default; }
    public static string OdDbTextIterator_getRealClassName(object a0) { return default; }
    public static System.IntPtr OdIdViewEllipse_vportId(object a0) { return default; }
    public static void OdIdViewEllipse_setVportId(object a0, object a1) { }
    public static System.IntPtr OdDbShSweep_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdDbUCSTable_cast(object a0) { return default; }
    public static int OdIdViewCircle_subExplode(object a0, object a1) { return default; }
    public static System.IntPtr OdDbViewRep_viewBlockReference(object a0) { return default; }
    public static string OdIdViewCircle_getRealClassName(object a0) { return default; }
    public static System.IntPtr OdDbViewRep_blockReference(object a0) { return default; }
    public static System.IntPtr OdDbShSweep_cast(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getScaleListDictionaryId__SWIG_1(object a0) { return default; }
    public static System.IntPtr OdDbUCSTable_desc() { return default; }
    public static System.IntPtr OdDbShSweep_desc() { return default; }
    public static System.IntPtr OdDbUCSTable_isA(object a0) { return default; }
    public static System.IntPtr OdDbShSweep_isA(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_tablestyle(object a0) { return default; }
    public static System.IntPtr OdDbShSweep_queryX(object a0, object a1) { return default; }
    public static System.IntPtr OdDbViewRep_viewBorderId(object a0) { return default; }
    public static void OdDbDatabase_setTablestyle(object a0, object a1) { }
    public static System.IntPtr OdDbUCSTable_queryX(object a0, object a1) { return default; }
    public static void OdIdViewEllipse_dwgOutFields(object a0, object a1) { }
    public static bool OdIdViewEllipse_subWorldDraw(object a0, object a1) { return default; }
    public static System.IntPtr OdDbUCSTable_createObject() { return default; }
    public static System.IntPtr OdDbShSubentMaterial_cast(object a0) { return default; }
    public static System.IntPtr OdDbShSweep_createObject() { return default; }
    public static System.IntPtr OdDbViewRep_viewportId(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getMLeaderStyleDictionaryId__SWIG_0(object a0, object a1) { return default; }
    public static int OdDbViewRep_sourceType(object a0) { return default; }
    public static string OdDbViewRep_label(object a0) { return default; }
    public static System.IntPtr OdDbBlockLinearParameter_cast(object a0) { return default; }
    public static void OdDbShSweep_dwgOutFields(object a0, object a1) { }
    public static bool OdDbViewRep_labelVisibility(object a0) { return default; }
    public static System.IntPtr OdDbBlockLinearParameter_desc() { return default; }
    public static double OdDbViewRep_scale(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getMLeaderStyleDictionaryId__SWIG_1(object a0) { return default; }
    public static void OdIdViewEllipse_subViewportDraw(object a0, object a1) { }
    public static string OdDbUCSTable_getRealClassName(object a0) { return default; }
    public static System.IntPtr OdDbShSubentMaterial_desc() { return default; }
    public static void OdDbShSweep_dxfOutFields(object a0, object a1) { }
    public static string OdIdViewEllipse_getRealClassName(object a0) { return default; }
    public static System.IntPtr OdDbShSubentMaterial_isA(object a0) { return default; }
    public static bool OdDbViewRep_isShaded(object a0) { return default; }
    public static System.IntPtr OdDbBlockLinearParameter_isA(object a0) { return default; }
    public static uint OdDbViewRep_shadeResolution(object a0) { return default; }
    public static int OdDbViewRep_viewStyleType(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_mleaderstyle(object a0) { return default; }
    public static System.IntPtr OdDbBlockLinearParameter_queryX(object a0, object a1) { return default; }
    public static int OdDbViewRep_viewType(object a0) { return default; }
    public static void OdDbDatabase_setMLeaderstyle(object a0, object a1) { }
    public static System.IntPtr OdDbShSubentMaterial_queryX(object a0, object a1) { return default; }
    public static System.IntPtr OdDbShWedge_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdDbViewRepCutDefinition_cast(object a0) { return default; }
    public static System.IntPtr OdDbViewRepCutDefinition_desc() { return default; }
    public static System.IntPtr OdDbShSubentMaterial_createObject() { return default; }
    public static System.IntPtr OdDbViewRepCutDefinition_isA(object a0) { return default; }
    public static void OdDbViewRep_camera(object a0, object a1, object a2, object a3) { }
    public static double OdDbViewRep_rotationAngle(object a0) { return default; }
    public static System.IntPtr OdDbShSweep_sweepEntity(object a0) { return default; }
    public static System.IntPtr OdDbBlockLinearParameter_createObject() { return default; }
    public static System.IntPtr OdDbDatabase_getDetailViewStyleDictionaryId__SWIG_0(object a0, object a1) { return default; }
    public static int OdDbBlockLinearParameter_dwgInFields(object a0, object a1) { return default; }
    public static System.IntPtr OdDbShWedge_cast(object a0) { return default; }
    public static System.IntPtr OdDbViewRepCutDefinition_queryX(object a0, object a1) { return default; }
    public static System.IntPtr OdDbShWedge_desc() { return default; }
    public static System.IntPtr OdDbShSweep_pathEntity(object a0) { return default; }
    public static void OdDbShSubentMaterial_dwgOutFields(object a0, object a1) { }
    public static System.IntPtr OdDbShWedge_isA(object a0) { return default; }
    public static System.IntPtr OdDbViewRepCutDefinition_createObject() { return default; }
    public static int OdDbViewRep_updateViewportScale(object a0, object a1) { return default; }
    public static System.IntPtr OdDbDatabase_getDetailViewStyleDictionaryId__SWIG_1(object a0) { return default; }
    public static void OdDbBlockLinearParameter_dwgOutFields(object a0, object a1) { }
    public static bool OdDbViewRep_isScaleFromParent(object a0) { return default; }
    public static void OdDbViewRep_setScaleFromParent(object a0, object a1) { }
    public static int OdDbBlockLinearParameter_dxfInFields(object a0, object a1) { return default; }
    public static string OdDbViewRep_getRealClassName(object a0) { return default; }
    public static void OdDbBlockLinearParameter_dxfOutFields(object a0, object a1) { }
    public static System.IntPtr OdDbDatabase_detailViewStyle(object a0) { return default; }
    public static string OdDbShSweep_getRealClassName(object a0) { return default; }
    public static string OdDbBlockLinearParameter_distanceDescription(object a0) { return default; }
    public static void OdDbDatabase_setDetailViewStyle(object a0, object a1) { }
    public static void OdDbShSubentMaterial_dxfOutFields(object a0, object a1) { }
    public static string OdDbViewRepCutDefinition_getRealClassName(object a0) { return default; }
    public static System.IntPtr OdDbShWedge_queryX(object a0, object a1) { return default; }
    public static System.IntPtr OdDbShSubentMaterial_materialId(object a0) { return default; }
    public static System.IntPtr OdDbShWedge_createObject() { return default; }
    public static System.IntPtr OdDbSectionManager_cast(object a0) { return default; }
    public static string OdDbBlockLinearParameter_distanceName(object a0) { return default; }
    public static System.IntPtr OdDbBlockLinearConstraintParameter_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static double OdDbBlockLinearParameter_offset(object a0) { return default; }
    public static void OdDbBlockLinearParameter_setDistanceDescription(object a0, object a1) { }
    public static System.IntPtr OdDbSectionManager_desc() { return default; }
    public static System.IntPtr OdDbDatabase_getSectionViewStyleDictionaryId__SWIG_0(object a0, object a1) { return default; }
    public static void OdDbBlockLinearParameter_setDistanceName(object a0, object a1) { }
    public static void OdDbBlockLinearParameter_setOffset(object a0, object a1) { }
    public static System.IntPtr OdDbSectionManager_isA(object a0) { return default; }
    public static System.IntPtr OdDbBlockLinearConstraintParameter_cast(object a0) { return default; }
    public static void OdDbBlockLinearParameter_setValueSet(object a0, object a1) { }
    public static System.IntPtr OdDbViewSymbol_cast(object a0) { return default; }
    public static string OdDbShSubentMaterial_getRealClassName(object a0) { return default; }
    public static void OdDbShWedge_dwgOutFields(object a0, object a1) { }
    public static System.IntPtr OdDbViewSymbol_desc() { return default; }
    public static System.IntPtr OdDbViewSymbol_isA(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getSectionViewStyleDictionaryId__SWIG_1(object a0) { return default; }
    public static System.IntPtr OdDbSectionManager_queryX(object a0, object a1) { return default; }
    public static System.IntPtr OdDbBlockLinearConstraintParameter_desc() { return default; }
    public static System.IntPtr OdDbBlockLinearParameter_valueSet(object a0) { return default; }
    public static void OdDbBlockLinearParameter_stretch(object a0, object a1) { }
    public static System.IntPtr OdDbDatabase_sectionViewStyle(object a0) { return default; }
    public static System.IntPtr OdDbBlockLinearConstraintParameter_isA(object a0) { return default; }
    public static string OdDbBlockLinearParameter_getRealClassName(object a0) { return default; }
    public static System.IntPtr OdDbSectionManager_createObject() { return default; }
    public static void OdDbDatabase_setSectionViewStyle(object a0, object a1) { }
    public static void OdDbShWedge_dxfOutFields(object a0, object a1) { }
    public static System.IntPtr OdDbViewSymbol_queryX(object a0, object a1) { return default; }
    public static double OdDbShWedge_length(object a0) { return default; }
    public static System.IntPtr OdDbBlockArrayAction_cast(object a0) { return default; }
    public static double OdDbShWedge_width(object a0) { return default; }
    public static System.IntPtr OdDbSectionManager_getSection__SWIG_0(object a0, object a1) { return default; }
    public static double OdDbShWedge_height(object a0) { return default; }
    public static System.IntPtr OdDbBlockArrayAction_desc() { return default; }
    public static System.IntPtr OdDbViewSymbol_createObject() { return default; }
    public static System.IntPtr OdDbBlockLinearConstraintParameter_queryX(object a0, object a1) { return default; }
    public static System.IntPtr OdDbDatabase_getRegAppAcadId(object a0) { return default; }
    public static System.IntPtr OdDbBlockLinearConstraintParameter_createObject() { return default; }
    public static System.IntPtr OdDbSectionManager_getSection__SWIG_1(object a0, object a1, object a2) { return default; }
    public static System.IntPtr OdDbBlockArrayAction_isA(object a0) { return default; }
    public static System.IntPtr OdDbViewSymbol_symbolStyleId(object a0) { return default; }
    public static System.IntPtr OdDbShape_cast(object a0) { return default; }
    public static System.IntPtr OdDbBlockArrayAction_queryX(object a0, object a1) { return default; }
    public static void OdDbViewSymbol_setSymbolStyleId(object a0, object a1) { }
    public static System.IntPtr OdDbSectionManager_getLiveSection__SWIG_0(object a0) { return default; }
    public static double OdDbViewSymbol_scale(object a0) { return default; }
    public static int OdDbBlockLinearConstraintParameter_dwgInFields(object a0, object a1) { return default; }
    public static System.IntPtr OdDbDatabase_getLinetypeContinuousId(object a0) { return default; }
    public static void OdDbBlockLinearConstraintParameter_dwgOutFields(object a0, object a1) { }
    public static int OdDbBlockLinearConstraintParameter_dxfInFields(object a0, object a1) { return default; }
    public static string OdDbShWedge_getRealClassName(object a0) { return default; }
    public static System.IntPtr OdDbShape_desc() { return default; }
    public static System.IntPtr OdDbDatabase_getLinetypeByLayerId(object a0) { return default; }
    public static System.IntPtr OdDbSectionManager_getLiveSection__SWIG_1(object a0, object a1) { return default; }
    public static void OdDbViewSymbol_setScale(object a0, object a1) { }
    public static int OdDbSectionManager_numSections(object a0) { return default; }
    public static int OdDbViewSymbol_setIdentifier(object a0, object a1) { return default; }
    public static System.IntPtr OdDbShape_isA(object a0) { return default; }
    public static System.IntPtr OdDbBlockArrayAction_createObject() { return default; }
    public static string OdDbViewSymbol_getRealClassName(object a0) { return default; }
    public static int OdDbBlockArrayAction_dwgInFields(object a0, object a1) { return default; }
    public static System.IntPtr OdDbShape_queryX(object a0, object a1) { return default; }
    public static void OdDbBlockArrayAction_dwgOutFields(object a0, object a1) { }
    public static System.IntPtr OdDbSectionManager_newIterator(object a0) { return default; }
    public static void OdDbBlockLinearConstraintParameter_dxfOutFields(object a0, object a1) { }
    public static int OdDbSectionManager_dwgInFields(object a0, object a1) { return default; }
    public static string OdDbBlockLinearConstraintParameter_description(object a0) { return default; }
    public static void OdDbSectionManager_dwgOutFields(object a0, object a1) { }
    public static void OdDbBlockLinearConstraintParameter_setDescription(object a0, object a1) { }
    public static double OdDbBlockLinearConstraintParameter_value(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getLinetypeByBlockId(object a0) { return default; }
    public static int OdDbSectionManager_dxfInFields(object a0, object a1) { return default; }
    public static void OdDbBlockLinearConstraintParameter_setValue(object a0, object a1) { }
    public static void OdDbSectionManager_dxfOutFields(object a0, object a1) { }
    public static System.IntPtr OdDbShape_createObject() { return default; }
    public static System.IntPtr OdDbBlockVisibilityGrip_cast(object a0) { return default; }
    public static int OdDbBlockArrayAction_dxfInFields(object a0, object a1) { return default; }
    public static int OdDbSectionManager_subGetClassID(object a0, object a1) { return default; }
    public static void OdDbBlockArrayAction_dxfOutFields(object a0, object a1) { }
    public static string OdDbSectionManager_getRealClassName(object a0) { return default; }
    public static void OdDbShape_setPosition(object a0, object a1) { }
    public static string OdDbBlockArrayAction_getRealClassName(object a0) { return default; }
    public static double OdDbShape_size(object a0) { return default; }
    public static System.IntPtr OdDbBlockLinearConstraintParameter_valueSet(object a0) { return default; }
    public static void OdDbShape_setSize(object a0, object a1) { }
    public static System.IntPtr OdDbShCone_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static void OdDbBlockLinearConstraintParameter_setValueSet(object a0, object a1) { }
    public static string OdDbShape_name(object a0) { return default; }
    public static int OdDbShape_setName(object a0, object a1) { return default; }
    public static System.IntPtr OdDbViewTable_cast(object a0) { return default; }
    public static double OdDbShape_rotation(object a0) { return default; }
    public static System.IntPtr OdDbBlockUserParameter_cast(object a0) { return default; }
    public static void OdDbShape_setRotation(object a0, object a1) { }
    public static System.IntPtr OdDbViewTable_desc() { return default; }
    public static System.IntPtr OdDbDatabase_getPaperSpaceId(object a0) { return default; }
    public static double OdDbShape_widthFactor(object a0) { return default; }
    public static System.IntPtr OdDbBlockUserParameter_desc() { return default; }
    public static System.IntPtr OdDbShCone_cast(object a0) { return default; }
    public static void OdDbShape_setWidthFactor(object a0, object a1) { }
    public static System.IntPtr OdDbViewTable_isA(object a0) { return default; }
    public static double OdDbShape_oblique(object a0) { return default; }
    public static string OdDbBlockLinearConstraintParameter_getRealClassName(object a0) { return default; }
    public static void OdDbShape_setOblique(object a0, object a1) { }
    public static System.IntPtr OdDbShCone_desc() { return default; }
    public static System.IntPtr OdDbViewTable_queryX(object a0, object a1) { return default; }
    public static double OdDbShape_thickness(object a0) { return default; }
    public static System.IntPtr OdDbSectionSymbol_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static void OdDbShape_setThickness(object a0, object a1) { }
    public static System.IntPtr OdDbDatabase_getTextStyleStandardId(object a0) { return default; }
    public static System.IntPtr OdDbShCone_isA(object a0) { return default; }
    public static System.IntPtr OdDbViewTable_createObject() { return default; }
    public static void OdDbShape_setNormal(object a0, object a1) { }
    public static System.IntPtr OdDbBlockUserParameter_isA(object a0) { return default; }
    public static bool OdDbShape_isPlanar(object a0) { return default; }
    public static int OdDbViewTable_subGetClassID(object a0, object a1) { return default; }
    public static System.IntPtr OdDbShCone_queryX(object a0, object a1) { return default; }
    public static string OdDbViewTable_getRealClassName(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getDimStyleStandardId(object a0) { return default; }
    public static System.IntPtr OdDbBlockUserParameter_queryX(object a0, object a1) { return default; }
    public static short OdDbShape_shapeNumber(object a0) { return default; }
    public static void OdDbShape_setShapeNumber(object a0, object a1) { }
    public static System.IntPtr OdDbShCone_createObject() { return default; }
    public static System.IntPtr OdDbDatabase_getLayerZeroId(object a0) { return default; }
    public static System.IntPtr OdDbSectionSymbol_cast(object a0) { return default; }
    public static System.IntPtr OdDbViewRepFusionSource_cast(object a0) { return default; }
    public static System.IntPtr OdDbShape_styleId(object a0) { return default; }
    public static void OdDbShCone_dwgOutFields(object a0, object a1) { }
    public static System.IntPtr OdDbSectionSymbol_desc() { return default; }
    public static int OdDbShape_setStyleId(object a0, object a1) { return default; }
    public static System.IntPtr OdDbViewRepFusionSource_desc() { return default; }
    public static System.IntPtr OdDbDatabase_getLayerDefpointsId__SWIG_0(object a0, object a1) { return default; }
    public static System.IntPtr OdDbBlockUserParameter_createObject() { return default; }
    public static bool OdDbShape_subWorldDraw(object a0, object a1) { return default; }
    public static void OdDbShCone_dxfOutFields(object a0, object a1) { }
    public static System.IntPtr OdDbViewRepFusionSource_isA(object a0) { return default; }
    public static double OdDbShCone_baseRadius(object a0) { return default; }
    public static int OdDbBlockUserParameter_dwgInFields(object a0, object a1) { return default; }
    public static int OdDbShape_dwgInFields(object a0, object a1) { return default; }
    public static System.IntPtr OdDbDatabase_getLayerDefpointsId__SWIG_1(object a0) { return default; }
    public static double OdDbShCone_topMinorRadius(object a0) { return default; }
    public static void OdDbBlockUserParameter_dwgOutFields(object a0, object a1) { }
    public static void OdDbShape_dwgOutFields(object a0, object a1) { }
    public static System.IntPtr OdDbViewRepFusionSource_queryX(object a0, object a1) { return default; }
    public static double OdDbShCone_topMajorRadius(object a0) { return default; }
    public static int OdDbBlockUserParameter_dxfInFields(object a0, object a1) { return default; }
    public static double OdDbShCone_topXRadius(object a0) { return default; }
    public static int OdDbShape_dxfInFields(object a0, object a1) { return default; }
    public static System.IntPtr OdDbSectionSymbol_isA(object a0) { return default; }
    public static void OdDbShape_dxfOutFields(object a0, object a1) { }
    public static System.IntPtr OdDbViewRepFusionSource_createObject() { return default; }
    public static void OdDbShape_dxfOut(object a0, object a1) { }
    public static System.IntPtr OdDbSectionSymbol_queryX(object a0, object a1) { return default; }
    public static int OdDbViewRepFusionSource_type(object a0) { return default; }
    public static int OdDbShape_dxfInFields_R12(object a0, object a1) { return default; }
    public static string OdDbViewRepFusionSource_getRealClassName(object a0) { return default; }
    public static void OdDbShape_dxfOutFields_R12(object a0, object a1) { }
    public static System.IntPtr OdDbDatabase_getLayerAdskId__SWIG_0(object a0, object a1, object a2) { return default; }
    public static System.IntPtr OdDbSectionSymbol_createObject() { return default; }
    public static int OdDbShape_subGetClassID(object a0, object a1) { return default; }
    public static void OdDbBlockUserParameter_dxfOutFields(object a0, object a1) { }
    public static string OdDbShCone_getRealClassName(object a0) { return default; }
    public static int OdDbShape_subTransformBy(object a0, object a1) { return default; }
    public static string getSymbolName(object a0) { return default; }
    public static System.IntPtr OdDbBlockUserParameter_assocVarId(object a0) { return default; }
    public static string OdDbShape_getRealClassName(object a0) { return default; }
    public static void OdDbBlockUserParameter_setAssocVarId(object a0, object a1) { }
    public static System.IntPtr OdDbBlockLookupAction_cast(object a0) { return default; }
    public static int OdDbSectionSymbol_sectionPointsCount(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getLayerAdskId__SWIG_1(object a0, object a1) { return default; }
    public static System.IntPtr getViewportId(object a0, object a1) { return default; }
    public static void OdDbSectionSymbol_getSectionPoints(object a0, object a1) { }
    public static System.IntPtr OdDbBlockLookupAction_desc() { return default; }
    public static void OdDbSectionSymbol_getLabelOffsets(object a0, object a1) { }
    public static System.IntPtr OdDbDatabase_getSectionManager(object a0) { return default; }
    public static System.IntPtr getBlockId(object a0, object a1) { return default; }
    public static int OdDbSectionSymbol_getSectionPointAt(object a0, object a1, object a2) { return default; }
    public static string OdDbBlockUserParameter_userVarName(object a0) { return default; }
    public static System.IntPtr OdDbBlockLookupAction_isA(object a0) { return default; }
    public static System.IntPtr OdDbBlockStretchAction_cast(object a0) { return default; }
    public static string OdDbBlockUserParameter_getRealClassName(object a0) { return default; }
    public static System.IntPtr getDimStyleId(object a0, object a1) { return default; }
    public static System.IntPtr OdDbBlockLookupAction_queryX(object a0, object a1) { return default; }
    public static System.IntPtr OdDbDatabase_getPointCloudDictionaryId(object a0) { return default; }
    public static System.IntPtr OdDbBlockStretchAction_desc() { return default; }
    public static string OdDbDatabase_classDxfName(object a0, object a1) { return default; }
    public static System.IntPtr OdDbBlockStretchAction_isA(object a0) { return default; }
    public static System.IntPtr getLayerId__SWIG_0(object a0, object a1) { return default; }
    public static int OdDbSectionSymbol_getBulgeAt(object a0, object a1, out double a2) { a2 = default; return default; }
    public static System.IntPtr OdDbBlockLookupAction_createObject() { return default; }
    public static System.IntPtr OdDbBlockStretchAction_queryX(object a0, object a1) { return default; }
    public static int OdDbSectionSymbol_getLabelOffsetAt(object a0, object a1, object a2) { return default; }
    public static int OdDbBlockLookupAction_dwgInFields(object a0, object a1) { return default; }
    public static bool OdDbSectionSymbol_isViewDirectionLeft(object a0) { return default; }
    public static void OdDbBlockLookupAction_dwgOutFields(object a0, object a1) { }
    public static System.IntPtr getLinetypeId(object a0, object a1) { return default; }
    public static void OdDbSectionSymbol_setViewDirectionLeft(object a0, object a1) { }
    public static System.IntPtr OdDbBlockStretchAction_createObject() { return default; }
    public static int OdDbBlockLookupAction_dxfInFields(object a0, object a1) { return default; }
    public static void OdDbBlockLookupAction_dxfOutFields(object a0, object a1) { }
    public static int OdDbBlockStretchAction_dwgInFields(object a0, object a1) { return default; }
    public static System.IntPtr getRegAppId(object a0, object a1) { return default; }
    public static void OdDbBlockLookupAction_getLookupTable(object a0, object a1, object a2) { }
    public static void OdDbBlockStretchAction_dwgOutFields(object a0, object a1) { }
    public static System.IntPtr OdDbMotionPath_cast(object a0) { return default; }
    public static uint OdDbBlockLookupAction_numberOfInputColumns(object a0) { return default; }
    public static int OdDbBlockStretchAction_dxfInFields(object a0, object a1) { return default; }
    public static uint OdDbBlockLookupAction_numberOfOutputColumns(object a0) { return default; }
    public static System.IntPtr OdDbMotionPath_desc() { return default; }
    public static void OdDbBlockStretchAction_dxfOutFields(object a0, object a1) { }
    public static bool OdDbSectionSymbol_isHalfSection(object a0) { return default; }
    public static System.IntPtr getTextStyleId(object a0, object a1) { return default; }
    public static uint OdDbBlockLookupAction_numberOfColumns(object a0) { return default; }
    public static void OdDbSectionSymbol_setIsHalfSection(object a0, object a1) { }
    public static string OdDbBlockStretchAction_getRealClassName(object a0) { return default; }
    public static uint OdDbBlockLookupAction_numberOfRows(object a0) { return default; }
    public static string OdDbBlockLookupAction_getRealClassName(object a0) { return default; }
    public static System.IntPtr OdDbShPyramid_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static int OdDbSectionSymbol_addSectionPoint__SWIG_0(object a0, object a1, object a2) { return default; }
    public static System.IntPtr getUCSId(object a0, object a1) { return default; }
    public static int OdDbSectionSymbol_addSectionPoint__SWIG_1(object a0, object a1) { return default; }
    public static System.IntPtr getViewId(object a0, object a1) { return default; }
    public static System.IntPtr OdDbShPyramid_cast(object a0) { return default; }
    public static System.IntPtr OdIdComplexEntity_cast(object a0) { return default; }
    public static System.IntPtr OdDbMotionPath_isA(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getOdDbObjectId__SWIG_0(object a0, object a1, object a2, object a3) { return default; }
    public static System.IntPtr OdDbViewRepSourceMgr_cast(object a0) { return default; }
    public static System.IntPtr OdDbShPyramid_desc() { return default; }
    public static System.IntPtr OdIdComplexEntity_desc() { return default; }
    public static System.IntPtr OdDbMotionPath_queryX(object a0, object a1) { return default; }
    public static System.IntPtr getPlotstyleId(object a0, object a1) { return default; }
    public static System.IntPtr OdDbViewRepSourceMgr_desc() { return default; }
    public static System.IntPtr OdDbShPyramid_isA(object a0) { return default; }
    public static int OdDbSectionSymbol_setSectionPointAt__SWIG_0(object a0, object a1, object a2, object a3) { return default; }
    public static System.IntPtr OdIdComplexEntity_isA(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getOdDbObjectId__SWIG_1(object a0, object a1, object a2) { return default; }
    public static System.IntPtr OdDbViewRepSourceMgr_isA(object a0) { return default; }
    public static int OdDbSectionSymbol_setSectionPointAt__SWIG_1(object a0, object a1, object a2) { return default; }
    public static System.IntPtr OdDbShPyramid_queryX(object a0, object a1) { return default; }
    public static System.IntPtr getMLStyleId(object a0, object a1) { return default; }
    public static System.IntPtr OdIdComplexEntity_queryX(object a0, object a1) { return default; }
    public static int OdDbSectionSymbol_setLabelNameAt(object a0, object a1, object a2) { return default; }
    public static System.IntPtr OdDbViewRepSourceMgr_queryX(object a0, object a1) { return default; }
    public static System.IntPtr OdDbDatabase_getOdDbObjectId__SWIG_2(object a0, object a1) { return default; }
    public static int OdDbSectionSymbol_setLabelOffsetAt(object a0, object a1, object a2) { return default; }
    public static System.IntPtr OdDbShPyramid_createObject() { return default; }
    public static System.IntPtr OdIdComplexEntity_createObject() { return default; }
    public static System.IntPtr getTableStyleId(object a0, object a1) { return default; }
    /// <summary>
    /// The writeFile overloads 0 to 2 write nothing in this stub; only overloads 3 to 5 in
    /// TD_DbPINVOKE.Engine.cs produce a file, while the engine writes the drawing through any of
    /// them.
    /// </summary>
    public static void OdDbDatabase_writeFile__SWIG_0(object a0, object a1, object a2, object a3, object a4, object a5) { }
    public static System.IntPtr OdDbViewRepSourceMgr_createObject() { return default; }
    public static System.IntPtr OdDbMotionPath_createObject() { return default; }
    public static void OdDbDatabase_writeFile__SWIG_1(object a0, object a1, object a2, object a3, object a4) { }
    public static void OdDbViewRepSourceMgr_removeInventorSourceId(object a0, object a1) { }
    public static void OdDbMotionPath_setCameraPath(object a0, object a1) { }
    public static void OdDbDatabase_writeFile__SWIG_2(object a0, object a1, object a2, object a3) { }
    public static System.IntPtr OdIdComplexEntity_vportId(object a0) { return default; }
    public static System.IntPtr getMLeaderStyleId(object a0, object a1) { return default; }
    public static void OdDbViewRepSourceMgr_addInventorSourceId(object a0, object a1) { }
    public static void OdIdComplexEntity_setVportId(object a0, object a1) { }
    public static void OdDbViewRepSourceMgr_setModelSpaceSourceId(object a0, object a1) { }
    public static string OdDbSectionSymbol_getRealClassName(object a0) { return default; }
    public static int OdIdComplexEntity_dwgInFields(object a0, object a1) { return default; }
    public static System.IntPtr OdDbBlockVisibilityGrip_desc() { return default; }
    public static System.IntPtr getVisualStyleId(object a0, object a1) { return default; }
    public static void OdIdComplexEntity_dwgOutFields(object a0, object a1) { }
    public static string linetypeByLayerName() { return default; }
    public static void OdDbDatabase_save__SWIG_0(object a0, object a1, object a2) { }
    public static System.IntPtr OdDbViewRepSourceMgr_modelSpaceSourceId(object a0) { return default; }
    public static bool isLinetypeByLayerName(object a0) { return default; }
    public static System.IntPtr OdDbShCylinder_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdDbBlockVisibilityGrip_isA(object a0) { return default; }
    public static void OdDbDatabase_save__SWIG_1(object a0, object a1) { }
    public static void OdIdComplexEntity_addGraphicalArc(object a0, object a1, object a2, object a3, object a4, object a5) { }
    public static string OdDbViewRepSourceMgr_getRealClassName(object a0) { return default; }
    public static string linetypeByBlockName() { return default; }
    public static void OdDbDatabase_save__SWIG_2(object a0, object a1, object a2) { }
    public static bool isLinetypeByBlockName(object a0) { return default; }
    public static void OdIdComplexEntity_addGraphicalCircle(object a0, object a1, object a2, object a3) { }
    public static void OdDbDatabase_save__SWIG_3(object a0, object a1) { }
    public static System.IntPtr OdDbBlockVisibilityGrip_queryX(object a0, object a1) { return default; }
    public static string linetypeContinuousName() { return default; }
    public static System.IntPtr OdDbMotionPath_cameraPath(object a0) { return default; }
    public static void OdIdComplexEntity_addGraphicalLine(object a0, object a1) { }
    public static bool isLinetypeContinuousName(object a0) { return default; }
    /// <summary>
    /// The readFile overloads on the database load nothing in this stub and leave it as it was,
    /// whereas the engine reads the file into it; only the host services readFile in
    /// TD_DbPINVOKE.Engine.cs reads a drawing here.
    /// </summary>
    public static void OdDbDatabase_readFile__SWIG_0(object a0, object a1, object a2, object a3, object a4, object a5) { }
    public static void OdDbMotionPath_setTargetPath(object a0, object a1) { }
    public static string layerZeroName() { return default; }
    public static bool isLayerZeroName(object a0) { return default; }
    public static void OdDbDatabase_readFile__SWIG_1(object a0, object a1, object a2, object a3, object a4) { }
    public static void OdIdComplexEntity_addLogicalArc(object a0, object a1, object a2, object a3, object a4, object a5) { }
    public static string layerDefpointsName() { return default; }
    public static bool isLayerDefpointsName(object a0) { return default; }
    public static int OdDbShPyramid_dwgInFields(object a0, object a1) { return default; }
    public static System.IntPtr OdDbMotionPath_targetPath(object a0) { return default; }
    public static string textStyleStandardName() { return default; }
    public static void OdDbShPyramid_dwgOutFields(object a0, object a1) { }
    public static void OdLineSegInterval_startParam_set(object a0, object a1) { }
    public static string MLineStyleStandardName() { return default; }
    public static void OdDbMotionPath_setViewTableRecordId(object a0, object a1) { }
    public static void OdIdComplexEntity_addLogicalCircle(object a0, object a1, object a2, object a3) { }
    public static bool isMLineStandardName(object a0) { return default; }
    public static double OdLineSegInterval_startParam_get(object a0) { return default; }
    public static int OdDbShPyramid_dxfInFields(object a0, object a1) { return default; }
    public static void OdIdComplexEntity_addLogicalLine(object a0, object a1) { }
    public static void OdLineSegInterval_endParam_set(object a0, object a1) { }
    public static string dimStyleStandardName(object a0) { return default; }
    public static void OdDbShPyramid_dxfOutFields(object a0, object a1) { }
    public static bool OdIdComplexEntity_subWorldDraw(object a0, object a1) { return default; }
    public static void OdDbDatabase_readFile__SWIG_2(object a0, object a1, object a2, object a3) { }
    public static System.IntPtr OdDbShFillet_cast(object a0) { return default; }
    public static void OdDbDatabase_readFile__SWIG_3(object a0, object a1, object a2) { }
    public static System.IntPtr OdDbMotionPath_viewTableRecordId(object a0) { return default; }
    public static System.IntPtr OdDbShCylinder_cast(object a0) { return default; }
    public static void OdDbMotionPath_setFrames(object a0, object a1) { }
    public static System.IntPtr OdDbShFillet_desc() { return default; }
    public static void OdDbDatabase_readFile__SWIG_4(object a0, object a1) { }
    public static uint OdDbMotionPath_frames(object a0) { return default; }
    public static void OdDbDatabase_readFile__SWIG_5(object a0, object a1, object a2, object a3, object a4, object a5) { }
    public static void OdDbMotionPath_setFrameRate(object a0, object a1) { }
    public static System.IntPtr OdDbShFillet_isA(object a0) { return default; }
    public static System.IntPtr OdDbShCylinder_desc() { return default; }
    public static void OdDbDatabase_readFile__SWIG_6(object a0, object a1, object a2, object a3, object a4) { }
    public static System.IntPtr OdDbShFillet_queryX(object a0, object a1) { return default; }
    public static void OdDbDatabase_readFile__SWIG_7(object a0, object a1, object a2, object a3) { }
    public static uint OdDbMotionPath_frameRate(object a0) { return default; }
    public static System.IntPtr OdDbShCylinder_isA(object a0) { return default; }
    public static void OdDbDatabase_readFile__SWIG_8(object a0, object a1, object a2) { }
    public static void OdDbMotionPath_setCornerDecel(object a0, object a1) { }
    public static double OdLineSegInterval_endParam_get(object a0) { return default; }
    public static bool OdDbMotionPath_cornerDecel(object a0) { return default; }
    public static double OdDbShPyramid_height(object a0) { return default; }
    public static System.IntPtr OdDbShCylinder_queryX(object a0, object a1) { return default; }
    public static System.IntPtr new_OdLineSegInterval() { return default; }
    public static System.IntPtr OdDbBlockVisibilityGrip_createObject() { return default; }
    public static int OdDbMotionPath_dwgInFields(object a0, object a1) { return default; }
    public static System.IntPtr OdDbShTorus_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static int OdDbBlockVisibilityGrip_dxfInFields(object a0, object a1) { return default; }
    public static void OdDbMotionPath_dwgOutFields(object a0, object a1) { }
    public static double OdDbShPyramid_radius(object a0) { return default; }
    public static void OdDbBlockVisibilityGrip_dxfOutFields(object a0, object a1) { }
    public static int OdDbShPyramid_sides(object a0) { return default; }
    public static System.IntPtr OdDbShCylinder_createObject() { return default; }
    public static int OdDbMotionPath_dxfInFields(object a0, object a1) { return default; }
    public static void OdDbBlockVisibilityGrip_setMemberOfCurrentVisibilitySet(object a0, object a1) { }
    public static string OdDbBlockVisibilityGrip_getRealClassName(object a0) { return default; }
    public static void OdDbMotionPath_dxfOutFields(object a0, object a1) { }
    public static int OdIdComplexEntity_subExplode(object a0, object a1) { return default; }
    public static string OdDbMotionPath_getRealClassName(object a0) { return default; }
    public static void OdDbDatabase_readFile__SWIG_9(object a0, object a1) { }
    public static System.IntPtr OdDbShFillet_createObject() { return default; }
    public static string OdIdComplexEntity_getRealClassName(object a0) { return default; }
    public static void OdDbDatabase_closeInput(object a0) { }
    public static void OdDbShCylinder_dwgOutFields(object a0, object a1) { }
    public static double OdDbShPyramid_topRadius(object a0) { return default; }
    public static int OdDbDatabase_approxNumObjects(object a0) { return default; }
    public static void OdAsCone_m_basePoint3d_set(object a0, object a1) { }
    public static int OdDbDatabase_dimlwe(object a0) { return default; }
    public static System.IntPtr OdAsCone_m_basePoint3d_get(object a0) { return default; }
    public static void OdDbDatabase_setDimlwe(object a0, object a1) { }
    public static int OdDbShPyramid_setSides(object a0, object a1) { return default; }
    public static string OdDbDatabase_dimpost(object a0) { return default; }
    public static void OdAsCone_m_axisOfSymmetry_set(object a0, object a1) { }
    public static int OdDbShFillet_dwgInFields(object a0, object a1) { return default; }
    public static void OdDbShCylinder_dxfOutFields(object a0, object a1) { }
    public static void OdDbDatabase_setDimpost(object a0, object a1) { }
    public static void OdDbShFillet_dwgOutFields(object a0, object a1) { }
    public static string viewportActiveName() { return default; }
    public static double OdDbDatabase_dimrnd(object a0) { return default; }
    public static System.IntPtr OdAsCone_m_axisOfSymmetry_get(object a0) { return default; }
    public static double OdDbShCylinder_height(object a0) { return default; }
    public static int OdDbShFillet_dxfInFields(object a0, object a1) { return default; }
    public static bool isViewportActiveName(object a0) { return default; }
    public static void OdDbDatabase_setDimrnd(object a0, object a1) { }
    public static void OdAsCone_m_refAxis_set(object a0, object a1) { }
    public static double OdDbShCylinder_xRadius(object a0) { return default; }
    public static bool isTextStyleStandardName(object a0) { return default; }
    public static void OdDbShFillet_dxfOutFields(object a0, object a1) { }
    public static bool OdDbDatabase_dimsah(object a0) { return default; }
    public static System.IntPtr OdDbPolyFaceMesh_cast(object a0) { return default; }
    public static double OdDbShCylinder_yRadius(object a0) { return default; }
    public static void OdDbDatabase_setDimsah(object a0, object a1) { }
    public static System.IntPtr OdDbShTorus_cast(object a0) { return default; }
    public static System.IntPtr OdAsCone_m_refAxis_get(object a0) { return default; }
    public static double OdDbDatabase_dimscale(object a0) { return default; }
    public static double OdDbShCylinder_majorRadius(object a0) { return default; }
    public static void OdAsCone_m_dStartAngle_set(object a0, object a1) { }
    public static void OdDbDatabase_setDimscale(object a0, object a1) { }
    public static double OdDbShCylinder_minorRadius(object a0) { return default; }
    public static System.IntPtr OdDbShTorus_desc() { return default; }
    public static double OdAsCone_m_dStartAngle_get(object a0) { return default; }
    public static bool OdDbDatabase_dimsd1(object a0) { return default; }
    public static void OdAsCone_m_dIncludedAngle_set(object a0, object a1) { }
    public static System.IntPtr OdDbPolyFaceMesh_isA(object a0) { return default; }
    public static void OdDbDatabase_setDimsd1(object a0, object a1) { }
    public static System.IntPtr OdDbBlockConstraintParameter_cast(object a0) { return default; }
    public static double OdAsCone_m_dIncludedAngle_get(object a0) { return default; }
    public static System.IntPtr OdDbShTorus_isA(object a0) { return default; }
    public static bool OdDbDatabase_dimsd2(object a0) { return default; }
    public static int OdDbShFillet_numEdges(object a0) { return default; }
    public static void OdAsCone_m_dBaseRadius_set(object a0, object a1) { }
    public static System.IntPtr OdDbPolyFaceMesh_queryX(object a0, object a1) { return default; }
    public static void OdDbDatabase_setDimsd2(object a0, object a1) { }
    public static double OdAsCone_m_dBaseRadius_get(object a0) { return default; }
    public static bool OdDbDatabase_dimse1(object a0) { return default; }
    public static void OdAsCone_m_dTopRadius_set(object a0, object a1) { }
    public static void OdDbDatabase_setDimse1(object a0, object a1) { }
    public static bool OdDbDatabase_dimse2(object a0) { return default; }
    public static double OdAsCone_m_dTopRadius_get(object a0) { return default; }
    public static System.IntPtr OdDbPolyFaceMesh_createObject() { return default; }
    public static void OdAsCone_m_dHeight_set(object a0, object a1) { }
    public static void OdDbDatabase_setDimse2(object a0, object a1) { }
    public static short OdDbPolyFaceMesh_numVertices(object a0) { return default; }
    public static System.IntPtr OdDbShTorus_queryX(object a0, object a1) { return default; }
    public static short OdDbDatabase_dimtad(object a0) { return default; }
    public static double OdAsCone_m_dHeight_get(object a0) { return default; }
    public static System.IntPtr OdDbBlockConstraintParameter_desc() { return default; }
    public static short OdDbPolyFaceMesh_numFaces(object a0) { return default; }
    public static void OdDbDatabase_setDimtad(object a0, object a1) { }
    public static short OdDbDatabase_dimtdec(object a0) { return default; }
    public static System.IntPtr new_OdAsCone() { return default; }
    public static System.IntPtr OdDbBlockConstraintParameter_isA(object a0) { return default; }
    public static bool OdDbShCylinder_isCylindrical(object a0) { return default; }
    public static void OdDbDatabase_setDimtdec(object a0, object a1) { }
    public static bool OdDbShCylinder_isElliptical(object a0) { return default; }
    public static double OdDbDatabase_dimtfac(object a0) { return default; }
    public static int OdDbShFillet_setStartSetbacks(object a0, object a1) { return default; }
    public static void OdDbDatabase_setDimtfac(object a0, object a1) { }
    public static System.IntPtr MLineStyleStandardId(object a0) { return default; }
    public static void OdAsCone_dwgOutFields(object a0, object a1) { }
    public static bool OdDbDatabase_dimtih(object a0) { return default; }
    public static void OdDbDatabase_setDimtih(object a0, object a1) { }
    public static double OdDbDatabase_dimtm(object a0) { return default; }
    public static void OdDbDatabase_setDimtm(object a0, object a1) { }
    public static System.IntPtr getLayerId__SWIG_1(object a0, object a1) { return default; }
    public static bool OdDbDatabase_dimtoh(object a0) { return default; }
    public static System.IntPtr OdDbBlockConstraintParameter_queryX(object a0, object a1) { return default; }
    public static System.IntPtr OdDbShTorus_createObject() { return default; }
    public static void OdDbDatabase_setDimtoh(object a0, object a1) { }
    public static System.IntPtr OdDbPolyFaceMesh_appendVertex(object a0, object a1) { return default; }
    public static string OdDbShCylinder_getRealClassName(object a0) { return default; }
    public static bool OdDbDatabase_dimtol(object a0) { return default; }
    public static void OdDbDatabase_setDimtol(object a0, object a1) { }
    public static System.IntPtr OdDbBlockConstraintParameter_createObject() { return default; }
    public static int OdDbShFillet_setEndSetbacks(object a0, object a1) { return default; }
    public static byte OdDbDatabase_dimtolj(object a0) { return default; }
    public static int OdDbBlockConstraintParameter_dwgInFields(object a0, object a1) { return default; }
    public static System.IntPtr OdDbPolyFaceMesh_appendFaceRecord(object a0, object a1) { return default; }
    public static void OdDbDatabase_setDimtolj(object a0, object a1) { }
    public static void OdAsCone_dxfOutFields(object a0, object a1) { }
    public static int OdDbShFillet_setRadiuses(object a0, object a1) { return default; }
    public static void OdDbBlockConstraintParameter_dwgOutFields(object a0, object a1) { }
    public static double OdDbDatabase_dimtp(object a0) { return default; }
    public static string OdDbShFillet_getRealClassName(object a0) { return default; }
    public static void OdDbDatabase_setDimtp(object a0, object a1) { }
    public static int OdDbBlockConstraintParameter_dxfInFields(object a0, object a1) { return default; }
    public static double OdDbDatabase_dimtsz(object a0) { return default; }
    public static void OdDbBlockConstraintParameter_dxfOutFields(object a0, object a1) { }
    public static void OdDbDatabase_setDimtsz(object a0, object a1) { }
    public static string blockModelSpaceName__SWIG_0(object a0) { return default; }
    public static System.IntPtr OdDbBlockScaleAction_cast(object a0) { return default; }
    public static string blockModelSpaceName__SWIG_1() { return default; }
    public static double OdDbDatabase_dimtvp(object a0) { return default; }
    public static void OdDbShTorus_dwgOutFields(object a0, object a1) { }
    public static System.IntPtr OdDbPolyFaceMesh_openVertex__SWIG_0(object a0, object a1, object a2, object a3) { return default; }
    public static System.IntPtr OdIdViewSpline_cast(object a0) { return default; }
    public static bool isBlockModelSpaceName__SWIG_0(object a0, object a1) { return default; }
    public static void OdDbDatabase_setDimtvp(object a0, object a1) { }
    public static bool isBlockModelSpaceName__SWIG_1(object a0) { return default; }
    public static System.IntPtr OdDbBlockScaleAction_desc() { return default; }
    public static System.IntPtr OdIdViewSpline_desc() { return default; }
    public static string blockPaperSpaceName__SWIG_0(object a0) { return default; }
    public static void OdDbShTorus_dxfOutFields(object a0, object a1) { }
    public static string blockPaperSpaceName__SWIG_1() { return default; }
    public static System.IntPtr OdDbBlockScaleAction_isA(object a0) { return default; }
    public static System.IntPtr OdIdViewSpline_isA(object a0) { return default; }
    public static bool isBlockPaperSpaceName__SWIG_0(object a0, object a1) { return default; }
    public static System.IntPtr OdDbDatabase_dimtxsty(object a0) { return default; }
    public static bool isBlockPaperSpaceName__SWIG_1(object a0) { return default; }
    public static void OdDbDatabase_setDimtxsty(object a0, object a1) { }
    public static System.IntPtr OdDbPolyFaceMesh_openVertex__SWIG_1(object a0, object a1, object a2) { return default; }
    public static double OdDbDatabase_dimtxt(object a0) { return default; }
    public static System.IntPtr OdDbSelectionSetIterator_cast(object a0) { return default; }
    public static void OdDbDatabase_setDimtxt(object a0, object a1) { }
    public static double OdDbShTorus_majorRadius(object a0) { return default; }
    public static byte OdDbDatabase_dimtzin(object a0) { return default; }
    public static System.IntPtr OdDbBlockConstraintParameter_dependency(object a0) { return default; }
    public static void OdDbDatabase_setDimtzin(object a0, object a1) { }
    public static double OdDbShTorus_minorRadius(object a0) { return default; }
    public static void OdDbBlockConstraintParameter_setDependency(object a0, object a1) { }
    public static bool OdDbDatabase_dimupt(object a0) { return default; }
    public static string OdDbBlockConstraintParameter_getRealClassName(object a0) { return default; }
    public static void OdDbDatabase_setDimupt(object a0, object a1) { }
    public static byte OdDbDatabase_dimzin(object a0) { return default; }
    public static bool isKindOfBlockPaperSpaceName__SWIG_0(object a0, object a1) { return default; }
    public static void OdDbDatabase_setDimzin(object a0, object a1) { }
    public static bool isKindOfBlockPaperSpaceName__SWIG_1(object a0) { return default; }
    public static System.IntPtr OdDbSelectionSetIterator_desc() { return default; }
    public static double OdDbDatabase_dimfxl(object a0) { return default; }
    public static string plotStyleNormalName() { return default; }
    public static void OdDbDatabase_setDimfxl(object a0, object a1) { }
    public static string TableStyleStandardName() { return default; }
    public static bool OdDbDatabase_dimfxlon(object a0) { return default; }
    public static System.IntPtr OdDbSelectionSetIterator_isA(object a0) { return default; }
    public static bool isTableStandardName(object a0) { return default; }
    public static void OdDbDatabase_setDimfxlon(object a0, object a1) { }
    public static string MLeaderStyleStandardName() { return default; }
    public static double OdDbDatabase_dimjogang(object a0) { return default; }
    public static string OdDbShTorus_getRealClassName(object a0) { return default; }
    public static bool isMLeaderStandardName(object a0) { return default; }
    public static void OdDbDatabase_setDimjogang(object a0, object a1) { }
    public static string DetailViewStyleStandardName(object a0) { return default; }
    public static short OdDbDatabase_dimtfill(object a0) { return default; }
    public static bool isDetailViewStyleStandardName(object a0, object a1) { return default; }
    public static void OdDbDatabase_setDimtfill(object a0, object a1) { }
    public static string SectionViewStyleStandardName(object a0) { return default; }
    public static System.IntPtr OdDbSelectionSetIterator_queryX(object a0, object a1) { return default; }
    public static void OdDbDatabase_setDimtfillclr(object a0, object a1) { }
    public static short OdDbDatabase_dimarcsym(object a0) { return default; }
    public static void OdDbDatabase_setDimarcsym(object a0, object a1) { }
    public static System.IntPtr OdDbViewRepStandard_cast(object a0) { return default; }
    public static System.IntPtr OdDbSelectionSetIterator_createObject() { return default; }
    public static bool isSectionViewStyleStandardName(object a0, object a1) { return default; }
    public static System.IntPtr OdDbText_cast(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_dimltype(object a0) { return default; }
    public static System.IntPtr OdDbText_desc() { return default; }
    public static void OdDbDatabase_setDimltype(object a0, object a1) { }
    public static System.IntPtr copyTextFieldToObject(object a0, object a1) { return default; }
    public static System.IntPtr OdDbViewRepStandard_desc() { return default; }
    public static System.IntPtr OdDbDatabase_dimltex1(object a0) { return default; }
    public static System.IntPtr OdDbViewRepStandard_isA(object a0) { return default; }
    public static System.IntPtr OdDbSelectionSetIterator_objectId(object a0) { return default; }
    public static void OdDbDatabase_setDimltex1(object a0, object a1) { }
    public static string OdDbSelectionSetIterator_getRealClassName(object a0) { return default; }
    public static System.IntPtr OdDbViewRepStandard_queryX(object a0, object a1) { return default; }
    public static System.IntPtr OdDbText_isA(object a0) { return default; }
    public static System.IntPtr OdDbText_queryX(object a0, object a1) { return default; }
    public static System.IntPtr OdDbDatabase_dimltex2(object a0) { return default; }
    public static void OdDbDatabase_setDimltex2(object a0, object a1) { }
    public static System.IntPtr copyFieldWithChild(object a0) { return default; }
    public static bool OdDbDatabase_dimtxtdirection(object a0) { return default; }
    public static void OdDbDatabase_setDimtxtdirection(object a0, object a1) { }
    public static double OdDbDatabase_dimmzf(object a0) { return default; }
    public static void OdDbDatabase_setDimmzf(object a0, object a1) { }
    public static System.IntPtr OdDbViewRepStandard_createObject() { return default; }
    public static string OdDbDatabase_dimmzs(object a0) { return default; }
    public static string OdDbViewRepStandard_getRealClassName(object a0) { return default; }
    public static System.IntPtr OdDbPolyFaceMesh_openSequenceEnd(object a0, object a1) { return default; }
    public static void OdDbDatabase_setDimmzs(object a0, object a1) { }
    public static System.IntPtr OdDbText_createObject() { return default; }
    public static void updateIndexes(object a0) { }
    public static double OdDbDatabase_dimaltmzf(object a0) { return default; }
    public static void OdDbPolyFaceMesh_clear(object a0) { }
    public static void addIndex(object a0, object a1) { }
    public static void OdDbDatabase_setDimaltmzf(object a0, object a1) { }
    public static void OdDbText_setPosition(object a0, object a1) { }
    public static System.IntPtr OdDbBlockRadialConstraintParameter_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static string OdDbDatabase_dimaltmzs(object a0) { return default; }
    public static void OdDbDatabase_setDimaltmzs(object a0, object a1) { }
    public static System.IntPtr OdDbShPrimitive_cast(object a0) { return default; }
    public static System.IntPtr OdDbShPrimitive_desc() { return default; }
    public static void OdDbDatabase_setDimblk(object a0, object a1) { }
    public static System.IntPtr OdDbPolyFaceMesh_vertexIterator(object a0) { return default; }
    public static System.IntPtr OdDbBlockRadialConstraintParameter_cast(object a0) { return default; }
    public static System.IntPtr OdDbShPrimitive_isA(object a0) { return default; }
    public static bool OdDbPolyFaceMesh_subWorldDraw(object a0, object a1) { return default; }
    public static void removeIndex(object a0, object a1) { }
    public static void OdDbDatabase_setDimblk1(object a0, object a1) { }
    public static int OdDbPolyFaceMesh_dwgInFields(object a0, object a1) { return default; }
    public static void OdDbText_setAlignmentPoint(object a0, object a1) { }
    public static bool OdDbText_isDefaultAlignment(object a0) { return default; }
    public static void OdDbPolyFaceMesh_dwgOutFields(object a0, object a1) { }
    public static void OdDbDatabase_setDimblk2(object a0, object a1) { }
    public static int OdDbPolyFaceMesh_dxfInFields(object a0, object a1) { return default; }
    public static short OdDbDatabase_dimatfit(object a0) { return default; }
    public static System.IntPtr OdDbBlockRadialConstraintParameter_desc() { return default; }
    public static void OdDbDatabase_setDimatfit(object a0, object a1) { }
    public static void OdDbPolyFaceMesh_dxfOutFields(object a0, object a1) { }
    public static System.IntPtr OdDbShPrimitive_queryX(object a0, object a1) { return default; }
    public static bool OdDbDatabase_dimsoxd(object a0) { return default; }
    public static System.IntPtr getIndex__SWIG_0(object a0, object a1, object a2) { return default; }
    public static void OdDbPolyFaceMesh_dxfOut(object a0, object a1) { }
    public static int OdDbPolyFaceMesh_dxfIn(object a0, object a1) { return default; }
    public static System.IntPtr OdDbShPrimitive_createObject() { return default; }
    public static int OdDbPolyFaceMesh_subGetClassID(object a0, object a1) { return default; }
    public static void OdDbText_setNormal(object a0, object a1) { }
    public static bool OdDbText_isPlanar(object a0) { return default; }
    public static int OdDbPolyFaceMesh_dxfInFields_R12(object a0, object a1) { return default; }
    public static System.IntPtr OdDbBlockRadialConstraintParameter_isA(object a0) { return default; }
    public static void OdDbPolyFaceMesh_dxfOutFields_R12(object a0, object a1) { }
    public static double OdDbText_thickness(object a0) { return default; }
    public static void OdDbPolyFaceMesh_subClose(object a0) { }
    public static System.IntPtr OdDbBlockRadialConstraintParameter_queryX(object a0, object a1) { return default; }
    public static void OdDbText_setThickness(object a0, object a1) { }
    public static bool OdDbPolyFaceMesh_isPlanar(object a0) { return default; }
    public static int OdDbShPrimitive_dwgInFields(object a0, object a1) { return default; }
    public static void OdDbShPrimitive_dwgOutFields(object a0, object a1) { }
    public static int OdDbShPrimitive_dxfInFields(object a0, object a1) { return default; }
    public static System.IntPtr getIndex__SWIG_1(object a0, object a1) { return default; }
    public static int OdDbPolyFaceMesh_subTransformBy(object a0, object a1) { return default; }
    public static void OdDbShPrimitive_dxfOutFields(object a0, object a1) { }
    public static double OdDbText_oblique(object a0) { return default; }
    public static int OdDbPolyFaceMesh_subGetGeomExtents(object a0, object a1) { return default; }
    public static void OdDbText_setOblique(object a0, object a1) { }
    public static System.IntPtr OdDbBlockRadialConstraintParameter_createObject() { return default; }
    public static double OdDbText_rotation(object a0) { return default; }
    public static int OdDbPolyFaceMesh_subExplode(object a0, object a1) { return default; }
    public static void OdDbText_setRotation(object a0, object a1) { }
    public static double OdDbText_height(object a0) { return default; }
    public static bool OdDbShPrimitive_subWorldDraw(object a0, object a1) { return default; }
    public static void OdDbText_setHeight(object a0, object a1) { }
    public static string OdDbShPrimitive_getRealClassName(object a0) { return default; }
    public static double OdDbText_widthFactor(object a0) { return default; }
    public static System.IntPtr getIndex__SWIG_2(object a0, object a1, object a2) { return default; }
    public static void OdDbText_setWidthFactor(object a0, object a1) { }
    public static bool OdDbText_isMirroredInX(object a0) { return default; }
    public static void OdDbBlockRadialConstraintParameter_dwgOutFields(object a0, object a1) { }
    public static int OdDbPolyFaceMesh_explodeGeometry(object a0, object a1) { return default; }
    public static void OdDbText_mirrorInX(object a0, object a1) { }
    public static bool OdDbText_isMirroredInY(object a0) { return default; }
    public static void OdDbText_mirrorInY(object a0, object a1) { }
    public static void OdDbBlockRadialConstraintParameter_dxfOutFields(object a0, object a1) { }
    public static int OdDbPolyFaceMesh_subGetSubentPathsAtGsMarker(object a0, object a1, object a2, object a3, object a4, object a5, object a6) { return default; }
    public static string OdDbBlockRadialConstraintParameter_getRealClassName(object a0) { return default; }
    public static int OdDbPolyFaceMesh_subGetGsMarkersAtSubentPath(object a0, object a1, object a2) { return default; }
    public static string OdDbPolyFaceMesh_getRealClassName(object a0) { return default; }
    public static System.IntPtr OdDbText_textStyle(object a0) { return default; }
    public static void OdDbText_setTextStyle(object a0, object a1) { }
    public static int OdDbText_horizontalMode(object a0) { return default; }
    public static void OdDbText_setHorizontalMode(object a0, object a1) { }
    public static System.IntPtr new_OdDbTypedId__SWIG_0(object a0, object a1) { return default; }
    public static int OdDbText_verticalMode(object a0) { return default; }
    public static System.IntPtr OdDbShBoolean_cast(object a0) { return default; }
    public static void OdDbText_setVerticalMode(object a0, object a1) { }
    public static int OdDbText_correctSpelling(object a0) { return default; }
    public static System.IntPtr OdDbShBoolean_desc() { return default; }
    public static int OdDbText_subGetClassID(object a0, object a1) { return default; }
    public static void OdDbText_adjustAlignment__SWIG_0(object a0, object a1) { }
    public static System.IntPtr OdDbShBoolean_isA(object a0) { return default; }
    public static void OdDbText_adjustAlignment__SWIG_1(object a0) { }
    public static System.IntPtr new_OdDbTypedId__SWIG_1(object a0) { return default; }
    public static int OdDbText_dwgInFields(object a0, object a1) { return default; }
    public static System.IntPtr new_OdDbTypedId__SWIG_2() { return default; }
    public static void OdDbText_dwgOutFields(object a0, object a1) { }
    public static void odfdGetSubStrings(object a0, object a1) { }
    public static int OdDbText_dxfInFields(object a0, object a1) { return default; }
    public static System.IntPtr OdDbSectionManagerIterator_cast(object a0) { return default; }
    public static void OdDbText_dxfOutFields(object a0, object a1) { }
    public static System.IntPtr OdDbShBoolean_queryX(object a0, object a1) { return default; }
    public static int OdDbText_dxfInFields_R12(object a0, object a1) { return default; }
    public static void OdDbTypedId_setRefType(object a0, object a1) { }
    public static void OdDbText_dxfOutFields_R12(object a0, object a1) { }
    public static System.IntPtr OdDbTypedId_Assign(object a0, object a1) { return default; }
    public static void OdDbText_subClose(object a0) { }
    public static bool OdDbText_subWorldDraw(object a0, object a1) { return default; }
    public static bool oddbDgnLSCheckEntityXData(object a0) { return default; }
    public static void OdDbText_subViewportDraw(object a0, object a1) { }
    public static bool oddbDgnLSReadEntityXData__SWIG_0(object a0, object a1, object a2) { return default; }
    public static System.IntPtr OdDbSectionManagerIterator_desc() { return default; }
    public static int OdDbText_subTransformBy(object a0, object a1) { return default; }
    public static bool oddbDgnLSReadEntityXData__SWIG_1(object a0, object a1) { return default; }
    public static System.IntPtr OdDbSectionManagerIterator_isA(object a0) { return default; }
    public static void OdDbText_getBoundingPoints(object a0, object a1) { }
    public static bool oddbDgnLSDrawEntityXData(object a0, object a1) { return default; }
    public static System.IntPtr OdDbShBoolean_createObject() { return default; }
    public static System.IntPtr OdDbBlockTable_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static int OdDbShBoolean_dwgInFields(object a0, object a1) { return default; }
    public static System.IntPtr OdDbText_setField(object a0, object a1, object a2) { return default; }
    public static void OdDbShBoolean_dwgOutFields(object a0, object a1) { }
    public static bool oddbDgnLSWriteEntityXData(object a0, object a1, object a2) { return default; }
    public static int OdDbText_removeField__SWIG_0(object a0, object a1) { return default; }
    public static int OdDbShBoolean_dxfInFields(object a0, object a1) { return default; }
    public static System.IntPtr OdDbSectionManagerIterator_queryX(object a0, object a1) { return default; }
    public static System.IntPtr OdDbBlockTable_cast(object a0) { return default; }
    public static System.IntPtr OdDbText_removeField__SWIG_1(object a0, object a1) { return default; }
    public static bool oddbDgnLSRemoveEntityXData(object a0) { return default; }
    public static void OdDbText_convertFieldToText(object a0) { }
    public static System.IntPtr OdDbSectionManagerIterator_createObject() { return default; }
    public static void OdDbText_subSetDatabaseDefaults(object a0, object a1, object a2) { }
    public static int OdDbShPyramid_setHeight(object a0, object a1) { return default; }
    public static void OdDbShBoolean_dxfOutFields(object a0, object a1) { }
    public static string OdDbText_getRealClassName(object a0) { return default; }
    public static void OdDbSectionManagerIterator_start(object a0) { }
    public static void OdDbSectionManagerIterator_step(object a0) { }
    public static System.IntPtr OdDbBlockTable_desc() { return default; }
    public static bool OdDbSectionManagerIterator_done(object a0) { return default; }
    public static int OdDbShBoolean_operation(object a0) { return default; }
    public static int OdDbShBoolean_setOperation(object a0, object a1) { return default; }
    public static System.IntPtr OdDbBlockBegin_cast(object a0) { return default; }
    public static int OdDbShBoolean_connectOperands(object a0, object a1, object a2) { return default; }
    public static System.IntPtr OdDbBlockTable_isA(object a0) { return default; }
    public static System.IntPtr OdDbBlockBegin_desc() { return default; }
    public static int OdDbShBoolean_getOperand1(object a0) { return default; }
    public static int OdDbShBoolean_getOperand2(object a0) { return default; }
    public static System.IntPtr OdDbBlockTable_queryX(object a0, object a1) { return default; }
    public static System.IntPtr OdDbBlockBegin_isA(object a0) { return default; }
    public static string OdDbShBoolean_getRealClassName(object a0) { return default; }
    public static System.IntPtr OdDbBlockBegin_queryX(object a0, object a1) { return default; }
    public static System.IntPtr OdDbSectionManagerIterator_getSection__SWIG_0(object a0) { return default; }
    public static System.IntPtr oddbDgnLSGetComponentsDictionaryId__SWIG_0(object a0, object a1) { return default; }
    public static void OdDbDatabase_setDimsoxd(object a0, object a1) { }
    public static System.IntPtr OdDbBlockBegin_createObject() { return default; }
    public static bool OdDbDatabase_dimtix(object a0) { return default; }
    public static void OdDbDatabase_setDimtix(object a0, object a1) { }
    public static int OdDbBlockBegin_dwgInFields(object a0, object a1) { return default; }
    public static short OdDbDatabase_dimtmove(object a0) { return default; }
    public static void OdDbBlockBegin_dwgOutFields(object a0, object a1) { }
    public static System.IntPtr OdDbBlockScaleAction_queryX(object a0, object a1) { return default; }
    public static System.IntPtr OdIdViewSpline_queryX(object a0, object a1) { return default; }
    public static int OdDbShPyramid_setTopRadius(object a0, object a1) { return default; }
    public static int OdDbBlockBegin_dxfInFields(object a0, object a1) { return default; }
    public static System.IntPtr OdDbBlockTable_createObject() { return default; }
    public static System.IntPtr OdIdViewSpline_createObject() { return default; }
    public static void OdDbDatabase_setDimtmove(object a0, object a1) { }
    public static void OdDbBlockBegin_dxfOutFields(object a0, object a1) { }
    public static bool OdDbDatabase_dimtofl(object a0) { return default; }
    public static void OdDbDatabase_setDimtofl(object a0, object a1) { }
    public static System.IntPtr oddbDgnLSGetComponentsDictionaryId__SWIG_1(object a0) { return default; }
    public static System.IntPtr OdIdViewSpline_vportId(object a0) { return default; }
    public static int OdDbShPyramid_setRadius(object a0, object a1) { return default; }
    public static System.IntPtr OdDbBlockScaleAction_createObject() { return default; }
    public static void OdIdViewSpline_setVportId(object a0, object a1) { }
    public static int OdDbDatabase_getLOFTNORMALS(object a0) { return default; }
    public static double OdDbDatabase_getLOFTANG1(object a0) { return default; }
    public static System.IntPtr OdDbSymbolTable_cast(object a0) { return default; }
    public static void OdIdViewSpline_dwgOutFields(object a0, object a1) { }
    public static double OdDbDatabase_getLOFTANG2(object a0) { return default; }
    public static string OdDbShPyramid_getRealClassName(object a0) { return default; }
    public static bool OdIdViewSpline_subWorldDraw(object a0, object a1) { return default; }
    public static System.IntPtr oddbDgnLSGetComponentsDictionary__SWIG_0(object a0, object a1, object a2) { return default; }
    public static void OdIdViewSpline_subViewportDraw(object a0, object a1) { }
    public static int OdDbBlockScaleAction_dwgInFields(object a0, object a1) { return default; }
    public static System.IntPtr OdDbSectionManagerIterator_getSection__SWIG_1(object a0, object a1) { return default; }
    public static int OdDbBlockBegin_dxfInFields_R12(object a0, object a1) { return default; }
    public static void OdDbBlockBegin_dxfOutFields_R12(object a0, object a1) { }
    public static double OdDbDatabase_getLOFTMAG1(object a0) { return default; }
    public static string OdDbSectionManagerIterator_getRealClassName(object a0) { return default; }
    public static System.IntPtr OdDbSymbolTable_desc() { return default; }
    public static double OdDbDatabase_getLOFTMAG2(object a0) { return default; }
    public static string OdIdViewSpline_getRealClassName(object a0) { return default; }
    public static void OdDbBlockScaleAction_dwgOutFields(object a0, object a1) { }
    public static double OdDbDatabase_getLATITUDE(object a0) { return default; }
    public static System.IntPtr OdDbSymbolTable_isA(object a0) { return default; }
    public static double OdDbDatabase_getLONGITUDE(object a0) { return default; }
    public static int OdDbBlockScaleAction_dxfInFields(object a0, object a1) { return default; }
    public static int OdDbBlockBegin_subGetGeomExtents(object a0, object a1) { return default; }
    public static int OdDbBlockBegin_dxfIn(object a0, object a1) { return default; }
    public static System.IntPtr OdDbSymbolTable_queryX(object a0, object a1) { return default; }
    public static string OdDbBlockBegin_getRealClassName(object a0) { return default; }
    public static System.IntPtr oddbDgnLSGetComponentsDictionary__SWIG_1(object a0, object a1) { return default; }
    public static double OdDbDatabase_getNORTHDIRECTION(object a0) { return default; }
    public static System.IntPtr OdDbSymbolTable_createObject() { return default; }
    public static int OdDbDatabase_getTIMEZONE(object a0) { return default; }
    public static sbyte OdDbDatabase_getLIGHTGLYPHDISPLAY(object a0) { return default; }
    public static System.IntPtr OdDbLinkedData_cast(object a0) { return default; }
    public static void oddbDgnLSInitializeImportUID(object a0) { }
    public static sbyte OdDbDatabase_getTILEMODELIGHTSYNCH(object a0) { return default; }
    public static void OdDbBlockScaleAction_dxfOutFields(object a0, object a1) { }
    public static void oddbDgnLSIncrementUID(object a0) { }
    public static string OdDbBlockScaleAction_getRealClassName(object a0) { return default; }
    public static System.IntPtr kszVSShadesOfGray_get() { return default; }
    public static System.IntPtr OdDbLinkedData_desc() { return default; }
    public static System.IntPtr OdDbDatabase_getINTERFEREOBJVS(object a0) { return default; }
    public static System.IntPtr OdDbLinkedData_isA(object a0) { return default; }
    public static System.IntPtr kszVSSketchy_get() { return default; }
    public static System.IntPtr OdDbDatabase_getINTERFEREVPVS(object a0) { return default; }
    public static System.IntPtr OdDbLinkedData_queryX(object a0, object a1) { return default; }
    public static System.IntPtr OdDbDatabase_getDRAGVS(object a0) { return default; }
    public static System.IntPtr kszVSXRay_get() { return default; }
    public static int OdDbDatabase_getCSHADOW(object a0) { return default; }
    public static double OdDbDatabase_getSHADOWPLANELOCATION(object a0) { return default; }
    public static System.IntPtr kszVSShadedWithEdges_get() { return default; }
    public static bool OdDbDatabase_getCAMERADISPLAY(object a0) { return default; }
    public static double OdDbDatabase_getLENSLENGTH(object a0) { return default; }
    public static double OdDbDatabase_getCAMERAHEIGHT(object a0) { return default; }
    public static double OdDbDatabase_getSTEPSPERSEC(object a0) { return default; }
    public static double OdDbDatabase_getSTEPSIZE(object a0) { return default; }
    public static System.IntPtr kszVSShaded_get() { return default; }
    public static double OdDbDatabase_get3DDWFPREC(object a0) { return default; }
    public static System.IntPtr kszVSJitterOff_get() { return default; }
    public static System.IntPtr OdDbDatabase_getCMATERIAL(object a0) { return default; }
    public static bool OdDbDatabase_getREALWORLDSCALE(object a0) { return default; }
    public static bool OdDbDatabase_getDYNCONSTRAINTDISPLAY(object a0) { return default; }
    public static System.IntPtr kszVSOverhangOff_get() { return default; }
    public static System.IntPtr kszVSEdgeColorOff_get() { return default; }
    public static System.IntPtr OdDbLinkedData_createObject() { return default; }
    public static void odDbPageObjects(object a0) { }
    public static bool OdDbDatabase_getPSTYLEMODE(object a0) { return default; }
    public static string OdDbLinkedData_name(object a0) { return default; }
    public static void OdDbLinkedData_setName(object a0, object a1) { }
    public static int OdDbDatabase_getDWGCODEPAGE(object a0) { return default; }
    public static string OdDbLinkedData_description(object a0) { return default; }
    public static long OdDbDatabase_getREQUIREDVERSIONS(object a0) { return default; }
    public static void OdDbLinkedData_setDescription(object a0, object a1) { }
    public static System.IntPtr oddbGetNamedPathDictionaryId__SWIG_0(object a0, object a1) { return default; }
    public static int OdDbLinkedData_dwgInFields(object a0, object a1) { return default; }
    public static void OdDbLinkedData_dwgOutFields(object a0, object a1) { }
    public static int OdDbLinkedData_dxfInFields(object a0, object a1) { return default; }
    public static System.IntPtr oddbGetNamedPathDictionaryId__SWIG_1(object a0) { return default; }
    public static void OdDbLinkedData_dxfOutFields(object a0, object a1) { }
    public static string OdDbLinkedData_getRealClassName(object a0) { return default; }
    public static System.IntPtr oddbGetNamedPathDictionary__SWIG_0(object a0, object a1, object a2) { return default; }
    public static System.IntPtr oddbGetNamedPathDictionary__SWIG_1(object a0, object a1) { return default; }
    public static double OdDbMPolygonCrossingFuzz_get() { return default; }
    public static int OdDbBlockTable_dwgInFields(object a0, object a1) { return default; }
    public static void OdDbBlockTable_dwgOutFields(object a0, object a1) { }
    public static System.IntPtr oddbGetMotionPathDictionaryId__SWIG_0(object a0, object a1) { return default; }
    public static int OdDbBlockTable_dxfIn(object a0, object a1) { return default; }
    public static string OdDbDatabase_getMENUNAME(object a0) { return default; }
    public static double OdDbDatabase_getELEVATION(object a0) { return default; }
    public static int OdDbBlockTable_subGetClassID(object a0, object a1) { return default; }
    public static double OdDbDatabase_getPELEVATION(object a0) { return default; }
    public static void OdDbBlockTable_applyPartialUndo(object a0, object a1, object a2) { }
    public static System.IntPtr oddbGetMotionPathDictionaryId__SWIG_1(object a0) { return default; }
    public static bool OdDbDatabase_getLIMCHECK(object a0) { return default; }
    public static string OdDbBlockTable_getRealClassName(object a0) { return default; }
    public static bool OdDbDatabase_getUSRTIMER(object a0) { return default; }
    public static System.IntPtr oddbGetMotionPathDictionary__SWIG_0(object a0, object a1, object a2) { return default; }
    public static bool OdDbDatabase_getPLIMCHECK(object a0) { return default; }
    public static System.IntPtr oddbGetMotionPathDictionary__SWIG_1(object a0, object a1) { return default; }
    public static int OdDbSymbolTable_dwgInFields(object a0, object a1) { return default; }
    public static void OdDbSymbolTable_dwgOutFields(object a0, object a1) { }
    public static int OdDbSymbolTable_dxfInFields(object a0, object a1) { return default; }
    public static void OdDbSymbolTable_dxfOutFields(object a0, object a1) { }
    public static int OdDbSymbolTable_dxfIn(object a0, object a1) { return default; }
    public static System.IntPtr setupActiveLayoutViews(object a0, object a1) { return default; }
    public static void OdDbSymbolTable_dxfOut(object a0, object a1) { }
    public static System.IntPtr OdDbDatabase_getUCSNAME(object a0) { return default; }
    public static int OdDbSymbolTable_dxfInFields_R12(object a0, object a1) { return default; }
    public static void OdDbSymbolTable_dxfOutFields_R12(object a0, object a1) { }
    public static string OdDbSymbolTable_getRealClassName(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getPUCSNAME(object a0) { return default; }
    public static System.IntPtr setupLayoutViews(object a0, object a1, object a2) { return default; }
    public static int OdDbDatabase_getENDCAPS(object a0) { return default; }
    public static void setupPalette__SWIG_0(object a0, object a1, object a2, object a3) { }
    public static int OdDbDatabase_getJOINSTYLE(object a0) { return default; }
    public static string OdDbDatabase_getSTYLESHEET(object a0) { return default; }
    public static void setupPalette__SWIG_1(object a0, object a1, object a2) { }
    public static int OdDbDatabase_getCEPSNTYPE(object a0) { return default; }
    public static void setupPalette__SWIG_2(object a0, object a1) { }
    public static int OdDieselEvaluate__SWIG_0(object a0, object a1, object a2) { return default; }
    public static int OdDieselEvaluate__SWIG_1(object a0, object a1, object a2) { return default; }
    public static System.IntPtr OdDbDatabase_getCEPSNID(object a0) { return default; }
    public static string OdDbDatabase_getFINGERPRINTGUID(object a0) { return default; }
    public static System.IntPtr oddbDatabaseCollection() { return default; }
    public static string OdDbDatabase_getVERSIONGUID(object a0) { return default; }
    public static void oddbUpdateViewTableRecordCamera(object a0) { }
    public static short OdDbDatabase_getPUCSORTHOVIEW(object a0) { return default; }
    public static void oddbInitialUpdateViewTableRecordCameras(object a0) { }
    public static void OdDbHostAppServices_director_connect(object a0, object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16, object a17, object a18, object a19, object a20, object a21, object a22, object a23, object a24, object a25, object a26, object a27, object a28, object a29, object a30, object a31, object a32, object a33, object a34, object a35, object a36, object a37, object a38, object a39, object a40, object a41, object a42, object a43, object a44, object a45, object a46, object a47, object a48, object a49, object a50, object a51, object a52, object a53, object a54, object a55, object a56, object a57, object a58, object a59, object a60, object a61, object a62, object a63, object a64, object a65, object a66, object a67, object a68, object a69, object a70, object a71, object a72, object a73, object a74, object a75, object a76, object a77, object a78, object a79) { }
    public static short OdDbDatabase_getUCSORTHOVIEW(object a0) { return default; }
    public static int OdDbDatabase_version__SWIG_1(object a0) { return default; }
    public static int OdDbDatabase_numberOfSaves(object a0) { return default; }
    public static int OdDbDatabase_lastSavedAsVersion__SWIG_1(object a0) { return default; }
    public static int OdDbDatabase_originalFileType(object a0) { return default; }
    public static int OdDbDatabase_originalFileSavedByVersion__SWIG_1(object a0) { return default; }
    public static void OdDbDatabase_addReactor(object a0, object a1) { }
    public static void OdDbDatabase_removeReactor(object a0, object a1) { }
    public static int OdDbDatabase_dimfit(object a0) { return default; }
    public static int OdDbDatabase_dimunit(object a0) { return default; }
    public static void OdDbDatabase_setDimfit(object a0, object a1) { }
    public static void OdDbDatabase_setDimunit(object a0, object a1) { }
    public static System.IntPtr OdDbHostAppServices_recoverFileSwigExplicitOdDbHostAppServices__SWIG_2(object a0, object a1) { return default; }
    public static System.IntPtr OdDbHostAppServices_recoverFile__SWIG_2(object a0, object a1) { return default; }
    public static void OdDbDatabase_deepCloneObjects__SWIG_0(object a0, object a1, object a2, object a3, object a4) { }
    public static void OdDbDatabase_deepCloneObjects__SWIG_1(object a0, object a1, object a2, object a3) { }
    public static void OdDbDatabase_wblockCloneObjects__SWIG_0(object a0, object a1, object a2, object a3, object a4, object a5) { }
    public static void OdDbDatabase_wblockCloneObjects__SWIG_1(object a0, object a1, object a2, object a3, object a4) { }
    public static void OdDbDatabase_abortDeepClone(object a0, object a1) { }
    public static void OdDbDatabase_audit(object a0, object a1) { }
    public static void OdDbDatabase_startTransaction(object a0) { }
    public static bool OdDbDatabase_flushAllTransactedChanges(object a0) { return default; }
    public static void OdDbDatabase_endTransaction(object a0) { }
    public static void OdDbDatabase_abortTransaction(object a0) { }
    public static int OdDbDatabase_numActiveTransactions(object a0) { return default; }
    public static void OdDbDatabase_addTransactionReactor(object a0, object a1) { }
    public static void OdDbDatabase_removeTransactionReactor(object a0, object a1) { }
    public static System.IntPtr OdDbDatabase_thumbnailBitmap(object a0, out uint a1) { a1 = default; return default; }
    public static void OdDbDatabase_setThumbnailBitmap(object a0, object a1, object a2) { }
    public static bool OdDbDatabase_retainOriginalThumbnailBitmap(object a0) { return default; }
    public static string OdDbHostAppServices_programSwigExplicitOdDbHostAppServices(object a0) { return default; }
    public static string OdDbHostAppServices_program(object a0) { return default; }
    public static void OdDbDatabase_setRetainOriginalThumbnailBitmap(object a0, object a1) { }
    public static string OdDbHostAppServices_productSwigExplicitOdDbHostAppServices(object a0) { return default; }
    public static string OdDbHostAppServices_product(object a0) { return default; }
    public static void OdDbDatabase_dwgOutFields(object a0, object a1) { }
    public static string OdDbHostAppServices_companyNameSwigExplicitOdDbHostAppServices(object a0) { return default; }
    public static string OdDbHostAppServices_companyName(object a0) { return default; }
    public static int OdDbDatabase_dwgInFields(object a0, object a1) { return default; }
    public static bool OdDbDatabase_getDIMANNO(object a0) { return default; }
    public static string OdDbHostAppServices_releaseMajorMinorStringSwigExplicitOdDbHostAppServices(object a0) { return default; }
    public static string OdDbHostAppServices_releaseMajorMinorString(object a0) { return default; }
    public static int OdDbHostAppServices_releaseMajorVersionSwigExplicitOdDbHostAppServices(object a0) { return default; }
    public static int OdDbHostAppServices_releaseMajorVersion(object a0) { return default; }
    public static string OdDbDatabase_getCGEOCS(object a0) { return default; }
    public static int OdDbHostAppServices_releaseMinorVersionSwigExplicitOdDbHostAppServices(object a0) { return default; }
    public static int OdDbHostAppServices_releaseMinorVersion(object a0) { return default; }
    public static void OdDbDatabase_resetTimes(object a0) { }
    public static string OdDbHostAppServices_versionStringSwigExplicitOdDbHostAppServices(object a0) { return default; }
    public static string OdDbHostAppServices_versionString(object a0) { return default; }
    public static void OdDbHostAppServices_warning1SwigExplicitOdDbHostAppServices(object a0, object a1, object a2) { }
    public static void OdDbHostAppServices_warning1(object a0, object a1, object a2) { }
    public static void OdDbHostAppServices_warningSwigExplicitOdDbHostAppServices(object a0, object a1, object a2, object a3) { }
    public static void OdDbHostAppServices_warning(object a0, object a1, object a2, object a3) { }
    public static void OdDbHostAppServices_warning2SwigExplicitOdDbHostAppServices(object a0, object a1) { }
    public static void OdDbHostAppServices_warning2(object a0, object a1) { }
    /// <summary>
    /// Setting a system variable has no effect in this stub, so getSysVar in TD_DbPINVOKE.Engine.cs
    /// never sees the value; the engine stores it.
    /// </summary>
    public static void OdDbDatabase_setSysVar(object a0, object a1, object a2) { }
    public static void OdDbHostAppServices_warning3SwigExplicitOdDbHostAppServices(object a0, object a1, object a2) { }
    public static void OdDbHostAppServices_warning3(object a0, object a1, object a2) { }
    public static void OdDbDatabase_getDimstyleData(object a0, object a1) { }
    public static string OdDbHostAppServices_getErrorDescriptionSwigExplicitOdDbHostAppServices(object a0, object a1) { return default; }
    public static string OdDbHostAppServices_getErrorDescription(object a0, object a1) { return default; }
    public static bool OdDbHostAppServices_doFullCRCCheckSwigExplicitOdDbHostAppServices(object a0) { return default; }
    public static bool OdDbHostAppServices_doFullCRCCheck(object a0) { return default; }
    public static int OdDbDatabase_getDimstyleChildData(object a0, object a1, object a2, object a3) { return default; }
    public static System.IntPtr OdDbDatabase_getDimstyleChildId(object a0, object a1, object a2) { return default; }
    public static System.IntPtr OdDbHostAppServices_newUndoControllerSwigExplicitOdDbHostAppServices(object a0) { return default; }
    public static System.IntPtr OdDbHostAppServices_newUndoController(object a0) { return default; }
    public static void OdDbHostAppServices_auditPrintReportSwigExplicitOdDbHostAppServices(object a0, object a1, object a2, object a3) { }
    public static void OdDbHostAppServices_auditPrintReport(object a0, object a1, object a2, object a3) { }
    public static System.IntPtr OdDbDatabase_getDimstyleParentId(object a0, object a1) { return default; }
    public static void OdDbDatabase_setDimstyleData__SWIG_0(object a0, object a1) { }
    public static System.IntPtr OdDbHostAppServices_plotSettingsValidatorSwigExplicitOdDbHostAppServices(object a0) { return default; }
    public static System.IntPtr OdDbHostAppServices_plotSettingsValidator(object a0) { return default; }
    public static void OdDbDatabase_setDimstyleData__SWIG_1(object a0, object a1) { }
    public static string OdDbHostAppServices_getAlternateFontNameSwigExplicitOdDbHostAppServices(object a0) { return default; }
    public static string OdDbHostAppServices_getAlternateFontName(object a0) { return default; }
    public static void OdDbDatabase_loadLineTypeFile__SWIG_0(object a0, object a1, object a2, object a3, object a4) { }
    public static void OdDbDatabase_loadLineTypeFile__SWIG_1(object a0, object a1, object a2, object a3) { }
    public static string OdDbHostAppServices_getFontMapFileNameSwigExplicitOdDbHostAppServices(object a0) { return default; }
    public static string OdDbHostAppServices_getFontMapFileName(object a0) { return default; }
    public static void OdDbDatabase_loadLineTypeFile__SWIG_2(object a0, object a1, object a2) { }
    public static string OdDbHostAppServices_getPreferableFontSwigExplicitOdDbHostAppServices(object a0, object a1, object a2) { return default; }
    public static string OdDbHostAppServices_getPreferableFont(object a0, object a1, object a2) { return default; }
    public static string OdDbDatabase_originalFilename(object a0) { return default; }
    /// <summary>
    /// Returns null in this stub, even for a drawing read from a file, whereas the engine returns
    /// the database's file name.
    /// </summary>
    public static string OdDbDatabase_getFilename(object a0) { return default; }
    public static string OdDbHostAppServices_getSubstituteFontSwigExplicitOdDbHostAppServices(object a0, object a1, object a2) { return default; }
    public static string OdDbHostAppServices_getSubstituteFont(object a0, object a1, object a2) { return default; }
    public static void OdDbDatabase_setFilename(object a0, object a1) { }
    public static void OdDbDatabase_purge__SWIG_0(object a0, object a1) { }
    public static string OdDbHostAppServices_getSubstituteFontByCharSwigExplicitOdDbHostAppServices(object a0, object a1, object a2, object a3) { return default; }
    public static string OdDbHostAppServices_getSubstituteFontByChar(object a0, object a1, object a2, object a3) { return default; }
    public static void OdDbDatabase_purge__SWIG_1(object a0, object a1) { }
    public static void OdDbDatabase_countHardReferences(object a0, object a1, object a2) { }
    public static bool OdDbHostAppServices_getSystemFontFoldersSwigExplicitOdDbHostAppServices(object a0, object a1) { return default; }
    public static bool OdDbHostAppServices_getSystemFontFolders(object a0, object a1) { return default; }
    public static void OdDbHostAppServices_collectFilePathsInDirectorySwigExplicitOdDbHostAppServices__SWIG_0(object a0, object a1, object a2, object a3) { }
    public static void OdDbHostAppServices_collectFilePathsInDirectory__SWIG_0(object a0, object a1, object a2, object a3) { }
    public static System.IntPtr OdDbDatabase_currentLayoutId(object a0) { return default; }
    public static void OdDbHostAppServices_collectFilePathsInDirectorySwigExplicitOdDbHostAppServices__SWIG_1(object a0, object a1, object a2) { }
    public static void OdDbHostAppServices_collectFilePathsInDirectory__SWIG_1(object a0, object a1, object a2) { }
    public static void OdDbDatabase_setCurrentLayout__SWIG_0(object a0, object a1) { }
    public static void OdDbDatabase_setCurrentLayout__SWIG_1(object a0, object a1) { }
    public static System.IntPtr OdDbHostAppServices_patternManager(object a0) { return default; }
    public static string OdDbDatabase_findActiveLayout(object a0, object a1) { return default; }
    public static System.IntPtr OdDbDatabase_getActiveLayoutBTRId(object a0) { return default; }
    public static System.IntPtr OdDbHostAppServices_getPasswordCacheSwigExplicitOdDbHostAppServices(object a0) { return default; }
    public static System.IntPtr OdDbHostAppServices_getPasswordCache(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_findLayoutNamed(object a0, object a1) { return default; }
    public static void OdDbDatabase_deleteLayout(object a0, object a1) { }
    public static System.IntPtr OdDbHostAppServices_newPageControllerSwigExplicitOdDbHostAppServices(object a0) { return default; }
    public static System.IntPtr OdDbHostAppServices_newPageController(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_createLayout__SWIG_0(object a0, object a1, object a2) { return default; }
    public static string OdDbHostAppServices_fileDialogSwigExplicitOdDbHostAppServices__SWIG_0(object a0, object a1, object a2, object a3, object a4, object a5) { return default; }
    public static string OdDbHostAppServices_fileDialog__SWIG_0(object a0, object a1, object a2, object a3, object a4, object a5) { return default; }
    public static string OdDbHostAppServices_fileDialogSwigExplicitOdDbHostAppServices__SWIG_1(object a0, object a1, object a2, object a3, object a4) { return default; }
    public static string OdDbHostAppServices_fileDialog__SWIG_1(object a0, object a1, object a2, object a3, object a4) { return default; }
    public static System.IntPtr OdDbDatabase_createLayout__SWIG_1(object a0, object a1) { return default; }
    public static string OdDbHostAppServices_fileDialogSwigExplicitOdDbHostAppServices__SWIG_2(object a0, object a1, object a2, object a3) { return default; }
    public static string OdDbHostAppServices_fileDialog__SWIG_2(object a0, object a1, object a2, object a3) { return default; }
    public static int OdDbDatabase_countLayouts(object a0) { return default; }
    public static void OdDbDatabase_renameLayout(object a0, object a1, object a2) { }
    public static string OdDbHostAppServices_fileDialogSwigExplicitOdDbHostAppServices__SWIG_3(object a0, object a1, object a2) { return default; }
    public static string OdDbHostAppServices_fileDialog__SWIG_3(object a0, object a1, object a2) { return default; }
    public static void OdDbDatabase_startUndoRecord(object a0) { }
    public static bool OdDbDatabase_hasUndo(object a0) { return default; }
    public static string OdDbHostAppServices_fileDialogSwigExplicitOdDbHostAppServices__SWIG_4(object a0, object a1) { return default; }
    public static string OdDbHostAppServices_fileDialog__SWIG_4(object a0, object a1) { return default; }
    public static void OdDbDatabase_undo(object a0) { }
    public static void OdDbDatabase_blockUndoRecording(object a0, object a1) { }
    public static System.IntPtr new_OdDbHostAppServices() { return default; }
    public static bool OdDbDatabase_isUndoBlockStarted(object a0) { return default; }
    public static void OdDbDatabase_setUndoMark(object a0) { }
    public static bool OdDbDatabase_hasUndoMark(object a0) { return default; }
    public static System.IntPtr OdDbBlockInsertionPoints_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdDbShRevolve_axisPoint(object a0) { return default; }
    public static System.IntPtr OdDbShRevolve_direction(object a0) { return default; }
    public static System.IntPtr OdDbLinetypeTable_getLinetypeByLayerId(object a0) { return default; }
    public static System.IntPtr OdDbLinetypeTable_getLinetypeByBlockId(object a0) { return default; }
    public static System.IntPtr OdDbLinetypeTableIterator_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdDbBlockLinearGrip_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdDbBlockLinearGrip_orientation(object a0) { return default; }
    public static System.IntPtr OdDbLinetypeTableRecord_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdDbSequenceEnd_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdIdBlockReference_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdIdObjectToNotify_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdDbPlaneSurface_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdDbViewRepImage_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdDb3dPolylineVertex_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdDbViewRepBlockReference_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdIdViewEllipse_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdIdViewArc_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdIdViewCircle_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdIdViewLine_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdDbTextIterator_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdDbDatabase_getUCSBASEORG(object a0, object a1) { return default; }
    public static System.IntPtr OdDbDatabase_getPUCSBASEORG(object a0, object a1) { return default; }
    public static System.IntPtr OdDbBlockLinearParameter_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdDbLinetypeTableRecord_shapeOffsetAt(object a0, object a1) { return default; }
    public static Teigha.Core.OdResult OdDbSequenceEnd_dxfIn(object a0, object a1) { return default; }
    public static Teigha.Core.OdResult OdDbSequenceEnd_subGetGeomExtents(object a0, object a1) { return default; }
    public static Teigha.Core.OdResult OdIdViewEllipse_dwgInFields(object a0, object a1) { return default; }
    public static System.IntPtr OdDbShExtrusion_direction(object a0) { return default; }
    public static System.IntPtr OdDbShSubentMaterial_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdDbViewRepCutDefinition_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static Teigha.Core.OdResult OdIdViewLine_dwgInFields(object a0, object a1) { return default; }
    public static Teigha.TD.Vertex3dType OdDb3dPolylineVertex_vertexType(object a0) { return default; }
    public static System.IntPtr OdDb3dPolylineVertex_position(object a0) { return default; }
    public static Teigha.Core.OdResult OdDb3dPolylineVertex_dwgInFields(object a0, object a1) { return default; }
    public static Teigha.Core.OdResult OdDb3dPolylineVertex_dxfInFields_R12(object a0, object a1) { return default; }
    public static System.IntPtr OdDbSectionManager_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdDbViewSymbol_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdDbViewRepImage_centerPoint(object a0) { return default; }
    public static System.IntPtr OdDbBlockArrayAction_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static Teigha.Core.OdResult OdDbSequenceEnd_subErase(object a0, object a1) { return default; }
    public static System.IntPtr OdDbBlockUserParameter_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdDbBlockVisibilityGrip_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdDbViewTable_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static Teigha.Core.OdResult OdIdViewLine_subExplode(object a0, object a1) { return default; }
    public static Teigha.Core.OdResult OdDbShSweep_dwgInFields(object a0, object a1) { return default; }
    public static Teigha.Core.OdResult OdDbShSubentMaterial_dwgInFields(object a0, object a1) { return default; }
    public static System.IntPtr OdDbViewRepFusionSource_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static Teigha.Core.OdResult OdDbShSubentMaterial_dxfInFields(object a0, object a1) { return default; }
    public static System.IntPtr OdDbBlockLookupAction_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static Teigha.Core.OdResult OdIdViewEllipse_subExplode(object a0, object a1) { return default; }
    public static Teigha.Core.OdResult OdDbShSweep_dxfInFields(object a0, object a1) { return default; }
    public static System.IntPtr OdDbShSweep_direction(object a0) { return default; }
    public static Teigha.Core.OdResult OdDbShSweep_setDirection(object a0, object a1) { return default; }
    public static Teigha.Core.OdResult OdDbShSphere_dwgInFields(object a0, object a1) { return default; }
    public static Teigha.Core.OdResult OdDbShSphere_dxfInFields(object a0, object a1) { return default; }
    public static Teigha.Core.OdResult OdDbShSphere_setRadius(object a0, object a1) { return default; }
    public static Teigha.Core.OdResult OdDbShSubentMaterial_setMaterial(object a0, object a1) { return default; }
    public static System.IntPtr OdIdComplexEntity_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static Teigha.Core.OdResult OdDbShSweep_getSweepOptions(object a0, object a1) { return default; }
    public static System.IntPtr OdDbViewRepBlockReference_position(object a0) { return default; }
    public static Teigha.Core.OdResult OdDbShSweep_setSweepOptions(object a0, object a1) { return default; }
    public static System.IntPtr OdDbViewRepSourceMgr_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdDbBlockStretchAction_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdDbShFillet_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static Teigha.Core.OdResult OdDbUCSTable_subGetClassID(object a0, object a1) { return default; }
    public static System.IntPtr OdDbBlockConstraintParameter_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdDbShape_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdDbDatabase_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdDbSelectionSetIterator_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdDbMotionPath_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdDbViewRepStandard_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static Teigha.Core.OdResult OdDbShWedge_dwgInFields(object a0, object a1) { return default; }
    public static Teigha.Core.OdResult OdDbShSweep_getPathLength(object a0, out double a1) { a1 = default; return default; }
    public static Teigha.Core.OdResult OdDbShSweep_setPathEntity(object a0, object a1) { return default; }
    public static Teigha.Core.OdResult OdDbShCone_dwgInFields(object a0, object a1) { return default; }
    public static Teigha.Core.OdResult OdDbShSweep_setSweepEntity(object a0, object a1) { return default; }
    public static Teigha.Core.OdResult OdDbShCone_dxfInFields(object a0, object a1) { return default; }
    public static System.IntPtr OdDbShPrimitive_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdAsCone_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdDbShBoolean_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdDbSectionManagerIterator_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdDbTypedId_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdDbPolyFaceMesh_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdDbShape_position(object a0) { return default; }
    public static System.IntPtr OdDbShFillet_getStartSetbacks(object a0) { return default; }
    public static Teigha.Core.OdResult OdAsCone_dwgInFields(object a0, object a1) { return default; }
    public static Teigha.Core.OdResult OdAsCone_dxfInFields(object a0, object a1) { return default; }
    public static System.IntPtr OdDbSymbolTable_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdIdViewSpline_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static Teigha.Core.OdResult OdDbShWedge_dxfInFields(object a0, object a1) { return default; }
    public static Teigha.Core.OdResult OdDbShWedge_setLength(object a0, object a1) { return default; }
    public static Teigha.Core.OdResult OdDbShWedge_setWidth(object a0, object a1) { return default; }
    public static System.IntPtr OdDbText_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdDbBlockBegin_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdDbBlockScaleAction_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static Teigha.Core.OdResult OdDbShTorus_dwgInFields(object a0, object a1) { return default; }
    public static Teigha.Core.OdResult OdDbShTorus_dxfInFields(object a0, object a1) { return default; }
    public static Teigha.Core.ReferenceType OdDbTypedId_getRefType(object a0) { return default; }
    public static Teigha.Core.OdResult OdDbShCone_setBaseRadius(object a0, object a1) { return default; }
    public static Teigha.Core.OdResult OdDbShCone_setTopMinorRadius(object a0, object a1) { return default; }
    public static Teigha.Core.OdResult OdDbShCone_setTopMajorRadius(object a0, object a1) { return default; }
    public static Teigha.Core.OdResult OdDbShCone_setTopXRadius(object a0, object a1) { return default; }
    public static System.IntPtr OdDbShFillet_getEndSetbacks(object a0) { return default; }
    public static System.IntPtr OdDbShFillet_getRadiuses(object a0) { return default; }
    public static Teigha.Core.OdResult OdDbShWedge_setHeight(object a0, object a1) { return default; }
    public static Teigha.Core.OdResult OdDbBlockRadialConstraintParameter_dwgInFields(object a0, object a1) { return default; }
    public static Teigha.Core.OdResult OdDbBlockRadialConstraintParameter_dxfInFields(object a0, object a1) { return default; }
    public static Teigha.Core.OdResult OdDbShCylinder_dwgInFields(object a0, object a1) { return default; }
    public static Teigha.Core.OdResult OdDbShCylinder_dxfInFields(object a0, object a1) { return default; }
    public static System.IntPtr OdDbLinkedData_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr textStyleStandardId(object a0) { return default; }
    public static System.IntPtr dimStyleStandardId(object a0) { return default; }
    public static System.IntPtr OdDbText_position(object a0) { return default; }
    public static Teigha.Core.OdResult OdDbShCylinder_setHeight(object a0, object a1) { return default; }
    public static Teigha.Core.OdResult OdDbShCylinder_setXRadius(object a0, object a1) { return default; }
    public static Teigha.Core.OdResult OdDbShCylinder_setYRadius(object a0, object a1) { return default; }
    public static Teigha.Core.OdResult OdDbShTorus_setMajorRadius(object a0, object a1) { return default; }
    public static Teigha.Core.OdResult OdDbShTorus_setMinorRadius(object a0, object a1) { return default; }
    public static Teigha.Core.OdResult OdDbShCylinder_setMajorRadius(object a0, object a1) { return default; }
    public static Teigha.Core.OdResult OdDbShCylinder_setMinorRadius(object a0, object a1) { return default; }
    public static Teigha.Core.OdResult OdIdViewSpline_dwgInFields(object a0, object a1) { return default; }
    public static System.IntPtr OdDbShape_normal(object a0) { return default; }
    public static System.IntPtr OdDbText_alignmentPoint(object a0) { return default; }
    public static System.IntPtr OdDbText_normal(object a0) { return default; }
    public static Teigha.Core.OdResult OdIdViewSpline_subExplode(object a0, object a1) { return default; }
    public static Teigha.Core.OdResult oddbEvaluateFields__SWIG_2(object a0, object a1, object a2, object a3, object a4, object a5) { return default; }
    public static Teigha.Core.OdResult oddbEvaluateFields__SWIG_3(object a0, object a1, object a2, object a3, object a4) { return default; }
    public static Teigha.Core.OdResult oddbEvaluateFields__SWIG_4(object a0, object a1, object a2, object a3) { return default; }
    public static Teigha.Core.OdResult oddbEvaluateFields__SWIG_5(object a0, object a1, object a2) { return default; }
    public static Teigha.Core.OdResult oddbEvaluateFields__SWIG_6(object a0, object a1) { return default; }
    /// <summary>
    /// Empty in this stub, unlike OdDbDatabase_getModelSpaceId in TD_DbPINVOKE.Engine.cs, which
    /// answers; the engine returns the model space block from the block table as well.
    /// </summary>
    public static System.IntPtr OdDbBlockTable_getModelSpaceId(object a0) { return default; }
    public static System.IntPtr OdDbBlockTable_getPaperSpaceId(object a0) { return default; }
    public static System.IntPtr OdDbShape_getEcs(object a0) { return default; }
    public static Teigha.Core.ProdIdCode OdDbHostAppServices_prodcodeSwigExplicitOdDbHostAppServices(object a0) { return default; }
    public static Teigha.Core.ProdIdCode OdDbHostAppServices_prodcode(object a0) { return default; }
    public static System.IntPtr OdDbDictionary_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdDbBlockIterator_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdIdVersion_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdDbLoftedSurface_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static System.IntPtr OdDbShSubentColor_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static Teigha.Core.OdResult OdDbShSubentColor_dwgInFields(object a0, object a1) { return default; }
    public static System.IntPtr OdDbViewRep_SWIGUpcast(object a0) { return a0 is System.IntPtr p ? p : default; }
    public static Teigha.Core.OdResult OdDbShSubentColor_dxfInFields(object a0, object a1) { return default; }
    public static System.IntPtr OdDbShSubentColor_colorValue(object a0) { return default; }
    public static System.IntPtr OdDbViewRep_viewBasePoint(object a0) { return default; }
    public static System.IntPtr OdDbViewRep_center(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_dimtfillclr(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_dimblk(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_dimblk1(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_dimblk2(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getINTERFERECOLOR(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getTDUCREATE(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getTDUUPDATE(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getTDINDWG(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getTDUSRTIMER(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getUCSORG(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getUCSXDIR(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getUCSYDIR(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getPUCSORG(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getPUCSXDIR(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getPUCSYDIR(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getINSBASE(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getEXTMIN(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getEXTMAX(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getLIMMIN(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getLIMMAX(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getPINSBASE(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getPEXTMIN(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getPEXTMAX(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getPLIMMIN(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getPLIMMAX(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getPUCSORGTOP(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getPUCSORGBOTTOM(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getPUCSORGLEFT(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getPUCSORGRIGHT(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getPUCSORGFRONT(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getPUCSORGBACK(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getUCSORGTOP(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getUCSORGBOTTOM(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getUCSORGLEFT(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getUCSORGRIGHT(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getUCSORGFRONT(object a0) { return default; }
    public static int OdDbDatabase_version__SWIG_0(object a0, out Teigha.Core.MaintReleaseVer a1) { a1 = default; return default; }
    public static int OdDbDatabase_lastSavedAsVersion__SWIG_0(object a0, out Teigha.Core.MaintReleaseVer a1) { a1 = default; return default; }
    public static int OdDbDatabase_originalFileSavedByVersion__SWIG_0(object a0, out Teigha.Core.MaintReleaseVer a1) { a1 = default; return default; }
    public static System.IntPtr OdDbDatabase_getTDCREATE(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_getTDUPDATE(object a0) { return default; }
    public static System.IntPtr OdDbDatabase_handseed(object a0) { return default; }
    public static int OdDbPlaneSurface_getPlane(object a0, object a1, out Teigha.TD.OdDbSurface.Planarity a2) { a2 = default; return default; }
    public static int OdDbShape_getPlane(object a0, object a1, out Teigha.TD.OdDbEntity.Planarity a2) { a2 = default; return default; }
    public static Teigha.TD.OdAsSurface.AsSurfType OdAsCone_getType(object a0) { return default; }
    public static int OdDbText_getPlane(object a0, object a1, out Teigha.TD.OdDbEntity.Planarity a2) { a2 = default; return default; }
    public static int OdDbPolyFaceMesh_getPlane(object a0, object a1, out Teigha.TD.OdDbEntity.Planarity a2) { a2 = default; return default; }
    public static object oddbDgnLSGetEntityXDataName() { return default; }
    public static object oddbDgnLSGetComponentsDictionaryName() { return default; }
    public static object oddbDgnLSGetDefinitionKeyName() { return default; }
  }
}
