// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// the code walks on a drawing answer from the engine stand-in's objects (DxfEngine.cs), the others return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  public partial class OdDbDictionaryIterator : Teigha.Core.OdRxObject {
    private HandleRef swigCPtr;
    public OdDbDictionaryIterator(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdDbDictionaryIterator obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public bool done() { var it = NObj.Of<NIter>(swigCPtr); return it == null || it.Done; }
    public Teigha.TD.OdDbObject getObject() { var o = NObj.Of<NIter>(swigCPtr)?.Current; return o == null ? null : (OdDbObject)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbObject), o.Ptr, false); }
    public string name() { var it = NObj.Of<NIter>(swigCPtr); return it == null || it.Done ? "" : it.Items[it.Index].Key; }
    public Teigha.TD.OdDbObjectId objectId() { var o = NObj.Of<NIter>(swigCPtr)?.Current; return new OdDbObjectId(o == null ? IntPtr.Zero : o.Ptr, false); }
    public void next() { var it = NObj.Of<NIter>(swigCPtr); if (it != null) it.Index++; }
  }
}
