/*
 * Wraps a native host-services object so managed code can open and recover drawing databases,
 * answer product and version queries, report warnings, look up fonts and file paths, and create
 * helper controllers. Every method takes the same path: it picks a native entry point, calls it
 * with swigCPtr and the native pointers of its arguments, and then rethrows any exception the
 * native call left pending before returning. When a managed subclass overrides a method, the
 * explicitly qualified native entry point is chosen so the base native implementation runs.
 * Methods that return newly created native objects wrap the pointer and also register a wrapper
 * with the current memory transaction when one exists.
 */
namespace Teigha.TD
{
    using System;
    using Teigha.Core;

    public partial class OdDbHostAppServices : OdDbBaseHostAppServices
    {
        /// <summary>
        /// Recovers a database from the stream pStreamBuf. Only the stream's native pointer crosses
        /// over. The result is wrapped and registered in the same way as the readFile overloads
        /// below.
        /// </summary>
        public virtual OdDbDatabase recoverFile(OdStreamBuf pStreamBuf) {
                        // The transaction is read before the native call. A null result means none
                        // is active, and the returned wrapper is then built on its own in the else
                        // branch.
                        MemoryTransaction memTr = MemoryManager.GetMemoryManager().GetCurrentTransaction();
                        // SwigDerivedClassHasMethod checks the runtime type for an override that
                        // matches the signature in swigMethodTypes57. If it finds one, the
                        // Explicit entry point is used so the call reaches the base native
                        // implementation instead of dispatching back into that override.
                        IntPtr cPtr = SwigDerivedClassHasMethod("recoverFile", swigMethodTypes57) ? TD_DbPINVOKE.OdDbHostAppServices_recoverFileSwigExplicitOdDbHostAppServices__SWIG_2(swigCPtr, OdStreamBuf.getCPtr(pStreamBuf)) : TD_DbPINVOKE.OdDbHostAppServices_recoverFile__SWIG_2(swigCPtr, OdStreamBuf.getCPtr(pStreamBuf));
                        OdDbDatabase ret = null;
            // With an active transaction, the same native pointer cPtr is wrapped twice.
            if (memTr != null) {
                // The wrapper built with true as the last argument goes to memTr.
                memTr.AddObject((OdDbDatabase) Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDatabase), cPtr, true));
                // The wrapper built with false is the one returned to the caller. Without a
                // transaction, the else branch returns a single wrapper built with true.
                ret = (OdDbDatabase) Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDatabase), cPtr, false);
            } else
                ret = (OdDbDatabase) Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDatabase), cPtr, true);
            // An exception raised during the native call is held as pending and rethrown here, so
            // ret is not returned in that case. With a transaction, the wrapper added above stays
            // registered with memTr even when this line throws.
            if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
            return ret;
        }

        /// <summary>
        /// This is the fullest readFile overload. shareMode crosses as its int value and password
        /// as a plain string. The four shorter overloads below each drop one more trailing
        /// parameter.
        /// </summary>
        public virtual OdDbDatabase readFile(string filename, bool allowCPConversion, bool partialLoad, FileShareMode shareMode, string password) {
                        MemoryTransaction memTr = MemoryManager.GetMemoryManager().GetCurrentTransaction();
                        // Each overload has its own signature array (swigMethodTypes58 to 62) and
                        // its own native entry point (__SWIG_4 to __SWIG_8). A subclass that
                        // overrides one readFile signature therefore changes the routing for that
                        // overload only.
                        IntPtr cPtr = SwigDerivedClassHasMethod("readFile", swigMethodTypes58) ? TD_DbPINVOKE.OdDbHostAppServices_readFileSwigExplicitOdDbHostAppServices__SWIG_4(swigCPtr, filename, allowCPConversion, partialLoad, (int)shareMode, password) : TD_DbPINVOKE.OdDbHostAppServices_readFile__SWIG_4(swigCPtr, filename, allowCPConversion, partialLoad, (int)shareMode, password);
                        OdDbDatabase ret = null;
            if (memTr != null) {
                memTr.AddObject((OdDbDatabase) Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDatabase), cPtr, true));
                ret = (OdDbDatabase) Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDatabase), cPtr, false);
            } else
                ret = (OdDbDatabase) Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDatabase), cPtr, true);
            if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
            return ret;
        }

        /// <summary>
        /// Same steps as the five-argument form but without password; the native overload behind
        /// __SWIG_5 handles the missing value.
        /// </summary>
        public virtual OdDbDatabase readFile(string filename, bool allowCPConversion, bool partialLoad, FileShareMode shareMode) {
                        MemoryTransaction memTr = MemoryManager.GetMemoryManager().GetCurrentTransaction();
                        // The override check uses swigMethodTypes59, the four-parameter signature,
                        // so an override of the five-parameter form does not affect this call.
                        IntPtr cPtr = SwigDerivedClassHasMethod("readFile", swigMethodTypes59) ? TD_DbPINVOKE.OdDbHostAppServices_readFileSwigExplicitOdDbHostAppServices__SWIG_5(swigCPtr, filename, allowCPConversion, partialLoad, (int)shareMode) : TD_DbPINVOKE.OdDbHostAppServices_readFile__SWIG_5(swigCPtr, filename, allowCPConversion, partialLoad, (int)shareMode);
                        OdDbDatabase ret = null;
            if (memTr != null) {
                memTr.AddObject((OdDbDatabase) Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDatabase), cPtr, true));
                ret = (OdDbDatabase) Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDatabase), cPtr, false);
            } else
                ret = (OdDbDatabase) Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDatabase), cPtr, true);
            if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
            return ret;
        }

        /// <summary>
        /// Drops shareMode as well as password. For example, readFile(name, true, false) reaches
        /// OdDbHostAppServices_readFile__SWIG_6, unless a subclass overrides this exact
        /// three-parameter signature, in which case the Explicit variant is called.
        /// </summary>
        public virtual OdDbDatabase readFile(string filename, bool allowCPConversion, bool partialLoad) {
                        MemoryTransaction memTr = MemoryManager.GetMemoryManager().GetCurrentTransaction();
                        IntPtr cPtr = SwigDerivedClassHasMethod("readFile", swigMethodTypes60) ? TD_DbPINVOKE.OdDbHostAppServices_readFileSwigExplicitOdDbHostAppServices__SWIG_6(swigCPtr, filename, allowCPConversion, partialLoad) : TD_DbPINVOKE.OdDbHostAppServices_readFile__SWIG_6(swigCPtr, filename, allowCPConversion, partialLoad);
                        OdDbDatabase ret = null;
            if (memTr != null) {
                memTr.AddObject((OdDbDatabase) Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDatabase), cPtr, true));
                ret = (OdDbDatabase) Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDatabase), cPtr, false);
            } else
                ret = (OdDbDatabase) Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDatabase), cPtr, true);
            if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
            return ret;
        }

        /// <summary>
        /// Passes only filename and allowCPConversion, through entry point __SWIG_7 and signature
        /// swigMethodTypes61.
        /// </summary>
        public virtual OdDbDatabase readFile(string filename, bool allowCPConversion) {
                        MemoryTransaction memTr = MemoryManager.GetMemoryManager().GetCurrentTransaction();
                        IntPtr cPtr = SwigDerivedClassHasMethod("readFile", swigMethodTypes61) ? TD_DbPINVOKE.OdDbHostAppServices_readFileSwigExplicitOdDbHostAppServices__SWIG_7(swigCPtr, filename, allowCPConversion) : TD_DbPINVOKE.OdDbHostAppServices_readFile__SWIG_7(swigCPtr, filename, allowCPConversion);
                        OdDbDatabase ret = null;
            if (memTr != null) {
                memTr.AddObject((OdDbDatabase) Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDatabase), cPtr, true));
                ret = (OdDbDatabase) Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDatabase), cPtr, false);
            } else
                ret = (OdDbDatabase) Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDatabase), cPtr, true);
            if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
            return ret;
        }

        /// <summary>
        /// Shortest overload: only filename crosses over, and its signature array swigMethodTypes62
        /// drives the override check.
        /// </summary>
        public virtual OdDbDatabase readFile(string filename) {
                        MemoryTransaction memTr = MemoryManager.GetMemoryManager().GetCurrentTransaction();
                        IntPtr cPtr = SwigDerivedClassHasMethod("readFile", swigMethodTypes62) ? TD_DbPINVOKE.OdDbHostAppServices_readFileSwigExplicitOdDbHostAppServices__SWIG_8(swigCPtr, filename) : TD_DbPINVOKE.OdDbHostAppServices_readFile__SWIG_8(swigCPtr, filename);
                        OdDbDatabase ret = null;
            if (memTr != null) {
                memTr.AddObject((OdDbDatabase) Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDatabase), cPtr, true));
                ret = (OdDbDatabase) Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDatabase), cPtr, false);
            } else
                ret = (OdDbDatabase) Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbDatabase), cPtr, true);
            if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
            return ret;
        }

        /// <summary>
        /// The product and version queries from here to versionString override base-class members.
        /// Each returns the native string or int unchanged after the pending-exception check, and
        /// each uses its own signature array, swigMethodTypes7 to 14.
        /// </summary>
        public override string program() {
            string str = SwigDerivedClassHasMethod("program", swigMethodTypes7) ? TD_DbPINVOKE.OdDbHostAppServices_programSwigExplicitOdDbHostAppServices(swigCPtr) : TD_DbPINVOKE.OdDbHostAppServices_program(swigCPtr);
            if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
            return str;
        }

        public override string product() {
            string str = SwigDerivedClassHasMethod("product", swigMethodTypes8) ? TD_DbPINVOKE.OdDbHostAppServices_productSwigExplicitOdDbHostAppServices(swigCPtr) : TD_DbPINVOKE.OdDbHostAppServices_product(swigCPtr);
            if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
            return str;
        }

        public override string companyName() {
            string str = SwigDerivedClassHasMethod("companyName", swigMethodTypes9) ? TD_DbPINVOKE.OdDbHostAppServices_companyNameSwigExplicitOdDbHostAppServices(swigCPtr) : TD_DbPINVOKE.OdDbHostAppServices_companyName(swigCPtr);
            if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
            return str;
        }

        /// <summary>
        /// The native call yields an integer code, which becomes the ProdIdCode result.
        /// </summary>
        public override ProdIdCode prodcode() {
            // The parenthesised conditional is evaluated first, then cast. A C# enum cast does not
            // validate, so a native value with no named ProdIdCode member still comes back without
            // error.
            ProdIdCode ret = (ProdIdCode) (SwigDerivedClassHasMethod("prodcode", swigMethodTypes10) ? TD_DbPINVOKE.OdDbHostAppServices_prodcodeSwigExplicitOdDbHostAppServices(swigCPtr) : TD_DbPINVOKE.OdDbHostAppServices_prodcode(swigCPtr));
            if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
            return ret;
        }

        public override string releaseMajorMinorString() {
            string str = SwigDerivedClassHasMethod("releaseMajorMinorString", swigMethodTypes11) ? TD_DbPINVOKE.OdDbHostAppServices_releaseMajorMinorStringSwigExplicitOdDbHostAppServices(swigCPtr) : TD_DbPINVOKE.OdDbHostAppServices_releaseMajorMinorString(swigCPtr);
            if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
            return str;
        }

        /// <summary>
        /// Returns the native integer directly; the minor number comes from the separate
        /// releaseMinorVersion call.
        /// </summary>
        public override int releaseMajorVersion() {
            int ret = SwigDerivedClassHasMethod("releaseMajorVersion", swigMethodTypes12) ? TD_DbPINVOKE.OdDbHostAppServices_releaseMajorVersionSwigExplicitOdDbHostAppServices(swigCPtr) : TD_DbPINVOKE.OdDbHostAppServices_releaseMajorVersion(swigCPtr);
            if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
            return ret;
        }

        public override int releaseMinorVersion() {
            int ret = SwigDerivedClassHasMethod("releaseMinorVersion", swigMethodTypes13) ? TD_DbPINVOKE.OdDbHostAppServices_releaseMinorVersionSwigExplicitOdDbHostAppServices(swigCPtr) : TD_DbPINVOKE.OdDbHostAppServices_releaseMinorVersion(swigCPtr);
            if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
            return ret;
        }

        public override string versionString() {
            string str = SwigDerivedClassHasMethod("versionString", swigMethodTypes14) ? TD_DbPINVOKE.OdDbHostAppServices_versionStringSwigExplicitOdDbHostAppServices(swigCPtr) : TD_DbPINVOKE.OdDbHostAppServices_versionString(swigCPtr);
            if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
            return str;
        }

        /// <summary>
        /// The four warning methods forward to native code and return nothing. warningOb crosses as
        /// its int value and objectId as its native pointer. Each method name has its own override
        /// check, so a subclass overriding warning does not change how warning1 is routed.
        /// </summary>
        public virtual void warning1(OdResult warningOb, OdDbObjectId objectId) {
            if (SwigDerivedClassHasMethod("warning1", swigMethodTypes63))
                TD_DbPINVOKE.OdDbHostAppServices_warning1SwigExplicitOdDbHostAppServices(swigCPtr, (int)warningOb, OdDbObjectId.getCPtr(objectId));
            else
                TD_DbPINVOKE.OdDbHostAppServices_warning1(swigCPtr, (int)warningOb, OdDbObjectId.getCPtr(objectId));
            if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
        }

        /// <summary>
        /// Same as warning1 with warnVisGroup passed first as a plain string; the override check
        /// uses swigMethodTypes64.
        /// </summary>
        public virtual void warning(string warnVisGroup, OdResult warningOb, OdDbObjectId objectId) {
            if (SwigDerivedClassHasMethod("warning", swigMethodTypes64))
                TD_DbPINVOKE.OdDbHostAppServices_warningSwigExplicitOdDbHostAppServices(swigCPtr, warnVisGroup, (int)warningOb, OdDbObjectId.getCPtr(objectId));
            else
                TD_DbPINVOKE.OdDbHostAppServices_warning(swigCPtr, warnVisGroup, (int)warningOb, OdDbObjectId.getCPtr(objectId));
            if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
        }

        /// <summary>
        /// Passes err by its native pointer; no warning group is supplied in this form.
        /// </summary>
        public virtual void warning2(OdError err) {
            if (SwigDerivedClassHasMethod("warning2", swigMethodTypes65))
                TD_DbPINVOKE.OdDbHostAppServices_warning2SwigExplicitOdDbHostAppServices(swigCPtr, OdError.getCPtr(err));
            else
                TD_DbPINVOKE.OdDbHostAppServices_warning2(swigCPtr, OdError.getCPtr(err));
            if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
        }

        /// <summary>
        /// Combines a warnVisGroup string with an OdError passed by native pointer; routing is
        /// decided by swigMethodTypes66.
        /// </summary>
        public virtual void warning3(string warnVisGroup, OdError err) {
            if (SwigDerivedClassHasMethod("warning3", swigMethodTypes66))
                TD_DbPINVOKE.OdDbHostAppServices_warning3SwigExplicitOdDbHostAppServices(swigCPtr, warnVisGroup, OdError.getCPtr(err));
            else
                TD_DbPINVOKE.OdDbHostAppServices_warning3(swigCPtr, warnVisGroup, OdError.getCPtr(err));
            if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
        }

        /// <summary>
        /// errorCode crosses as an unsigned 32-bit value, and the native implementation supplies
        /// the description text that is returned.
        /// </summary>
        public override string getErrorDescription(uint errorCode) {
            string str = SwigDerivedClassHasMethod("getErrorDescription", swigMethodTypes19) ? TD_DbPINVOKE.OdDbHostAppServices_getErrorDescriptionSwigExplicitOdDbHostAppServices(swigCPtr, errorCode) : TD_DbPINVOKE.OdDbHostAppServices_getErrorDescription(swigCPtr, errorCode);
            if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
            return str;
        }

        /// <summary>
        /// Returns the native flag unchanged. Because it is virtual, a subclass may override it,
        /// and the base native answer stays reachable through this method.
        /// </summary>
        public virtual bool doFullCRCCheck() {
            bool flag = SwigDerivedClassHasMethod("doFullCRCCheck", swigMethodTypes67) ? TD_DbPINVOKE.OdDbHostAppServices_doFullCRCCheckSwigExplicitOdDbHostAppServices(swigCPtr) : TD_DbPINVOKE.OdDbHostAppServices_doFullCRCCheck(swigCPtr);
            if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
            return flag;
        }

        /// <summary>
        /// Creates a new undo controller and wraps it with the same transaction handling as
        /// readFile. When a transaction is active, the wrapper built with true is registered and
        /// the one built with false is returned.
        /// </summary>
        public override OdDbUndoController newUndoController() {
                        MemoryTransaction memTr = MemoryManager.GetMemoryManager().GetCurrentTransaction();
                        IntPtr cPtr = SwigDerivedClassHasMethod("newUndoController", swigMethodTypes20) ? TD_DbPINVOKE.OdDbHostAppServices_newUndoControllerSwigExplicitOdDbHostAppServices(swigCPtr) : TD_DbPINVOKE.OdDbHostAppServices_newUndoController(swigCPtr);
                        OdDbUndoController ret = null;
            if (memTr != null) {
                memTr.AddObject((OdDbUndoController) Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbUndoController), cPtr, true));
                ret = (OdDbUndoController) Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbUndoController), cPtr, false);
            } else
                ret = (OdDbUndoController) Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbUndoController), cPtr, true);
            if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
            return ret;
        }

        /// <summary>
        /// The audit info goes over as a native pointer, while strLine and printDest pass through
        /// as they are, with printDest kept as a plain int.
        /// </summary>
        public override void auditPrintReport(OdAuditInfo pAuditInfo, string strLine, int printDest) {
            if (SwigDerivedClassHasMethod("auditPrintReport", swigMethodTypes22))
                TD_DbPINVOKE.OdDbHostAppServices_auditPrintReportSwigExplicitOdDbHostAppServices(swigCPtr, OdAuditInfo.getCPtr(pAuditInfo), strLine, printDest);
            else
                TD_DbPINVOKE.OdDbHostAppServices_auditPrintReport(swigCPtr, OdAuditInfo.getCPtr(pAuditInfo), strLine, printDest);
            if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
        }

        /// <summary>
        /// Returns the plot settings validator without involving any memory transaction.
        /// </summary>
        public virtual OdDbPlotSettingsValidator plotSettingsValidator() {
            // Unlike the factory methods above, this wraps the native pointer once with false and
            // never registers it with memTr, whether or not a transaction is active.
            OdDbPlotSettingsValidator ret = (OdDbPlotSettingsValidator) Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbPlotSettingsValidator), (SwigDerivedClassHasMethod("plotSettingsValidator", swigMethodTypes68) ? TD_DbPINVOKE.OdDbHostAppServices_plotSettingsValidatorSwigExplicitOdDbHostAppServices(swigCPtr) : TD_DbPINVOKE.OdDbHostAppServices_plotSettingsValidator(swigCPtr)), false);
            if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
            return ret;
        }

        /// <summary>
        /// The font queries from here to getSubstituteFontByChar return the native answer as a
        /// string after the pending-exception check; each has its own signature array,
        /// swigMethodTypes24 to 28.
        /// </summary>
        public override string getAlternateFontName() {
            string str = SwigDerivedClassHasMethod("getAlternateFontName", swigMethodTypes24) ? TD_DbPINVOKE.OdDbHostAppServices_getAlternateFontNameSwigExplicitOdDbHostAppServices(swigCPtr) : TD_DbPINVOKE.OdDbHostAppServices_getAlternateFontName(swigCPtr);
            if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
            return str;
        }

        public override string getFontMapFileName() {
            string str = SwigDerivedClassHasMethod("getFontMapFileName", swigMethodTypes25) ? TD_DbPINVOKE.OdDbHostAppServices_getFontMapFileNameSwigExplicitOdDbHostAppServices(swigCPtr) : TD_DbPINVOKE.OdDbHostAppServices_getFontMapFileName(swigCPtr);
            if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
            return str;
        }

        /// <summary>
        /// fontType crosses as its int value next to fontName, and the native result names the
        /// preferred font.
        /// </summary>
        public override string getPreferableFont(string fontName, OdFontType fontType) {
            string str = SwigDerivedClassHasMethod("getPreferableFont", swigMethodTypes26) ? TD_DbPINVOKE.OdDbHostAppServices_getPreferableFontSwigExplicitOdDbHostAppServices(swigCPtr, fontName, (int)fontType) : TD_DbPINVOKE.OdDbHostAppServices_getPreferableFont(swigCPtr, fontName, (int)fontType);
            if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
            return str;
        }

        /// <summary>
        /// Same argument shape as getPreferableFont, but routed through the getSubstituteFont entry
        /// points and swigMethodTypes27.
        /// </summary>
        public override string getSubstituteFont(string fontName, OdFontType fontType) {
            string str = SwigDerivedClassHasMethod("getSubstituteFont", swigMethodTypes27) ? TD_DbPINVOKE.OdDbHostAppServices_getSubstituteFontSwigExplicitOdDbHostAppServices(swigCPtr, fontName, (int)fontType) : TD_DbPINVOKE.OdDbHostAppServices_getSubstituteFont(swigCPtr, fontName, (int)fontType);
            if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
            return str;
        }

        /// <summary>
        /// pFont and pDb cross as native pointers and unicodeChar as a single UTF-16 char, so a
        /// character outside the Basic Multilingual Plane cannot be passed as one value here.
        /// </summary>
        public override string getSubstituteFontByChar(OdFont pFont, char unicodeChar, OdRxObject pDb) {
            string str = SwigDerivedClassHasMethod("getSubstituteFontByChar", swigMethodTypes28) ? TD_DbPINVOKE.OdDbHostAppServices_getSubstituteFontByCharSwigExplicitOdDbHostAppServices(swigCPtr, OdFont.getCPtr(pFont), unicodeChar, OdRxObject.getCPtr(pDb)) : TD_DbPINVOKE.OdDbHostAppServices_getSubstituteFontByChar(swigCPtr, OdFont.getCPtr(pFont), unicodeChar, OdRxObject.getCPtr(pDb));
            if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
            return str;
        }

        /// <summary>
        /// aDirs crosses as its native pointer rather than as managed data, so folders the native
        /// side writes are read back through the same array. The bool result is returned unchanged.
        /// </summary>
        public override bool getSystemFontFolders(OdStringArray aDirs) {
            bool ret = SwigDerivedClassHasMethod("getSystemFontFolders", swigMethodTypes29) ? TD_DbPINVOKE.OdDbHostAppServices_getSystemFontFoldersSwigExplicitOdDbHostAppServices(swigCPtr, OdStringArray.getCPtr(aDirs)) : TD_DbPINVOKE.OdDbHostAppServices_getSystemFontFolders(swigCPtr, OdStringArray.getCPtr(aDirs));
            if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
            return ret;
        }

        /// <summary>
        /// res is the output array, passed by native pointer like aDirs above, and sPath and
        /// sFilter go as strings.
        /// </summary>
        public override void collectFilePathsInDirectory(OdStringArray res, string sPath, string sFilter) {
            if (SwigDerivedClassHasMethod("collectFilePathsInDirectory", swigMethodTypes30))
                TD_DbPINVOKE.OdDbHostAppServices_collectFilePathsInDirectorySwigExplicitOdDbHostAppServices__SWIG_0(swigCPtr, OdStringArray.getCPtr(res), sPath, sFilter);
            else
                TD_DbPINVOKE.OdDbHostAppServices_collectFilePathsInDirectory__SWIG_0(swigCPtr, OdStringArray.getCPtr(res), sPath, sFilter);
            if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
        }

        /// <summary>
        /// Omits sFilter and uses its own entry point __SWIG_1 and signature swigMethodTypes31, so
        /// overriding the three-argument form does not reroute this one.
        /// </summary>
        public override void collectFilePathsInDirectory(OdStringArray res, string sPath) {
            if (SwigDerivedClassHasMethod("collectFilePathsInDirectory", swigMethodTypes31))
                TD_DbPINVOKE.OdDbHostAppServices_collectFilePathsInDirectorySwigExplicitOdDbHostAppServices__SWIG_1(swigCPtr, OdStringArray.getCPtr(res), sPath);
            else
                TD_DbPINVOKE.OdDbHostAppServices_collectFilePathsInDirectory__SWIG_1(swigCPtr, OdStringArray.getCPtr(res), sPath);
            if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
        }

        /// <summary>
        /// Unlike its neighbours, this calls a single native entry point with no override check. It
        /// wraps the result once with false and never touches the memory transaction.
        /// </summary>
        public virtual OdHatchPatternManager patternManager() {
            OdHatchPatternManager ret = (OdHatchPatternManager) Helpers.odrxCreateObjectInternalUniversal(typeof(OdHatchPatternManager), TD_DbPINVOKE.OdDbHostAppServices_patternManager(swigCPtr), false);
            if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
            return ret;
        }

        /// <summary>
        /// Uses the same transaction handling as readFile: with an active transaction, a wrapper
        /// built with true is registered with memTr and a separate false wrapper is returned.
        /// </summary>
        public virtual OdPwdCache getPasswordCache() {
                        MemoryTransaction memTr = MemoryManager.GetMemoryManager().GetCurrentTransaction();
                        IntPtr cPtr = SwigDerivedClassHasMethod("getPasswordCache", swigMethodTypes71) ? TD_DbPINVOKE.OdDbHostAppServices_getPasswordCacheSwigExplicitOdDbHostAppServices(swigCPtr) : TD_DbPINVOKE.OdDbHostAppServices_getPasswordCache(swigCPtr);
                        OdPwdCache ret = null;
            if (memTr != null) {
                memTr.AddObject((OdPwdCache) Helpers.odrxCreateObjectInternalUniversal(typeof(OdPwdCache), cPtr, true));
                ret = (OdPwdCache) Helpers.odrxCreateObjectInternalUniversal(typeof(OdPwdCache), cPtr, false);
            } else
                ret = (OdPwdCache) Helpers.odrxCreateObjectInternalUniversal(typeof(OdPwdCache), cPtr, true);
            if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
            return ret;
        }

        /// <summary>
        /// Same creation and registration steps as newUndoController, applied to a page controller
        /// and routed by swigMethodTypes72.
        /// </summary>
        public virtual OdDbPageController newPageController() {
                        MemoryTransaction memTr = MemoryManager.GetMemoryManager().GetCurrentTransaction();
                        IntPtr cPtr = SwigDerivedClassHasMethod("newPageController", swigMethodTypes72) ? TD_DbPINVOKE.OdDbHostAppServices_newPageControllerSwigExplicitOdDbHostAppServices(swigCPtr) : TD_DbPINVOKE.OdDbHostAppServices_newPageController(swigCPtr);
                        OdDbPageController ret = null;
            if (memTr != null) {
                memTr.AddObject((OdDbPageController) Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbPageController), cPtr, true));
                ret = (OdDbPageController) Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbPageController), cPtr, false);
            } else
                ret = (OdDbPageController) Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbPageController), cPtr, true);
            if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
            return ret;
        }

        /// <summary>
        /// The five fileDialog overloads drop trailing string parameters one at a time from the
        /// right. Each has its own native entry point (__SWIG_0 to __SWIG_4) and signature array
        /// (swigMethodTypes32 to 36), and flags passes through as a plain int in every one.
        /// </summary>
        public override string fileDialog(int flags, string dialogCaption, string defExt, string defFilename, string filter) {
            string str = SwigDerivedClassHasMethod("fileDialog", swigMethodTypes32) ? TD_DbPINVOKE.OdDbHostAppServices_fileDialogSwigExplicitOdDbHostAppServices__SWIG_0(swigCPtr, flags, dialogCaption, defExt, defFilename, filter) : TD_DbPINVOKE.OdDbHostAppServices_fileDialog__SWIG_0(swigCPtr, flags, dialogCaption, defExt, defFilename, filter);
            if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
            return str;
        }

        /// <summary>
        /// Omits filter; the chosen file name comes back as the native string.
        /// </summary>
        public override string fileDialog(int flags, string dialogCaption, string defExt, string defFilename) {
            string str = SwigDerivedClassHasMethod("fileDialog", swigMethodTypes33) ? TD_DbPINVOKE.OdDbHostAppServices_fileDialogSwigExplicitOdDbHostAppServices__SWIG_1(swigCPtr, flags, dialogCaption, defExt, defFilename) : TD_DbPINVOKE.OdDbHostAppServices_fileDialog__SWIG_1(swigCPtr, flags, dialogCaption, defExt, defFilename);
            if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
            return str;
        }

        /// <summary>
        /// Omits defFilename and filter and routes through __SWIG_2.
        /// </summary>
        public override string fileDialog(int flags, string dialogCaption, string defExt) {
            string str = SwigDerivedClassHasMethod("fileDialog", swigMethodTypes34) ? TD_DbPINVOKE.OdDbHostAppServices_fileDialogSwigExplicitOdDbHostAppServices__SWIG_2(swigCPtr, flags, dialogCaption, defExt) : TD_DbPINVOKE.OdDbHostAppServices_fileDialog__SWIG_2(swigCPtr, flags, dialogCaption, defExt);
            if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
            return str;
        }

        /// <summary>
        /// Passes only flags and dialogCaption, through __SWIG_3.
        /// </summary>
        public override string fileDialog(int flags, string dialogCaption) {
            string str = SwigDerivedClassHasMethod("fileDialog", swigMethodTypes35) ? TD_DbPINVOKE.OdDbHostAppServices_fileDialogSwigExplicitOdDbHostAppServices__SWIG_3(swigCPtr, flags, dialogCaption) : TD_DbPINVOKE.OdDbHostAppServices_fileDialog__SWIG_3(swigCPtr, flags, dialogCaption);
            if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
            return str;
        }

        /// <summary>
        /// Shortest form: only flags crosses over, and swigMethodTypes36 decides whether the
        /// Explicit entry point is used.
        /// </summary>
        public override string fileDialog(int flags) {
            string str = SwigDerivedClassHasMethod("fileDialog", swigMethodTypes36) ? TD_DbPINVOKE.OdDbHostAppServices_fileDialogSwigExplicitOdDbHostAppServices__SWIG_4(swigCPtr, flags) : TD_DbPINVOKE.OdDbHostAppServices_fileDialog__SWIG_4(swigCPtr, flags);
            if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
            return str;
        }
    }
}
