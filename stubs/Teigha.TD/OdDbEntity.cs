// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// the code walks on a drawing answer from the engine stand-in's objects (DxfEngine.cs), the others return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  public partial class OdDbEntity : Teigha.TD.OdDbObject {
    private HandleRef swigCPtr;
    public OdDbEntity(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdDbEntity obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public virtual Teigha.Core.OdRxClass isA() { return base.isA(); }
    public virtual Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass a0) { return default; }
    public virtual Teigha.Core.OdResult dwgInFields(Teigha.TD.OdDbDwgFiler a0) { return default; }
    public virtual void dwgOutFields(Teigha.TD.OdDbDwgFiler a0) { }
    public virtual bool subWorldDraw(Teigha.Core.OdGiWorldDraw a0) { return default; }
    public virtual bool isPlanar() { return default; }
    public virtual Teigha.Core.OdResult dxfInFields(Teigha.TD.OdDbDxfFiler a0) { return default; }
    public virtual void dxfOutFields(Teigha.TD.OdDbDxfFiler a0) { }
    public virtual void dxfOut(Teigha.TD.OdDbDxfFiler a0) { }
    public virtual Teigha.Core.OdResult dxfInFields_R12(Teigha.TD.OdDbDxfFiler a0) { return default; }
    public virtual void dxfOutFields_R12(Teigha.TD.OdDbDxfFiler a0) { }
    public virtual Teigha.Core.OdResult subGetClassID(System.IntPtr a0) { return default; }
    public virtual Teigha.Core.OdGeMatrix3d getEcs() { return default; }
    public virtual Teigha.Core.OdResult dxfIn(Teigha.TD.OdDbDxfFiler a0) { return default; }
    public virtual void subClose() { }
    public virtual Teigha.Core.OdResult explodeGeometry(Teigha.Core.OdRxObjectPtrArray a0) { return default; }
    public virtual void subViewportDraw(Teigha.Core.OdGiViewportDraw a0) { }
    public virtual Teigha.TD.OdDbObjectId setField(string a0, Teigha.TD.OdDbField a1) { return default; }
    public virtual Teigha.Core.OdResult removeField(Teigha.TD.OdDbObjectId a0) { return default; }
    public virtual Teigha.TD.OdDbObjectId removeField(string a0) { return default; }
    public virtual void subSetDatabaseDefaults(Teigha.TD.OdDbDatabase a0, bool a1) { }
    public virtual Teigha.Core.OdResult subErase(bool a0) { return default; }
    internal NEnt E { get { return NObj.Of<NEnt>(swigCPtr); } }
    public Teigha.TD.OdDbObjectId layerId() { return new OdDbObjectId(E?.Db?.Layers.Find(E.Layer)?.Ptr ?? IntPtr.Zero, false); }
    public void upgradeOpen() { }
    public void assertWriteEnabled() { }
    /// <summary>
    /// Always true in this stub, unlike Teigha, which reports whether the entity is open for write;
    /// upgradeOpen and assertWriteEnabled above do nothing here.
    /// </summary>
    public bool isWriteEnabled() { return true; }
    public void recordGraphicsModified() { }
    public void downgradeOpen() { }
    public virtual void gripStatus(Teigha.Core.GripStat a0) { }
    public virtual string material() { return default; }
    public virtual string linetype() { return default; }
    public virtual Teigha.Core.LineWeight lineWeight() { return default; }
    public Teigha.TD.OdDbObjectId objectId() { return new OdDbObjectId(swigCPtr.Handle, false); }
    public Teigha.Core.OdCmColor color() { return default; }
    public void setColorIndex(ushort a0) { E.Color = (short)a0; }
    public void setLayer(Teigha.TD.OdDbObjectId a0) { var l = NObj.Of<NLayer>(OdDbObjectId.getCPtr(a0)); if (l != null) E.Layer = l.Name; }
    public string layer() { return E?.Layer; }
    public virtual Teigha.Core.OdResult getPlane(Teigha.Core.OdGePlane a0, out Teigha.TD.OdDbEntity.Planarity a1) { a1 = default; return default; }
    public virtual Teigha.TD.OdDbEntity.Visibility visibility() { return default; }
    public virtual Teigha.TD.OdDbEntity.CollisionType collisionType() { return default; }
    public virtual Teigha.Core.OdGiDrawable.DrawableType drawableType() { return default; }
    public void highlight(bool a0) { }
    public void setLinetype(object a0) { }
    public class Visibility {
      public Teigha.Core.Visibility Value;
      /// <summary>
      /// visibility() returns null in this stub, and this conversion turns that null into kVisible.
      /// </summary>
      public static implicit operator Teigha.Core.Visibility(Visibility v) { return v == null ? Teigha.Core.Visibility.kVisible : v.Value; }
    }
    public class CollisionType {
    }
    public class Planarity {
    }
  }
}
