/*
 * Wraps a native grip-points protocol extension object for DGN elements and lets .NET subclasses
 * override its callbacks. Each public virtual method forwards to a native entry point through
 * TG_DbPINVOKE. It picks the explicit base entry when reflection shows that a subclass overrides
 * that method. The constructor connects director delegates, so native calls to the object's
 * virtual methods land in the SwigDirectorMethod adapters, which wrap the raw pointers and call
 * the overridable methods. Native ownership follows the current MemoryTransaction: while one is
 * open, the transaction holds an owning wrapper and the wrapper handed back does not own the
 * object.
 */
namespace Teigha.TG {

using Interop = global::System.Runtime.InteropServices;
using System;
using System.ComponentModel;

/// <summary>
/// Holds the native pointer in two forms. The base class receives the upcast pointer, and swigCPtr
/// keeps this class's own pointer for the OdDgGripPointsPE entry points.
/// </summary>
public class OdDgGripPointsPE : Teigha.Core.OdRxObject {
  /// <summary>
  /// HandleRef names this wrapper as the handle's owner, which keeps the wrapper reachable until
  /// each native call that receives it returns.
  /// </summary>
  private Interop.HandleRef swigCPtr;
  /// <summary>
  /// Delegates handed to native code in SwigDirectorConnect. They are kept in fields so the garbage
  /// collector cannot reclaim them while native code may still call through them. A slot stays null
  /// when the subclass does not override the matching method.
  /// </summary>
  private QueryXHandler swigDelegate0;
  private IsAHandler swigDelegate1;
  private GetGripPointsHandler swigDelegate2;
  private MoveGripPointsAtHandler swigDelegate3;
  private GetGripPointsWithGripsHandler swigDelegate4;
  private MoveGripPointsAtWithBitsHandler swigDelegate5;
  private GetStretchPointsHandler swigDelegate6;
  private MoveStretchPointsAtHandler swigDelegate7;
  private GetOsnapPointsHandler swigDelegate8;
  private GetOsnapPointsWithInsertHandler swigDelegate9;

  private object locker = new object();

  [EditorBrowsable(EditorBrowsableState.Never)]
  public OdDgGripPointsPE(global::System.IntPtr cPtr, bool cMemoryOwn) : base(TG_DbPINVOKE.OdDgGripPointsPE_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new Interop.HandleRef(this, cPtr);
  }

  [EditorBrowsable(EditorBrowsableState.Never)]
  public static Interop.HandleRef getCPtr(OdDgGripPointsPE obj) {
    // A null wrapper maps to a zero handle, so callers can pass null straight through to native
    // entry points.
    return (obj == null) ? new Interop.HandleRef(null, System.IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Ownership is true only when no transaction is open. Otherwise the extra wrapper added below
  /// takes ownership on the transaction's behalf.
  /// </summary>
  public OdDgGripPointsPE() : this(TG_DbPINVOKE.new_OdDgGripPointsPE(), Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction() == null) {
    Teigha.Core.MemoryTransaction mtr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    if (mtr != null)
      mtr.AddObject(new OdDgGripPointsPE(swigCPtr.Handle, true));
    // A native failure is stored as a pending exception and rethrown here, before any director
    // connection. Connecting last means the native object already exists when subclass overrides
    // are registered with it.
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();SwigDirectorConnect();
  }

  /// <summary>
  /// Follows the same ownership pattern as the constructor. With a transaction open, two wrappers
  /// are made on the cast pointer: an owning one kept by the transaction and a non-owning one
  /// returned to the caller. With no transaction, the returned wrapper owns the pointer.
  /// </summary>
  public new static OdDgGripPointsPE cast(Teigha.Core.OdRxObject pObj) {
    Teigha.Core.MemoryTransaction mtr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    global::System.IntPtr cPtr = TG_DbPINVOKE.OdDgGripPointsPE_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdDgGripPointsPE ret = null;
    if (mtr != null)
    {
      mtr.AddObject((OdDgGripPointsPE)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgGripPointsPE), cPtr, true));
      ret = (OdDgGripPointsPE)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgGripPointsPE), cPtr, false);
    }
    else
      ret = (OdDgGripPointsPE)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgGripPointsPE), cPtr, true);
    // Checked after the wrappers are built, so a failed native cast surfaces as a .NET exception
    // instead of returning an unusable wrapper.
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static Teigha.Core.OdRxClass desc() {
    // The class descriptor is wrapped with ownership false, so this wrapper never releases the
    // native descriptor.
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TG_DbPINVOKE.OdDgGripPointsPE_desc(), false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxClass isA() {
    // When a subclass overrides isA, native virtual calls already route to that override. The
    // explicit entry therefore runs the native implementation directly, so reaching this base
    // method from the override cannot bounce back into the override again. Without an override,
    // the ordinary entry is used.
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), (SwigDerivedClassHasMethod("isA", swigMethodTypes1)) ? TG_DbPINVOKE.OdDgGripPointsPE_isASwigExplicitOdDgGripPointsPE(swigCPtr) : TG_DbPINVOKE.OdDgGripPointsPE_isA(swigCPtr), false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    // Uses the same explicit-or-ordinary choice as isA. The protocol class travels as a HandleRef,
    // and the result is wrapped without ownership.
    Teigha.Core.OdRxObject ret = (Teigha.Core.OdRxObject)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), (SwigDerivedClassHasMethod("queryX", swigMethodTypes0)) ? TG_DbPINVOKE.OdDgGripPointsPE_queryXSwigExplicitOdDgGripPointsPE(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)) : TG_DbPINVOKE.OdDgGripPointsPE_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Creates a fresh native instance and applies the same transaction ownership split as cast.
  /// </summary>
  public static OdDgGripPointsPE createObject() {
    Teigha.Core.MemoryTransaction mtr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    global::System.IntPtr cPtr = TG_DbPINVOKE.OdDgGripPointsPE_createObject();
    OdDgGripPointsPE ret = null;
    if (mtr != null)
    {
      mtr.AddObject((OdDgGripPointsPE)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgGripPointsPE), cPtr, true));
      ret = (OdDgGripPointsPE)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgGripPointsPE), cPtr, false);
    }
    else
      ret = (OdDgGripPointsPE)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgGripPointsPE), cPtr, true);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This two-argument overload is matched by swigMethodTypes2. The native int result is cast to
  /// OdResult unchanged.
  /// </summary>
  public virtual Teigha.Core.OdResult getGripPoints(OdDgElement pEntity, Teigha.Core.OdGePoint3dArray gripPoints) {
    int ret = (SwigDerivedClassHasMethod("getGripPoints", swigMethodTypes2)) ? TG_DbPINVOKE.OdDgGripPointsPE_getGripPointsSwigExplicitOdDgGripPointsPE__SWIG_0(swigCPtr, OdDgElement.getCPtr(pEntity), Teigha.Core.OdGePoint3dArray.getCPtr(gripPoints)) : TG_DbPINVOKE.OdDgGripPointsPE_getGripPoints__SWIG_0(swigCPtr, OdDgElement.getCPtr(pEntity), Teigha.Core.OdGePoint3dArray.getCPtr(gripPoints));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// The indices array is passed as its raw IntPtr, taken from the HandleRef's Handle, rather than
  /// as a HandleRef.
  /// </summary>
  public virtual Teigha.Core.OdResult moveGripPointsAt(OdDgElement pEntity, Teigha.Core.OdIntArray indices, Teigha.Core.OdGeVector3d offset) {
    int ret = (SwigDerivedClassHasMethod("moveGripPointsAt", swigMethodTypes3)) ? TG_DbPINVOKE.OdDgGripPointsPE_moveGripPointsAtSwigExplicitOdDgGripPointsPE__SWIG_0(swigCPtr, OdDgElement.getCPtr(pEntity), Teigha.Core.OdIntArray.getCPtr(indices).Handle, Teigha.Core.OdGeVector3d.getCPtr(offset)) : TG_DbPINVOKE.OdDgGripPointsPE_moveGripPointsAt__SWIG_0(swigCPtr, OdDgElement.getCPtr(pEntity), Teigha.Core.OdIntArray.getCPtr(indices).Handle, Teigha.Core.OdGeVector3d.getCPtr(offset));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// The six-parameter getGripPoints overload is told apart from the two-parameter one by
  /// swigMethodTypes4, so each overload is checked for overriding separately.
  /// </summary>
  public virtual Teigha.Core.OdResult getGripPoints(OdDgElement pEntity, OdDgGripDataPtrArray grips, double curViewUnitSize, int gripSize, Teigha.Core.OdGeVector3d curViewDir, int bitFlags) {
    int ret = (SwigDerivedClassHasMethod("getGripPoints", swigMethodTypes4)) ? TG_DbPINVOKE.OdDgGripPointsPE_getGripPointsSwigExplicitOdDgGripPointsPE__SWIG_1(swigCPtr, OdDgElement.getCPtr(pEntity), OdDgGripDataPtrArray.getCPtr(grips), curViewUnitSize, gripSize, Teigha.Core.OdGeVector3d.getCPtr(curViewDir), bitFlags) : TG_DbPINVOKE.OdDgGripPointsPE_getGripPoints__SWIG_1(swigCPtr, OdDgElement.getCPtr(pEntity), OdDgGripDataPtrArray.getCPtr(grips), curViewUnitSize, gripSize, Teigha.Core.OdGeVector3d.getCPtr(curViewDir), bitFlags);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// The overload taking a void-pointer grip array and bitFlags is matched by swigMethodTypes5,
  /// apart from the index-based moveGripPointsAt.
  /// </summary>
  public virtual Teigha.Core.OdResult moveGripPointsAt(OdDgElement pEntity, Teigha.Core.OdDbVoidPtrArray grips, Teigha.Core.OdGeVector3d offset, int bitFlags) {
    int ret = (SwigDerivedClassHasMethod("moveGripPointsAt", swigMethodTypes5)) ? TG_DbPINVOKE.OdDgGripPointsPE_moveGripPointsAtSwigExplicitOdDgGripPointsPE__SWIG_1(swigCPtr, OdDgElement.getCPtr(pEntity), Teigha.Core.OdDbVoidPtrArray.getCPtr(grips), Teigha.Core.OdGeVector3d.getCPtr(offset), bitFlags) : TG_DbPINVOKE.OdDgGripPointsPE_moveGripPointsAt__SWIG_1(swigCPtr, OdDgElement.getCPtr(pEntity), Teigha.Core.OdDbVoidPtrArray.getCPtr(grips), Teigha.Core.OdGeVector3d.getCPtr(offset), bitFlags);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  public virtual Teigha.Core.OdResult getStretchPoints(OdDgElement pEntity, Teigha.Core.OdGePoint3dArray stretchPoints) {
    int ret = (SwigDerivedClassHasMethod("getStretchPoints", swigMethodTypes6)) ? TG_DbPINVOKE.OdDgGripPointsPE_getStretchPointsSwigExplicitOdDgGripPointsPE(swigCPtr, OdDgElement.getCPtr(pEntity), Teigha.Core.OdGePoint3dArray.getCPtr(stretchPoints)) : TG_DbPINVOKE.OdDgGripPointsPE_getStretchPoints(swigCPtr, OdDgElement.getCPtr(pEntity), Teigha.Core.OdGePoint3dArray.getCPtr(stretchPoints));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// Same argument passing as the index-based moveGripPointsAt, including indices sent as a raw
  /// IntPtr.
  /// </summary>
  public virtual Teigha.Core.OdResult moveStretchPointsAt(OdDgElement pEntity, Teigha.Core.OdIntArray indices, Teigha.Core.OdGeVector3d offset) {
    int ret = (SwigDerivedClassHasMethod("moveStretchPointsAt", swigMethodTypes7)) ? TG_DbPINVOKE.OdDgGripPointsPE_moveStretchPointsAtSwigExplicitOdDgGripPointsPE(swigCPtr, OdDgElement.getCPtr(pEntity), Teigha.Core.OdIntArray.getCPtr(indices).Handle, Teigha.Core.OdGeVector3d.getCPtr(offset)) : TG_DbPINVOKE.OdDgGripPointsPE_moveStretchPointsAt(swigCPtr, OdDgElement.getCPtr(pEntity), Teigha.Core.OdIntArray.getCPtr(indices).Handle, Teigha.Core.OdGeVector3d.getCPtr(offset));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// osnapMode is sent to native code as its underlying int, and gsSelectionMark passes through as
  /// an IntPtr without conversion.
  /// </summary>
  public virtual Teigha.Core.OdResult getOsnapPoints(OdDgElement pEntity, OdDgElement.OsnapMode osnapMode, global::System.IntPtr gsSelectionMark, Teigha.Core.OdGePoint3d pickPoint, Teigha.Core.OdGePoint3d lastPoint, Teigha.Core.OdGeMatrix3d xWorldToEye, Teigha.Core.OdGePoint3dArray snapPoints) {
    int ret = (SwigDerivedClassHasMethod("getOsnapPoints", swigMethodTypes8)) ? TG_DbPINVOKE.OdDgGripPointsPE_getOsnapPointsSwigExplicitOdDgGripPointsPE__SWIG_0(swigCPtr, OdDgElement.getCPtr(pEntity), (int)osnapMode, gsSelectionMark, Teigha.Core.OdGePoint3d.getCPtr(pickPoint), Teigha.Core.OdGePoint3d.getCPtr(lastPoint), Teigha.Core.OdGeMatrix3d.getCPtr(xWorldToEye), Teigha.Core.OdGePoint3dArray.getCPtr(snapPoints)) : TG_DbPINVOKE.OdDgGripPointsPE_getOsnapPoints__SWIG_0(swigCPtr, OdDgElement.getCPtr(pEntity), (int)osnapMode, gsSelectionMark, Teigha.Core.OdGePoint3d.getCPtr(pickPoint), Teigha.Core.OdGePoint3d.getCPtr(lastPoint), Teigha.Core.OdGeMatrix3d.getCPtr(xWorldToEye), Teigha.Core.OdGePoint3dArray.getCPtr(snapPoints));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// Differs from the previous overload only by the trailing insert matrix, which swigMethodTypes9
  /// uses to tell the two apart.
  /// </summary>
  public virtual Teigha.Core.OdResult getOsnapPoints(OdDgElement pEntity, OdDgElement.OsnapMode osnapMode, global::System.IntPtr gsSelectionMark, Teigha.Core.OdGePoint3d pickPoint, Teigha.Core.OdGePoint3d lastPoint, Teigha.Core.OdGeMatrix3d xWorldToEye, Teigha.Core.OdGePoint3dArray snapPoints, Teigha.Core.OdGeMatrix3d insert) {
    int ret = (SwigDerivedClassHasMethod("getOsnapPoints", swigMethodTypes9)) ? TG_DbPINVOKE.OdDgGripPointsPE_getOsnapPointsSwigExplicitOdDgGripPointsPE__SWIG_1(swigCPtr, OdDgElement.getCPtr(pEntity), (int)osnapMode, gsSelectionMark, Teigha.Core.OdGePoint3d.getCPtr(pickPoint), Teigha.Core.OdGePoint3d.getCPtr(lastPoint), Teigha.Core.OdGeMatrix3d.getCPtr(xWorldToEye), Teigha.Core.OdGePoint3dArray.getCPtr(snapPoints), Teigha.Core.OdGeMatrix3d.getCPtr(insert)) : TG_DbPINVOKE.OdDgGripPointsPE_getOsnapPoints__SWIG_1(swigCPtr, OdDgElement.getCPtr(pEntity), (int)osnapMode, gsSelectionMark, Teigha.Core.OdGePoint3d.getCPtr(pickPoint), Teigha.Core.OdGePoint3d.getCPtr(lastPoint), Teigha.Core.OdGeMatrix3d.getCPtr(xWorldToEye), Teigha.Core.OdGePoint3dArray.getCPtr(snapPoints), Teigha.Core.OdGeMatrix3d.getCPtr(insert));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return (Teigha.Core.OdResult)ret;
  }

  /// <summary>
  /// Asks native code for the class name that goes with ptr and rethrows any pending native error
  /// before returning it.
  /// </summary>
  protected static string getRealClassName(global::System.IntPtr ptr) {
    string ret = TG_DbPINVOKE.OdDgGripPointsPE_getRealClassName(ptr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Callback shapes used by native code. Every object argument arrives as a raw IntPtr, enums
  /// arrive as int, and results return as int, mirroring the native entry points.
  /// </summary>
  public delegate global::System.IntPtr QueryXHandler(global::System.IntPtr protocolClass);
  public delegate global::System.IntPtr IsAHandler();
  public delegate int GetGripPointsHandler(global::System.IntPtr pEntity, global::System.IntPtr gripPoints);
  public delegate int MoveGripPointsAtHandler(global::System.IntPtr pEntity, global::System.IntPtr indices, global::System.IntPtr offset);
  public delegate int GetGripPointsWithGripsHandler(global::System.IntPtr pEntity, global::System.IntPtr grips, double curViewUnitSize, int gripSize, global::System.IntPtr curViewDir, int bitFlags);
  public delegate int MoveGripPointsAtWithBitsHandler(global::System.IntPtr pEntity, global::System.IntPtr grips, global::System.IntPtr offset, int bitFlags);
  public delegate int GetStretchPointsHandler(global::System.IntPtr pEntity, global::System.IntPtr stretchPoints);
  public delegate int MoveStretchPointsAtHandler(global::System.IntPtr pEntity, global::System.IntPtr indices, global::System.IntPtr offset);
  public delegate int GetOsnapPointsHandler(global::System.IntPtr pEntity, int osnapMode, global::System.IntPtr gsSelectionMark, global::System.IntPtr pickPoint, global::System.IntPtr lastPoint, global::System.IntPtr xWorldToEye, global::System.IntPtr snapPoints);
  public delegate int GetOsnapPointsWithInsertHandler(global::System.IntPtr pEntity, int osnapMode, global::System.IntPtr gsSelectionMark, global::System.IntPtr pickPoint, global::System.IntPtr lastPoint, global::System.IntPtr xWorldToEye, global::System.IntPtr snapPoints, global::System.IntPtr insert);

  /// <summary>
  /// Creates a delegate only for methods that a subclass overrides. Every other slot is passed as
  /// null, so a plain OdDgGripPointsPE registers no managed callbacks at all.
  /// </summary>
  private void SwigDirectorConnect() {
    if (SwigDerivedClassHasMethod("queryX", swigMethodTypes0))
      swigDelegate0 = new QueryXHandler(SwigDirectorMethodqueryX);
    if (SwigDerivedClassHasMethod("isA", swigMethodTypes1))
      swigDelegate1 = new IsAHandler(SwigDirectorMethodisA);
    if (SwigDerivedClassHasMethod("getGripPoints", swigMethodTypes2))
      swigDelegate2 = new GetGripPointsHandler(SwigDirectorMethodgetGripPoints__SWIG_0);
    if (SwigDerivedClassHasMethod("moveGripPointsAt", swigMethodTypes3))
      swigDelegate3 = new MoveGripPointsAtHandler(SwigDirectorMethodmoveGripPointsAt__SWIG_0);
    if (SwigDerivedClassHasMethod("getGripPoints", swigMethodTypes4))
      swigDelegate4 = new GetGripPointsWithGripsHandler(SwigDirectorMethodgetGripPoints__SWIG_1);
    if (SwigDerivedClassHasMethod("moveGripPointsAt", swigMethodTypes5))
      swigDelegate5 = new MoveGripPointsAtWithBitsHandler(SwigDirectorMethodmoveGripPointsAt__SWIG_1);
    if (SwigDerivedClassHasMethod("getStretchPoints", swigMethodTypes6))
      swigDelegate6 = new GetStretchPointsHandler(SwigDirectorMethodgetStretchPoints);
    if (SwigDerivedClassHasMethod("moveStretchPointsAt", swigMethodTypes7))
      swigDelegate7 = new MoveStretchPointsAtHandler(SwigDirectorMethodmoveStretchPointsAt);
    if (SwigDerivedClassHasMethod("getOsnapPoints", swigMethodTypes8))
      swigDelegate8 = new GetOsnapPointsHandler(SwigDirectorMethodgetOsnapPoints__SWIG_0);
    if (SwigDerivedClassHasMethod("getOsnapPoints", swigMethodTypes9))
      swigDelegate9 = new GetOsnapPointsWithInsertHandler(SwigDirectorMethodgetOsnapPoints__SWIG_1);
    // All ten slots go over in one call, in the same order as swigMethodTypes0 through
    // swigMethodTypes9.
    TG_DbPINVOKE.OdDgGripPointsPE_director_connect(swigCPtr, swigDelegate0, swigDelegate1, swigDelegate2, swigDelegate3, swigDelegate4, swigDelegate5, swigDelegate6, swigDelegate7, swigDelegate8, swigDelegate9);
  }

  private bool SwigDerivedClassHasMethod(string methodName, global::System.Type[] methodTypes) {
    // GetMethod with an exact parameter-type array selects one overload, for example
    // getGripPoints(OdDgElement, OdGePoint3dArray) rather than the six-parameter form. It returns
    // the most derived declaration, so for a subclass overriding getStretchPoints the declaring
    // type is that subclass and the result is true. For OdDgGripPointsPE itself the declaring type
    // is OdDgGripPointsPE, and IsSubclassOf returns false.
    System.Reflection.MethodInfo methodInfo = this.GetType().GetMethod(methodName, global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, methodTypes, null);
    bool hasDerivedMethod = methodInfo.DeclaringType.IsSubclassOf(typeof(OdDgGripPointsPE));
    return hasDerivedMethod;
  }

  private global::System.IntPtr SwigDirectorMethodqueryX(global::System.IntPtr protocolClass) {
  // Wraps the incoming class pointer without ownership, calls the overridable queryX, and returns
  // the raw pointer of the result to native code.
  return Teigha.Core.OdRxObject.getCPtr(queryX((Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), protocolClass, false))).Handle;
}

  private global::System.IntPtr SwigDirectorMethodisA() {
  // Returns the raw pointer of whatever class descriptor the override reports.
  return Teigha.Core.OdRxClass.getCPtr(isA()).Handle;
}

  private int SwigDirectorMethodgetGripPoints__SWIG_0(global::System.IntPtr pEntity, global::System.IntPtr gripPoints) {
  // With false, the wrappers do not own the native element or point array, so the native objects
  // are not released through them.
  return (int)getGripPoints((OdDgElement)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgElement), pEntity, false), new Teigha.Core.OdGePoint3dArray(gripPoints, false));
}

  private int SwigDirectorMethodmoveGripPointsAt__SWIG_0(global::System.IntPtr pEntity, global::System.IntPtr indices, global::System.IntPtr offset) {
  // Wraps the raw pointers and calls the overridable method. Its OdResult is then cast back to int
  // for the native caller.
  return (int)moveGripPointsAt((OdDgElement)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgElement), pEntity, false), new Teigha.Core.OdIntArray(indices, true), new Teigha.Core.OdGeVector3d(offset, false));
}

  private int SwigDirectorMethodgetGripPoints__SWIG_1(global::System.IntPtr pEntity, global::System.IntPtr grips, double curViewUnitSize, int gripSize, global::System.IntPtr curViewDir, int bitFlags) {
  // The double and int arguments pass through unchanged, and only the pointer arguments are
  // wrapped.
  return (int)getGripPoints((OdDgElement)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgElement), pEntity, false), new OdDgGripDataPtrArray(grips, false), curViewUnitSize, gripSize, new Teigha.Core.OdGeVector3d(curViewDir, false), bitFlags);
}

  private int SwigDirectorMethodmoveGripPointsAt__SWIG_1(global::System.IntPtr pEntity, global::System.IntPtr grips, global::System.IntPtr offset, int bitFlags) {
  // Wraps the grip array as an OdDbVoidPtrArray, matching the parameter type listed in
  // swigMethodTypes5.
  return (int)moveGripPointsAt((OdDgElement)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgElement), pEntity, false), new Teigha.Core.OdDbVoidPtrArray(grips, false), new Teigha.Core.OdGeVector3d(offset, false), bitFlags);
}

  private int SwigDirectorMethodgetStretchPoints(global::System.IntPtr pEntity, global::System.IntPtr stretchPoints) {
  return (int)getStretchPoints((OdDgElement)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgElement), pEntity, false), new Teigha.Core.OdGePoint3dArray(stretchPoints, false));
}

  private int SwigDirectorMethodmoveStretchPointsAt(global::System.IntPtr pEntity, global::System.IntPtr indices, global::System.IntPtr offset) {
  // Mirrors the moveGripPointsAt adapter, so stretch moves reach the override through the same
  // argument shapes.
  return (int)moveStretchPointsAt((OdDgElement)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgElement), pEntity, false), new Teigha.Core.OdIntArray(indices, true), new Teigha.Core.OdGeVector3d(offset, false));
}

  private int SwigDirectorMethodgetOsnapPoints__SWIG_0(global::System.IntPtr pEntity, int osnapMode, global::System.IntPtr gsSelectionMark, global::System.IntPtr pickPoint, global::System.IntPtr lastPoint, global::System.IntPtr xWorldToEye, global::System.IntPtr snapPoints) {
  // osnapMode returns to the enum by a plain cast, so a number with no named member still passes
  // through without any check.
  return (int)getOsnapPoints((OdDgElement)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgElement), pEntity, false), (OdDgElement.OsnapMode)osnapMode, gsSelectionMark, new Teigha.Core.OdGePoint3d(pickPoint, false), new Teigha.Core.OdGePoint3d(lastPoint, false), new Teigha.Core.OdGeMatrix3d(xWorldToEye, false), new Teigha.Core.OdGePoint3dArray(snapPoints, false));
}

  private int SwigDirectorMethodgetOsnapPoints__SWIG_1(global::System.IntPtr pEntity, int osnapMode, global::System.IntPtr gsSelectionMark, global::System.IntPtr pickPoint, global::System.IntPtr lastPoint, global::System.IntPtr xWorldToEye, global::System.IntPtr snapPoints, global::System.IntPtr insert) {
  // The only difference from the previous adapter is the extra insert matrix, which is wrapped
  // without ownership like the other matrix.
  return (int)getOsnapPoints((OdDgElement)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgElement), pEntity, false), (OdDgElement.OsnapMode)osnapMode, gsSelectionMark, new Teigha.Core.OdGePoint3d(pickPoint, false), new Teigha.Core.OdGePoint3d(lastPoint, false), new Teigha.Core.OdGeMatrix3d(xWorldToEye, false), new Teigha.Core.OdGePoint3dArray(snapPoints, false), new Teigha.Core.OdGeMatrix3d(insert, false));
}

  /// <summary>
  /// Parameter signatures used by SwigDerivedClassHasMethod, where each index matches a
  /// swigDelegate slot. swigMethodTypes2 and swigMethodTypes6 are identical but are looked up under
  /// different method names, and swigMethodTypes3 and swigMethodTypes7 likewise.
  /// </summary>
  private static global::System.Type[] swigMethodTypes0 = new global::System.Type[]{ typeof(Teigha.Core.OdRxClass) };
  /// <summary>
  /// An empty array matches the parameterless isA overload.
  /// </summary>
  private static global::System.Type[] swigMethodTypes1 = new global::System.Type[]{  };
  private static global::System.Type[] swigMethodTypes2 = new global::System.Type[]{ typeof(OdDgElement), typeof(Teigha.Core.OdGePoint3dArray) };
  private static global::System.Type[] swigMethodTypes3 = new global::System.Type[]{ typeof(OdDgElement), typeof(Teigha.Core.OdIntArray), typeof(Teigha.Core.OdGeVector3d) };
  private static global::System.Type[] swigMethodTypes4 = new global::System.Type[]{ typeof(OdDgElement), typeof(OdDgGripDataPtrArray), typeof(double), typeof(int), typeof(Teigha.Core.OdGeVector3d), typeof(int) };
  private static global::System.Type[] swigMethodTypes5 = new global::System.Type[]{ typeof(OdDgElement), typeof(Teigha.Core.OdDbVoidPtrArray), typeof(Teigha.Core.OdGeVector3d), typeof(int) };
  private static global::System.Type[] swigMethodTypes6 = new global::System.Type[]{ typeof(OdDgElement), typeof(Teigha.Core.OdGePoint3dArray) };
  private static global::System.Type[] swigMethodTypes7 = new global::System.Type[]{ typeof(OdDgElement), typeof(Teigha.Core.OdIntArray), typeof(Teigha.Core.OdGeVector3d) };
  /// <summary>
  /// swigMethodTypes8 and swigMethodTypes9 differ only by the trailing OdGeMatrix3d, which selects
  /// the getOsnapPoints overload that takes insert.
  /// </summary>
  private static global::System.Type[] swigMethodTypes8 = new global::System.Type[]{ typeof(OdDgElement), typeof(OdDgElement.OsnapMode), typeof(global::System.IntPtr), typeof(Teigha.Core.OdGePoint3d), typeof(Teigha.Core.OdGePoint3d), typeof(Teigha.Core.OdGeMatrix3d), typeof(Teigha.Core.OdGePoint3dArray) };
  private static global::System.Type[] swigMethodTypes9 = new global::System.Type[]{ typeof(OdDgElement), typeof(OdDgElement.OsnapMode), typeof(global::System.IntPtr), typeof(Teigha.Core.OdGePoint3d), typeof(Teigha.Core.OdGePoint3d), typeof(Teigha.Core.OdGeMatrix3d), typeof(Teigha.Core.OdGePoint3dArray), typeof(Teigha.Core.OdGeMatrix3d) };
}

}
