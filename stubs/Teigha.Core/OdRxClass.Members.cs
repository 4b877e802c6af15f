// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers; the engine is not rebuilt: members return
// empty handles and default values, except the protocol extensions, which the class object keeps.
using System;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  partial class OdRxClass {
    public string dxfName() { return default; }
    public void addX(Teigha.Core.OdRxClass a0, Teigha.Core.OdRxObject a1) { C.Extensions[getCPtr(a0).Handle] = a1; }
    public void delX(Teigha.Core.OdRxClass a0) { C.Extensions.Remove(getCPtr(a0).Handle); }
  }
}
