// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// the code walks on a drawing answer from the engine stand-in's objects (DxfEngine.cs), the others return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  public partial class OdDbObjectIterator : Teigha.Core.OdRxObject {
    private HandleRef swigCPtr;
    public OdDbObjectIterator(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdDbObjectIterator obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    private NIter It { get { return NObj.Of<NIter>(swigCPtr); } }
    public bool done() { return It == null || It.Done; }
    public void step() { if (It != null) It.Index++; }
    public Teigha.TD.OdDbEntity entity() { return entity(OpenMode.kForRead); }
    public Teigha.TD.OdDbObjectId objectId() { return new OdDbObjectId(It?.Current?.Ptr ?? IntPtr.Zero, false); }
    public void start() { if (It != null) It.Index = 0; }
    public Teigha.TD.OdDbEntity entity(Teigha.TD.OpenMode a0) { var o = It?.Current; return o == null ? null : Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbEntity), o.Ptr, false) as OdDbEntity; }
  }
}
