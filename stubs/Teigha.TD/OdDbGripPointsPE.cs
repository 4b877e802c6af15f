// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// return empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  public class OdDbGripPointsPE : Teigha.Core.OdRxObject {
    private HandleRef swigCPtr;
    public OdDbGripPointsPE(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdDbGripPointsPE obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public virtual Teigha.Core.OdResult getOsnapPoints(Teigha.TD.OdDbEntity a0, Teigha.Core.OsnapMode a1, System.IntPtr a2, Teigha.Core.OdGePoint3d a3, Teigha.Core.OdGePoint3d a4, Teigha.Core.OdGeMatrix3d a5, Teigha.Core.OdGePoint3dArray a6) { return default; }
    public virtual Teigha.Core.OdResult getOsnapPoints(Teigha.TD.OdDbEntity a0, Teigha.Core.OsnapMode a1, System.IntPtr a2, Teigha.Core.OdGePoint3d a3, Teigha.Core.OdGePoint3d a4, Teigha.Core.OdGeMatrix3d a5, Teigha.Core.OdGePoint3dArray a6, Teigha.Core.OdGeMatrix3d a7) { return default; }
    public virtual Teigha.Core.OdResult getGripPointsAtSubentPath(Teigha.TD.OdDbEntity a0, Teigha.TD.OdDbFullSubentPath a1, Teigha.TD.OdDbGripDataPtrArray a2, double a3, int a4, Teigha.Core.OdGeVector3d a5, uint a6) { return default; }
    public static Teigha.Core.OdRxClass desc() { return Teigha.Core.OdRxClass.Of(typeof(OdDbGripPointsPE)); }
    public OdDbGripPointsPE() : this(IntPtr.Zero, true) { }
  }
}
