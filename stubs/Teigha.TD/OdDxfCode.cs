// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// the code walks on a drawing answer from the engine stand-in's objects (DxfEngine.cs), the others return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  public partial class OdDxfCode : Teigha.Core.OdRxObject {
    private HandleRef swigCPtr;
    public OdDxfCode(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdDxfCode obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    // The value type of a DXF group code, by the ranges of the DXF format.
    public static Teigha.TD.OdDxfCode.Type _getType(int a0) {
      if (a0 == 8) return Type.LayerName;
      if (a0 == 2 || a0 == 3 || a0 == 6 || a0 == 7) return Type.Name;
      if (a0 < 10 || (a0 >= 300 && a0 < 310) || (a0 >= 1000 && a0 < 1004)) return Type.String;
      if (a0 < 19 || (a0 >= 110 && a0 < 113) || (a0 >= 1010 && a0 < 1014)) return Type.Point;
      if (a0 >= 50 && a0 < 60) return Type.Angle;
      if (a0 < 60 || (a0 >= 110 && a0 < 150) || (a0 >= 460 && a0 < 470) || (a0 >= 1040 && a0 < 1060)) return Type.Double;
      if (a0 < 80 || (a0 >= 170 && a0 < 180) || (a0 >= 400 && a0 < 410) || a0 == 1070) return Type.Integer16;
      if ((a0 >= 90 && a0 < 100) || (a0 >= 420 && a0 < 430) || a0 == 1071) return Type.Integer32;
      if (a0 >= 160 && a0 < 170) return Type.Integer64;
      if (a0 >= 280 && a0 < 290) return Type.Integer8;
      if (a0 >= 290 && a0 < 300) return Type.Bool;
      if ((a0 >= 310 && a0 < 320) || a0 == 1004) return Type.BinaryChunk;
      if (a0 >= 320 && a0 < 330) return Type.Handle;
      if (a0 >= 330 && a0 < 340) return Type.SoftPointerId;
      if (a0 >= 340 && a0 < 350) return Type.HardPointerId;
      if (a0 >= 350 && a0 < 360) return Type.SoftOwnershipId;
      if (a0 >= 360 && a0 < 370) return Type.HardOwnershipId;
      return Type.String;
    }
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
