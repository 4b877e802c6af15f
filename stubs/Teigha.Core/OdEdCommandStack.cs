// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers; the engine is not rebuilt: members return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  public class OdEdCommandStack : Teigha.Core.OdRxObject {
    private HandleRef swigCPtr;
    public OdEdCommandStack(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdEdCommandStack obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public void addCommand(Teigha.Core.OdEdCommand a0) { }
    public Teigha.Core.OdEdCommand lookupCmd(string a0) { return default; }
    public void executeCommand(Teigha.Core.OdEdCommand a0, Teigha.Core.OdRxObject a1) { }
    public void executeCommand(string a0, Teigha.Core.OdRxObject a1) { }
    public Teigha.Core.OdRxIterator newIterator() { return default; }
  }
}
