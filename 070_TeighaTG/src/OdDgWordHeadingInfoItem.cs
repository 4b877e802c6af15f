/*
 * Wraps one native heading information item. Each item records a kind (unknown, bookmark or
 * heading), a type name, a name, a sequence number and a style number. Each accessor forwards to
 * TG_DbPINVOKE with the stored handle and rethrows any pending native exception. The swigCMemOwn
 * flag decides whether this wrapper is responsible for the native memory, and the finalizer and
 * Dispose both route into the Dispose(bool) overload.
 */
using System;
using System.Runtime.InteropServices;

#pragma warning disable 1591

namespace Teigha.TG {

public partial class OdDgWordHeadingInfoItem : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;
  private object locker = new object();

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDgWordHeadingInfoItem(IntPtr cPtr, bool cMemoryOwn) {
    // True when this wrapper must free the native object. Wrappers created with false leave it to
    // another owner.
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDgWordHeadingInfoItem obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// The finalizer path passes false, which tells the Dispose(bool) overload that it is running
  /// without managed cleanup.
  /// </summary>
  ~OdDgWordHeadingInfoItem() {
    Dispose(false);
  }

  /// <summary>
  /// After an explicit release, SuppressFinalize stops the finalizer from running a second disposal
  /// on the same wrapper.
  /// </summary>
  public void Dispose() {
    Dispose(true);
    global::System.GC.SuppressFinalize(this);
  }

  /// <summary>
  /// Allocates a fresh native item and marks this wrapper as its owner.
  /// </summary>
  public OdDgWordHeadingInfoItem() : this(TG_DbPINVOKE.new_OdDgWordHeadingInfoItem(), true) {
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public OdDgWordHeadingInfoItem.OdDgWordHeadingItemType getType() {
    // The native int is cast without checking, so values beyond 2 are not rejected here.
    OdDgWordHeadingInfoItem.OdDgWordHeadingItemType ret = (OdDgWordHeadingInfoItem.OdDgWordHeadingItemType)TG_DbPINVOKE.OdDgWordHeadingInfoItem_getType(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setType(OdDgWordHeadingInfoItem.OdDgWordHeadingItemType uType) {
    TG_DbPINVOKE.OdDgWordHeadingInfoItem_setType(swigCPtr, (int)uType);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public string getTypeName() {
    string ret = TG_DbPINVOKE.OdDgWordHeadingInfoItem_getTypeName(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setTypeName(string strTypeName) {
    TG_DbPINVOKE.OdDgWordHeadingInfoItem_setTypeName(swigCPtr, strTypeName);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public string getName() {
    string ret = TG_DbPINVOKE.OdDgWordHeadingInfoItem_getName(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setName(string strName) {
    TG_DbPINVOKE.OdDgWordHeadingInfoItem_setName(swigCPtr, strName);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The sequence number is unsigned, so negative values cannot be passed. Any ordering meaning is
  /// decided on the native side.
  /// </summary>
  public uint getSequenceNumber() {
    uint ret = TG_DbPINVOKE.OdDgWordHeadingInfoItem_getSequenceNumber(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setSequenceNumber(uint uNumber) {
    TG_DbPINVOKE.OdDgWordHeadingInfoItem_setSequenceNumber(swigCPtr, uNumber);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public uint getWordHeadingStyle() {
    uint ret = TG_DbPINVOKE.OdDgWordHeadingInfoItem_getWordHeadingStyle(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setWordHeadingStyle(uint uStyle) {
    TG_DbPINVOKE.OdDgWordHeadingInfoItem_setWordHeadingStyle(swigCPtr, uStyle);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The implicit values are kUnknown 0, kBookmark 1 and kHeading 2. These are the ints exchanged
  /// with the native get and set calls.
  /// </summary>
  public enum OdDgWordHeadingItemType {
    kUnknown = 0,
    kBookmark,
    kHeading
  }

}

}

#pragma warning restore 1591
