// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers; the engine is not rebuilt: members return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  public class PDFExportParams : IDisposable {
    public void Dispose() { }
    public void setLayouts(Teigha.Core.OdStringArray a0) { }
    public Teigha.Core.OdGsPageParamsArray pageParams() { return default; }
    public void setDatabase(Teigha.Core.OdRxObject a0) { }
    public void setOutput(Teigha.Core.OdStreamBuf a0) { }
    public void setTitle(string a0) { }
    public void setAuthor(string a0) { }
    public void setSubject(string a0) { }
    public void setKeywords(string a0) { }
    public void setCreator(string a0) { }
    public void setProducer(string a0) { }
    public uint[] Palette { get; set; }
    public void setBackground(uint a0) { }
    public void setHatchDPI(ushort a0) { }
    public void setGeomDPI(ushort a0) { }
    public void setColorImagesDPI(ushort a0) { }
    public void setExportFlags(Teigha.Core.PDFExportParams.PDFExportFlags a0) { }
    public void setSearchableTextType(Teigha.Core.PDFExportParams.SearchableTextType a0) { }
    public enum PDFExportVersions { kPDFv1_4, kPDFv1_5 }
    public void setVersion(object a0) { }
    public void setUseViewExtents(object a0) { }
    public void setSolidHatchesExportType(object a0) { }
    public void setGradientHatchesExportType(object a0) { }
    public void setOtherHatchesExportType(object a0) { }
    public void setBWImagesDPI(object a0) { }
    public void setImageCropping(object a0) { }
    public void setDCTCompression(object a0) { }
    public void setDCTQuality(object a0) { }
    public enum PDFExportFlags {
    }
    public enum SearchableTextType {
      kTTF,
      kNoSearch,
    }
  }
}
