// Stand-in for the part of the Teigha/ODA DGN binding (Teigha.TG) that part 070 does not hold; compiled into 070.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// return empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TG {
  public partial class OdGiAuxDataForDgDatabase : Teigha.Core.OdRxObject {
    private HandleRef swigCPtr;
    public OdGiAuxDataForDgDatabase(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdGiAuxDataForDgDatabase obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
  }
}
