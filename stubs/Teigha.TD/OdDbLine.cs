// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// the code walks on a drawing answer from the engine stand-in's objects (DxfEngine.cs), the others return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  public partial class OdDbLine : Teigha.TD.OdDbCurve {
    private HandleRef swigCPtr;
    public OdDbLine(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdDbLine obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public virtual Teigha.Core.OdRxClass isA() { return default; }
    public virtual Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass a0) { return default; }
    public virtual Teigha.Core.OdResult dwgInFields(Teigha.TD.OdDbDwgFiler a0) { return default; }
    public virtual void dwgOutFields(Teigha.TD.OdDbDwgFiler a0) { }
    public virtual bool subWorldDraw(Teigha.Core.OdGiWorldDraw a0) { return default; }
    public virtual void subViewportDraw(Teigha.Core.OdGiViewportDraw a0) { }
    public Teigha.Core.OdGePoint3d startPoint() { return E.Point(10); }
    public Teigha.Core.OdGePoint3d endPoint() { return E.Point(11); }
    public virtual void gripStatus(Teigha.Core.GripStat a0) { }
    public virtual string material() { return default; }
    public virtual string linetype() { return default; }
    public virtual Teigha.Core.LineWeight lineWeight() { return default; }
    public virtual Teigha.TD.OdDbEntity.Visibility visibility() { return default; }
    public virtual Teigha.TD.OdDbEntity.CollisionType collisionType() { return default; }
    public virtual Teigha.Core.OdGiDrawable.DrawableType drawableType() { return default; }
  }
}
