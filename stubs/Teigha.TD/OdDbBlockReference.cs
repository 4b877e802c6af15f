// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// the code walks on a drawing answer from the engine stand-in's objects (DxfEngine.cs), the others return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;
using System.Linq;
using System.Collections.Generic;

namespace Teigha.TD {
  public partial class OdDbBlockReference : Teigha.TD.OdDbEntity {
    private HandleRef swigCPtr;
    public OdDbBlockReference(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdDbBlockReference obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public virtual Teigha.Core.OdRxClass isA() { return default; }
    public virtual Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass a0) { return default; }
    public virtual Teigha.Core.OdResult dwgInFields(Teigha.TD.OdDbDwgFiler a0) { return default; }
    public virtual void dwgOutFields(Teigha.TD.OdDbDwgFiler a0) { }
    public virtual bool subWorldDraw(Teigha.Core.OdGiWorldDraw a0) { return default; }
    public virtual void subViewportDraw(Teigha.Core.OdGiViewportDraw a0) { }
    public virtual Teigha.Core.OdResult subExplode(Teigha.Core.OdRxObjectPtrArray a0) { return default; }
    public virtual Teigha.Core.OdResult explodeGeometryToBlock(Teigha.TD.OdDbBlockTableRecord a0, Teigha.TD.OdDbObjectIdArray a1) { return default; }
    public virtual Teigha.TD.OdDbObject decomposeForSave(Teigha.TD.SaveType a0, Teigha.Core.DwgVersion a1, Teigha.TD.OdDbObjectId a2, out bool a3) { a3 = default; return default; }
    /// <summary>
    /// Always gives the default point in this stub, while the real block reference returns its
    /// insertion point.
    /// </summary>
    public virtual Teigha.Core.OdGePoint3d position() { return default; }
    public virtual Teigha.Core.OdResult subGetGeomExtents(Teigha.Core.OdGeExtents3d a0) { return default; }
    public virtual Teigha.Core.OdResult subGetGsMarkersAtSubentPath(Teigha.TD.OdDbFullSubentPath a0, Teigha.Core.OdGsMarkerArray a1) { return default; }
    public virtual Teigha.Core.OdResult dxfInFields(Teigha.TD.OdDbDxfFiler a0) { return default; }
    public virtual void dxfOutFields(Teigha.TD.OdDbDxfFiler a0) { }
    public virtual Teigha.Core.OdGePoint3d vb_position() { return default; }
    public static Teigha.TD.OdDbBlockReference cast(Teigha.TD.OdDbEntity a0) { return a0 as OdDbBlockReference; }
    private NInsert I { get { return NObj.Of<NInsert>(swigCPtr); } }
    public Teigha.TD.OdDbObjectId blockTableRecord() { return new OdDbObjectId(I?.Db?.Blocks.Find(I.Block)?.Ptr ?? IntPtr.Zero, false); }
    public Teigha.TD.OdDbObjectIterator attributeIterator() { return new OdDbObjectIterator(new NIter(I.Attributes.Select(a => new KeyValuePair<string, NObj>(a.Type, a)), typeof(OdDbObjectIterator)).Ptr, true); }
    public virtual void gripStatus(Teigha.Core.GripStat a0) { }
    /// <summary>
    /// Always 0 in this stub, while the real binding returns the reference's rotation angle.
    /// </summary>
    public virtual double rotation() { return default; }
    public virtual string material() { return default; }
    public virtual string linetype() { return default; }
    public virtual Teigha.Core.LineWeight lineWeight() { return default; }
    public virtual Teigha.TD.OdDbEntity.Visibility visibility() { return default; }
    public virtual Teigha.TD.OdDbEntity.CollisionType collisionType() { return default; }
    public virtual Teigha.Core.OdGiDrawable.DrawableType drawableType() { return default; }
  }
}
