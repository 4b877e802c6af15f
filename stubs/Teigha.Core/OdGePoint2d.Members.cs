// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers; the engine is not rebuilt: members return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  partial class OdGePoint2d {
    public Teigha.Core.OdGeVector2d asVector() { return default; }
    public static Teigha.Core.OdGePoint2d operator +(Teigha.Core.OdGePoint2d a, Teigha.Core.OdGeVector2d b) { return default; }
    public OdGePoint2d() : this(IntPtr.Zero, true) { }
  }
}
