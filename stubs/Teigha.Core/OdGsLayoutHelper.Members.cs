// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers; the engine is not rebuilt: members return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  partial class OdGsLayoutHelper {
    public int numViews() { return default; }
    public Teigha.Core.OdGsView viewAt(int a0) { return default; }
    public void onSize(Teigha.Core.OdGsDCRect a0) { }
    public void update() { }
    public Teigha.Core.OdRxDictionary properties() { return default; }
    public void setLogicalPalette(uint[] a0, int a1) { }
    public void setBackgroundColor(int a0) { }
    public Teigha.Core.OdGiContext userGiContext() { return default; }
    public Teigha.Core.OdGsDevice underlyingDevice() { return default; }
    public uint getBackgroundColor() { return default; }
  }
}
