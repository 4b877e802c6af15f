// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers; the engine is not rebuilt: members return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  public class DwExportParams : IDisposable {
    public void Dispose() { }
    public void setDatabase(Teigha.Core.OdRxObject a0) { }
    public void setDwfFileName(string a0) { }
    public uint[] Palette { get; set; }
    public void setInkedArea(bool a0) { }
    public void setColorMapOptimize(bool a0) { }
    public void setExportInvisibleText(bool a0) { }
    public void setForceInitialViewToExtents(bool a0) { }
    public Teigha.Core.DwfPageDataArray pageData() { return default; }
    public void setFormat(Teigha.Core.DW_FORMAT a0) { }
    public void setVersion(Teigha.Core.DwfVersion a0) { }
    public void setPageData(Teigha.Core.DwfPageDataArray a0) { }
    public void setBackground(uint a0) { }
    public void setLineweightScale(double a0) { }
    public void setXSize(int a0) { }
    public void setYSize(int a0) { }
  }
}
