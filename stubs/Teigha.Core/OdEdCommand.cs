// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers; the engine is not rebuilt: members return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  public class OdEdCommand : Teigha.Core.OdRxObject {
    private HandleRef swigCPtr;
    public OdEdCommand(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdEdCommand obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public virtual string groupName() { return default; }
    public virtual string globalName() { return default; }
    public virtual void execute(Teigha.Core.OdEdCommandContext a0) { }
    public OdEdCommand() : this(IntPtr.Zero, true) { }
    public static Teigha.Core.OdEdCommand cast(Teigha.Core.OdRxObject a0) { return default; }
  }
}
