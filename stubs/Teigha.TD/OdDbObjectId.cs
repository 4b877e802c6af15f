// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// the code walks on a drawing answer from the engine stand-in's objects (DxfEngine.cs), the others return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  public partial class OdDbObjectId : IDisposable {
    private HandleRef swigCPtr;
    protected bool swigCMemOwn;
    public OdDbObjectId(IntPtr cPtr, bool cMemoryOwn) { swigCMemOwn = cMemoryOwn; swigCPtr = new HandleRef(this, cPtr); }
    public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
    protected virtual void Dispose(bool disposing) { swigCPtr = new HandleRef(null, IntPtr.Zero); }
    public static HandleRef getCPtr(OdDbObjectId obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public Teigha.TD.OdDbObject safeOpenObject() { return safeOpenObject(OpenMode.kForRead); }
    public bool isValid() { var o = NObj.Of<NObj>(swigCPtr); return o != null && !o.Erased; }
    public bool isNull() { return swigCPtr.Handle == IntPtr.Zero; }
    public static Teigha.TD.OdDbObjectId kNull { get { return new OdDbObjectId(IntPtr.Zero, false); } }
    public Teigha.TD.OdDbObject openObject(Teigha.TD.OpenMode a0) { return isValid() ? (OdDbObject)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbObject), swigCPtr.Handle, false) : null; }
    public OdDbObjectId(System.IntPtr a0, bool a1, bool a2) : this(IntPtr.Zero, true) { }
    public Teigha.TD.OdDbObject safeOpenObject(Teigha.TD.OpenMode a0) {
      var o = openObject(a0);
      if (o == null) throw new Teigha.Core.OdError(isNull() ? Teigha.Core.OdResult.eNullObjectId : Teigha.Core.OdResult.eWasErased, isNull() ? "Null object id" : "Object was erased");
      return o;
    }
  }
}
