// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers; the engine is not rebuilt: members return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  partial class OdRxClass {
    public string dxfName() { return default; }
    public void addX(Teigha.Core.OdRxClass a0, Teigha.Core.OdRxObject a1) { }
    public void delX(Teigha.Core.OdRxClass a0) { }
  }
}
