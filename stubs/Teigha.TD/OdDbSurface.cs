// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// return empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  public partial class OdDbSurface : Teigha.TD.OdDbEntity {
    private HandleRef swigCPtr;
    public OdDbSurface(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdDbSurface obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public virtual Teigha.Core.OdRxClass isA() { return default; }
    public virtual Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass a0) { return default; }
    public virtual Teigha.Core.OdResult dwgInFields(Teigha.TD.OdDbDwgFiler a0) { return default; }
    public virtual void dwgOutFields(Teigha.TD.OdDbDwgFiler a0) { }
    public virtual Teigha.Core.OdResult dxfInFields(Teigha.TD.OdDbDxfFiler a0) { return default; }
    public virtual void dxfOutFields(Teigha.TD.OdDbDxfFiler a0) { }
    public virtual Teigha.Core.OdResult subGetClassID(System.IntPtr a0) { return default; }
    public virtual Teigha.Core.OdResult subExplode(Teigha.Core.OdRxObjectPtrArray a0) { return default; }
    public virtual Teigha.Core.OdResult subTransformBy(Teigha.Core.OdGeMatrix3d a0) { return default; }
    public virtual System.IntPtr body() { return default; }
    public virtual void gripStatus(Teigha.Core.GripStat a0) { }
    public virtual string material() { return default; }
    public virtual string linetype() { return default; }
    public virtual Teigha.Core.LineWeight lineWeight() { return default; }
    public virtual Teigha.Core.OdResult getPlane(Teigha.Core.OdGePlane a0, out Teigha.TD.OdDbSurface.Planarity a1) { a1 = default; return default; }
    public virtual Teigha.TD.OdDbEntity.Visibility visibility() { return default; }
    public virtual Teigha.TD.OdDbEntity.CollisionType collisionType() { return default; }
    public virtual Teigha.Core.OdGiDrawable.DrawableType drawableType() { return default; }
    public class Planarity {
    }
  }
}
