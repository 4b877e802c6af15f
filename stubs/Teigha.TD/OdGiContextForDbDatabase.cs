// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// return empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  public partial class OdGiContextForDbDatabase : Teigha.Core.OdGiContext {
    private HandleRef swigCPtr;
    public OdGiContextForDbDatabase(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdGiContextForDbDatabase obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public static Teigha.TD.OdGiContextForDbDatabase createObject() { return default; }
    public void setDatabase(Teigha.TD.OdDbDatabase a0) { }
    public void setPlotGeneration(bool a0) { }
  }
}
