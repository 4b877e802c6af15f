// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// the code walks on a drawing answer from the engine stand-in's objects (DxfEngine.cs), the others return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  partial class OdResBuf {
    public void setInt32(int a0) { Rb.Value = (long)a0; }
    public void setDouble(double a0) { Rb.Value = a0; }
    public void setObjectId(Teigha.TD.OdDbObjectId a0) { }
    public void setPoint2d(Teigha.Core.OdGePoint2d a0) { Rb.Value = new[] { a0.x, a0.y }; }
    public long getInt64() { return System.Convert.ToInt64(V); }
  }
}
