// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers; the engine is not rebuilt: members return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  public partial class OdDbBaseHostAppServices : Teigha.Core.OdRxObject {
    protected HandleRef swigCPtr;
    public OdDbBaseHostAppServices(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdDbBaseHostAppServices obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    /// <summary>
    /// In this stub every method below returns null, zero or its type's default, or does nothing,
    /// while the Teigha wrapper hands each call to the engine's native host services object and
    /// returns what that gives.
    /// </summary>
    public virtual string program() { return default; }
    public virtual string product() { return default; }
    public virtual string companyName() { return default; }
    public virtual Teigha.Core.ProdIdCode prodcode() { return default; }
    public virtual string releaseMajorMinorString() { return default; }
    public virtual int releaseMajorVersion() { return default; }
    public virtual int releaseMinorVersion() { return default; }
    public virtual string versionString() { return default; }
    public virtual string getErrorDescription(uint a0) { return default; }
    public virtual Teigha.Core.OdDbUndoController newUndoController() { return default; }
    public virtual void auditPrintReport(Teigha.Core.OdAuditInfo a0, string a1, int a2) { }
    public virtual string getAlternateFontName() { return default; }
    public virtual string getFontMapFileName() { return default; }
    public virtual string getPreferableFont(string a0, Teigha.Core.OdFontType a1) { return default; }
    public virtual string getSubstituteFont(string a0, Teigha.Core.OdFontType a1) { return default; }
    public virtual string getSubstituteFontByChar(Teigha.Core.OdFont a0, char a1, Teigha.Core.OdRxObject a2) { return default; }
    public virtual bool getSystemFontFolders(Teigha.Core.OdStringArray a0) { return default; }
    public virtual void collectFilePathsInDirectory(Teigha.Core.OdStringArray a0, string a1, string a2) { }
    public virtual void collectFilePathsInDirectory(Teigha.Core.OdStringArray a0, string a1) { }
    public virtual string fileDialog(int a0, string a1, string a2, string a3, string a4) { return default; }
    public virtual string fileDialog(int a0, string a1, string a2, string a3) { return default; }
    public virtual string fileDialog(int a0, string a1, string a2) { return default; }
    public virtual string fileDialog(int a0, string a1) { return default; }
    public virtual string fileDialog(int a0) { return default; }
    public enum FindFileHint {
      kDefault,
      kFontFile,
      kCompiledShapeFile,
      kTrueTypeFontFile,
      kEmbeddedImageFile,
      kXRefDrawing,
      kPatternFile,
      kTXApplication,
      kFontMapFile,
      kUnderlayFile,
      kTextureMapFile,
      kPhotometricWebFile,
    }
  }
}
