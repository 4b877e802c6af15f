// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers; the engine is not rebuilt: members return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  public class Dwf3dExportParams {
    public void setDatabase(Teigha.Core.OdRxObject a0) { }
    public void setDwfFileName(string a0) { }
    public void setXSize(int a0) { }
    public void setYSize(int a0) { }
    public void setTitle(string a0) { }
    public uint[] Palette { get; set; }
    public void setBackground(uint a0) { }
  }
}
