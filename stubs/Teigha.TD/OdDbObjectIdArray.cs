// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// return empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  public partial class OdDbObjectIdArray : System.Collections.Generic.List<Teigha.TD.OdDbObjectId>, IDisposable {
    private HandleRef swigCPtr;
    protected bool swigCMemOwn;
    public OdDbObjectIdArray(IntPtr cPtr, bool cMemoryOwn) { swigCMemOwn = cMemoryOwn; swigCPtr = new HandleRef(this, cPtr); }
    public OdDbObjectIdArray() { }
    public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
    protected virtual void Dispose(bool disposing) { swigCPtr = new HandleRef(null, IntPtr.Zero); }
    public static HandleRef getCPtr(OdDbObjectIdArray obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public OdDbObjectIdArray(Teigha.TD.OdDbObjectIdArray a0) : this(IntPtr.Zero, true) { }
  }
}
