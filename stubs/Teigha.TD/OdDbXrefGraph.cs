// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// return empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  public partial class OdDbXrefGraph : Teigha.Core.OdRxObject {
    private HandleRef swigCPtr;
    public OdDbXrefGraph(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdDbXrefGraph obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public OdDbXrefGraph() : this(IntPtr.Zero, true) { }
    public static void getFrom(Teigha.TD.OdDbDatabase a0, Teigha.TD.OdDbXrefGraph a1) { }
    public int numNodes() { return default; }
    public Teigha.TD.OdDbXrefGraphNode xrefNode(int a0) { return default; }
  }
}
