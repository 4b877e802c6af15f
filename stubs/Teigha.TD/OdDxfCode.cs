// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// return empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  public partial class OdDxfCode : Teigha.Core.OdRxObject {
    private HandleRef swigCPtr;
    public OdDxfCode(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdDxfCode obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public static Teigha.TD.OdDxfCode.Type _getType(int a0) { return default; }
    public enum Type {
      Name,
      String,
      LayerName,
      Bool,
      Integer8,
      Integer16,
      Integer32,
      Integer64,
      Double,
      Angle,
      Point,
      BinaryChunk,
      Handle,
      ObjectId,
      SoftPointerId,
      HardPointerId,
      SoftOwnershipId,
      HardOwnershipId,
    }
  }
}
