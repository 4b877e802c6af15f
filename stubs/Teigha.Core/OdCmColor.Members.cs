// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers; the engine is not rebuilt: members return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  partial class OdCmColor {
    public void setColorIndex(ushort a0) { }
    public void setRGB(int a0, int a1, int a2) { }
    public bool isByLayer() { return default; }
    public bool isByBlock() { return default; }
    public void setColorIndex(int a0) { }
    public Teigha.Core.OdCmEntityColor entityColor() { return default; }
  }
}
