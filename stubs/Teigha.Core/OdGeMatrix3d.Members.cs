// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers; the engine is not rebuilt: members return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  partial class OdGeMatrix3d {
    public Teigha.Core.OdGeMatrix3d inverse() { return default; }
    public static Teigha.Core.OdGeMatrix3d kIdentity { get; set; }
    public Teigha.Core.OdGeMatrix3d preMultBy(Teigha.Core.OdGeMatrix3d a0) { return default; }
    public Teigha.Core.OdGeMatrix3d setToIdentity() { return default; }
    public static Teigha.Core.OdGeMatrix3d operator *(Teigha.Core.OdGeMatrix3d a, Teigha.Core.OdGeMatrix3d b) { return default; }
    public double this[int a0, int a1] { get { return default; } set { } }
    public Teigha.Core.OdGeMatrix3d postMultBy(object a0) { return default; }
  }
}
