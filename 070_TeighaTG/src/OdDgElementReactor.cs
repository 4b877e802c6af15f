/*
 * Wraps a native element reactor so .NET code can call its notification methods and can also
 * subclass it to receive those notifications from native code. Each public virtual method checks
 * by reflection whether the runtime type overrides it, then calls one of two native entry points.
 * At construction, SwigDirectorConnect builds a delegate for each overridden method and hands all
 * sixteen slots to native code, with null in the slots that are not overridden. Native code then
 * calls back through the SwigDirectorMethod wrappers, which rebuild managed wrappers around raw
 * pointers and call the virtual method. Who releases native memory depends on whether a
 * MemoryTransaction is current, and every native call is followed by a check that rethrows a
 * pending exception.
 */
namespace Teigha.TG {

using System;
using System.Runtime.InteropServices;

public class OdDgElementReactor : Teigha.Core.OdRxObject {
  /// <summary>
  /// Native pointer of this object's own type, stored apart from the base class's pointer, which
  /// receives the upcast address. HandleRef keeps this wrapper reachable while a P/Invoke call that
  /// takes it is running.
  /// </summary>
  private HandleRef swigCPtr;

  /// <summary>
  /// Wraps an existing native pointer. cMemoryOwn tells the base class whether this wrapper is
  /// responsible for releasing the native object. The base gets the pointer converted to the base
  /// native type, while swigCPtr keeps the original.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDgElementReactor(IntPtr cPtr, bool cMemoryOwn) : base(TG_DbPINVOKE.OdDgElementReactor_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper yields a HandleRef with IntPtr.Zero, so callers can pass a missing reactor to
  /// native code as a zero pointer instead of dereferencing null.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDgElementReactor obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Creates a new native reactor. This wrapper owns it only when no transaction is current.
  /// Otherwise a second, owning wrapper over the same pointer is registered with the transaction,
  /// and this instance does not release the object.
  /// </summary>
  public OdDgElementReactor() : this(TG_DbPINVOKE.new_OdDgElementReactor(), Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction() == null) {
    Teigha.Core.MemoryTransaction transaction = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    if (transaction != null) {
      transaction.AddObject(new OdDgElementReactor(swigCPtr.Handle, true));
    }
    // Native errors are recorded as pending and rethrown here as managed exceptions, so director
    // wiring happens only after the native object was created without error.
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    // Must run after swigCPtr is set, because it passes swigCPtr to native code together with the
    // callback delegates.
    SwigDirectorConnect();
  }

  /// <summary>
  /// Asks native code to convert pObj to this reactor type and wraps the returned pointer. A null
  /// pObj is passed as a zero pointer through getCPtr.
  /// </summary>
  public static OdDgElementReactor cast(Teigha.Core.OdRxObject pObj) {
    Teigha.Core.MemoryTransaction transaction = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TG_DbPINVOKE.OdDgElementReactor_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdDgElementReactor ret = null;
    // Inside a transaction, two wrappers share one pointer: the transaction's wrapper owns it and
    // the returned one does not. Outside a transaction, the single returned wrapper owns it.
    if (transaction != null) {
      transaction.AddObject(((OdDgElementReactor)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgElementReactor), cPtr, true)));
      ret = (OdDgElementReactor)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgElementReactor), cPtr, false);
    } else {
      ret = (OdDgElementReactor)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgElementReactor), cPtr, true);
    }
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns the class descriptor for this reactor type. The wrapper is created with ownership
  /// false, so dropping it does not release the native descriptor.
  /// </summary>
  public static new Teigha.Core.OdRxClass desc() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TG_DbPINVOKE.OdDgElementReactor_desc(), false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Picks the native entry by whether the runtime type overrides isA: the SwigExplicit entry when
  /// it does, the plain one when it does not. This keeps a base call made from an override from
  /// being dispatched back into that override. The result is wrapped without ownership.
  /// </summary>
  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), (SwigDerivedClassHasMethod("isA", swigMethodTypes1)) ? TG_DbPINVOKE.OdDgElementReactor_isASwigExplicitOdDgElementReactor(swigCPtr) : TG_DbPINVOKE.OdDgElementReactor_isA(swigCPtr), false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same dispatch rule as isA. A null protocolClass reaches native code as a zero pointer, and the
  /// returned object is wrapped without ownership.
  /// </summary>
  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    Teigha.Core.OdRxObject ret = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), (SwigDerivedClassHasMethod("queryX", swigMethodTypes0)) ? TG_DbPINVOKE.OdDgElementReactor_queryXSwigExplicitOdDgElementReactor(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)) : TG_DbPINVOKE.OdDgElementReactor_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)), false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Uses the same ownership split as cast, but around a newly created native object instead of a
  /// converted one.
  /// </summary>
  public static OdDgElementReactor createObject() {
    Teigha.Core.MemoryTransaction transaction = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr cPtr = TG_DbPINVOKE.OdDgElementReactor_createObject();
    OdDgElementReactor ret = null;
    if (transaction != null) {
      transaction.AddObject(((OdDgElementReactor)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgElementReactor), cPtr, true)));
      ret = (OdDgElementReactor)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgElementReactor), cPtr, false);
    } else {
      ret = (OdDgElementReactor)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgElementReactor), cPtr, true);
    }
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Every notification method follows one pattern: a reflection check against the runtime type
  /// with that method's parameter-type array, then one of two native entries, then the
  /// pending-exception check. Overrides in a subclass are also reached from native code through the
  /// director wrappers further down. The reflection lookup is repeated on each call.
  /// </summary>
  public     virtual void copied(OdDgElement pElement, OdDgElement pNewElement) {
    if (SwigDerivedClassHasMethod("copied", swigMethodTypes2)) TG_DbPINVOKE.OdDgElementReactor_copiedSwigExplicitOdDgElementReactor(swigCPtr, OdDgElement.getCPtr(pElement), OdDgElement.getCPtr(pNewElement)); else TG_DbPINVOKE.OdDgElementReactor_copied(swigCPtr, OdDgElement.getCPtr(pElement), OdDgElement.getCPtr(pNewElement));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The two erased overloads are told apart only by their parameter-type arrays (swigMethodTypes3
  /// here, swigMethodTypes4 for the other). Overriding one of them does not change how the other is
  /// dispatched.
  /// </summary>
  public     virtual void erased(OdDgElement pElement, bool erasing) {
    if (SwigDerivedClassHasMethod("erased", swigMethodTypes3)) TG_DbPINVOKE.OdDgElementReactor_erasedSwigExplicitOdDgElementReactor__SWIG_0(swigCPtr, OdDgElement.getCPtr(pElement), erasing); else TG_DbPINVOKE.OdDgElementReactor_erased__SWIG_0(swigCPtr, OdDgElement.getCPtr(pElement), erasing);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Has its own native entry points and its own callback slot (swigDelegate4), separate from the
  /// two-argument overload.
  /// </summary>
  public     virtual void erased(OdDgElement pElement) {
    if (SwigDerivedClassHasMethod("erased", swigMethodTypes4)) TG_DbPINVOKE.OdDgElementReactor_erasedSwigExplicitOdDgElementReactor__SWIG_1(swigCPtr, OdDgElement.getCPtr(pElement)); else TG_DbPINVOKE.OdDgElementReactor_erased__SWIG_1(swigCPtr, OdDgElement.getCPtr(pElement));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public     virtual void goodbye(OdDgElement pElement) {
    if (SwigDerivedClassHasMethod("goodbye", swigMethodTypes5)) TG_DbPINVOKE.OdDgElementReactor_goodbyeSwigExplicitOdDgElementReactor(swigCPtr, OdDgElement.getCPtr(pElement)); else TG_DbPINVOKE.OdDgElementReactor_goodbye(swigCPtr, OdDgElement.getCPtr(pElement));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public     virtual void openedForModify(OdDgElement pElement) {
    if (SwigDerivedClassHasMethod("openedForModify", swigMethodTypes6)) TG_DbPINVOKE.OdDgElementReactor_openedForModifySwigExplicitOdDgElementReactor(swigCPtr, OdDgElement.getCPtr(pElement)); else TG_DbPINVOKE.OdDgElementReactor_openedForModify(swigCPtr, OdDgElement.getCPtr(pElement));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public     virtual void modified(OdDgElement pElement) {
    if (SwigDerivedClassHasMethod("modified", swigMethodTypes7)) TG_DbPINVOKE.OdDgElementReactor_modifiedSwigExplicitOdDgElementReactor(swigCPtr, OdDgElement.getCPtr(pElement)); else TG_DbPINVOKE.OdDgElementReactor_modified(swigCPtr, OdDgElement.getCPtr(pElement));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public     virtual void modifiedGraphics(OdDgElement pElement) {
    if (SwigDerivedClassHasMethod("modifiedGraphics", swigMethodTypes8)) TG_DbPINVOKE.OdDgElementReactor_modifiedGraphicsSwigExplicitOdDgElementReactor(swigCPtr, OdDgElement.getCPtr(pElement)); else TG_DbPINVOKE.OdDgElementReactor_modifiedGraphics(swigCPtr, OdDgElement.getCPtr(pElement));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public     virtual void modifiedGeometry(OdDgElement pElement) {
    if (SwigDerivedClassHasMethod("modifiedGeometry", swigMethodTypes9)) TG_DbPINVOKE.OdDgElementReactor_modifiedGeometrySwigExplicitOdDgElementReactor(swigCPtr, OdDgElement.getCPtr(pElement)); else TG_DbPINVOKE.OdDgElementReactor_modifiedGeometry(swigCPtr, OdDgElement.getCPtr(pElement));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public     virtual void modifiedLinkages(OdDgElement pElement) {
    if (SwigDerivedClassHasMethod("modifiedLinkages", swigMethodTypes10)) TG_DbPINVOKE.OdDgElementReactor_modifiedLinkagesSwigExplicitOdDgElementReactor(swigCPtr, OdDgElement.getCPtr(pElement)); else TG_DbPINVOKE.OdDgElementReactor_modifiedLinkages(swigCPtr, OdDgElement.getCPtr(pElement));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Passes both the containing element and the sub-element as separate native pointers. Either one
  /// may be null and then goes out as a zero pointer.
  /// </summary>
  public     virtual void subElementModified(OdDgElement pElement, OdDgElement pSubElm) {
    if (SwigDerivedClassHasMethod("subElementModified", swigMethodTypes11)) TG_DbPINVOKE.OdDgElementReactor_subElementModifiedSwigExplicitOdDgElementReactor(swigCPtr, OdDgElement.getCPtr(pElement), OdDgElement.getCPtr(pSubElm)); else TG_DbPINVOKE.OdDgElementReactor_subElementModified(swigCPtr, OdDgElement.getCPtr(pElement), OdDgElement.getCPtr(pSubElm));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public     virtual void modifyUndone(OdDgElement pElement) {
    if (SwigDerivedClassHasMethod("modifyUndone", swigMethodTypes12)) TG_DbPINVOKE.OdDgElementReactor_modifyUndoneSwigExplicitOdDgElementReactor(swigCPtr, OdDgElement.getCPtr(pElement)); else TG_DbPINVOKE.OdDgElementReactor_modifyUndone(swigCPtr, OdDgElement.getCPtr(pElement));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public     virtual void unappended(OdDgElement pElement) {
    if (SwigDerivedClassHasMethod("unappended", swigMethodTypes13)) TG_DbPINVOKE.OdDgElementReactor_unappendedSwigExplicitOdDgElementReactor(swigCPtr, OdDgElement.getCPtr(pElement)); else TG_DbPINVOKE.OdDgElementReactor_unappended(swigCPtr, OdDgElement.getCPtr(pElement));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public     virtual void reappended(OdDgElement pElement) {
    if (SwigDerivedClassHasMethod("reappended", swigMethodTypes14)) TG_DbPINVOKE.OdDgElementReactor_reappendedSwigExplicitOdDgElementReactor(swigCPtr, OdDgElement.getCPtr(pElement)); else TG_DbPINVOKE.OdDgElementReactor_reappended(swigCPtr, OdDgElement.getCPtr(pElement));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The only notification that takes an element id instead of an element. Its callback wrapper
  /// builds the id directly rather than through the object factory.
  /// </summary>
  public     virtual void closed(OdDgElementId elementId) {
    if (SwigDerivedClassHasMethod("closed", swigMethodTypes15)) TG_DbPINVOKE.OdDgElementReactor_closedSwigExplicitOdDgElementReactor(swigCPtr, OdDgElementId.getCPtr(elementId)); else TG_DbPINVOKE.OdDgElementReactor_closed(swigCPtr, OdDgElementId.getCPtr(elementId));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Returns the native class name of the object at ptr. The pointer is passed unchanged, and a
  /// pending native error is rethrown before the name is returned.
  /// </summary>
  protected static string getRealClassName(IntPtr ptr) {
    string ret = TG_DbPINVOKE.OdDgElementReactor_getRealClassName(ptr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Each delegate mirrors one virtual method with every managed wrapper replaced by a raw IntPtr.
  /// ErasingDelegate is the two-argument erased overload and ErasedDelegate is the one-argument
  /// one.
  /// </summary>
  public delegate IntPtr QueryXDelegate(IntPtr protocolClass);
  public delegate IntPtr IsADelegate();
  public delegate void CopiedDelegate(IntPtr pElement, IntPtr pNewElement);
  public delegate void ErasingDelegate(IntPtr pElement, bool erasing);
  public delegate void ErasedDelegate(IntPtr pElement);
  public delegate void GoodbyeDelegate(IntPtr pElement);
  public delegate void OpenedForModifyDelegate(IntPtr pElement);
  public delegate void ModifiedDelegate(IntPtr pElement);
  public delegate void ModifiedGraphicsDelegate(IntPtr pElement);
  public delegate void ModifiedGeometryDelegate(IntPtr pElement);
  public delegate void ModifiedLinkagesDelegate(IntPtr pElement);
  public delegate void SubElementModifiedDelegate(IntPtr pElement, IntPtr pSubElm);
  public delegate void ModifyUndoneDelegate(IntPtr pElement);
  public delegate void UnappendedDelegate(IntPtr pElement);
  public delegate void ReappendedDelegate(IntPtr pElement);
  public delegate void ClosedDelegate(IntPtr elementId);

  /// <summary>
  /// These fields keep the callback delegates referenced for as long as the wrapper lives. Native
  /// code holds only function pointers to them, and a collected delegate would leave those pointers
  /// dangling. Fields for methods that are not overridden stay null.
  /// </summary>
  QueryXDelegate swigDelegate0;
  IsADelegate swigDelegate1;
  CopiedDelegate swigDelegate2;
  ErasingDelegate swigDelegate3;
  ErasedDelegate swigDelegate4;
  GoodbyeDelegate swigDelegate5;
  OpenedForModifyDelegate swigDelegate6;
  ModifiedDelegate swigDelegate7;
  ModifiedGraphicsDelegate swigDelegate8;
  ModifiedGeometryDelegate swigDelegate9;
  ModifiedLinkagesDelegate swigDelegate10;
  SubElementModifiedDelegate swigDelegate11;
  ModifyUndoneDelegate swigDelegate12;
  UnappendedDelegate swigDelegate13;
  ReappendedDelegate swigDelegate14;
  ClosedDelegate swigDelegate15;

  /// <summary>
  /// Creates a delegate only for methods the runtime type overrides. For example, a subclass that
  /// overrides only modified gets swigDelegate7 set, and the other fifteen slots are passed as
  /// null, so native code receives a managed callback only for modified.
  /// </summary>
  void SwigDirectorConnect() {
    if (SwigDerivedClassHasMethod("queryX", swigMethodTypes0))
      swigDelegate0 = new QueryXDelegate(SwigDirectorMethodqueryX);
    if (SwigDerivedClassHasMethod("isA", swigMethodTypes1))
      swigDelegate1 = new IsADelegate(SwigDirectorMethodisA);
    if (SwigDerivedClassHasMethod("copied", swigMethodTypes2))
      swigDelegate2 = new CopiedDelegate(SwigDirectorMethodcopied);
    if (SwigDerivedClassHasMethod("erased", swigMethodTypes3))
      swigDelegate3 = new ErasingDelegate(SwigDirectorMethoderased__SWIG_0);
    if (SwigDerivedClassHasMethod("erased", swigMethodTypes4))
      swigDelegate4 = new ErasedDelegate(SwigDirectorMethoderased__SWIG_1);
    if (SwigDerivedClassHasMethod("goodbye", swigMethodTypes5))
      swigDelegate5 = new GoodbyeDelegate(SwigDirectorMethodgoodbye);
    if (SwigDerivedClassHasMethod("openedForModify", swigMethodTypes6))
      swigDelegate6 = new OpenedForModifyDelegate(SwigDirectorMethodopenedForModify);
    if (SwigDerivedClassHasMethod("modified", swigMethodTypes7))
      swigDelegate7 = new ModifiedDelegate(SwigDirectorMethodmodified);
    if (SwigDerivedClassHasMethod("modifiedGraphics", swigMethodTypes8))
      swigDelegate8 = new ModifiedGraphicsDelegate(SwigDirectorMethodmodifiedGraphics);
    if (SwigDerivedClassHasMethod("modifiedGeometry", swigMethodTypes9))
      swigDelegate9 = new ModifiedGeometryDelegate(SwigDirectorMethodmodifiedGeometry);
    if (SwigDerivedClassHasMethod("modifiedLinkages", swigMethodTypes10))
      swigDelegate10 = new ModifiedLinkagesDelegate(SwigDirectorMethodmodifiedLinkages);
    if (SwigDerivedClassHasMethod("subElementModified", swigMethodTypes11))
      swigDelegate11 = new SubElementModifiedDelegate(SwigDirectorMethodsubElementModified);
    if (SwigDerivedClassHasMethod("modifyUndone", swigMethodTypes12))
      swigDelegate12 = new ModifyUndoneDelegate(SwigDirectorMethodmodifyUndone);
    if (SwigDerivedClassHasMethod("unappended", swigMethodTypes13))
      swigDelegate13 = new UnappendedDelegate(SwigDirectorMethodunappended);
    if (SwigDerivedClassHasMethod("reappended", swigMethodTypes14))
      swigDelegate14 = new ReappendedDelegate(SwigDirectorMethodreappended);
    if (SwigDerivedClassHasMethod("closed", swigMethodTypes15))
      swigDelegate15 = new ClosedDelegate(SwigDirectorMethodclosed);
    // The argument order must match slot numbers 0 to 15, the same numbering used by the
    // swigMethodTypes arrays and the delegate fields.
    TG_DbPINVOKE.OdDgElementReactor_director_connect(swigCPtr, swigDelegate0, swigDelegate1, swigDelegate2, swigDelegate3, swigDelegate4, swigDelegate5, swigDelegate6, swigDelegate7, swigDelegate8, swigDelegate9, swigDelegate10, swigDelegate11, swigDelegate12, swigDelegate13, swigDelegate14, swigDelegate15);
  }

  /// <summary>
  /// Looks up a public or non-public instance method by exact name and parameter types on the
  /// runtime type, which resolves to the most derived declaration. On a plain OdDgElementReactor,
  /// DeclaringType is OdDgElementReactor itself, and IsSubclassOf is false for a type compared with
  /// itself, so the result is false. It becomes true only when a subclass declares the method.
  /// </summary>
  private bool SwigDerivedClassHasMethod(string methodName, Type[] methodTypes) {
    System.Reflection.MethodInfo methodInfo = this.GetType().GetMethod(methodName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, methodTypes, null);
    bool hasDerivedMethod = methodInfo.DeclaringType.IsSubclassOf(typeof(OdDgElementReactor));
    return hasDerivedMethod;
  }

  /// <summary>
  /// Called from native code. Wraps the incoming class pointer without ownership, calls the virtual
  /// queryX, and returns the raw pointer of the result; getCPtr turns a null result into zero.
  /// </summary>
  IntPtr SwigDirectorMethodqueryX(IntPtr protocolClass) {
    return Teigha.Core.OdRxObject.getCPtr(queryX(((Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), protocolClass, false)))).Handle;
  }

  /// <summary>
  /// Returns the raw pointer of the descriptor the override supplies; a null descriptor becomes a
  /// zero pointer.
  /// </summary>
  IntPtr SwigDirectorMethodisA() {
    return Teigha.Core.OdRxClass.getCPtr(isA()).Handle;
  }

  /// <summary>
  /// Element wrappers built in these callbacks do not own their pointers, so handling a
  /// notification never takes over releasing elements that native code passed in.
  /// </summary>
  void SwigDirectorMethodcopied(IntPtr pElement, IntPtr pNewElement) {
    copied(((OdDgElement)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgElement), pElement, false)), ((OdDgElement)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgElement), pNewElement, false)));
  }

  /// <summary>
  /// Forwards the erasing flag unchanged, so an override sees the same bool that native code sent.
  /// </summary>
  void SwigDirectorMethoderased__SWIG_0(IntPtr pElement, bool erasing) {
    erased(((OdDgElement)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgElement), pElement, false)), erasing);
  }

  void SwigDirectorMethoderased__SWIG_1(IntPtr pElement) {
    erased(((OdDgElement)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgElement), pElement, false)));
  }

  void SwigDirectorMethodgoodbye(IntPtr pElement) {
    goodbye(((OdDgElement)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgElement), pElement, false)));
  }

  void SwigDirectorMethodopenedForModify(IntPtr pElement) {
    openedForModify(((OdDgElement)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgElement), pElement, false)));
  }

  void SwigDirectorMethodmodified(IntPtr pElement) {
    modified(((OdDgElement)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgElement), pElement, false)));
  }

  void SwigDirectorMethodmodifiedGraphics(IntPtr pElement) {
    modifiedGraphics(((OdDgElement)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgElement), pElement, false)));
  }

  void SwigDirectorMethodmodifiedGeometry(IntPtr pElement) {
    modifiedGeometry(((OdDgElement)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgElement), pElement, false)));
  }

  void SwigDirectorMethodmodifiedLinkages(IntPtr pElement) {
    modifiedLinkages(((OdDgElement)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgElement), pElement, false)));
  }

  /// <summary>
  /// Wraps both pointers independently, each without ownership, before calling the virtual method.
  /// </summary>
  void SwigDirectorMethodsubElementModified(IntPtr pElement, IntPtr pSubElm) {
    subElementModified(((OdDgElement)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgElement), pElement, false)), ((OdDgElement)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgElement), pSubElm, false)));
  }

  void SwigDirectorMethodmodifyUndone(IntPtr pElement) {
    modifyUndone(((OdDgElement)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgElement), pElement, false)));
  }

  void SwigDirectorMethodunappended(IntPtr pElement) {
    unappended(((OdDgElement)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgElement), pElement, false)));
  }

  void SwigDirectorMethodreappended(IntPtr pElement) {
    reappended(((OdDgElement)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgElement), pElement, false)));
  }

  /// <summary>
  /// Builds the id wrapper directly with ownership false, so the native id stays with the caller.
  /// </summary>
  void SwigDirectorMethodclosed(IntPtr elementId) {
    closed(((OdDgElementId)new OdDgElementId(elementId, false)));
  }

  /// <summary>
  /// Parameter-type lists used by the reflection checks. Each index matches the delegate field and
  /// callback slot of the same number, and the empty array is for the parameterless isA.
  /// </summary>
  private static Type[] swigMethodTypes0 = new Type[] { typeof(Teigha.Core.OdRxClass) };
  private static Type[] swigMethodTypes1 = new Type[] { };
  private static Type[] swigMethodTypes2 = new Type[] { typeof(OdDgElement), typeof(OdDgElement) };
  private static Type[] swigMethodTypes3 = new Type[] { typeof(OdDgElement), typeof(bool) };
  private static Type[] swigMethodTypes4 = new Type[] { typeof(OdDgElement) };
  private static Type[] swigMethodTypes5 = new Type[] { typeof(OdDgElement) };
  private static Type[] swigMethodTypes6 = new Type[] { typeof(OdDgElement) };
  private static Type[] swigMethodTypes7 = new Type[] { typeof(OdDgElement) };
  private static Type[] swigMethodTypes8 = new Type[] { typeof(OdDgElement) };
  private static Type[] swigMethodTypes9 = new Type[] { typeof(OdDgElement) };
  private static Type[] swigMethodTypes10 = new Type[] { typeof(OdDgElement) };
  private static Type[] swigMethodTypes11 = new Type[] { typeof(OdDgElement), typeof(OdDgElement) };
  private static Type[] swigMethodTypes12 = new Type[] { typeof(OdDgElement) };
  private static Type[] swigMethodTypes13 = new Type[] { typeof(OdDgElement) };
  private static Type[] swigMethodTypes14 = new Type[] { typeof(OdDgElement) };
  private static Type[] swigMethodTypes15 = new Type[] { typeof(OdDgElementId) };
  private object locker = new object();
}

}
