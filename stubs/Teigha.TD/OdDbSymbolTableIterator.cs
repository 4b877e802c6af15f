// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// the code walks on a drawing answer from the engine stand-in's objects (DxfEngine.cs), the others return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  public partial class OdDbSymbolTableIterator : Teigha.Core.OdRxObject {
    private HandleRef swigCPtr;
    public OdDbSymbolTableIterator(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdDbSymbolTableIterator obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public virtual Teigha.Core.OdRxClass isA() { return default; }
    public virtual Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass a0) { return default; }
    public bool done() { var it = NObj.Of<NIter>(swigCPtr); return it == null || it.Done; }
    public Teigha.TD.OdDbSymbolTableRecord getRecord() { var o = NObj.Of<NIter>(swigCPtr)?.Current; return o == null ? null : (OdDbSymbolTableRecord)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTableRecord), o.Ptr, false); }
    public Teigha.TD.OdDbObjectId getRecordId() { var o = NObj.Of<NIter>(swigCPtr)?.Current; return new OdDbObjectId(o == null ? IntPtr.Zero : o.Ptr, false); }
    public void start() { var it = NObj.Of<NIter>(swigCPtr); if (it != null) it.Index = 0; }
    public void step() { var it = NObj.Of<NIter>(swigCPtr); if (it != null) it.Index++; }
  }
}
