// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers; the engine is not rebuilt: members return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  partial class OdGeVector2d {
    public static Teigha.Core.OdGeVector2d operator /(Teigha.Core.OdGeVector2d a, double b) { return default; }
    public System.IntPtr x { get; set; }
    public bool y { get; set; }
    public OdGeVector2d(float a0, float a1) { }
  }
}
