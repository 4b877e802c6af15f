// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// the code walks on a drawing answer from the engine stand-in's objects (DxfEngine.cs), the others return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  partial class OdDbCircle {
    public Teigha.Core.OdGePoint3d center() { return E.Point(10); }
    public double radius() { return E.Num(40); }
    public static Teigha.TD.OdDbCircle cast(Teigha.TD.OdDbObject a0) { return default; }
    public static Teigha.Core.OdRxClass desc() { return Teigha.Core.OdRxClass.Of(typeof(OdDbCircle)); }
  }
}
