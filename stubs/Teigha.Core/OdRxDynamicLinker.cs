// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers; the engine is not rebuilt: members return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  public partial class OdRxDynamicLinker : Teigha.Core.OdRxObject {
    private HandleRef swigCPtr;
    public OdRxDynamicLinker(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdRxDynamicLinker obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public bool unloadModule(string a0) { return default; }
    public Teigha.Core.OdRxModule getModule(string a0) { return default; }
    public Teigha.Core.OdRxModule loadModule(string a0) { return default; }
    public Teigha.Core.OdRxModule loadApp(string a0) { return default; }
  }
}
