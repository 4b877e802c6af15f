// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// the code walks on a drawing answer from the engine stand-in's objects (DxfEngine.cs), the others return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  partial class OdDbBlockTableRecord {
    public Teigha.TD.OdDbObjectId getLayoutId() { return default; }
    public static Teigha.Core.OdRxClass desc() { return Teigha.Core.OdRxClass.Of(typeof(OdDbBlockTableRecord)); }
    public Teigha.TD.OdDbObjectId ownerId() { return new OdDbObjectId(NObj.Of<NBlock>(swigCPtr).Owner.Ptr, false); }
    public Teigha.TD.OdDbObjectId appendOdDbEntity(Teigha.TD.OdDbEntity a0) {
      var b = NObj.Of<NBlock>(swigCPtr); var e = NObj.Of<NEnt>(OdDbEntity.getCPtr(a0));
      if (e == null) return new OdDbObjectId(IntPtr.Zero, false);
      TD_DbPINVOKE.Adopt(e, b.Db);
      b.Append(e);
      return new OdDbObjectId(e.Ptr, false);
    }
  }
}
