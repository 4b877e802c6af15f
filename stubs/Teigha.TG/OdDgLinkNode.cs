// Stand-in for the part of the Teigha/ODA DGN binding (Teigha.TG) that part 070 does not hold; compiled into 070.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// return empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TG {
  public partial class OdDgLinkNode : Teigha.Core.OdRxObject {
    private HandleRef swigCPtr;
    public OdDgLinkNode(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdDgLinkNode obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public virtual string getName() { return default; }
    public virtual void setName(string a0) { }
    public virtual bool getValidFlag() { return default; }
    public virtual bool clone(ref Teigha.TG.OdDgLinkNode a0) { return default; }
    public virtual bool isEqual(Teigha.TG.OdDgLinkNode a0) { return default; }
    public virtual Teigha.TG.OdDgLinkNode.OdDgLinkNodeType getType() { return default; }
    public enum OdDgLinkNodeType {
    }
  }
}
