/*
 * Lets a managed subclass supply its own host-application service callbacks to native code, so
 * native calls reach the subclass's overrides. SwigDirectorConnect uses reflection to check which
 * overridable methods the runtime type declares. For each one found, it wraps the matching private
 * bridge method in a delegate and stores it in a numbered field. It then hands all numbered fields
 * to the native connect call in one fixed order. Each bridge converts native arguments (raw
 * pointers, ints, wide strings) into managed wrappers, enums or strings. It then calls the virtual
 * method and turns the result back into a raw handle, int, bool or wide string.
 */
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {

public partial class OdDbHostAppServices : Teigha.Core.OdDbBaseHostAppServices {
  /// <summary>
  /// Each probe pairs a method name with a swigMethodTypesN array, which picks one exact overload
  /// by parameter types. The delegate index N must match both that array and the argument position
  /// in the native call below. Adding or moving a probe without changing both would wire a bridge
  /// to the wrong native slot. Only fields assigned here are set by this method; the rest keep
  /// whatever value they already hold.
  /// </summary>
  private void SwigDirectorConnect() {
    // Each probe costs one reflection lookup. The delegate is created only when the runtime type
    // declares its own version of the method.
    if (SwigDerivedClassHasMethod("queryX", swigMethodTypes0))
      swigDelegate0 = new SwigDelegateOdDbHostAppServices_0(SwigDirectorMethodqueryX);
    if (SwigDerivedClassHasMethod("isA", swigMethodTypes1))
      swigDelegate1 = new SwigDelegateOdDbHostAppServices_1(SwigDirectorMethodisA);
    // The three findFile probes differ only in their type arrays. Bridges __SWIG_0, __SWIG_1 and
    // __SWIG_2 take (filename, pDb, hint), (filename, pDb) and (filename) respectively.
    if (SwigDerivedClassHasMethod("findFile", swigMethodTypes2))
      swigDelegate2 = new SwigDelegateOdDbHostAppServices_2(SwigDirectorMethodfindFile__SWIG_0);
    if (SwigDerivedClassHasMethod("findFile", swigMethodTypes3))
      swigDelegate3 = new SwigDelegateOdDbHostAppServices_3(SwigDirectorMethodfindFile__SWIG_1);
    if (SwigDerivedClassHasMethod("findFile", swigMethodTypes4))
      swigDelegate4 = new SwigDelegateOdDbHostAppServices_4(SwigDirectorMethodfindFile__SWIG_2);
    if (SwigDerivedClassHasMethod("newProgressMeter", swigMethodTypes5))
      swigDelegate5 = new SwigDelegateOdDbHostAppServices_5(SwigDirectorMethodnewProgressMeter);
    if (SwigDerivedClassHasMethod("releaseProgressMeter", swigMethodTypes6))
      swigDelegate6 = new SwigDelegateOdDbHostAppServices_6(SwigDirectorMethodreleaseProgressMeter);
    if (SwigDerivedClassHasMethod("program", swigMethodTypes7))
      swigDelegate7 = new SwigDelegateOdDbHostAppServices_7(SwigDirectorMethodprogram);
    if (SwigDerivedClassHasMethod("product", swigMethodTypes8))
      swigDelegate8 = new SwigDelegateOdDbHostAppServices_8(SwigDirectorMethodproduct);
    if (SwigDerivedClassHasMethod("companyName", swigMethodTypes9))
      swigDelegate9 = new SwigDelegateOdDbHostAppServices_9(SwigDirectorMethodcompanyName);
    if (SwigDerivedClassHasMethod("prodcode", swigMethodTypes10))
      swigDelegate10 = new SwigDelegateOdDbHostAppServices_10(SwigDirectorMethodprodcode);
    if (SwigDerivedClassHasMethod("releaseMajorMinorString", swigMethodTypes11))
      swigDelegate11 = new SwigDelegateOdDbHostAppServices_11(SwigDirectorMethodreleaseMajorMinorString);
    if (SwigDerivedClassHasMethod("releaseMajorVersion", swigMethodTypes12))
      swigDelegate12 = new SwigDelegateOdDbHostAppServices_12(SwigDirectorMethodreleaseMajorVersion);
    if (SwigDerivedClassHasMethod("releaseMinorVersion", swigMethodTypes13))
      swigDelegate13 = new SwigDelegateOdDbHostAppServices_13(SwigDirectorMethodreleaseMinorVersion);
    if (SwigDerivedClassHasMethod("versionString", swigMethodTypes14))
      swigDelegate14 = new SwigDelegateOdDbHostAppServices_14(SwigDirectorMethodversionString);
    // The four warning overloads are told apart by swigMethodTypes15 to 18. They cover message
    // only, group plus message, result code only, and group plus result code.
    if (SwigDerivedClassHasMethod("warning", swigMethodTypes15))
      swigDelegate15 = new SwigDelegateOdDbHostAppServices_15(SwigDirectorMethodwarning__SWIG_0);
    if (SwigDerivedClassHasMethod("warning", swigMethodTypes16))
      swigDelegate16 = new SwigDelegateOdDbHostAppServices_16(SwigDirectorMethodwarning__SWIG_1);
    if (SwigDerivedClassHasMethod("warning", swigMethodTypes17))
      swigDelegate17 = new SwigDelegateOdDbHostAppServices_17(SwigDirectorMethodwarning__SWIG_2);
    if (SwigDerivedClassHasMethod("warning", swigMethodTypes18))
      swigDelegate18 = new SwigDelegateOdDbHostAppServices_18(SwigDirectorMethodwarning__SWIG_3);
    if (SwigDerivedClassHasMethod("getErrorDescription", swigMethodTypes19))
      swigDelegate19 = new SwigDelegateOdDbHostAppServices_19(SwigDirectorMethodgetErrorDescription);
    if (SwigDerivedClassHasMethod("newUndoController", swigMethodTypes20))
      swigDelegate20 = new SwigDelegateOdDbHostAppServices_20(SwigDirectorMethodnewUndoController);
    if (SwigDerivedClassHasMethod("newUndoStream", swigMethodTypes21))
      swigDelegate21 = new SwigDelegateOdDbHostAppServices_21(SwigDirectorMethodnewUndoStream);
    if (SwigDerivedClassHasMethod("auditPrintReport", swigMethodTypes22))
      swigDelegate22 = new SwigDelegateOdDbHostAppServices_22(SwigDirectorMethodauditPrintReport);
    if (SwigDerivedClassHasMethod("ttfFileNameByDescriptor", swigMethodTypes23))
      swigDelegate23 = new SwigDelegateOdDbHostAppServices_23(SwigDirectorMethodttfFileNameByDescriptor);
    if (SwigDerivedClassHasMethod("getAlternateFontName", swigMethodTypes24))
      swigDelegate24 = new SwigDelegateOdDbHostAppServices_24(SwigDirectorMethodgetAlternateFontName);
    if (SwigDerivedClassHasMethod("getFontMapFileName", swigMethodTypes25))
      swigDelegate25 = new SwigDelegateOdDbHostAppServices_25(SwigDirectorMethodgetFontMapFileName);
    if (SwigDerivedClassHasMethod("getPreferableFont", swigMethodTypes26))
      swigDelegate26 = new SwigDelegateOdDbHostAppServices_26(SwigDirectorMethodgetPreferableFont);
    if (SwigDerivedClassHasMethod("getSubstituteFont", swigMethodTypes27))
      swigDelegate27 = new SwigDelegateOdDbHostAppServices_27(SwigDirectorMethodgetSubstituteFont);
    if (SwigDerivedClassHasMethod("getSubstituteFontByChar", swigMethodTypes28))
      swigDelegate28 = new SwigDelegateOdDbHostAppServices_28(SwigDirectorMethodgetSubstituteFontByChar);
    if (SwigDerivedClassHasMethod("getSystemFontFolders", swigMethodTypes29))
      swigDelegate29 = new SwigDelegateOdDbHostAppServices_29(SwigDirectorMethodgetSystemFontFolders);
    if (SwigDerivedClassHasMethod("collectFilePathsInDirectory", swigMethodTypes30))
      swigDelegate30 = new SwigDelegateOdDbHostAppServices_30(SwigDirectorMethodcollectFilePathsInDirectory__SWIG_0);
    if (SwigDerivedClassHasMethod("collectFilePathsInDirectory", swigMethodTypes31))
      swigDelegate31 = new SwigDelegateOdDbHostAppServices_31(SwigDirectorMethodcollectFilePathsInDirectory__SWIG_1);
    if (SwigDerivedClassHasMethod("fileDialog", swigMethodTypes32))
      swigDelegate32 = new SwigDelegateOdDbHostAppServices_32(SwigDirectorMethodfileDialog__SWIG_0);
    if (SwigDerivedClassHasMethod("fileDialog", swigMethodTypes33))
      swigDelegate33 = new SwigDelegateOdDbHostAppServices_33(SwigDirectorMethodfileDialog__SWIG_1);
    if (SwigDerivedClassHasMethod("fileDialog", swigMethodTypes34))
      swigDelegate34 = new SwigDelegateOdDbHostAppServices_34(SwigDirectorMethodfileDialog__SWIG_2);
    if (SwigDerivedClassHasMethod("fileDialog", swigMethodTypes35))
      swigDelegate35 = new SwigDelegateOdDbHostAppServices_35(SwigDirectorMethodfileDialog__SWIG_3);
    if (SwigDerivedClassHasMethod("fileDialog", swigMethodTypes36))
      swigDelegate36 = new SwigDelegateOdDbHostAppServices_36(SwigDirectorMethodfileDialog__SWIG_4);
    if (SwigDerivedClassHasMethod("gsBitmapDevice", swigMethodTypes37))
      swigDelegate37 = new SwigDelegateOdDbHostAppServices_37(SwigDirectorMethodgsBitmapDevice__SWIG_0);
    if (SwigDerivedClassHasMethod("gsBitmapDevice", swigMethodTypes38))
      swigDelegate38 = new SwigDelegateOdDbHostAppServices_38(SwigDirectorMethodgsBitmapDevice__SWIG_1);
    if (SwigDerivedClassHasMethod("gsBitmapDevice", swigMethodTypes39))
      swigDelegate39 = new SwigDelegateOdDbHostAppServices_39(SwigDirectorMethodgsBitmapDevice__SWIG_2);
    if (SwigDerivedClassHasMethod("gsBitmapDevice", swigMethodTypes40))
      swigDelegate40 = new SwigDelegateOdDbHostAppServices_40(SwigDirectorMethodgsBitmapDevice__SWIG_3);
    if (SwigDerivedClassHasMethod("getTempPath", swigMethodTypes41))
      swigDelegate41 = new SwigDelegateOdDbHostAppServices_41(SwigDirectorMethodgetTempPath);
    if (SwigDerivedClassHasMethod("numThreads", swigMethodTypes42))
      swigDelegate42 = new SwigDelegateOdDbHostAppServices_42(SwigDirectorMethodnumThreads);
    if (SwigDerivedClassHasMethod("getEnv", swigMethodTypes43))
      swigDelegate43 = new SwigDelegateOdDbHostAppServices_43(SwigDirectorMethodgetEnv);
    if (SwigDerivedClassHasMethod("setEnv", swigMethodTypes44))
      swigDelegate44 = new SwigDelegateOdDbHostAppServices_44(SwigDirectorMethodsetEnv);
    if (SwigDerivedClassHasMethod("getAppUserName", swigMethodTypes45))
      swigDelegate45 = new SwigDelegateOdDbHostAppServices_45(SwigDirectorMethodgetAppUserName__SWIG_0);
    if (SwigDerivedClassHasMethod("getAppUserName", swigMethodTypes46))
      swigDelegate46 = new SwigDelegateOdDbHostAppServices_46(SwigDirectorMethodgetAppUserName__SWIG_1);
    if (SwigDerivedClassHasMethod("databaseClass", swigMethodTypes47))
      swigDelegate47 = new SwigDelegateOdDbHostAppServices_47(SwigDirectorMethoddatabaseClass);
    // The three createDatabase overloads take indices 48 to 50, in the same order as their
    // __SWIG_0 to __SWIG_2 bridge suffixes.
    if (SwigDerivedClassHasMethod("createDatabase", swigMethodTypes48))
      swigDelegate48 = new SwigDelegateOdDbHostAppServices_48(SwigDirectorMethodcreateDatabase__SWIG_0);
    if (SwigDerivedClassHasMethod("createDatabase", swigMethodTypes49))
      swigDelegate49 = new SwigDelegateOdDbHostAppServices_49(SwigDirectorMethodcreateDatabase__SWIG_1);
    if (SwigDerivedClassHasMethod("createDatabase", swigMethodTypes50))
      swigDelegate50 = new SwigDelegateOdDbHostAppServices_50(SwigDirectorMethodcreateDatabase__SWIG_2);
    if (SwigDerivedClassHasMethod("readFile", swigMethodTypes51))
      swigDelegate51 = new SwigDelegateOdDbHostAppServices_51(SwigDirectorMethodreadFile__SWIG_0);
    if (SwigDerivedClassHasMethod("readFile", swigMethodTypes52))
      swigDelegate52 = new SwigDelegateOdDbHostAppServices_52(SwigDirectorMethodreadFile__SWIG_1);
    if (SwigDerivedClassHasMethod("readFile", swigMethodTypes53))
      swigDelegate53 = new SwigDelegateOdDbHostAppServices_53(SwigDirectorMethodreadFile__SWIG_2);
    if (SwigDerivedClassHasMethod("readFile", swigMethodTypes54))
      swigDelegate54 = new SwigDelegateOdDbHostAppServices_54(SwigDirectorMethodreadFile__SWIG_3);
    // The recoverFile overloads sit between two runs of readFile probes. So readFile __SWIG_4 to
    // __SWIG_8 use indices 58 to 62 rather than following on from 54.
    if (SwigDerivedClassHasMethod("recoverFile", swigMethodTypes55))
      swigDelegate55 = new SwigDelegateOdDbHostAppServices_55(SwigDirectorMethodrecoverFile__SWIG_0);
    if (SwigDerivedClassHasMethod("recoverFile", swigMethodTypes56))
      swigDelegate56 = new SwigDelegateOdDbHostAppServices_56(SwigDirectorMethodrecoverFile__SWIG_1);
    if (SwigDerivedClassHasMethod("recoverFile", swigMethodTypes57))
      swigDelegate57 = new SwigDelegateOdDbHostAppServices_57(SwigDirectorMethodrecoverFile__SWIG_2);
    if (SwigDerivedClassHasMethod("readFile", swigMethodTypes58))
      swigDelegate58 = new SwigDelegateOdDbHostAppServices_58(SwigDirectorMethodreadFile__SWIG_4);
    if (SwigDerivedClassHasMethod("readFile", swigMethodTypes59))
      swigDelegate59 = new SwigDelegateOdDbHostAppServices_59(SwigDirectorMethodreadFile__SWIG_5);
    if (SwigDerivedClassHasMethod("readFile", swigMethodTypes60))
      swigDelegate60 = new SwigDelegateOdDbHostAppServices_60(SwigDirectorMethodreadFile__SWIG_6);
    if (SwigDerivedClassHasMethod("readFile", swigMethodTypes61))
      swigDelegate61 = new SwigDelegateOdDbHostAppServices_61(SwigDirectorMethodreadFile__SWIG_7);
    if (SwigDerivedClassHasMethod("readFile", swigMethodTypes62))
      swigDelegate62 = new SwigDelegateOdDbHostAppServices_62(SwigDirectorMethodreadFile__SWIG_8);
    // warning1, warning2 and warning3 are separate method names. The plain warning probe at index
    // 64 uses its own type array, distinct from the four warning overloads at 15 to 18.
    if (SwigDerivedClassHasMethod("warning1", swigMethodTypes63))
      swigDelegate63 = new SwigDelegateOdDbHostAppServices_63(SwigDirectorMethodwarning1);
    if (SwigDerivedClassHasMethod("warning", swigMethodTypes64))
      swigDelegate64 = new SwigDelegateOdDbHostAppServices_64(SwigDirectorMethodwarning);
    if (SwigDerivedClassHasMethod("warning2", swigMethodTypes65))
      swigDelegate65 = new SwigDelegateOdDbHostAppServices_65(SwigDirectorMethodwarning2);
    if (SwigDerivedClassHasMethod("warning3", swigMethodTypes66))
      swigDelegate66 = new SwigDelegateOdDbHostAppServices_66(SwigDirectorMethodwarning3);
    if (SwigDerivedClassHasMethod("doFullCRCCheck", swigMethodTypes67))
      swigDelegate67 = new SwigDelegateOdDbHostAppServices_67(SwigDirectorMethoddoFullCRCCheck);
    if (SwigDerivedClassHasMethod("plotSettingsValidator", swigMethodTypes68))
      swigDelegate68 = new SwigDelegateOdDbHostAppServices_68(SwigDirectorMethodplotSettingsValidator);
    if (SwigDerivedClassHasMethod("patternManager", swigMethodTypes69))
      swigDelegate69 = new SwigDelegateOdDbHostAppServices_69(SwigDirectorMethodpatternManager);
    if (SwigDerivedClassHasMethod("getPassword", swigMethodTypes70))
      swigDelegate70 = new SwigDelegateOdDbHostAppServices_70(SwigDirectorMethodgetPassword);
    if (SwigDerivedClassHasMethod("getPasswordCache", swigMethodTypes71))
      swigDelegate71 = new SwigDelegateOdDbHostAppServices_71(SwigDirectorMethodgetPasswordCache);
    if (SwigDerivedClassHasMethod("newPageController", swigMethodTypes72))
      swigDelegate72 = new SwigDelegateOdDbHostAppServices_72(SwigDirectorMethodnewPageController);
    if (SwigDerivedClassHasMethod("layoutManager", swigMethodTypes73))
      swigDelegate73 = new SwigDelegateOdDbHostAppServices_73(SwigDirectorMethodlayoutManager);
    if (SwigDerivedClassHasMethod("educationalPlotStamp", swigMethodTypes74))
      swigDelegate74 = new SwigDelegateOdDbHostAppServices_74(SwigDirectorMethodeducationalPlotStamp);
    if (SwigDerivedClassHasMethod("getDgnHostAppServices", swigMethodTypes75))
      swigDelegate75 = new SwigDelegateOdDbHostAppServices_75(SwigDirectorMethodgetDgnHostAppServices);
    if (SwigDerivedClassHasMethod("getThumbSize", swigMethodTypes76))
      swigDelegate76 = new SwigDelegateOdDbHostAppServices_76(SwigDirectorMethodgetThumbSize);
    if (SwigDerivedClassHasMethod("getHistoryFile", swigMethodTypes77))
      swigDelegate77 = new SwigDelegateOdDbHostAppServices_77(SwigDirectorMethodgetHistoryFile);
    if (SwigDerivedClassHasMethod("fixName", swigMethodTypes78))
      swigDelegate78 = new SwigDelegateOdDbHostAppServices_78(SwigDirectorMethodfixName);
    // Arguments are positional: slot 0 is queryX and slot 78 is fixName, exactly as assigned
    // above. The native side links each slot by position, not by name.
    TD_DbPINVOKE.OdDbHostAppServices_director_connect(swigCPtr, swigDelegate0, swigDelegate1, swigDelegate2, swigDelegate3, swigDelegate4, swigDelegate5, swigDelegate6, swigDelegate7, swigDelegate8, swigDelegate9, swigDelegate10, swigDelegate11, swigDelegate12, swigDelegate13, swigDelegate14, swigDelegate15, swigDelegate16, swigDelegate17, swigDelegate18, swigDelegate19, swigDelegate20, swigDelegate21, swigDelegate22, swigDelegate23, swigDelegate24, swigDelegate25, swigDelegate26, swigDelegate27, swigDelegate28, swigDelegate29, swigDelegate30, swigDelegate31, swigDelegate32, swigDelegate33, swigDelegate34, swigDelegate35, swigDelegate36, swigDelegate37, swigDelegate38, swigDelegate39, swigDelegate40, swigDelegate41, swigDelegate42, swigDelegate43, swigDelegate44, swigDelegate45, swigDelegate46, swigDelegate47, swigDelegate48, swigDelegate49, swigDelegate50, swigDelegate51, swigDelegate52, swigDelegate53, swigDelegate54, swigDelegate55, swigDelegate56, swigDelegate57, swigDelegate58, swigDelegate59, swigDelegate60, swigDelegate61, swigDelegate62, swigDelegate63, swigDelegate64, swigDelegate65, swigDelegate66, swigDelegate67, swigDelegate68, swigDelegate69, swigDelegate70, swigDelegate71, swigDelegate72, swigDelegate73, swigDelegate74, swigDelegate75, swigDelegate76, swigDelegate77, swigDelegate78);
  }

  /// <summary>
  /// GetMethod looks for an instance method, public or non-public, whose parameter types exactly
  /// match methodTypes. If the base class's own method is the one found, DeclaringType is
  /// OdDbHostAppServices. IsSubclassOf then returns false, because a type is not a subclass of
  /// itself. Example: a subclass that overrides findFile(string) yields its own type as
  /// DeclaringType, so the result is true.
  /// </summary>
  private bool SwigDerivedClassHasMethod(string methodName, Type[] methodTypes) {
    System.Reflection.MethodInfo methodInfo = this.GetType().GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, methodTypes, null);
    bool hasDerivedMethod = methodInfo.DeclaringType.IsSubclassOf(typeof(OdDbHostAppServices));
    return hasDerivedMethod;
  }

  /// <summary>
  /// The native class pointer is wrapped through the helper factory with false as the last
  /// argument. The managed queryX result is reduced to its raw handle for the native caller.
  /// </summary>
  private IntPtr SwigDirectorMethodqueryX(IntPtr protocolClass) {
    return Teigha.Core.OdRxObject.getCPtr(queryX((Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), protocolClass, false))).Handle;
  }

  /// <summary>
  /// Only the native handle of the returned class object goes back across the boundary.
  /// </summary>
  private IntPtr SwigDirectorMethodisA() {
    return Teigha.Core.OdRxClass.getCPtr(isA()).Handle;
  }

  /// <summary>
  /// The hint arrives as a plain int and is cast to FindFileHint with no range check. C# allows any
  /// int in an enum cast, so an undefined value reaches the override unchanged.
  /// </summary>
  [return: MarshalAs(UnmanagedType.LPWStr)]
  private string SwigDirectorMethodfindFile__SWIG_0([MarshalAs(UnmanagedType.LPWStr)] string filename, IntPtr pDb, int hint) {
    return findFile(filename, (Teigha.Core.OdRxObject)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), pDb, false), (FindFileHint)hint);
  }

  /// <summary>
  /// Like the overload above, minus the hint. pDb is wrapped through the same factory with false.
  /// </summary>
  [return: MarshalAs(UnmanagedType.LPWStr)]
  private string SwigDirectorMethodfindFile__SWIG_1([MarshalAs(UnmanagedType.LPWStr)] string filename, IntPtr pDb) {
    return findFile(filename, (Teigha.Core.OdRxObject)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), pDb, false));
  }

  /// <summary>
  /// The simplest findFile form: the name is passed straight through and the result is returned as
  /// a wide string.
  /// </summary>
  [return: MarshalAs(UnmanagedType.LPWStr)]
  private string SwigDirectorMethodfindFile__SWIG_2([MarshalAs(UnmanagedType.LPWStr)] string filename) {
    return findFile(filename);
  }

  /// <summary>
  /// The managed progress meter's raw handle is what the native caller receives.
  /// </summary>
  private IntPtr SwigDirectorMethodnewProgressMeter() {
    return Teigha.Core.OdDbHostAppProgressMeter.getCPtr(newProgressMeter()).Handle;
  }

  /// <summary>
  /// A zero pointer becomes null for the override. Any other pointer is wrapped in a new meter
  /// object built with false as its second argument.
  /// </summary>
  private void SwigDirectorMethodreleaseProgressMeter(IntPtr pProgressMeter) {
    releaseProgressMeter(pProgressMeter == IntPtr.Zero ? null : new Teigha.Core.OdDbHostAppProgressMeter(pProgressMeter, false));
  }

  /// <summary>
  /// The returned string is marshaled back as a wide (LPWStr) string, as in the other
  /// string-returning bridges here.
  /// </summary>
  [return: MarshalAs(UnmanagedType.LPWStr)]
  private string SwigDirectorMethodprogram() {
    return program();
  }

  [return: MarshalAs(UnmanagedType.LPWStr)]
  private string SwigDirectorMethodproduct() {
    return product();
  }

  [return: MarshalAs(UnmanagedType.LPWStr)]
  private string SwigDirectorMethodcompanyName() {
    return companyName();
  }

  /// <summary>
  /// prodcode's result is cast to int so it fits the native signature. For example, an enum member
  /// with underlying value 3 is returned as 3.
  /// </summary>
  private int SwigDirectorMethodprodcode() {
    return (int)prodcode();
  }

  [return: MarshalAs(UnmanagedType.LPWStr)]
  private string SwigDirectorMethodreleaseMajorMinorString() {
    return releaseMajorMinorString();
  }

  /// <summary>
  /// Returned as is; there is no range or sign check on the version numbers.
  /// </summary>
  private int SwigDirectorMethodreleaseMajorVersion() {
    return releaseMajorVersion();
  }

  private int SwigDirectorMethodreleaseMinorVersion() {
    return releaseMinorVersion();
  }

  [return: MarshalAs(UnmanagedType.LPWStr)]
  private string SwigDirectorMethodversionString() {
    return versionString();
  }

  /// <summary>
  /// Each warning bridge forwards to the matching managed overload; only the int forms need a
  /// conversion.
  /// </summary>
  private void SwigDirectorMethodwarning__SWIG_0([MarshalAs(UnmanagedType.LPWStr)] string message) {
    warning(message);
  }

  private void SwigDirectorMethodwarning__SWIG_1(string warnVisGroup, [MarshalAs(UnmanagedType.LPWStr)] string message) {
    warning(warnVisGroup, message);
  }

  /// <summary>
  /// The int is cast to OdResult, so a native code with no named member still reaches the override
  /// as that raw value.
  /// </summary>
  private void SwigDirectorMethodwarning__SWIG_2(int warningOb) {
    warning((Teigha.Core.OdResult)warningOb);
  }

  /// <summary>
  /// Same cast as above, with the group string passed first.
  /// </summary>
  private void SwigDirectorMethodwarning__SWIG_3(string warnVisGroup, int warningOb) {
    warning(warnVisGroup, (Teigha.Core.OdResult)warningOb);
  }

  /// <summary>
  /// The unsigned error code is forwarded unchanged, and the description comes back as a wide
  /// string.
  /// </summary>
  [return: MarshalAs(UnmanagedType.LPWStr)]
  private string SwigDirectorMethodgetErrorDescription(uint errorCode) {
    return getErrorDescription(errorCode);
  }

  /// <summary>
  /// As with the other factory callbacks, the native side receives only the handle of the returned
  /// object.
  /// </summary>
  private IntPtr SwigDirectorMethodnewUndoController() {
    return Teigha.Core.OdDbUndoController.getCPtr(newUndoController()).Handle;
  }

  /// <summary>
  /// The returned stream wrapper is reduced to its native handle.
  /// </summary>
  private IntPtr SwigDirectorMethodnewUndoStream() {
    return Teigha.Core.OdStreamBuf.getCPtr(newUndoStream()).Handle;
  }

  /// <summary>
  /// A zero audit-info pointer becomes null, like the progress-meter release above. printDest is
  /// passed on as a plain int.
  /// </summary>
  private void SwigDirectorMethodauditPrintReport(IntPtr pAuditInfo, [MarshalAs(UnmanagedType.LPWStr)] string strLine, int printDest) {
    auditPrintReport(pAuditInfo == IntPtr.Zero ? null : new Teigha.Core.OdAuditInfo(pAuditInfo, false), strLine, printDest);
  }

  /// <summary>
  /// filename holds the caller's pointer to a native wide-string buffer; it is read into a managed
  /// copy so the override can change it through ref.
  /// </summary>
  private bool SwigDirectorMethodttfFileNameByDescriptor(IntPtr description, ref IntPtr filename) {
    // Marshal.PtrToStringUni reads UTF-16 characters up to the first null. For IntPtr.Zero it
    // returns null, so the override can see a null name.
    string filenameCopy = System.Runtime.InteropServices.Marshal.PtrToStringUni(filename);
    // A second reference keeps the starting value, so the finally block can tell whether the
    // override replaced the name.
    string filenameOriginal = filenameCopy;
    try {
      // description is wrapped directly with false and is not checked for zero. filenameCopy goes
      // by ref, so the override's new value lands in the local.
      return ttfFileNameByDescriptor(new Teigha.Core.OdTtfDescriptor(description, false), ref filenameCopy);
    } finally {
      // Runs after a normal return or an exception. A changed name is copied into new CoTaskMem
      // memory and the pointer is handed back to the caller through filename.
      if (filenameCopy != filenameOriginal)
        filename = System.Runtime.InteropServices.Marshal.StringToCoTaskMemUni(filenameCopy);
    }
  }

  /// <summary>
  /// No arguments: whatever name the override returns goes back as a wide string.
  /// </summary>
  [return: MarshalAs(UnmanagedType.LPWStr)]
  private string SwigDirectorMethodgetAlternateFontName() {
    return getAlternateFontName();
  }

  /// <summary>
  /// Same pattern as getAlternateFontName: the returned string is marshaled back as LPWStr.
  /// </summary>
  [return: MarshalAs(UnmanagedType.LPWStr)]
  private string SwigDirectorMethodgetFontMapFileName() {
    return getFontMapFileName();
  }

  /// <summary>
  /// fontType arrives as an int and is cast to OdFontType before the call, with no validation.
  /// </summary>
  [return: MarshalAs(UnmanagedType.LPWStr)]
  private string SwigDirectorMethodgetPreferableFont([MarshalAs(UnmanagedType.LPWStr)] string fontName, int fontType) {
    return getPreferableFont(fontName, (Teigha.Core.OdFontType)fontType);
  }

  /// <summary>
  /// Mirrors getPreferableFont: the same int-to-OdFontType cast, then the substitute name goes back
  /// as a wide string.
  /// </summary>
  [return: MarshalAs(UnmanagedType.LPWStr)]
  private string SwigDirectorMethodgetSubstituteFont([MarshalAs(UnmanagedType.LPWStr)] string fontName, int fontType) {
    return getSubstituteFont(fontName, (Teigha.Core.OdFontType)fontType);
  }

  /// <summary>
  /// Both pointers go through the helper factory with false. The character is passed on unchanged.
  /// </summary>
  [return: MarshalAs(UnmanagedType.LPWStr)]
  private string SwigDirectorMethodgetSubstituteFontByChar(IntPtr pFont, char unicodeChar, IntPtr pDb) {
    return getSubstituteFontByChar((Teigha.Core.OdFont)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdFont), pFont, false), unicodeChar, (Teigha.Core.OdRxObject)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), pDb, false));
  }

  /// <summary>
  /// The native array is wrapped with false, and the override is expected to fill it in place. The
  /// bool result is returned to the native caller unchanged.
  /// </summary>
  private bool SwigDirectorMethodgetSystemFontFolders(IntPtr aDirs) {
    return getSystemFontFolders(new Teigha.Core.OdStringArray(aDirs, false));
  }

  /// <summary>
  /// res is the native array that receives the paths. The override adds to it through the wrapper,
  /// and nothing is returned.
  /// </summary>
  private void SwigDirectorMethodcollectFilePathsInDirectory__SWIG_0(IntPtr res, [MarshalAs(UnmanagedType.LPWStr)] string sPath, [MarshalAs(UnmanagedType.LPWStr)] string sFilter) {
    collectFilePathsInDirectory(new Teigha.Core.OdStringArray(res, false), sPath, sFilter);
  }

  /// <summary>
  /// Same as the filtered form above, without sFilter.
  /// </summary>
  private void SwigDirectorMethodcollectFilePathsInDirectory__SWIG_1(IntPtr res, [MarshalAs(UnmanagedType.LPWStr)] string sPath) {
    collectFilePathsInDirectory(new Teigha.Core.OdStringArray(res, false), sPath);
  }

  /// <summary>
  /// flags stays a raw int. The four strings are forwarded in order, and the chosen path comes back
  /// as a wide string.
  /// </summary>
  [return: MarshalAs(UnmanagedType.LPWStr)]
  private string SwigDirectorMethodfileDialog__SWIG_0(int flags, [MarshalAs(UnmanagedType.LPWStr)] string dialogCaption, [MarshalAs(UnmanagedType.LPWStr)] string defExt, [MarshalAs(UnmanagedType.LPWStr)] string defFilename, [MarshalAs(UnmanagedType.LPWStr)] string filter) {
    return fileDialog(flags, dialogCaption, defExt, defFilename, filter);
  }

}

}
