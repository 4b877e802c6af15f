// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers; the engine is not rebuilt: members return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  public partial class RxSystemServicesImpl : Teigha.Core.OdRxObject {
    private HandleRef swigCPtr;
    public RxSystemServicesImpl(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(RxSystemServicesImpl obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public RxSystemServicesImpl() : this(IntPtr.Zero, true) { }
    public void Dispose() { }
    public Teigha.Core.OdStreamBuf createFile(string a0) { return default; }
    public Teigha.Core.OdStreamBuf createFile(string a0, Teigha.Core.FileAccessMode a1, Teigha.Core.FileShareMode a2, Teigha.Core.FileCreationDisposition a3) { return default; }
  }
}
