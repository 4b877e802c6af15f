/*
 * Exposes read-only accessors for named settings of a native drawing database, each forwarding
 * through P/Invoke to the matching TD_DbPINVOKE entry point with this object's native pointer,
 * swigCPtr. Every method keeps the same order: call native, then check SWIGPendingException and
 * rethrow anything the native side recorded, then return the converted value. Numbers, booleans
 * and strings pass straight through, and integer codes are cast to enums. Points, vectors, colors
 * and dates are wrapped in managed proxies that own the native result. Object ids also consult the
 * current MemoryTransaction, so that their native memory can be tied to that transaction rather
 * than to the returned proxy.
 */
namespace Teigha.TD {
using System;
using Teigha.Runtime;
using Teigha.Core;

public partial class OdDbDatabase : OdDbObject {

  /// <summary>
  /// The native side hands the setting back as a plain int. The cast on return does no range check,
  /// so a code outside LoftNormalsType's named members comes back as an unnamed enum value and does
  /// not fail.
  /// </summary>
  public virtual LoftNormalsType getLOFTNORMALS() {
    int ret = TD_DbPINVOKE.OdDbDatabase_getLOFTNORMALS(swigCPtr);
    // This check must follow the native call and come before the value is used. An error raised
    // natively cannot cross the P/Invoke boundary, so it is parked and rethrown here. Without this
    // line a failed call would return its value as if it had succeeded. Every getter below repeats
    // this step.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (LoftNormalsType)ret;
  }

  /// <summary>
  /// Doubles come back by value, so there is no proxy and no ownership to manage. LOFTANG2 and the
  /// two LOFTMAG getters below have exactly this shape.
  /// </summary>
  public virtual double getLOFTANG1() {
    double ret = TD_DbPINVOKE.OdDbDatabase_getLOFTANG1(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual double getLOFTANG2() {
    double ret = TD_DbPINVOKE.OdDbDatabase_getLOFTANG2(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual double getLOFTMAG1() {
    double ret = TD_DbPINVOKE.OdDbDatabase_getLOFTMAG1(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual double getLOFTMAG2() {
    double ret = TD_DbPINVOKE.OdDbDatabase_getLOFTMAG2(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same by-value double pattern as the loft getters. LONGITUDE and NORTHDIRECTION follow with
  /// nothing extra.
  /// </summary>
  public virtual double getLATITUDE() {
    double ret = TD_DbPINVOKE.OdDbDatabase_getLATITUDE(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual double getLONGITUDE() {
    double ret = TD_DbPINVOKE.OdDbDatabase_getLONGITUDE(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual double getNORTHDIRECTION() {
    double ret = TD_DbPINVOKE.OdDbDatabase_getNORTHDIRECTION(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Uses the same unchecked int-to-enum cast as getLOFTNORMALS, so unknown codes pass through
  /// unchanged.
  /// </summary>
  public virtual TimeZone getTIMEZONE() {
    int ret = TD_DbPINVOKE.OdDbDatabase_getTIMEZONE(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (TimeZone)ret;
  }

  /// <summary>
  /// The value is returned as a signed byte (-128 to 127) and is not converted to bool or to an
  /// enum. Callers see the raw native number.
  /// </summary>
  public virtual sbyte getLIGHTGLYPHDISPLAY() {
    sbyte ret = TD_DbPINVOKE.OdDbDatabase_getLIGHTGLYPHDISPLAY(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual sbyte getTILEMODELIGHTSYNCH() {
    sbyte ret = TD_DbPINVOKE.OdDbDatabase_getTILEMODELIGHTSYNCH(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The true flag makes the new OdCmColor proxy the owner of the native result, so disposing or
  /// finalizing it frees that memory. Each call builds a fresh proxy, so two calls never return the
  /// same managed object.
  /// </summary>
  public virtual OdCmColor getINTERFERECOLOR() {
    OdCmColor ret = new OdCmColor(TD_DbPINVOKE.OdDbDatabase_getINTERFERECOLOR(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Object ids take a different ownership path from other wrapped values, depending on whether a
  /// MemoryTransaction is active. With a transaction active, a second proxy over the same pointer
  /// is created and handed to the transaction as the owner. The caller gets a non-owning proxy.
  /// With no transaction, the caller's proxy is the owner.
  /// </summary>
  public virtual OdDbObjectId getINTERFEREOBJVS() {
    // The transaction is looked up before the native call. A null result means none is active,
    // which selects the else branch below.
    Teigha.Core.MemoryTransaction mtr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    global::System.IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_getINTERFEREOBJVS(swigCPtr);
    OdDbObjectId ret = null;
    if (mtr != null) {
      // The proxy passed to AddObject carries ownership (true), so releasing the native id becomes
      // the transaction's job.
      mtr.AddObject(new OdDbObjectId(cPtr, true)); 
      // The caller's proxy is built with false over the same pointer. Two proxies then share one
      // native id, and only the one held by the transaction frees it. If both were built with
      // true, the same memory would be freed twice.
      ret = new OdDbObjectId(cPtr, false); 
    } else
      ret = new OdDbObjectId(cPtr, true); 
    // This check runs after the proxy is built and, in the transaction case, already registered.
    // An exception thrown here leaves that registration in place.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same transaction-aware ownership split as getINTERFEREOBJVS, with only the native entry point
  /// differing.
  /// </summary>
  public virtual OdDbObjectId getINTERFEREVPVS() {
    Teigha.Core.MemoryTransaction mtr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    global::System.IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_getINTERFEREVPVS(swigCPtr);
    OdDbObjectId ret = null;
    if (mtr != null) {
      mtr.AddObject(new OdDbObjectId(cPtr, true)); 
      ret = new OdDbObjectId(cPtr, false); 
    } else
      ret = new OdDbObjectId(cPtr, true); 
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same ownership split again. The order still holds: transaction lookup, native call, proxy
  /// construction, then the exception check.
  /// </summary>
  public virtual OdDbObjectId getDRAGVS() {
    Teigha.Core.MemoryTransaction mtr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    global::System.IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_getDRAGVS(swigCPtr);
    OdDbObjectId ret = null;
    if (mtr != null) {
      mtr.AddObject(new OdDbObjectId(cPtr, true)); 
      ret = new OdDbObjectId(cPtr, false); 
    } else
      ret = new OdDbObjectId(cPtr, true); 
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// ShadowFlags is nested in OdGiSubEntityTraits. The int from the native side is cast to it
  /// without validation.
  /// </summary>
  public virtual OdGiSubEntityTraits.ShadowFlags getCSHADOW() {
    int ret = TD_DbPINVOKE.OdDbDatabase_getCSHADOW(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (OdGiSubEntityTraits.ShadowFlags)ret;
  }

  public virtual double getSHADOWPLANELOCATION() {
    double ret = TD_DbPINVOKE.OdDbDatabase_getSHADOWPLANELOCATION(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The boolean is marshalled directly by the P/Invoke declaration, with no conversion in this
  /// method.
  /// </summary>
  public virtual bool getCAMERADISPLAY() {
    bool ret = TD_DbPINVOKE.OdDbDatabase_getCAMERADISPLAY(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual double getLENSLENGTH() {
    double ret = TD_DbPINVOKE.OdDbDatabase_getLENSLENGTH(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual double getCAMERAHEIGHT() {
    double ret = TD_DbPINVOKE.OdDbDatabase_getCAMERAHEIGHT(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual double getSTEPSPERSEC() {
    double ret = TD_DbPINVOKE.OdDbDatabase_getSTEPSPERSEC(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual double getSTEPSIZE() {
    double ret = TD_DbPINVOKE.OdDbDatabase_getSTEPSIZE(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Another by-value double, like the step and camera getters above it.
  /// </summary>
  public virtual double get3DDWFPREC() {
    double ret = TD_DbPINVOKE.OdDbDatabase_get3DDWFPREC(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns an object id through the same transaction-aware path. Holding the returned id past the
  /// transaction's end depends on how the transaction releases its owning proxy.
  /// </summary>
  public virtual OdDbObjectId getCMATERIAL() {
    Teigha.Core.MemoryTransaction mtr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    global::System.IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_getCMATERIAL(swigCPtr);
    OdDbObjectId ret = null;
    if (mtr != null) {
      mtr.AddObject(new OdDbObjectId(cPtr, true)); 
      ret = new OdDbObjectId(cPtr, false); 
    } else
      ret = new OdDbObjectId(cPtr, true); 
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Plain boolean pass-through, like getCAMERADISPLAY.
  /// </summary>
  public virtual bool getREALWORLDSCALE() {
    bool ret = TD_DbPINVOKE.OdDbDatabase_getREALWORLDSCALE(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual bool getDYNCONSTRAINTDISPLAY() {
    bool ret = TD_DbPINVOKE.OdDbDatabase_getDYNCONSTRAINTDISPLAY(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Dates are wrapped as owning OdDbDate proxies, with a new proxy on every call. TDUUPDATE,
  /// TDINDWG and TDUSRTIMER below follow the same pattern.
  /// </summary>
  public virtual OdDbDate getTDUCREATE() {
    OdDbDate ret = new OdDbDate(TD_DbPINVOKE.OdDbDatabase_getTDUCREATE(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual OdDbDate getTDUUPDATE() {
    OdDbDate ret = new OdDbDate(TD_DbPINVOKE.OdDbDatabase_getTDUUPDATE(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual OdDbDate getTDINDWG() {
    OdDbDate ret = new OdDbDate(TD_DbPINVOKE.OdDbDatabase_getTDINDWG(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual OdDbDate getTDUSRTIMER() {
    OdDbDate ret = new OdDbDate(TD_DbPINVOKE.OdDbDatabase_getTDUSRTIMER(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Plain boolean pass-through.
  /// </summary>
  public virtual bool getPSTYLEMODE() {
    bool ret = TD_DbPINVOKE.OdDbDatabase_getPSTYLEMODE(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The native code page arrives as an int and is cast to OdCodePageId without checking that it
  /// names a defined member.
  /// </summary>
  public virtual OdCodePageId getDWGCODEPAGE() {
    int ret = TD_DbPINVOKE.OdDbDatabase_getDWGCODEPAGE(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (OdCodePageId)ret;
  }

  /// <summary>
  /// This is the only getter here that returns a 64-bit long. It is returned as is, with no cast or
  /// masking.
  /// </summary>
  public virtual long getREQUIREDVERSIONS() {
    long ret = TD_DbPINVOKE.OdDbDatabase_getREQUIREDVERSIONS(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Points and vectors are wrapped as owning proxies (true flag), one new proxy per call. The UCS
  /// and PUCS origin and direction getters that follow all use this shape.
  /// </summary>
  public virtual OdGePoint3d getUCSORG() {
    OdGePoint3d ret = new OdGePoint3d(TD_DbPINVOKE.OdDbDatabase_getUCSORG(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual OdGeVector3d getUCSXDIR() {
    OdGeVector3d ret = new OdGeVector3d(TD_DbPINVOKE.OdDbDatabase_getUCSXDIR(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual OdGeVector3d getUCSYDIR() {
    OdGeVector3d ret = new OdGeVector3d(TD_DbPINVOKE.OdDbDatabase_getUCSYDIR(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual OdGePoint3d getPUCSORG() {
    OdGePoint3d ret = new OdGePoint3d(TD_DbPINVOKE.OdDbDatabase_getPUCSORG(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual OdGeVector3d getPUCSXDIR() {
    OdGeVector3d ret = new OdGeVector3d(TD_DbPINVOKE.OdDbDatabase_getPUCSXDIR(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual OdGeVector3d getPUCSYDIR() {
    OdGeVector3d ret = new OdGeVector3d(TD_DbPINVOKE.OdDbDatabase_getPUCSYDIR(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same owning-proxy pattern, used for a single 3D point.
  /// </summary>
  public virtual OdGePoint3d getINSBASE() {
    OdGePoint3d ret = new OdGePoint3d(TD_DbPINVOKE.OdDbDatabase_getINSBASE(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// EXTMIN and EXTMAX are 3D points wrapped the same way. Each call returns its own proxy, so
  /// changing one does not affect a later call's result on the managed side.
  /// </summary>
  public virtual OdGePoint3d getEXTMIN() {
    OdGePoint3d ret = new OdGePoint3d(TD_DbPINVOKE.OdDbDatabase_getEXTMIN(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual OdGePoint3d getEXTMAX() {
    OdGePoint3d ret = new OdGePoint3d(TD_DbPINVOKE.OdDbDatabase_getEXTMAX(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The LIM pair returns 2D points (OdGePoint2d), unlike the 3D EXT pair above. Code that compares
  /// limits with extents must handle the two point types.
  /// </summary>
  public virtual OdGePoint2d getLIMMIN() {
    OdGePoint2d ret = new OdGePoint2d(TD_DbPINVOKE.OdDbDatabase_getLIMMIN(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual OdGePoint2d getLIMMAX() {
    OdGePoint2d ret = new OdGePoint2d(TD_DbPINVOKE.OdDbDatabase_getLIMMAX(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The string is converted by the P/Invoke layer, so the encoding rules come from that
  /// declaration and not from this method.
  /// </summary>
  public virtual string getMENUNAME() {
    string ret = TD_DbPINVOKE.OdDbDatabase_getMENUNAME(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// By-value double. PELEVATION below has the same form.
  /// </summary>
  public virtual double getELEVATION() {
    double ret = TD_DbPINVOKE.OdDbDatabase_getELEVATION(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual double getPELEVATION() {
    double ret = TD_DbPINVOKE.OdDbDatabase_getPELEVATION(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Plain boolean pass-through. USRTIMER, PLIMCHECK and the other boolean getters here follow the
  /// same form.
  /// </summary>
  public virtual bool getLIMCHECK() {
    bool ret = TD_DbPINVOKE.OdDbDatabase_getLIMCHECK(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual bool getUSRTIMER() {
    bool ret = TD_DbPINVOKE.OdDbDatabase_getUSRTIMER(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Owning 3D point proxy, like getINSBASE.
  /// </summary>
  public virtual OdGePoint3d getPINSBASE() {
    OdGePoint3d ret = new OdGePoint3d(TD_DbPINVOKE.OdDbDatabase_getPINSBASE(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual bool getPLIMCHECK() {
    bool ret = TD_DbPINVOKE.OdDbDatabase_getPLIMCHECK(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The PEXT pair mirrors EXTMIN/EXTMAX, returning 3D owning proxies.
  /// </summary>
  public virtual OdGePoint3d getPEXTMIN() {
    OdGePoint3d ret = new OdGePoint3d(TD_DbPINVOKE.OdDbDatabase_getPEXTMIN(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual OdGePoint3d getPEXTMAX() {
    OdGePoint3d ret = new OdGePoint3d(TD_DbPINVOKE.OdDbDatabase_getPEXTMAX(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The PLIM pair mirrors LIMMIN/LIMMAX and also returns 2D points.
  /// </summary>
  public virtual OdGePoint2d getPLIMMIN() {
    OdGePoint2d ret = new OdGePoint2d(TD_DbPINVOKE.OdDbDatabase_getPLIMMIN(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual OdGePoint2d getPLIMMAX() {
    OdGePoint2d ret = new OdGePoint2d(TD_DbPINVOKE.OdDbDatabase_getPLIMMAX(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Uses the transaction-aware object-id path. When a transaction is active, the caller's proxy
  /// does not own the native id.
  /// </summary>
  public virtual OdDbObjectId getUCSNAME() {
    Teigha.Core.MemoryTransaction mtr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    global::System.IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_getUCSNAME(swigCPtr);
    OdDbObjectId ret = null;
    if (mtr != null) {
      mtr.AddObject(new OdDbObjectId(cPtr, true)); 
      ret = new OdDbObjectId(cPtr, false); 
    } else
      ret = new OdDbObjectId(cPtr, true); 
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same object-id ownership split as getUCSNAME.
  /// </summary>
  public virtual OdDbObjectId getPUCSNAME() {
    Teigha.Core.MemoryTransaction mtr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    global::System.IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_getPUCSNAME(swigCPtr);
    OdDbObjectId ret = null;
    if (mtr != null) {
      mtr.AddObject(new OdDbObjectId(cPtr, true)); 
      ret = new OdDbObjectId(cPtr, false); 
    } else
      ret = new OdDbObjectId(cPtr, true); 
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Unchecked int-to-enum cast into EndCaps. JOINSTYLE and CEPSNTYPE below are cast the same way.
  /// </summary>
  public virtual EndCaps getENDCAPS() {
    int ret = TD_DbPINVOKE.OdDbDatabase_getENDCAPS(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (EndCaps)ret;
  }

  public virtual JoinStyle getJOINSTYLE() {
    int ret = TD_DbPINVOKE.OdDbDatabase_getJOINSTYLE(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (JoinStyle)ret;
  }

  /// <summary>
  /// The string is marshalled by the P/Invoke layer, like getMENUNAME.
  /// </summary>
  public virtual string getSTYLESHEET() {
    string ret = TD_DbPINVOKE.OdDbDatabase_getSTYLESHEET(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual PlotStyleNameType getCEPSNTYPE() {
    int ret = TD_DbPINVOKE.OdDbDatabase_getCEPSNTYPE(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (PlotStyleNameType)ret;
  }

  /// <summary>
  /// Object id returned through the transaction-aware path, with the same ownership rules as the
  /// other id getters.
  /// </summary>
  public virtual OdDbObjectId getCEPSNID() {
    Teigha.Core.MemoryTransaction mtr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    global::System.IntPtr cPtr = TD_DbPINVOKE.OdDbDatabase_getCEPSNID(swigCPtr);
    OdDbObjectId ret = null;
    if (mtr != null) {
      mtr.AddObject(new OdDbObjectId(cPtr, true)); 
      ret = new OdDbObjectId(cPtr, false); 
    } else
      ret = new OdDbObjectId(cPtr, true); 
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The value is returned as a string and is not parsed into System.Guid, so callers get whatever
  /// text the native side produced. VERSIONGUID behaves the same way.
  /// </summary>
  public virtual string getFINGERPRINTGUID() {
    string ret = TD_DbPINVOKE.OdDbDatabase_getFINGERPRINTGUID(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual string getVERSIONGUID() {
    string ret = TD_DbPINVOKE.OdDbDatabase_getVERSIONGUID(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The view code is returned as a raw short with no enum cast, so any value the native side
  /// stores reaches the caller unchanged.
  /// </summary>
  public virtual short getPUCSORTHOVIEW() {
    short ret = TD_DbPINVOKE.OdDbDatabase_getPUCSORTHOVIEW(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Each of the six per-view origin getters that follow returns an owning 3D point proxy, one per
  /// call.
  /// </summary>
  public virtual OdGePoint3d getPUCSORGTOP() {
    OdGePoint3d ret = new OdGePoint3d(TD_DbPINVOKE.OdDbDatabase_getPUCSORGTOP(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual OdGePoint3d getPUCSORGBOTTOM() {
    OdGePoint3d ret = new OdGePoint3d(TD_DbPINVOKE.OdDbDatabase_getPUCSORGBOTTOM(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual OdGePoint3d getPUCSORGLEFT() {
    OdGePoint3d ret = new OdGePoint3d(TD_DbPINVOKE.OdDbDatabase_getPUCSORGLEFT(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual OdGePoint3d getPUCSORGRIGHT() {
    OdGePoint3d ret = new OdGePoint3d(TD_DbPINVOKE.OdDbDatabase_getPUCSORGRIGHT(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual OdGePoint3d getPUCSORGFRONT() {
    OdGePoint3d ret = new OdGePoint3d(TD_DbPINVOKE.OdDbDatabase_getPUCSORGFRONT(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual OdGePoint3d getPUCSORGBACK() {
    OdGePoint3d ret = new OdGePoint3d(TD_DbPINVOKE.OdDbDatabase_getPUCSORGBACK(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// A raw short, returned the same way as getPUCSORTHOVIEW.
  /// </summary>
  public virtual short getUCSORTHOVIEW() {
    short ret = TD_DbPINVOKE.OdDbDatabase_getUCSORTHOVIEW(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The per-view UCS origins repeat the owning OdGePoint3d pattern of the PUCS group above.
  /// </summary>
  public virtual OdGePoint3d getUCSORGTOP() {
    OdGePoint3d ret = new OdGePoint3d(TD_DbPINVOKE.OdDbDatabase_getUCSORGTOP(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual OdGePoint3d getUCSORGBOTTOM() {
    OdGePoint3d ret = new OdGePoint3d(TD_DbPINVOKE.OdDbDatabase_getUCSORGBOTTOM(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual OdGePoint3d getUCSORGLEFT() {
    OdGePoint3d ret = new OdGePoint3d(TD_DbPINVOKE.OdDbDatabase_getUCSORGLEFT(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual OdGePoint3d getUCSORGRIGHT() {
    OdGePoint3d ret = new OdGePoint3d(TD_DbPINVOKE.OdDbDatabase_getUCSORGRIGHT(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The last per-view origin getter. It has the same call, check and return order as every getter
  /// in this class.
  /// </summary>
  public virtual OdGePoint3d getUCSORGFRONT() {
    OdGePoint3d ret = new OdGePoint3d(TD_DbPINVOKE.OdDbDatabase_getUCSORGFRONT(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
