/*
 * Exposes a set of settings of a native database object as paired get and set methods on the
 * managed OdDbDatabase wrapper. Every method passes swigCPtr, the handle of this object's native
 * counterpart, to a matching TD_DbPINVOKE entry point, along with the value for setters. It then
 * checks SWIGPendingException and rethrows any error the native call recorded. Scalar results are
 * returned as they are or cast to an enum. Id, hard-pointer and color results are wrapped in new
 * managed objects, and the OdDbObjectId getters also consult the current MemoryTransaction to
 * decide which wrapper owns the native id. No field other than swigCPtr is read or written here.
 */
namespace Teigha.TD {
using System;

public partial class OdDbDatabase : OdDbObject {
  /// <summary>
  /// Returns the native value as a LineWeight by casting the int the native layer yields. A C# enum
  /// cast performs no range check, so an int that matches no LineWeight member still comes back as
  /// a LineWeight value rather than failing.
  /// </summary>
  public virtual Teigha.Core.LineWeight dimlwe() {
    // Native errors do not propagate across the P/Invoke boundary as exceptions. They are parked
    // in SWIGPendingException, so the check on the next line must run right after each native
    // call.
    int ret = TD_DbPINVOKE.OdDbDatabase_dimlwe(swigCPtr);
    // Throwing what Retrieve returns turns a recorded native error into a managed exception before
    // the result reaches the caller. Every method below repeats this check in the same place.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.LineWeight)ret;
  }

  /// <summary>
  /// Inverse of dimlwe: the enum is cast to int and passed straight through. Any LineWeight value,
  /// including one outside the declared members, reaches the native setter unchanged.
  /// </summary>
  public virtual void setDimlwe(Teigha.Core.LineWeight val) {
    TD_DbPINVOKE.OdDbDatabase_setDimlwe(swigCPtr, (int)val);
    // Setters return nothing, so this check is the only way a native failure in the call above
    // becomes visible to the caller.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Returns the string produced by the P/Invoke declaration without any null or empty handling
  /// here. Whatever the native call yields, the caller receives it as is.
  /// </summary>
  public virtual string dimpost() {
    string ret = TD_DbPINVOKE.OdDbDatabase_dimpost(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The string is handed over exactly as given. No trimming, length or null checks happen on the
  /// managed side, so all validation rests with the native setter.
  /// </summary>
  public virtual void setDimpost(string val) {
    TD_DbPINVOKE.OdDbDatabase_setDimpost(swigCPtr, val);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Same pattern with a double. The native value is returned unchanged, with no rounding or
  /// scaling applied in managed code.
  /// </summary>
  public virtual double dimrnd() {
    double ret = TD_DbPINVOKE.OdDbDatabase_dimrnd(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// No range check is made here: negative values, zero, NaN or infinity all reach the native
  /// setter as passed.
  /// </summary>
  public virtual void setDimrnd(double val) {
    TD_DbPINVOKE.OdDbDatabase_setDimrnd(swigCPtr, val);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Boolean getter. The result comes from the marshalled native return and is handed back after
  /// the pending check.
  /// </summary>
  public virtual bool dimsah() {
    bool ret = TD_DbPINVOKE.OdDbDatabase_dimsah(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Passes the bool directly. Its conversion to the native representation is defined by the
  /// TD_DbPINVOKE declaration, not by this method.
  /// </summary>
  public virtual void setDimsah(bool val) {
    TD_DbPINVOKE.OdDbDatabase_setDimsah(swigCPtr, val);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Another double pass-through getter. A pending native error is thrown before the value is
  /// returned.
  /// </summary>
  public virtual double dimscale() {
    double ret = TD_DbPINVOKE.OdDbDatabase_dimscale(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Any double is accepted here. For example, setDimscale(0.0) reaches the native side with no
  /// managed guard.
  /// </summary>
  public virtual void setDimscale(double val) {
    TD_DbPINVOKE.OdDbDatabase_setDimscale(swigCPtr, val);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Reads one of a pair of boolean settings; dimsd2 below follows the identical path through its
  /// own entry point.
  /// </summary>
  public virtual bool dimsd1() {
    bool ret = TD_DbPINVOKE.OdDbDatabase_dimsd1(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Writes the first of the paired flags. Each flag has its own native entry point, so setting one
  /// does not touch the other in this code.
  /// </summary>
  public virtual void setDimsd1(bool val) {
    TD_DbPINVOKE.OdDbDatabase_setDimsd1(swigCPtr, val);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual bool dimsd2() {
    bool ret = TD_DbPINVOKE.OdDbDatabase_dimsd2(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setDimsd2(bool val) {
    TD_DbPINVOKE.OdDbDatabase_setDimsd2(swigCPtr, val);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Same getter pattern, paired with dimse2 through separate entry points.
  /// </summary>
  public virtual bool dimse1() {
    bool ret = TD_DbPINVOKE.OdDbDatabase_dimse1(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Setter for the first flag of this pair. The pending check follows the call as in every other
  /// setter.
  /// </summary>
  public virtual void setDimse1(bool val) {
    TD_DbPINVOKE.OdDbDatabase_setDimse1(swigCPtr, val);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual bool dimse2() {
    bool ret = TD_DbPINVOKE.OdDbDatabase_dimse2(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setDimse2(bool val) {
    TD_DbPINVOKE.OdDbDatabase_setDimse2(swigCPtr, val);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Returns a short code unmapped. Interpreting the number is left to callers, since no enum or
  /// lookup is applied here.
  /// </summary>
  public virtual short dimtad() {
    short ret = TD_DbPINVOKE.OdDbDatabase_dimtad(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Any short, including negative values, is forwarded to the native setter without a managed
  /// range check.
  /// </summary>
  public virtual void setDimtad(short val) {
    TD_DbPINVOKE.OdDbDatabase_setDimtad(swigCPtr, val);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Short getter following the same call-then-check order.
  /// </summary>
  public virtual short dimtdec() {
    short ret = TD_DbPINVOKE.OdDbDatabase_dimtdec(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Accepts any short. For example, setDimtdec(-1) is passed through unchanged.
  /// </summary>
  public virtual void setDimtdec(short val) {
    TD_DbPINVOKE.OdDbDatabase_setDimtdec(swigCPtr, val);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Double getter with no managed transformation.
  /// </summary>
  public virtual double dimtfac() {
    double ret = TD_DbPINVOKE.OdDbDatabase_dimtfac(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Forwards the double as given. Zero and negative values are not filtered here.
  /// </summary>
  public virtual void setDimtfac(double val) {
    TD_DbPINVOKE.OdDbDatabase_setDimtfac(swigCPtr, val);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual bool dimtih() {
    bool ret = TD_DbPINVOKE.OdDbDatabase_dimtih(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setDimtih(bool val) {
    TD_DbPINVOKE.OdDbDatabase_setDimtih(swigCPtr, val);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Another pass-through double getter.
  /// </summary>
  public virtual double dimtm() {
    double ret = TD_DbPINVOKE.OdDbDatabase_dimtm(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Double setter with the usual pending check after the native call.
  /// </summary>
  public virtual void setDimtm(double val) {
    TD_DbPINVOKE.OdDbDatabase_setDimtm(swigCPtr, val);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual bool dimtoh() {
    bool ret = TD_DbPINVOKE.OdDbDatabase_dimtoh(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setDimtoh(bool val) {
    TD_DbPINVOKE.OdDbDatabase_setDimtoh(swigCPtr, val);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual bool dimtol() {
    bool ret = TD_DbPINVOKE.OdDbDatabase_dimtol(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setDimtol(bool val) {
    TD_DbPINVOKE.OdDbDatabase_setDimtol(swigCPtr, val);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Byte getter. The C# type limits the result to 0 through 255; any meaning of the value is left
  /// to the caller.
  /// </summary>
  public virtual byte dimtolj() {
    byte ret = TD_DbPINVOKE.OdDbDatabase_dimtolj(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The byte type is the only bound on the input. Every value from 0 to 255 reaches the native
  /// setter unchecked.
  /// </summary>
  public virtual void setDimtolj(byte val) {
    TD_DbPINVOKE.OdDbDatabase_setDimtolj(swigCPtr, val);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Double getter; paired with setDimtp below.
  /// </summary>
  public virtual double dimtp() {
    double ret = TD_DbPINVOKE.OdDbDatabase_dimtp(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setDimtp(double val) {
    TD_DbPINVOKE.OdDbDatabase_setDimtp(swigCPtr, val);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Same double pass-through as the other numeric getters.
  /// </summary>
  public virtual double dimtsz() {
    double ret = TD_DbPINVOKE.OdDbDatabase_dimtsz(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setDimtsz(double val) {
    TD_DbPINVOKE.OdDbDatabase_setDimtsz(swigCPtr, val);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Double getter following the shared call-then-check order.
  /// </summary>
  public virtual double dimtvp() {
    double ret = TD_DbPINVOKE.OdDbDatabase_dimtvp(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setDimtvp(double val) {
    TD_DbPINVOKE.OdDbDatabase_setDimtvp(swigCPtr, val);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Returns an OdDbObjectId whose native ownership depends on whether a MemoryTransaction is
  /// active. An active transaction takes ownership and the caller gets a non-owning view; with no
  /// transaction, the caller's wrapper owns the id.
  /// </summary>
  public virtual OdDbObjectId dimtxsty() {
    // The transaction is captured before the native call so that the id returned by that call can
    // be registered with it.
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    global::System.IntPtr __o = TD_DbPINVOKE.OdDbDatabase_dimtxsty(swigCPtr);
    OdDbObjectId owner = null;
    // Branch on an active transaction. For example, when mt is non-null, two wrappers share the
    // same pointer: the one added to mt with ownership true and the one returned with ownership
    // false.
    if (mt != null) {
      // The owning wrapper goes to the transaction, which ties the lifetime of the native id to
      // that transaction rather than to the object returned below.
      mt.AddObject(new OdDbObjectId(__o, true));
      // A non-owning wrapper over the same pointer is returned, so dropping it leaves the native
      // id to the transaction.
      owner = new OdDbObjectId((global::System.IntPtr) __o, false);
    } else {
      // With no transaction there is no other holder, so the returned wrapper is created as owner.
      owner = new OdDbObjectId((global::System.IntPtr) __o, true);
    }
    // This check runs after the wrappers are built. When a native error is rethrown, the
    // transaction branch has already registered its owning wrapper.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return owner;
  }

  /// <summary>
  /// Passes only the native pointer taken from val by getCPtr. The managed wrapper itself is not
  /// registered with any transaction here.
  /// </summary>
  public virtual void setDimtxsty(OdDbObjectId val) {
    TD_DbPINVOKE.OdDbDatabase_setDimtxsty(swigCPtr, OdDbObjectId.getCPtr(val));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Double getter in the shared pattern.
  /// </summary>
  public virtual double dimtxt() {
    double ret = TD_DbPINVOKE.OdDbDatabase_dimtxt(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setDimtxt(double val) {
    TD_DbPINVOKE.OdDbDatabase_setDimtxt(swigCPtr, val);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Byte getter; the value is returned unmapped.
  /// </summary>
  public virtual byte dimtzin() {
    byte ret = TD_DbPINVOKE.OdDbDatabase_dimtzin(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Byte setter; values beyond 255 cannot be expressed by the parameter type.
  /// </summary>
  public virtual void setDimtzin(byte val) {
    TD_DbPINVOKE.OdDbDatabase_setDimtzin(swigCPtr, val);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual bool dimupt() {
    bool ret = TD_DbPINVOKE.OdDbDatabase_dimupt(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setDimupt(bool val) {
    TD_DbPINVOKE.OdDbDatabase_setDimupt(swigCPtr, val);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Same byte getter pattern as dimtzin.
  /// </summary>
  public virtual byte dimzin() {
    byte ret = TD_DbPINVOKE.OdDbDatabase_dimzin(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setDimzin(byte val) {
    TD_DbPINVOKE.OdDbDatabase_setDimzin(swigCPtr, val);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Double getter; setDimfxl below is its counterpart.
  /// </summary>
  public virtual double dimfxl() {
    double ret = TD_DbPINVOKE.OdDbDatabase_dimfxl(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setDimfxl(double val) {
    TD_DbPINVOKE.OdDbDatabase_setDimfxl(swigCPtr, val);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Bool getter, unrelated in this code to dimfxl's stored value: each has its own entry point.
  /// </summary>
  public virtual bool dimfxlon() {
    bool ret = TD_DbPINVOKE.OdDbDatabase_dimfxlon(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setDimfxlon(bool val) {
    TD_DbPINVOKE.OdDbDatabase_setDimfxlon(swigCPtr, val);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Double getter; any unit conversion happens on the native side if at all, none here.
  /// </summary>
  public virtual double dimjogang() {
    double ret = TD_DbPINVOKE.OdDbDatabase_dimjogang(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setDimjogang(double val) {
    TD_DbPINVOKE.OdDbDatabase_setDimjogang(swigCPtr, val);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Short getter returning a raw code.
  /// </summary>
  public virtual short dimtfill() {
    short ret = TD_DbPINVOKE.OdDbDatabase_dimtfill(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setDimtfill(short val) {
    TD_DbPINVOKE.OdDbDatabase_setDimtfill(swigCPtr, val);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Wraps the returned color pointer with ownership true. Unlike the OdDbObjectId getters, no
  /// MemoryTransaction is consulted, so the returned OdCmColor always owns its native object.
  /// </summary>
  public virtual OdCmColor dimtfillclr() {
    OdCmColor ret = new OdCmColor(TD_DbPINVOKE.OdDbDatabase_dimtfillclr(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Only the native pointer of val is passed through getCPtr; the caller keeps its managed
  /// OdCmColor.
  /// </summary>
  public virtual void setDimtfillclr(OdCmColor val) {
    TD_DbPINVOKE.OdDbDatabase_setDimtfillclr(swigCPtr, OdCmColor.getCPtr(val));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Short getter; no mapping to named values is applied.
  /// </summary>
  public virtual short dimarcsym() {
    short ret = TD_DbPINVOKE.OdDbDatabase_dimarcsym(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setDimarcsym(short val) {
    TD_DbPINVOKE.OdDbDatabase_setDimarcsym(swigCPtr, val);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Same ownership scheme as dimtxsty: with an active transaction, the owning wrapper is added to
  /// it and a non-owning one is returned.
  /// </summary>
  public virtual OdDbObjectId dimltype() {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    // The native id pointer is shared by both wrappers in the transaction branch.
    global::System.IntPtr __o = TD_DbPINVOKE.OdDbDatabase_dimltype(swigCPtr);
    OdDbObjectId owner = null;
    if (mt != null) {
      mt.AddObject(new OdDbObjectId(__o, true));
      owner = new OdDbObjectId((global::System.IntPtr) __o, false);
    } else {
      owner = new OdDbObjectId((global::System.IntPtr) __o, true);
    }
    // As in dimtxsty, the pending check comes after any transaction registration.
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return owner;
  }

  /// <summary>
  /// Forwards the id's native pointer; the managed wrapper's ownership is unchanged.
  /// </summary>
  public virtual void setDimltype(OdDbObjectId val) {
    TD_DbPINVOKE.OdDbDatabase_setDimltype(swigCPtr, OdDbObjectId.getCPtr(val));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Third getter with the transaction-aware ownership scheme, reading a separate native entry
  /// point.
  /// </summary>
  public virtual OdDbObjectId dimltex1() {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    global::System.IntPtr __o = TD_DbPINVOKE.OdDbDatabase_dimltex1(swigCPtr);
    OdDbObjectId owner = null;
    if (mt != null) {
      mt.AddObject(new OdDbObjectId(__o, true));
      owner = new OdDbObjectId((global::System.IntPtr) __o, false);
    } else {
      owner = new OdDbObjectId((global::System.IntPtr) __o, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return owner;
  }

  /// <summary>
  /// Id setter following the same getCPtr pass-through.
  /// </summary>
  public virtual void setDimltex1(OdDbObjectId val) {
    TD_DbPINVOKE.OdDbDatabase_setDimltex1(swigCPtr, OdDbObjectId.getCPtr(val));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Identical in structure to dimltex1 apart from the native entry point called.
  /// </summary>
  public virtual OdDbObjectId dimltex2() {
    Teigha.Core.MemoryTransaction mt = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    global::System.IntPtr __o = TD_DbPINVOKE.OdDbDatabase_dimltex2(swigCPtr);
    OdDbObjectId owner = null;
    if (mt != null) {
      mt.AddObject(new OdDbObjectId(__o, true));
      owner = new OdDbObjectId((global::System.IntPtr) __o, false);
    } else {
      owner = new OdDbObjectId((global::System.IntPtr) __o, true);
    }
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return owner;
  }

  /// <summary>
  /// Counterpart of dimltex2, passing the id pointer via getCPtr.
  /// </summary>
  public virtual void setDimltex2(OdDbObjectId val) {
    TD_DbPINVOKE.OdDbDatabase_setDimltex2(swigCPtr, OdDbObjectId.getCPtr(val));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Bool getter in the shared pattern.
  /// </summary>
  public virtual bool dimtxtdirection() {
    bool ret = TD_DbPINVOKE.OdDbDatabase_dimtxtdirection(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setDimtxtdirection(bool val) {
    TD_DbPINVOKE.OdDbDatabase_setDimtxtdirection(swigCPtr, val);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Double getter; the returned factor is not validated here.
  /// </summary>
  public virtual double dimmzf() {
    double ret = TD_DbPINVOKE.OdDbDatabase_dimmzf(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setDimmzf(double val) {
    TD_DbPINVOKE.OdDbDatabase_setDimmzf(swigCPtr, val);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// String getter; like dimpost, the native result is returned without null or empty handling.
  /// </summary>
  public virtual string dimmzs() {
    string ret = TD_DbPINVOKE.OdDbDatabase_dimmzs(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Passes the string unchanged to the native setter.
  /// </summary>
  public virtual void setDimmzs(string val) {
    TD_DbPINVOKE.OdDbDatabase_setDimmzs(swigCPtr, val);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Double getter paired with setDimaltmzf.
  /// </summary>
  public virtual double dimaltmzf() {
    double ret = TD_DbPINVOKE.OdDbDatabase_dimaltmzf(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setDimaltmzf(double val) {
    TD_DbPINVOKE.OdDbDatabase_setDimaltmzf(swigCPtr, val);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// String getter following the dimpost pattern.
  /// </summary>
  public virtual string dimaltmzs() {
    string ret = TD_DbPINVOKE.OdDbDatabase_dimaltmzs(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setDimaltmzs(string val) {
    TD_DbPINVOKE.OdDbDatabase_setDimaltmzs(swigCPtr, val);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Wraps the result as an owning OdDbHardPointerId. No MemoryTransaction is consulted, so
  /// ownership always stays with the returned wrapper, unlike dimtxsty.
  /// </summary>
  public virtual OdDbHardPointerId dimblk() {
    OdDbHardPointerId ret = new OdDbHardPointerId(TD_DbPINVOKE.OdDbDatabase_dimblk(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Passes only the native pointer of val; the caller's wrapper keeps whatever ownership it had.
  /// </summary>
  public virtual void setDimblk(OdDbHardPointerId val) {
    TD_DbPINVOKE.OdDbDatabase_setDimblk(swigCPtr, OdDbHardPointerId.getCPtr(val));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Same owning-wrapper pattern as dimblk, through its own entry point.
  /// </summary>
  public virtual OdDbHardPointerId dimblk1() {
    OdDbHardPointerId ret = new OdDbHardPointerId(TD_DbPINVOKE.OdDbDatabase_dimblk1(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setDimblk1(OdDbHardPointerId val) {
    TD_DbPINVOKE.OdDbDatabase_setDimblk1(swigCPtr, OdDbHardPointerId.getCPtr(val));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Third hard-pointer getter, structurally identical to dimblk1.
  /// </summary>
  public virtual OdDbHardPointerId dimblk2() {
    OdDbHardPointerId ret = new OdDbHardPointerId(TD_DbPINVOKE.OdDbDatabase_dimblk2(swigCPtr), true);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setDimblk2(OdDbHardPointerId val) {
    TD_DbPINVOKE.OdDbDatabase_setDimblk2(swigCPtr, OdDbHardPointerId.getCPtr(val));
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Short getter returning a raw code.
  /// </summary>
  public virtual short dimatfit() {
    short ret = TD_DbPINVOKE.OdDbDatabase_dimatfit(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setDimatfit(short val) {
    TD_DbPINVOKE.OdDbDatabase_setDimatfit(swigCPtr, val);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Bool getter in the shared pattern.
  /// </summary>
  public virtual bool dimsoxd() {
    bool ret = TD_DbPINVOKE.OdDbDatabase_dimsoxd(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setDimsoxd(bool val) {
    TD_DbPINVOKE.OdDbDatabase_setDimsoxd(swigCPtr, val);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Bool getter; setDimtix is its setter.
  /// </summary>
  public virtual bool dimtix() {
    bool ret = TD_DbPINVOKE.OdDbDatabase_dimtix(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setDimtix(bool val) {
    TD_DbPINVOKE.OdDbDatabase_setDimtix(swigCPtr, val);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Short getter; the code is passed back unmapped.
  /// </summary>
  public virtual short dimtmove() {
    short ret = TD_DbPINVOKE.OdDbDatabase_dimtmove(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setDimtmove(short val) {
    TD_DbPINVOKE.OdDbDatabase_setDimtmove(swigCPtr, val);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual bool dimtofl() {
    bool ret = TD_DbPINVOKE.OdDbDatabase_dimtofl(swigCPtr);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Last setter in the group, using the same call-then-check order as every other method.
  /// </summary>
  public virtual void setDimtofl(bool val) {
    TD_DbPINVOKE.OdDbDatabase_setDimtofl(swigCPtr, val);
    if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
  }
}

}
