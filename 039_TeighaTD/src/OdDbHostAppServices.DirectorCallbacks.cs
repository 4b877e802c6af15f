/*
 * Passes calls from native code on to the overridable managed methods of OdDbHostAppServices and
 * hands their results back. Each private handler takes the native arguments, wraps object pointers
 * in managed wrappers, casts ints to the enum types the managed method declares, and calls that
 * method. An object result goes back as its raw handle through getCPtr(...).Handle. Handlers with
 * a __SWIG_n suffix belong to one overloaded method and differ only in how many trailing arguments
 * they pass on. The swigMethodTypes arrays hold the managed parameter types of each callback and
 * the numbered delegates hold its native signature. No handler keeps state between calls.
 */
namespace Teigha.TD {
    
    public  partial class OdDbHostAppServices : Teigha.Core.OdDbBaseHostAppServices {
    
    // Director callback handlers
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)]
    private string SwigDirectorMethodfileDialog__SWIG_1(int flags, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string dialogCaption, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string defExt, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string defFilename) {
      // The numbered fileDialog callbacks each drop trailing arguments and call the matching
      // shorter managed overload, so the managed defaults apply to whatever the native caller left
      // out.
      return fileDialog(flags, dialogCaption, defExt, defFilename);
    }
    
    /// <summary>
    /// Three-argument fileDialog, matching delegate 34 and swigMethodTypes34 (int, string, string).
    /// defFilename is not passed, so the three-parameter managed overload decides it.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)]
    private string SwigDirectorMethodfileDialog__SWIG_2(int flags, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string dialogCaption, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string defExt) {
      return fileDialog(flags, dialogCaption, defExt);
    }
    
    /// <summary>
    /// Two-argument form, matching delegate 35 and swigMethodTypes35. Only flags and caption cross
    /// over; the managed overload supplies the rest.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)]
    private string SwigDirectorMethodfileDialog__SWIG_3(int flags, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string dialogCaption) {
      return fileDialog(flags, dialogCaption);
    }
    
    /// <summary>
    /// Flags-only form, matching delegate 36 and swigMethodTypes36. The one-parameter managed
    /// overload decides caption, extension and filename.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)]
    private string SwigDirectorMethodfileDialog__SWIG_4(int flags) {
      return fileDialog(flags);
    }
    
    /// <summary>
    /// Full gsBitmapDevice form, matching delegate 37 and swigMethodTypes37 (OdRxObject,
    /// OdRxObject, uint). Both pointers are requested as OdRxObject, the type that array declares
    /// for them. flags passes through as uint with no cast.
    /// </summary>
    private global::System.IntPtr SwigDirectorMethodgsBitmapDevice__SWIG_0(global::System.IntPtr pViewObj, global::System.IntPtr pDb, uint flags) {
      // Each native pointer is wrapped with false before the override runs. If the override
      // returns null, SWIG's getCPtr yields a zero handle, so native code receives a null device.
      return Teigha.Core.OdGsDevice.getCPtr(gsBitmapDevice(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject),pViewObj,false), Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject),pDb,false), flags)).Handle;
    }
    
    /// <summary>
    /// Drops flags; matches delegate 38 and swigMethodTypes38. The same two wrappers are built as
    /// in the full form.
    /// </summary>
    private global::System.IntPtr SwigDirectorMethodgsBitmapDevice__SWIG_1(global::System.IntPtr pViewObj, global::System.IntPtr pDb) {
      return Teigha.Core.OdGsDevice.getCPtr(gsBitmapDevice(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject),pViewObj,false), Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject),pDb,false))).Handle;
    }
    
    /// <summary>
    /// Only the view object crosses over; matches delegate 39 and swigMethodTypes39.
    /// </summary>
    private global::System.IntPtr SwigDirectorMethodgsBitmapDevice__SWIG_2(global::System.IntPtr pViewObj) {
      return Teigha.Core.OdGsDevice.getCPtr(gsBitmapDevice(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject),pViewObj,false))).Handle;
    }
    
    /// <summary>
    /// No arguments reach the managed side; matches delegate 40 and the empty swigMethodTypes40.
    /// Only the returned device handle goes back.
    /// </summary>
    private global::System.IntPtr SwigDirectorMethodgsBitmapDevice__SWIG_3() {
      return Teigha.Core.OdGsDevice.getCPtr(gsBitmapDevice()).Handle;
    }
    
    /// <summary>
    /// Matches delegate 41. The override's string goes back as UTF-16 through the return attribute,
    /// with no other conversion here.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)]
    private string SwigDirectorMethodgetTempPath() {
      return getTempPath();
    }
    
    /// <summary>
    /// Matches delegate 42 and swigMethodTypes42. That array lists MultiThreadedMode rather than
    /// int, so the override is matched by its enum parameter even though native code passes an int.
    /// </summary>
    private int SwigDirectorMethodnumThreads(int mtMode) {
      // The native mode arrives as an int and is cast to the enum without a range check, and the
      // result is narrowed back to int for the native side.
      return (int)numThreads((Teigha.Core.MultiThreadedMode)mtMode);
    }
    
    /// <summary>
    /// Matches delegate 43 and swigMethodTypes43. The int returned to native code is getEnv's
    /// result cast to int.
    /// </summary>
    private int SwigDirectorMethodgetEnv([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string varName, ref global::System.IntPtr value) {
      // A zero pointer yields a null string here, so overrides of getEnv must accept a null ref
      // value.
      string valueSwigStr = global::System.Runtime.InteropServices.Marshal.PtrToStringUni(value);
      // Holds the reference read from the buffer for the check in finally. The check uses string
      // !=, which compares contents, so an override that assigns an equal but distinct string also
      // leaves value unchanged. Because the check sits in finally, a value changed before getEnv
      // throws is still written back.
      string valueSwigRef = valueSwigStr;
      // The text is read as UTF-16 from the native buffer, and a new CoTaskMem buffer is allocated
      // only when getEnv leaves the text different from what was read, so an override that does
      // not touch the value causes no allocation.
      try { return (int)getEnv(varName, ref valueSwigStr); } finally { if (valueSwigStr != valueSwigRef) value = global::System.Runtime.InteropServices.Marshal.StringToCoTaskMemUni(valueSwigStr); }
    }
    
    /// <summary>
    /// Matches delegate 44 and swigMethodTypes44. Both strings arrive as UTF-16 and reach setEnv
    /// unchanged. Its result is cast to int for native code.
    /// </summary>
    private int SwigDirectorMethodsetEnv([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string varName, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string newValue) {
      return (int)setEnv(varName, newValue);
    }
    
    /// <summary>
    /// Matches delegate 45 and swigMethodTypes45, which lists UserNameFormat. The override is
    /// therefore found by the enum type, while native code sees the parameter as an int.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)]
    private string SwigDirectorMethodgetAppUserName__SWIG_0(int unFormat) {
      // The int from native code is cast to UserNameFormat as is, so values outside the enum reach
      // the override unchanged.
      return getAppUserName((Teigha.Core.UserNameFormat)unFormat);
    }
    
    /// <summary>
    /// Parameterless form, matching delegate 46 and the empty swigMethodTypes46. The name format is
    /// left to the managed overload.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)]
    private string SwigDirectorMethodgetAppUserName__SWIG_1() {
      return getAppUserName();
    }
    
    /// <summary>
    /// Matches delegate 47 and the empty swigMethodTypes47. The OdRxClass from databaseClass goes
    /// back as its handle.
    /// </summary>
    private global::System.IntPtr SwigDirectorMethoddatabaseClass() {
      return Teigha.Core.OdRxClass.getCPtr(databaseClass()).Handle;
    }
    
    /// <summary>
    /// Matches delegate 48 and swigMethodTypes48 (bool, MeasurementValue). createDefault crosses as
    /// a plain bool.
    /// </summary>
    private global::System.IntPtr SwigDirectorMethodcreateDatabase__SWIG_0(bool createDefault, int measurement) {
      // The measurement int is cast to MeasurementValue without validation. A null database from
      // the override becomes a zero pointer for native code.
      return OdDbDatabase.getCPtr(createDatabase(createDefault, (Teigha.Core.MeasurementValue)measurement)).Handle;
    }
    
    /// <summary>
    /// Matches delegate 49 and swigMethodTypes49. The measurement is left to the one-parameter
    /// createDatabase.
    /// </summary>
    private global::System.IntPtr SwigDirectorMethodcreateDatabase__SWIG_1(bool createDefault) {
      return OdDbDatabase.getCPtr(createDatabase(createDefault)).Handle;
    }
    
    /// <summary>
    /// Matches the empty swigMethodTypes50. Both createDefault and measurement are left to the
    /// parameterless createDatabase.
    /// </summary>
    private global::System.IntPtr SwigDirectorMethodcreateDatabase__SWIG_2() {
      return OdDbDatabase.getCPtr(createDatabase()).Handle;
    }
    
    /// <summary>
    /// First of four stream-based readFile forms (swigMethodTypes51 to 54). Each later form drops
    /// one more trailing argument: first password, then partialLoad, then allowCPConversion.
    /// </summary>
    private global::System.IntPtr SwigDirectorMethodreadFile__SWIG_0(global::System.IntPtr pStreamBuf, bool allowCPConversion, bool partialLoad, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string password) {
      // The stream wrapper is created through the universal factory with typeof(OdStreamBuf) and
      // then cast, so the override always sees it typed as OdStreamBuf.
      return OdDbDatabase.getCPtr(readFile((Teigha.Core.OdStreamBuf)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdStreamBuf),pStreamBuf,false), allowCPConversion, partialLoad, password)).Handle;
    }
    
    /// <summary>
    /// Drops password; matches swigMethodTypes52. The stream is wrapped the same way as in the full
    /// form.
    /// </summary>
    private global::System.IntPtr SwigDirectorMethodreadFile__SWIG_1(global::System.IntPtr pStreamBuf, bool allowCPConversion, bool partialLoad) {
      return OdDbDatabase.getCPtr(readFile((Teigha.Core.OdStreamBuf)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdStreamBuf),pStreamBuf,false), allowCPConversion, partialLoad)).Handle;
    }
    
    /// <summary>
    /// Drops partialLoad as well; matches swigMethodTypes53.
    /// </summary>
    private global::System.IntPtr SwigDirectorMethodreadFile__SWIG_2(global::System.IntPtr pStreamBuf, bool allowCPConversion) {
      return OdDbDatabase.getCPtr(readFile((Teigha.Core.OdStreamBuf)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdStreamBuf),pStreamBuf,false), allowCPConversion)).Handle;
    }
    
    /// <summary>
    /// Stream only; matches swigMethodTypes54. Code-page conversion, partial load and password come
    /// from the one-parameter readFile.
    /// </summary>
    private global::System.IntPtr SwigDirectorMethodreadFile__SWIG_3(global::System.IntPtr pStreamBuf) {
      return OdDbDatabase.getCPtr(readFile((Teigha.Core.OdStreamBuf)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdStreamBuf),pStreamBuf,false))).Handle;
    }
    
    /// <summary>
    /// Recovery forms match swigMethodTypes55 to 57. The stream goes through the universal factory,
    /// but the audit info is built directly with new OdDbAuditInfo(pointer, false).
    /// </summary>
    private global::System.IntPtr SwigDirectorMethodrecoverFile__SWIG_0(global::System.IntPtr pStreamBuf, global::System.IntPtr pAuditInfo, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string password) {
      // A zero audit pointer is passed on as null rather than wrapped, so recoverFile overrides
      // must accept a null audit info.
      return OdDbDatabase.getCPtr(recoverFile((Teigha.Core.OdStreamBuf)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdStreamBuf),pStreamBuf,false), (pAuditInfo == global::System.IntPtr.Zero) ? null : new OdDbAuditInfo(pAuditInfo, false), password)).Handle;
    }
    
    /// <summary>
    /// Same zero check on pAuditInfo as the three-argument form, without a password.
    /// </summary>
    private global::System.IntPtr SwigDirectorMethodrecoverFile__SWIG_1(global::System.IntPtr pStreamBuf, global::System.IntPtr pAuditInfo) {
      return OdDbDatabase.getCPtr(recoverFile((Teigha.Core.OdStreamBuf)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdStreamBuf),pStreamBuf,false), (pAuditInfo == global::System.IntPtr.Zero) ? null : new OdDbAuditInfo(pAuditInfo, false))).Handle;
    }
    
    /// <summary>
    /// Stream only; matches swigMethodTypes57. No audit info argument is passed on at all.
    /// </summary>
    private global::System.IntPtr SwigDirectorMethodrecoverFile__SWIG_2(global::System.IntPtr pStreamBuf) {
      return OdDbDatabase.getCPtr(recoverFile((Teigha.Core.OdStreamBuf)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdStreamBuf),pStreamBuf,false))).Handle;
    }
    
    /// <summary>
    /// Filename-based readFile forms match swigMethodTypes58 to 62. In place of the stream pointer
    /// they take a UTF-16 path, and they carry a share mode between partialLoad and password.
    /// </summary>
    private global::System.IntPtr SwigDirectorMethodreadFile__SWIG_4([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string filename, bool allowCPConversion, bool partialLoad, int shareMode, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string password) {
      // shareMode is cast from int to FileShareMode unchecked. The filename and password arrive as
      // UTF-16 strings.
      return OdDbDatabase.getCPtr(readFile(filename, allowCPConversion, partialLoad, (Teigha.Core.FileShareMode)shareMode, password)).Handle;
    }
    
    /// <summary>
    /// Drops password; matches swigMethodTypes59. The share mode is still cast from int.
    /// </summary>
    private global::System.IntPtr SwigDirectorMethodreadFile__SWIG_5([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string filename, bool allowCPConversion, bool partialLoad, int shareMode) {
      return OdDbDatabase.getCPtr(readFile(filename, allowCPConversion, partialLoad, (Teigha.Core.FileShareMode)shareMode)).Handle;
    }
    
    /// <summary>
    /// Drops the share mode as well; matches swigMethodTypes60.
    /// </summary>
    private global::System.IntPtr SwigDirectorMethodreadFile__SWIG_6([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string filename, bool allowCPConversion, bool partialLoad) {
      return OdDbDatabase.getCPtr(readFile(filename, allowCPConversion, partialLoad)).Handle;
    }
    
    /// <summary>
    /// Keeps only filename and allowCPConversion; matches swigMethodTypes61.
    /// </summary>
    private global::System.IntPtr SwigDirectorMethodreadFile__SWIG_7([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string filename, bool allowCPConversion) {
      return OdDbDatabase.getCPtr(readFile(filename, allowCPConversion)).Handle;
    }
    
    /// <summary>
    /// Path only; matches swigMethodTypes62, the single-string signature.
    /// </summary>
    private global::System.IntPtr SwigDirectorMethodreadFile__SWIG_8([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string filename) {
      return OdDbDatabase.getCPtr(readFile(filename)).Handle;
    }
    
    /// <summary>
    /// Matches swigMethodTypes63 (OdResult, OdDbObjectId). warningOb is cast from int to OdResult
    /// as is, so any int native code sends reaches warning1.
    /// </summary>
    private void SwigDirectorMethodwarning1(int warningOb, global::System.IntPtr objectId) {

// The object id is wrapped with the flag set to true, unlike the false used for OdError and the
// database wrappers below, so the two kinds of wrapper are built with different settings.
warning1((Teigha.Core.OdResult)warningOb, new OdDbObjectId(objectId, true));
    }
    
    /// <summary>
    /// Matches swigMethodTypes64. warnVisGroup carries no LPWStr attribute here or in delegates 16
    /// and 18. It therefore uses the default string marshalling, not the explicit UTF-16 used for
    /// the other strings in this class.
    /// </summary>
    private void SwigDirectorMethodwarning(string warnVisGroup, int warningOb, global::System.IntPtr objectId) {

// The same OdResult cast and object-id wrapping as warning1, with the group string passed first.
warning(warnVisGroup, (Teigha.Core.OdResult)warningOb, new OdDbObjectId(objectId, true));
    }
    
    /// <summary>
    /// Matches swigMethodTypes65, whose single OdError entry is the type of this wrapper.
    /// </summary>
    private void SwigDirectorMethodwarning2(global::System.IntPtr err) {

// The error object is wrapped with false, so this wrapper is not created with the same setting as
// the object ids in warning and warning1.
warning2(new Teigha.Core.OdError(err, false));
    }
    
    /// <summary>
    /// Matches swigMethodTypes66. warnVisGroup again has no LPWStr attribute, unlike most strings
    /// here.
    /// </summary>
    private void SwigDirectorMethodwarning3(string warnVisGroup, global::System.IntPtr err) {

warning3(warnVisGroup, new Teigha.Core.OdError(err, false));
    }
    
    /// <summary>
    /// Matches the empty swigMethodTypes67. The bool from doFullCRCCheck goes back unchanged.
    /// </summary>
    private bool SwigDirectorMethoddoFullCRCCheck() {
      return doFullCRCCheck();
  }

  
    /// <summary>
    /// Matches swigMethodTypes68. The validator goes back as its handle through getCPtr.
    /// </summary>
    private global::System.IntPtr SwigDirectorMethodplotSettingsValidator() {
      return OdDbPlotSettingsValidator.getCPtr(plotSettingsValidator()).Handle;
    }
    
    /// <summary>
    /// Matches swigMethodTypes69. The pattern manager goes back as its handle.
    /// </summary>
    private global::System.IntPtr SwigDirectorMethodpatternManager() {
      return OdHatchPatternManager.getCPtr(patternManager()).Handle;
    }
    
    /// <summary>
    /// Matches delegate 70 and swigMethodTypes70. The bool result is returned directly; password is
    /// replaced only inside the finally block.
    /// </summary>
    private bool SwigDirectorMethodgetPassword([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string dwgName, bool isXref, ref global::System.IntPtr password) {
      // A zero pointer yields a null string, so getPassword overrides must accept a null ref
      // password.
      string passwordSwigStr = global::System.Runtime.InteropServices.Marshal.PtrToStringUni(password);
      // Kept for the finally check, as in getEnv. Because string != compares contents, an equal
      // string causes no new buffer. A password changed before getPassword throws is still written
      // back.
      string passwordSwigRef = passwordSwigStr;
      // Same pattern as getEnv: the password text is read as UTF-16, and a new CoTaskMem buffer is
      // allocated only when getPassword returns a different string.
      try { return getPassword(dwgName, isXref, ref passwordSwigStr); } finally { if (passwordSwigStr != passwordSwigRef) password = global::System.Runtime.InteropServices.Marshal.StringToCoTaskMemUni(passwordSwigStr); }
    }
    
    /// <summary>
    /// Matches the empty swigMethodTypes71. The password cache goes back as its handle.
    /// </summary>
    private global::System.IntPtr SwigDirectorMethodgetPasswordCache() {
      return OdPwdCache.getCPtr(getPasswordCache()).Handle;
    }
    
    /// <summary>
    /// Matches swigMethodTypes72. Native code receives the page controller from newPageController
    /// as a handle.
    /// </summary>
    private global::System.IntPtr SwigDirectorMethodnewPageController() {
      return OdDbPageController.getCPtr(newPageController()).Handle;
    }
    
    /// <summary>
    /// Matches swigMethodTypes73. The layout manager goes back as its handle.
    /// </summary>
    private global::System.IntPtr SwigDirectorMethodlayoutManager() {
      return OdDbLayoutManager.getCPtr(layoutManager()).Handle;
    }
    
    /// <summary>
    /// Matches swigMethodTypes74. The uint passes back with no cast, unlike the int-returning
    /// handlers.
    /// </summary>
    private uint SwigDirectorMethodeducationalPlotStamp() {
      return educationalPlotStamp();
    }
    
    /// <summary>
    /// Matches the empty swigMethodTypes75.
    /// </summary>
    private global::System.IntPtr SwigDirectorMethodgetDgnHostAppServices() {
      // A null services object from the override is returned as a zero pointer.
      return Teigha.Core.OdDbBaseHostAppServices.getCPtr(getDgnHostAppServices()).Handle;
    }
    
    /// <summary>
    /// Matches swigMethodTypes76. The out arguments are forwarded directly, so the values
    /// getThumbSize assigns are the ones the native caller receives. C# requires the override to
    /// assign both before it returns.
    /// </summary>
    private void SwigDirectorMethodgetThumbSize(out uint nWidth, out uint nHeight) {

getThumbSize(out nWidth, out nHeight);
    }
    
    /// <summary>
    /// Matches swigMethodTypes77, whose single OdDbDatabase entry is the type the pointer is
    /// wrapped as.
    /// </summary>
    private global::System.IntPtr SwigDirectorMethodgetHistoryFile(global::System.IntPtr arg0) {
      // The database pointer is wrapped as OdDbDatabase before getHistoryFile is called. A null
      // stream result is returned to native code as a zero pointer.
      return Teigha.Core.OdStreamBuf.getCPtr(getHistoryFile((OdDbDatabase)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDatabase),arg0,false))).Handle;
    }
    
    /// <summary>
    /// Matches swigMethodTypes78. The string fixName returns is the only result that goes back.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)]
    private string SwigDirectorMethodfixName(global::System.IntPtr pRecord) {
      // The record is wrapped as OdDbSymbolTableRecord, and the returned string is marshalled back
      // as UTF-16.
      return fixName((OdDbSymbolTableRecord)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbSymbolTableRecord),pRecord,false));
    }
    
    
    /// <summary>
    /// Each array lists, in declaration order, the managed parameter types of one overridable
    /// method, and these types are what reflection matches an override against. The index must stay
    /// aligned with the delegate of the same number, so inserting or reordering an entry shifts
    /// every later match.
    /// </summary>
    private static global::System.Type[] swigMethodTypes0 = new global::System.Type[] { typeof(Teigha.Core.OdRxClass) };
    /// <summary>
    /// An empty array matches a parameterless override. Many callbacks share this empty signature
    /// and are told apart only by their method name.
    /// </summary>
    private static global::System.Type[] swigMethodTypes1 = new global::System.Type[] {  };
    /// <summary>
    /// Entries 2 to 4 are one method with three, two and one parameters. Delegates 2 to 4 give the
    /// same three, with the FindFileHint here arriving natively as an int hint.
    /// </summary>
    private static global::System.Type[] swigMethodTypes2 = new global::System.Type[] { typeof(string), typeof(Teigha.Core.OdRxObject), typeof(Teigha.Core.OdDbBaseHostAppServices.FindFileHint) };
    private static global::System.Type[] swigMethodTypes3 = new global::System.Type[] { typeof(string), typeof(Teigha.Core.OdRxObject) };
    private static global::System.Type[] swigMethodTypes4 = new global::System.Type[] { typeof(string) };
    private static global::System.Type[] swigMethodTypes5 = new global::System.Type[] {  };
    /// <summary>
    /// The progress meter is a managed wrapper here, while delegate 6 receives it as a raw pointer.
    /// </summary>
    private static global::System.Type[] swigMethodTypes6 = new global::System.Type[] { typeof(Teigha.Core.OdDbHostAppProgressMeter) };
    private static global::System.Type[] swigMethodTypes7 = new global::System.Type[] {  };
    private static global::System.Type[] swigMethodTypes8 = new global::System.Type[] {  };
    private static global::System.Type[] swigMethodTypes9 = new global::System.Type[] {  };
    private static global::System.Type[] swigMethodTypes10 = new global::System.Type[] {  };
    private static global::System.Type[] swigMethodTypes11 = new global::System.Type[] {  };
    private static global::System.Type[] swigMethodTypes12 = new global::System.Type[] {  };
    private static global::System.Type[] swigMethodTypes13 = new global::System.Type[] {  };
    private static global::System.Type[] swigMethodTypes14 = new global::System.Type[] {  };
    /// <summary>
    /// The message string of delegate 15; entry 16 adds the warnVisGroup string in front of it.
    /// </summary>
    private static global::System.Type[] swigMethodTypes15 = new global::System.Type[] { typeof(string) };
    private static global::System.Type[] swigMethodTypes16 = new global::System.Type[] { typeof(string), typeof(string) };
    /// <summary>
    /// OdResult entries pair with the int warningOb of delegates 17 and 18. The cast happens in the
    /// handler, not in the signature.
    /// </summary>
    private static global::System.Type[] swigMethodTypes17 = new global::System.Type[] { typeof(Teigha.Core.OdResult) };
    private static global::System.Type[] swigMethodTypes18 = new global::System.Type[] { typeof(string), typeof(Teigha.Core.OdResult) };
    /// <summary>
    /// Matches delegate 19, which takes the uint errorCode and returns a UTF-16 string.
    /// </summary>
    private static global::System.Type[] swigMethodTypes19 = new global::System.Type[] { typeof(uint) };
    private static global::System.Type[] swigMethodTypes20 = new global::System.Type[] {  };
    private static global::System.Type[] swigMethodTypes21 = new global::System.Type[] {  };
    /// <summary>
    /// The audit info is a wrapper here but a pointer in delegate 22. printDest stays an int on
    /// both sides.
    /// </summary>
    private static global::System.Type[] swigMethodTypes22 = new global::System.Type[] { typeof(Teigha.Core.OdAuditInfo), typeof(string), typeof(int) };
    /// <summary>
    /// MakeByRefType marks a ref or out parameter. Dropping it would make the signature match a
    /// by-value overload instead.
    /// </summary>
    private static global::System.Type[] swigMethodTypes23 = new global::System.Type[] { typeof(Teigha.Core.OdTtfDescriptor), typeof(string).MakeByRefType() };
    private static global::System.Type[] swigMethodTypes24 = new global::System.Type[] {  };
    private static global::System.Type[] swigMethodTypes25 = new global::System.Type[] {  };
    /// <summary>
    /// Entries 26 and 27 hold identical types, as do delegates 26 and 27. The two methods behind
    /// them can be told apart only by their index.
    /// </summary>
    private static global::System.Type[] swigMethodTypes26 = new global::System.Type[] { typeof(string), typeof(Teigha.Core.OdFontType) };
    private static global::System.Type[] swigMethodTypes27 = new global::System.Type[] { typeof(string), typeof(Teigha.Core.OdFontType) };
    /// <summary>
    /// A char entry pairs with the char unicodeChar of delegate 28, between the font and database
    /// pointers.
    /// </summary>
    private static global::System.Type[] swigMethodTypes28 = new global::System.Type[] { typeof(Teigha.Core.OdFont), typeof(char), typeof(Teigha.Core.OdRxObject) };
    /// <summary>
    /// Entries 29 to 31 take OdStringArray wrappers; delegates 29 to 31 receive them as nint.
    /// </summary>
    private static global::System.Type[] swigMethodTypes29 = new global::System.Type[] { typeof(Teigha.Core.OdStringArray) };
    private static global::System.Type[] swigMethodTypes30 = new global::System.Type[] { typeof(Teigha.Core.OdStringArray), typeof(string), typeof(string) };
    private static global::System.Type[] swigMethodTypes31 = new global::System.Type[] { typeof(Teigha.Core.OdStringArray), typeof(string) };
    /// <summary>
    /// Each entry from 32 to 36 drops the last string of the one before: filter, then defFilename,
    /// defExt and dialogCaption.
    /// </summary>
    private static global::System.Type[] swigMethodTypes32 = new global::System.Type[] { typeof(int), typeof(string), typeof(string), typeof(string), typeof(string) };
    private static global::System.Type[] swigMethodTypes33 = new global::System.Type[] { typeof(int), typeof(string), typeof(string), typeof(string) };
    private static global::System.Type[] swigMethodTypes34 = new global::System.Type[] { typeof(int), typeof(string), typeof(string) };
    private static global::System.Type[] swigMethodTypes35 = new global::System.Type[] { typeof(int), typeof(string) };
    private static global::System.Type[] swigMethodTypes36 = new global::System.Type[] { typeof(int) };
    /// <summary>
    /// The gsBitmapDevice overloads from three arguments down to one, in the same order as the
    /// SWIG_0 to SWIG_2 handlers.
    /// </summary>
    private static global::System.Type[] swigMethodTypes37 = new global::System.Type[] { typeof(Teigha.Core.OdRxObject), typeof(Teigha.Core.OdRxObject), typeof(uint) };
    private static global::System.Type[] swigMethodTypes38 = new global::System.Type[] { typeof(Teigha.Core.OdRxObject), typeof(Teigha.Core.OdRxObject) };
    private static global::System.Type[] swigMethodTypes39 = new global::System.Type[] { typeof(Teigha.Core.OdRxObject) };
    private static global::System.Type[] swigMethodTypes40 = new global::System.Type[] {  };
    private static global::System.Type[] swigMethodTypes41 = new global::System.Type[] {  };
    private static global::System.Type[] swigMethodTypes42 = new global::System.Type[] { typeof(Teigha.Core.MultiThreadedMode) };
    /// <summary>
    /// The second entry is by-ref because getEnv takes its value as ref string, which pairs with
    /// the pointer argument in delegate 43.
    /// </summary>
    private static global::System.Type[] swigMethodTypes43 = new global::System.Type[] { typeof(string), typeof(string).MakeByRefType() };
    private static global::System.Type[] swigMethodTypes44 = new global::System.Type[] { typeof(string), typeof(string) };
    private static global::System.Type[] swigMethodTypes45 = new global::System.Type[] { typeof(Teigha.Core.UserNameFormat) };
    private static global::System.Type[] swigMethodTypes46 = new global::System.Type[] {  };
    private static global::System.Type[] swigMethodTypes47 = new global::System.Type[] {  };
    /// <summary>
    /// MeasurementValue here pairs with the int measurement of delegate 48. The cast is in the
    /// createDatabase SWIG_0 handler.
    /// </summary>
    private static global::System.Type[] swigMethodTypes48 = new global::System.Type[] { typeof(bool), typeof(Teigha.Core.MeasurementValue) };
    private static global::System.Type[] swigMethodTypes49 = new global::System.Type[] { typeof(bool) };
    private static global::System.Type[] swigMethodTypes50 = new global::System.Type[] {  };
    /// <summary>
    /// The four stream-based readFile signatures, in the order of the SWIG_0 to SWIG_3 handlers.
    /// </summary>
    private static global::System.Type[] swigMethodTypes51 = new global::System.Type[] { typeof(Teigha.Core.OdStreamBuf), typeof(bool), typeof(bool), typeof(string) };
    private static global::System.Type[] swigMethodTypes52 = new global::System.Type[] { typeof(Teigha.Core.OdStreamBuf), typeof(bool), typeof(bool) };
    private static global::System.Type[] swigMethodTypes53 = new global::System.Type[] { typeof(Teigha.Core.OdStreamBuf), typeof(bool) };
    private static global::System.Type[] swigMethodTypes54 = new global::System.Type[] { typeof(Teigha.Core.OdStreamBuf) };
    /// <summary>
    /// The three recoverFile signatures, matching the SWIG_0 to SWIG_2 recovery handlers.
    /// </summary>
    private static global::System.Type[] swigMethodTypes55 = new global::System.Type[] { typeof(Teigha.Core.OdStreamBuf), typeof(OdDbAuditInfo), typeof(string) };
    private static global::System.Type[] swigMethodTypes56 = new global::System.Type[] { typeof(Teigha.Core.OdStreamBuf), typeof(OdDbAuditInfo) };
    private static global::System.Type[] swigMethodTypes57 = new global::System.Type[] { typeof(Teigha.Core.OdStreamBuf) };
    /// <summary>
    /// FileShareMode is listed as the enum type, while the handler receives it as an int shareMode.
    /// </summary>
    private static global::System.Type[] swigMethodTypes58 = new global::System.Type[] { typeof(string), typeof(bool), typeof(bool), typeof(Teigha.Core.FileShareMode), typeof(string) };
    private static global::System.Type[] swigMethodTypes59 = new global::System.Type[] { typeof(string), typeof(bool), typeof(bool), typeof(Teigha.Core.FileShareMode) };
    private static global::System.Type[] swigMethodTypes60 = new global::System.Type[] { typeof(string), typeof(bool), typeof(bool) };
    private static global::System.Type[] swigMethodTypes61 = new global::System.Type[] { typeof(string), typeof(bool) };
    private static global::System.Type[] swigMethodTypes62 = new global::System.Type[] { typeof(string) };
    /// <summary>
    /// Entries 63 to 66 are warning1, warning, warning2 and warning3 in that order, by their
    /// parameter types.
    /// </summary>
    private static global::System.Type[] swigMethodTypes63 = new global::System.Type[] { typeof(Teigha.Core.OdResult), typeof(OdDbObjectId) };
    private static global::System.Type[] swigMethodTypes64 = new global::System.Type[] { typeof(string), typeof(Teigha.Core.OdResult), typeof(OdDbObjectId) };
    private static global::System.Type[] swigMethodTypes65 = new global::System.Type[] { typeof(Teigha.Core.OdError) };
    private static global::System.Type[] swigMethodTypes66 = new global::System.Type[] { typeof(string), typeof(Teigha.Core.OdError) };
    private static global::System.Type[] swigMethodTypes67 = new global::System.Type[] {  };
    private static global::System.Type[] swigMethodTypes68 = new global::System.Type[] {  };
    private static global::System.Type[] swigMethodTypes69 = new global::System.Type[] {  };
    /// <summary>
    /// The by-ref third entry pairs getPassword's ref string with the pointer argument of delegate
    /// 70.
    /// </summary>
    private static global::System.Type[] swigMethodTypes70 = new global::System.Type[] { typeof(string), typeof(bool), typeof(string).MakeByRefType() };
    /// <summary>
    /// Entries 71 to 75 are the parameterless getPasswordCache, newPageController, layoutManager,
    /// educationalPlotStamp and getDgnHostAppServices.
    /// </summary>
    private static global::System.Type[] swigMethodTypes71 = new global::System.Type[] {  };
    private static global::System.Type[] swigMethodTypes72 = new global::System.Type[] {  };
    private static global::System.Type[] swigMethodTypes73 = new global::System.Type[] {  };
    private static global::System.Type[] swigMethodTypes74 = new global::System.Type[] {  };
    private static global::System.Type[] swigMethodTypes75 = new global::System.Type[] {  };
    /// <summary>
    /// Both sizes are by-ref to match the out parameters of getThumbSize.
    /// </summary>
    private static global::System.Type[] swigMethodTypes76 = new global::System.Type[] { typeof(uint).MakeByRefType(), typeof(uint).MakeByRefType() };
    /// <summary>
    /// The database wrapper type used by getHistoryFile.
    /// </summary>
    private static global::System.Type[] swigMethodTypes77 = new global::System.Type[] { typeof(OdDbDatabase) };
    /// <summary>
    /// The symbol table record type used by fixName; the last entry.
    /// </summary>
    private static global::System.Type[] swigMethodTypes78 = new global::System.Type[] { typeof(OdDbSymbolTableRecord) };

    /// <summary>
    /// The delegates give the native signature of each callback. nint stands in for any native
    /// object pointer, and strings marked LPWStr are marshalled as UTF-16.
    /// </summary>
    public delegate nint SwigDelegateOdDbHostAppServices_0(nint protocolClass);
    /// <summary>
    /// nint is the native-sized integer, so pointers keep their full width in 32- and 64-bit
    /// processes alike.
    /// </summary>
    public delegate nint SwigDelegateOdDbHostAppServices_1();
    /// <summary>
    /// Delegates 2 to 4 mirror entries 2 to 4: filename and result as UTF-16, pDb as a pointer, and
    /// the hint as an int.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] public delegate string SwigDelegateOdDbHostAppServices_2([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string filename, nint pDb, int hint);
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] public delegate string SwigDelegateOdDbHostAppServices_3([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string filename, nint pDb);
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] public delegate string SwigDelegateOdDbHostAppServices_4([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string filename);
    public delegate nint SwigDelegateOdDbHostAppServices_5();
    public delegate void SwigDelegateOdDbHostAppServices_6(nint meter);
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] public delegate string SwigDelegateOdDbHostAppServices_7();
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] public delegate string SwigDelegateOdDbHostAppServices_8();
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] public delegate string SwigDelegateOdDbHostAppServices_9();
    /// <summary>
    /// Int results here cross as plain 32-bit values; any enum meaning is applied on the managed
    /// side.
    /// </summary>
    public delegate int SwigDelegateOdDbHostAppServices_10();
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] public delegate string SwigDelegateOdDbHostAppServices_11();
    public delegate int SwigDelegateOdDbHostAppServices_12();
    public delegate int SwigDelegateOdDbHostAppServices_13();
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] public delegate string SwigDelegateOdDbHostAppServices_14();
    /// <summary>
    /// message is marked LPWStr, while the warnVisGroup of delegate 16 is not.
    /// </summary>
    public delegate void SwigDelegateOdDbHostAppServices_15([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string message);
    public delegate void SwigDelegateOdDbHostAppServices_16(string warnVisGroup, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string message);
    /// <summary>
    /// warningOb is an int here and becomes OdResult only in the managed handler.
    /// </summary>
    public delegate void SwigDelegateOdDbHostAppServices_17(int warningOb);
    public delegate void SwigDelegateOdDbHostAppServices_18(string warnVisGroup, int warningOb);
    /// <summary>
    /// errorCode is unsigned here, matching the uint in swigMethodTypes19.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] public delegate string SwigDelegateOdDbHostAppServices_19(uint errorCode);
    public delegate nint SwigDelegateOdDbHostAppServices_20();
    public delegate nint SwigDelegateOdDbHostAppServices_21();
    /// <summary>
    /// The audit info arrives as a pointer and strLine as UTF-16; printDest stays an int.
    /// </summary>
    public delegate void SwigDelegateOdDbHostAppServices_22(nint pAuditInfo, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string strLine, int printDest);
    /// <summary>
    /// Both arguments are raw pointers rather than strings, so the callback behind this signature
    /// must wrap them itself; filename is by reference so that a changed name reaches the caller.
    /// </summary>
    public delegate bool SwigDelegateOdDbHostAppServices_23(nint description, ref nint filename);
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] public delegate string SwigDelegateOdDbHostAppServices_24();
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] public delegate string SwigDelegateOdDbHostAppServices_25();
    /// <summary>
    /// Delegate 27 has exactly the same signature, so only the number separates the two.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] public delegate string SwigDelegateOdDbHostAppServices_26([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string fontName, int fontType);
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] public delegate string SwigDelegateOdDbHostAppServices_27([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string fontName, int fontType);
    /// <summary>
    /// Font and database are pointers, with the character passed between them as a char.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] public delegate string SwigDelegateOdDbHostAppServices_28(nint pFont, char unicodeChar, nint pDb);
    /// <summary>
    /// bool with no MarshalAs uses the default interop form for its result.
    /// </summary>
    public delegate bool SwigDelegateOdDbHostAppServices_29(nint aDirs);
    /// <summary>
    /// Returns nothing, so anything handed back must go through the res array object.
    /// </summary>
    public delegate void SwigDelegateOdDbHostAppServices_30(nint res, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string sPath, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string sFilter);
    public delegate void SwigDelegateOdDbHostAppServices_31(nint res, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string sPath);
    /// <summary>
    /// Delegates 32 to 36 are the fileDialog overloads from five arguments down to one. They must
    /// stay in step with swigMethodTypes32 to 36.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] public delegate string SwigDelegateOdDbHostAppServices_32(int flags, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string dialogCaption, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string defExt, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string defFilename, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string filter);
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] public delegate string SwigDelegateOdDbHostAppServices_33(int flags, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string dialogCaption, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string defExt, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string defFilename);
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] public delegate string SwigDelegateOdDbHostAppServices_34(int flags, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string dialogCaption, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string defExt);
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] public delegate string SwigDelegateOdDbHostAppServices_35(int flags, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string dialogCaption);
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] public delegate string SwigDelegateOdDbHostAppServices_36(int flags);
    /// <summary>
    /// Delegates 37 to 40 cover gsBitmapDevice with three, two, one and no arguments, matching the
    /// SWIG_0 to SWIG_3 handlers.
    /// </summary>
    public delegate nint SwigDelegateOdDbHostAppServices_37(nint pViewObj, nint pDb, uint flags);
    public delegate nint SwigDelegateOdDbHostAppServices_38(nint pViewObj, nint pDb);
    public delegate nint SwigDelegateOdDbHostAppServices_39(nint pViewObj);
    public delegate nint SwigDelegateOdDbHostAppServices_40();
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] public delegate string SwigDelegateOdDbHostAppServices_41();
    /// <summary>
    /// mtMode crosses as an int; the numThreads handler casts it both ways.
    /// </summary>
    public delegate int SwigDelegateOdDbHostAppServices_42(int mtMode);
    /// <summary>
    /// value is the caller's native pointer, not a string, because the handler reads it and may
    /// hand back a replacement buffer through it.
    /// </summary>
    public delegate int SwigDelegateOdDbHostAppServices_43([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string varName, ref nint value);
    /// <summary>
    /// Both strings are UTF-16; the int result is the setEnv value after its cast.
    /// </summary>
    public delegate int SwigDelegateOdDbHostAppServices_44([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string varName, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string newValue);
    /// <summary>
    /// unFormat arrives as an int and becomes UserNameFormat in the handler.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] public delegate string SwigDelegateOdDbHostAppServices_45(int unFormat);
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] public delegate string SwigDelegateOdDbHostAppServices_46();
    /// <summary>
    /// The databaseClass signature: no arguments and a class handle back.
    /// </summary>
    public delegate nint SwigDelegateOdDbHostAppServices_47();
    /// <summary>
    /// measurement arrives as an int beside the plain bool createDefault.
    /// </summary>
    public delegate nint SwigDelegateOdDbHostAppServices_48(bool createDefault, int measurement);
    /// <summary>
    /// The one-argument createDatabase form, matching the SWIG_1 handler.
    /// </summary>
    public delegate nint SwigDelegateOdDbHostAppServices_49(bool createDefault);
  }

}
