// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers; the engine is not rebuilt: members return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  partial class OdGiSubEntityTraits {
    public void setColor(ushort a0) { }
    public void setTrueColor(Teigha.Core.OdCmEntityColor a0) { }
    public void setTransparency(Teigha.Core.OdCmTransparency a0) { }
    public void setColor(int a0) { }
    public void setFillType(Teigha.Core.OdGiFillType a0) { }
    public void setMaterial(Teigha.Core.OdRxObject a0) { }
  }
}
