/*
 * Lets .NET code receive notifications from a native DGN database: elements appended, unappended,
 * reappended, opened for modify, modified or erased, header variable changes, the database's
 * goodbye and modified events, and active property changes. Each public virtual method forwards to
 * native code and then rethrows any exception the native side left pending. At construction,
 * SwigDirectorConnect makes a delegate for each callback a subclass overrides and hands the set to
 * native code. Native events then come back through the private SwigDirectorMethod* methods, which
 * wrap the raw pointers and call the virtual overrides. A current MemoryTransaction, if any,
 * decides which wrapper owns the native object.
 */
namespace Teigha.TG {
using System;
using System.Runtime.InteropServices;

public class OdDgDatabaseReactor : Teigha.Core.OdRxObject {
  /// <summary>
  /// Raw native pointer to this reactor, kept in a HandleRef so this wrapper is not collected while
  /// a P/Invoke call that uses the pointer is still running.
  /// </summary>
  private HandleRef swigCPtr;
  private object locker = new object();

  /// <summary>
  /// Wraps an existing native reactor. The base class receives the pointer upcast to its own type,
  /// together with cMemoryOwn, which decides whether that wrapper releases the native object.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDgDatabaseReactor(IntPtr cPtr, bool cMemoryOwn) : base(TG_DbPINVOKE.OdDgDatabaseReactor_SWIGUpcast(cPtr), cMemoryOwn) {
    // Keeps the pointer as given rather than the upcast one, because every TG_DbPINVOKE call in
    // this class expects the reactor's own pointer.
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null argument yields a zero handle, so native code receives a null pointer instead of the
  /// call throwing NullReferenceException.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDgDatabaseReactor obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Creates a new native reactor. This wrapper owns it only when no memory transaction is active.
  /// Otherwise the transaction takes ownership and this instance stays non-owning.
  /// </summary>
  public OdDgDatabaseReactor() : this(TG_DbPINVOKE.new_OdDgDatabaseReactor(), Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction() == null) {
    Teigha.Core.MemoryTransaction __mtransaction = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    if(__mtransaction != null) {
      // A second, owning wrapper around the same pointer goes to the transaction, so the native
      // object lives as long as the transaction and not as long as this instance.
      __mtransaction.AddObject(new OdDgDatabaseReactor(swigCPtr.Handle, true));
    }
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    // Must run after the native object exists and swigCPtr is set. Without it, a subclass's
    // overrides would never be called for events raised on the native side.
    SwigDirectorConnect();
  }

  /// <summary>
  /// Asks native code to cast pObj to this type and wraps the result. With a transaction, an owning
  /// wrapper is registered with the transaction and a non-owning one is returned. Without one, the
  /// returned wrapper owns the object.
  /// </summary>
  public static OdDgDatabaseReactor cast(Teigha.Core.OdRxObject pObj) {
    Teigha.Core.MemoryTransaction __mtransaction = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr ptr = TG_DbPINVOKE.OdDgDatabaseReactor_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdDgDatabaseReactor ret = null;
    if(__mtransaction != null) {
      __mtransaction.AddObject((OdDgDatabaseReactor)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgDatabaseReactor), ptr, true));
      ret = (OdDgDatabaseReactor)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgDatabaseReactor), ptr, false);
    } else {
      ret = (OdDgDatabaseReactor)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgDatabaseReactor), ptr, true);
    }
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns the native class descriptor in a non-owning wrapper, so dropping it does not release
  /// the descriptor.
  /// </summary>
  public static Teigha.Core.OdRxClass desc() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), TG_DbPINVOKE.OdDgDatabaseReactor_desc(), false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// If a subclass overrides isA, the SwigExplicit entry is called. It targets the native base
  /// implementation directly. The ordinary entry, on a connected reactor, could route back into the
  /// override and recurse.
  /// </summary>
  public override Teigha.Core.OdRxClass isA() {
    Teigha.Core.OdRxClass ret = (Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), (SwigDerivedClassHasMethod("isA", swigMethodTypes1) ? TG_DbPINVOKE.OdDgDatabaseReactor_isASwigExplicitOdDgDatabaseReactor(swigCPtr) : TG_DbPINVOKE.OdDgDatabaseReactor_isA(swigCPtr)), false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Uses the same explicit-or-ordinary choice as isA, keyed on swigMethodTypes0. The result is
  /// wrapped without ownership.
  /// </summary>
  public override Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass protocolClass) {
    Teigha.Core.OdRxObject ret = (Teigha.Core.OdRxObject)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxObject), (SwigDerivedClassHasMethod("queryX", swigMethodTypes0) ? TG_DbPINVOKE.OdDgDatabaseReactor_queryXSwigExplicitOdDgDatabaseReactor(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass)) : TG_DbPINVOKE.OdDgDatabaseReactor_queryX(swigCPtr, Teigha.Core.OdRxClass.getCPtr(protocolClass))), false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Creates a native instance through the class factory rather than the constructor, then splits
  /// ownership by transaction exactly as cast does.
  /// </summary>
  public static OdDgDatabaseReactor createObject() {
    Teigha.Core.MemoryTransaction __mtransaction = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr ptr = TG_DbPINVOKE.OdDgDatabaseReactor_createObject();
    OdDgDatabaseReactor ret = null;
    if(__mtransaction != null) {
      __mtransaction.AddObject((OdDgDatabaseReactor)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgDatabaseReactor), ptr, true));
      ret = (OdDgDatabaseReactor)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgDatabaseReactor), ptr, false);
    } else {
      ret = (OdDgDatabaseReactor)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgDatabaseReactor), ptr, true);
    }
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// These values cross to native code as plain ints in activePropertyChanged and come back as ints
  /// in its callback. Changing a number changes what native code receives.
  /// </summary>
  public enum OdDgDatabaseActiveProperty {
    kActiveModel = 1,
    kActiveLevel = 2,
    kActiveColor = 3,
    kActiveFillColor = 4,
    kActiveLineStyle = 5,
    kActiveLineWeight = 6,
    kActiveViewGroup = 7,
    kActiveCell = 8,
    kActivePattern = 9,
    kActivePoint = 10
  }

  /// <summary>
  /// The base version only forwards to native code. An override that calls base.elementAppended
  /// reaches the explicit native entry, because the check sees the override.
  /// </summary>
  public virtual void elementAppended(OdDgDatabase pDb, OdDgElement pElement) {
    if (SwigDerivedClassHasMethod("elementAppended", swigMethodTypes2)) TG_DbPINVOKE.OdDgDatabaseReactor_elementAppendedSwigExplicitOdDgDatabaseReactor(swigCPtr, OdDgDatabase.getCPtr(pDb), OdDgElement.getCPtr(pElement)); else TG_DbPINVOKE.OdDgDatabaseReactor_elementAppended(swigCPtr, OdDgDatabase.getCPtr(pDb), OdDgElement.getCPtr(pElement));
    // The pending check follows every native call, so a native failure surfaces here as a managed
    // exception.
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Same forwarding scheme as elementAppended, keyed on swigMethodTypes3.
  /// </summary>
  public virtual void elementUnAppended(OdDgDatabase pDb, OdDgElement pElement) {
    if (SwigDerivedClassHasMethod("elementUnAppended", swigMethodTypes3)) TG_DbPINVOKE.OdDgDatabaseReactor_elementUnAppendedSwigExplicitOdDgDatabaseReactor(swigCPtr, OdDgDatabase.getCPtr(pDb), OdDgElement.getCPtr(pElement)); else TG_DbPINVOKE.OdDgDatabaseReactor_elementUnAppended(swigCPtr, OdDgDatabase.getCPtr(pDb), OdDgElement.getCPtr(pElement));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Same forwarding scheme, keyed on swigMethodTypes4.
  /// </summary>
  public virtual void elementReAppended(OdDgDatabase pDb, OdDgElement pElement) {
    if (SwigDerivedClassHasMethod("elementReAppended", swigMethodTypes4)) TG_DbPINVOKE.OdDgDatabaseReactor_elementReAppendedSwigExplicitOdDgDatabaseReactor(swigCPtr, OdDgDatabase.getCPtr(pDb), OdDgElement.getCPtr(pElement)); else TG_DbPINVOKE.OdDgDatabaseReactor_elementReAppended(swigCPtr, OdDgDatabase.getCPtr(pDb), OdDgElement.getCPtr(pElement));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /**
  <summary>
  This function is called when an element is opened for modifiable (write) mode.
  </summary>
*/
  public virtual void elementOpenedForModify(OdDgDatabase pDb, OdDgElement pElement) {
    // The explicit entry is chosen when a subclass overrides this method, so a base call from that
    // override does not loop back through the callback.
    if (SwigDerivedClassHasMethod("elementOpenedForModify", swigMethodTypes5)) TG_DbPINVOKE.OdDgDatabaseReactor_elementOpenedForModifySwigExplicitOdDgDatabaseReactor(swigCPtr, OdDgDatabase.getCPtr(pDb), OdDgElement.getCPtr(pElement)); else TG_DbPINVOKE.OdDgDatabaseReactor_elementOpenedForModify(swigCPtr, OdDgDatabase.getCPtr(pDb), OdDgElement.getCPtr(pElement));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Same forwarding scheme, keyed on swigMethodTypes6.
  /// </summary>
  public virtual void elementModified(OdDgDatabase pDb, OdDgElement pElement) {
    if (SwigDerivedClassHasMethod("elementModified", swigMethodTypes6)) TG_DbPINVOKE.OdDgDatabaseReactor_elementModifiedSwigExplicitOdDgDatabaseReactor(swigCPtr, OdDgDatabase.getCPtr(pDb), OdDgElement.getCPtr(pElement)); else TG_DbPINVOKE.OdDgDatabaseReactor_elementModified(swigCPtr, OdDgDatabase.getCPtr(pDb), OdDgElement.getCPtr(pElement));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// This overload and the two-argument one below are told apart by their type arrays, 7 and 8.
  /// Overriding one does not redirect the other.
  /// </summary>
  public virtual void elementErased(OdDgDatabase pDb, OdDgElement pElement, bool erased) {
    if (SwigDerivedClassHasMethod("elementErased", swigMethodTypes7)) TG_DbPINVOKE.OdDgDatabaseReactor_elementErasedSwigExplicitOdDgDatabaseReactor__SWIG_0(swigCPtr, OdDgDatabase.getCPtr(pDb), OdDgElement.getCPtr(pElement), erased); else TG_DbPINVOKE.OdDgDatabaseReactor_elementErased__SWIG_0(swigCPtr, OdDgDatabase.getCPtr(pDb), OdDgElement.getCPtr(pElement), erased);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The two-argument erase notification, keyed on swigMethodTypes8.
  /// </summary>
  public virtual void elementErased(OdDgDatabase pDb, OdDgElement pElement) {
    if (SwigDerivedClassHasMethod("elementErased", swigMethodTypes8)) TG_DbPINVOKE.OdDgDatabaseReactor_elementErasedSwigExplicitOdDgDatabaseReactor__SWIG_1(swigCPtr, OdDgDatabase.getCPtr(pDb), OdDgElement.getCPtr(pElement)); else TG_DbPINVOKE.OdDgDatabaseReactor_elementErased__SWIG_1(swigCPtr, OdDgDatabase.getCPtr(pDb), OdDgElement.getCPtr(pElement));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The header variable name goes to native code as a string. It pairs with headerSysVarChanged,
  /// which takes the same arguments.
  /// </summary>
  public virtual void headerSysVarWillChange(OdDgDatabase pDb, string name) {
    if (SwigDerivedClassHasMethod("headerSysVarWillChange", swigMethodTypes9)) TG_DbPINVOKE.OdDgDatabaseReactor_headerSysVarWillChangeSwigExplicitOdDgDatabaseReactor(swigCPtr, OdDgDatabase.getCPtr(pDb), name); else TG_DbPINVOKE.OdDgDatabaseReactor_headerSysVarWillChange(swigCPtr, OdDgDatabase.getCPtr(pDb), name);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual void headerSysVarChanged(OdDgDatabase pDb, string name) {
    if (SwigDerivedClassHasMethod("headerSysVarChanged", swigMethodTypes10)) TG_DbPINVOKE.OdDgDatabaseReactor_headerSysVarChangedSwigExplicitOdDgDatabaseReactor(swigCPtr, OdDgDatabase.getCPtr(pDb), name); else TG_DbPINVOKE.OdDgDatabaseReactor_headerSysVarChanged(swigCPtr, OdDgDatabase.getCPtr(pDb), name);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Takes only the database, keyed on swigMethodTypes11.
  /// </summary>
  public virtual void goodbye(OdDgDatabase pDb) {
    if (SwigDerivedClassHasMethod("goodbye", swigMethodTypes11)) TG_DbPINVOKE.OdDgDatabaseReactor_goodbyeSwigExplicitOdDgDatabaseReactor(swigCPtr, OdDgDatabase.getCPtr(pDb)); else TG_DbPINVOKE.OdDgDatabaseReactor_goodbye(swigCPtr, OdDgDatabase.getCPtr(pDb));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// A database-level notification with no element argument, keyed on swigMethodTypes12.
  /// </summary>
  public virtual void modified(OdDgDatabase pDb) {
    if (SwigDerivedClassHasMethod("modified", swigMethodTypes12)) TG_DbPINVOKE.OdDgDatabaseReactor_modifiedSwigExplicitOdDgDatabaseReactor(swigCPtr, OdDgDatabase.getCPtr(pDb)); else TG_DbPINVOKE.OdDgDatabaseReactor_modified(swigCPtr, OdDgDatabase.getCPtr(pDb));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The enum is passed as its int value, for example kActiveLevel as 2.
  /// </summary>
  public virtual void activePropertyChanged(OdDgDatabase pDb, Teigha.TG.OdDgDatabaseReactor.OdDgDatabaseActiveProperty activeProp) {
    if (SwigDerivedClassHasMethod("activePropertyChanged", swigMethodTypes13)) TG_DbPINVOKE.OdDgDatabaseReactor_activePropertyChangedSwigExplicitOdDgDatabaseReactor(swigCPtr, OdDgDatabase.getCPtr(pDb), (int)activeProp); else TG_DbPINVOKE.OdDgDatabaseReactor_activePropertyChanged(swigCPtr, OdDgDatabase.getCPtr(pDb), (int)activeProp);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Static and based only on the raw pointer, so it can report the native class name before or
  /// without a managed wrapper.
  /// </summary>
  protected static string getRealClassName(IntPtr ptr) {
    string ret = TG_DbPINVOKE.OdDgDatabaseReactor_getRealClassName(ptr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

    /// <summary>
    /// Each delegate type below has the StdCall signature native code uses to call back into
    /// managed code. The unmanaged pointers appear as IntPtr.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate IntPtr QueryXDelegate(IntPtr protocolClass);
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate IntPtr IsADelegate();
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate void ElementAppendedDelegate(IntPtr pDb, IntPtr pElement);
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate void ElementUnAppendedDelegate(IntPtr pDb, IntPtr pElement);
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate void ElementReAppendedDelegate(IntPtr pDb, IntPtr pElement);
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate void ElementOpenedForModifyDelegate(IntPtr pDb, IntPtr pElement);
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate void ElementModifiedDelegate(IntPtr pDb, IntPtr pElement);
    /// <summary>
    /// The erase callback that carries the extra flag. It matches the three-argument elementErased.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate void ElementErasedWithFlagDelegate(IntPtr pDb, IntPtr pElement, bool erased);
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate void ElementErasedDelegate(IntPtr pDb, IntPtr pElement);
    /// <summary>
    /// The name arrives as a pointer to a UTF-16 string, as LPWStr specifies, and is marshalled to
    /// a managed string.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate void HeaderSysVarWillChangeDelegate(IntPtr pDb, [MarshalAs(UnmanagedType.LPWStr)] string name);
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate void HeaderSysVarChangedDelegate(IntPtr pDb, [MarshalAs(UnmanagedType.LPWStr)] string name);
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate void GoodbyeDelegate(IntPtr pDb);
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate void ModifiedDelegate(IntPtr pDb);
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate void ActivePropertyChangedDelegate(IntPtr pDb, int activeProp);
    /// <summary>
    /// These fields keep the delegates reachable while native code holds their function pointers. A
    /// collected delegate would leave native code calling freed thunks. Entries for methods no
    /// subclass overrides stay null.
    /// </summary>
    QueryXDelegate swigDelegate0;
    IsADelegate swigDelegate1;
    ElementAppendedDelegate swigDelegate2;
    ElementUnAppendedDelegate swigDelegate3;
    ElementReAppendedDelegate swigDelegate4;
    ElementOpenedForModifyDelegate swigDelegate5;
    ElementModifiedDelegate swigDelegate6;
    ElementErasedWithFlagDelegate swigDelegate7;
    ElementErasedDelegate swigDelegate8;
    HeaderSysVarWillChangeDelegate swigDelegate9;
    HeaderSysVarChangedDelegate swigDelegate10;
    GoodbyeDelegate swigDelegate11;
    ModifiedDelegate swigDelegate12;
    ActivePropertyChangedDelegate swigDelegate13;

    /// <summary>
    /// Only overridden callbacks get a delegate. For a plain OdDgDatabaseReactor every check is
    /// false, and all fourteen arguments passed below are null.
    /// </summary>
    private void SwigDirectorConnect() {
      if (SwigDerivedClassHasMethod("queryX", swigMethodTypes0))
        swigDelegate0 = new QueryXDelegate(SwigDirectorMethodqueryX);
      if (SwigDerivedClassHasMethod("isA", swigMethodTypes1))
        swigDelegate1 = new IsADelegate(SwigDirectorMethodisA);
      if (SwigDerivedClassHasMethod("elementAppended", swigMethodTypes2))
        swigDelegate2 = new ElementAppendedDelegate(SwigDirectorMethodelementAppended);
      if (SwigDerivedClassHasMethod("elementUnAppended", swigMethodTypes3))
        swigDelegate3 = new ElementUnAppendedDelegate(SwigDirectorMethodelementUnAppended);
      if (SwigDerivedClassHasMethod("elementReAppended", swigMethodTypes4))
        swigDelegate4 = new ElementReAppendedDelegate(SwigDirectorMethodelementReAppended);
      if (SwigDerivedClassHasMethod("elementOpenedForModify", swigMethodTypes5))
        swigDelegate5 = new ElementOpenedForModifyDelegate(SwigDirectorMethodelementOpenedForModify);
      if (SwigDerivedClassHasMethod("elementModified", swigMethodTypes6))
        swigDelegate6 = new ElementModifiedDelegate(SwigDirectorMethodelementModified);
      // Both elementErased checks use the same name, but the type arrays select different
      // overloads. A subclass overriding only the three-argument version gets swigDelegate7 set
      // and swigDelegate8 left null.
      if (SwigDerivedClassHasMethod("elementErased", swigMethodTypes7))
        swigDelegate7 = new ElementErasedWithFlagDelegate(SwigDirectorMethodelementErased__SWIG_0);
      if (SwigDerivedClassHasMethod("elementErased", swigMethodTypes8))
        swigDelegate8 = new ElementErasedDelegate(SwigDirectorMethodelementErased__SWIG_1);
      if (SwigDerivedClassHasMethod("headerSysVarWillChange", swigMethodTypes9))
        swigDelegate9 = new HeaderSysVarWillChangeDelegate(SwigDirectorMethodheaderSysVarWillChange);
      if (SwigDerivedClassHasMethod("headerSysVarChanged", swigMethodTypes10))
        swigDelegate10 = new HeaderSysVarChangedDelegate(SwigDirectorMethodheaderSysVarChanged);
      if (SwigDerivedClassHasMethod("goodbye", swigMethodTypes11))
        swigDelegate11 = new GoodbyeDelegate(SwigDirectorMethodgoodbye);
      if (SwigDerivedClassHasMethod("modified", swigMethodTypes12))
        swigDelegate12 = new ModifiedDelegate(SwigDirectorMethodmodified);
      if (SwigDerivedClassHasMethod("activePropertyChanged", swigMethodTypes13))
        swigDelegate13 = new ActivePropertyChangedDelegate(SwigDirectorMethodactivePropertyChanged);
      // Passes all fourteen slots in a fixed order matching the delegate field numbers. Reordering
      // them would hand native code the wrong callback.
      TG_DbPINVOKE.OdDgDatabaseReactor_director_connect(swigCPtr, swigDelegate0, swigDelegate1, swigDelegate2, swigDelegate3, swigDelegate4, swigDelegate5, swigDelegate6, swigDelegate7, swigDelegate8, swigDelegate9, swigDelegate10, swigDelegate11, swigDelegate12, swigDelegate13);
    }

    /// <summary>
    /// Finds the exact overload by name and parameter types on the runtime type. It returns true
    /// only when the declaring type is a strict subclass. For a plain OdDgDatabaseReactor, the
    /// declaring type is OdDgDatabaseReactor itself, and IsSubclassOf returns false for a type
    /// compared with itself. For a subclass that overrides goodbye, the lookup returns the
    /// subclass's method, giving true.
    /// </summary>
    private bool SwigDerivedClassHasMethod(string methodName, Type[] methodTypes) {
      System.Reflection.MethodInfo methodInfo = this.GetType().GetMethod(methodName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, methodTypes, null);
      bool hasDerivedMethod = methodInfo.DeclaringType.IsSubclassOf(typeof(OdDgDatabaseReactor));
      return hasDerivedMethod;
    }

    /// <summary>
    /// Wraps the incoming class pointer without ownership, runs the virtual queryX, and hands back
    /// the raw pointer of whatever it returned.
    /// </summary>
    private IntPtr SwigDirectorMethodqueryX(IntPtr protocolClass) {
      return Teigha.Core.OdRxObject.getCPtr(queryX(((Teigha.Core.OdRxClass)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(Teigha.Core.OdRxClass), protocolClass, false)))).Handle;
    }

    /// <summary>
    /// Returns the raw pointer of the descriptor from the virtual isA, so native code receives the
    /// class the override reports.
    /// </summary>
    private IntPtr SwigDirectorMethodisA() {
      return Teigha.Core.OdRxClass.getCPtr(isA()).Handle;
    }

    /// <summary>
    /// Both wrappers are non-owning, so the managed objects made for this callback never release
    /// the database or element native code passed in.
    /// </summary>
    private void SwigDirectorMethodelementAppended(IntPtr pDb, IntPtr pElement) {
      elementAppended(((OdDgDatabase)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgDatabase), pDb, false)), ((OdDgElement)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgElement), pElement, false)));
    }

    /// <summary>
    /// Same wrapping as the appended callback, then dispatch to the virtual elementUnAppended.
    /// </summary>
    private void SwigDirectorMethodelementUnAppended(IntPtr pDb, IntPtr pElement) {
      elementUnAppended(((OdDgDatabase)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgDatabase), pDb, false)), ((OdDgElement)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgElement), pElement, false)));
    }

    /// <summary>
    /// Same non-owning wrapping, dispatching to elementReAppended.
    /// </summary>
    private void SwigDirectorMethodelementReAppended(IntPtr pDb, IntPtr pElement) {
      elementReAppended(((OdDgDatabase)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgDatabase), pDb, false)), ((OdDgElement)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgElement), pElement, false)));
    }

    /// <summary>
    /// Same non-owning wrapping, dispatching to elementOpenedForModify.
    /// </summary>
    private void SwigDirectorMethodelementOpenedForModify(IntPtr pDb, IntPtr pElement) {
      elementOpenedForModify(((OdDgDatabase)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgDatabase), pDb, false)), ((OdDgElement)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgElement), pElement, false)));
    }

    /// <summary>
    /// Same non-owning wrapping, dispatching to elementModified.
    /// </summary>
    private void SwigDirectorMethodelementModified(IntPtr pDb, IntPtr pElement) {
      elementModified(((OdDgDatabase)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgDatabase), pDb, false)), ((OdDgElement)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgElement), pElement, false)));
    }

    /// <summary>
    /// The erased flag is passed straight through, so C# overload resolution picks the
    /// three-argument elementErased.
    /// </summary>
    private void SwigDirectorMethodelementErased__SWIG_0(IntPtr pDb, IntPtr pElement, bool erased) {
      elementErased(((OdDgDatabase)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgDatabase), pDb, false)), ((OdDgElement)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgElement), pElement, false)), erased);
    }

    /// <summary>
    /// With no flag, C# overload resolution picks the two-argument elementErased.
    /// </summary>
    private void SwigDirectorMethodelementErased__SWIG_1(IntPtr pDb, IntPtr pElement) {
      elementErased(((OdDgDatabase)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgDatabase), pDb, false)), ((OdDgElement)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgElement), pElement, false)));
    }

    /// <summary>
    /// The name is already a managed string after marshalling, so only the database pointer needs
    /// wrapping.
    /// </summary>
    private void SwigDirectorMethodheaderSysVarWillChange(IntPtr pDb, [MarshalAs(UnmanagedType.LPWStr)] string name) {
      headerSysVarWillChange(((OdDgDatabase)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgDatabase), pDb, false)), name);
    }

    private void SwigDirectorMethodheaderSysVarChanged(IntPtr pDb, [MarshalAs(UnmanagedType.LPWStr)] string name) {
      headerSysVarChanged(((OdDgDatabase)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgDatabase), pDb, false)), name);
    }

    /// <summary>
    /// Wraps the database without ownership before calling goodbye, so the notification does not
    /// take over the database's lifetime.
    /// </summary>
    private void SwigDirectorMethodgoodbye(IntPtr pDb) {
      goodbye(((OdDgDatabase)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgDatabase), pDb, false)));
    }

    /// <summary>
    /// Same non-owning wrapping, dispatching to modified.
    /// </summary>
    private void SwigDirectorMethodmodified(IntPtr pDb) {
      modified(((OdDgDatabase)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgDatabase), pDb, false)));
    }

    /// <summary>
    /// The int is cast to the enum without a range check. A value such as 11 arrives as an unnamed
    /// OdDgDatabaseActiveProperty value rather than failing.
    /// </summary>
    private void SwigDirectorMethodactivePropertyChanged(IntPtr pDb, int activeProp) {
      activePropertyChanged(((OdDgDatabase)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgDatabase), pDb, false)), (Teigha.TG.OdDgDatabaseReactor.OdDgDatabaseActiveProperty)activeProp);
    }

  /// <summary>
  /// Parameter lists for the reflection lookups. Array N matches swigDelegateN and the method
  /// checked with it.
  /// </summary>
  private static Type[] swigMethodTypes0 = new Type[] { typeof(Teigha.Core.OdRxClass) };
  /// <summary>
  /// Empty because isA takes no parameters, so the lookup finds the parameterless overload.
  /// </summary>
  private static Type[] swigMethodTypes1 = new Type[] {  };
  private static Type[] swigMethodTypes2 = new Type[] { typeof(OdDgDatabase), typeof(OdDgElement) };
  private static Type[] swigMethodTypes3 = new Type[] { typeof(OdDgDatabase), typeof(OdDgElement) };
  private static Type[] swigMethodTypes4 = new Type[] { typeof(OdDgDatabase), typeof(OdDgElement) };
  private static Type[] swigMethodTypes5 = new Type[] { typeof(OdDgDatabase), typeof(OdDgElement) };
  private static Type[] swigMethodTypes6 = new Type[] { typeof(OdDgDatabase), typeof(OdDgElement) };
  /// <summary>
  /// The bool entry is all that separates this lookup from swigMethodTypes8, keeping the two
  /// elementErased overloads apart.
  /// </summary>
  private static Type[] swigMethodTypes7 = new Type[] { typeof(OdDgDatabase), typeof(OdDgElement), typeof(bool) };
  private static Type[] swigMethodTypes8 = new Type[] { typeof(OdDgDatabase), typeof(OdDgElement) };
  private static Type[] swigMethodTypes9 = new Type[] { typeof(OdDgDatabase), typeof(string) };
  private static Type[] swigMethodTypes10 = new Type[] { typeof(OdDgDatabase), typeof(string) };
  private static Type[] swigMethodTypes11 = new Type[] { typeof(OdDgDatabase) };
  private static Type[] swigMethodTypes12 = new Type[] { typeof(OdDgDatabase) };
  /// <summary>
  /// Must name the nested enum type exactly. With int here, the lookup would not match
  /// activePropertyChanged.
  /// </summary>
  private static Type[] swigMethodTypes13 = new Type[] { typeof(OdDgDatabase), typeof(Teigha.TG.OdDgDatabaseReactor.OdDgDatabaseActiveProperty) };
}

}
