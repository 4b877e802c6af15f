/*
 * Wraps four native objects as managed classes: a fill table element schema, a filter member
 * linkage, a folder-dependent properties class instance and a folder link node. Each wrapper keeps
 * its native pointer in swigCPtr and forwards its methods to TG_DbPINVOKE functions, checking
 * SWIGPendingException after each native call so that an error raised natively is rethrown as a
 * managed exception. The factory paths (cast, createObject and clone) read the current
 * MemoryTransaction first. With a transaction open, an owning wrapper is registered with it and
 * the caller gets a non-owning wrapper; with none, the caller's wrapper owns the native object.
 */
namespace Teigha.TG {
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Managed view of a native fill table element schema. The base class receives the upcast pointer,
/// while this class keeps the pointer it was given and uses it for its own native functions.
/// </summary>
public class OdDgFillTableElementSchema : OdDgPrototypeBasedElementSchema {
  /// <summary>
  /// HandleRef pairs the native pointer with this wrapper, so the wrapper cannot be collected while
  /// a platform invoke call that uses this handle is still running.
  /// </summary>
  private HandleRef swigCPtr;
  private object locker = new object();
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDgFillTableElementSchema(IntPtr cPtr, bool cMemoryOwn) : base(TG_DbPINVOKE.OdDgFillTableElementSchema_SWIGUpcast(cPtr), cMemoryOwn) {
    // The base constructor receives the pointer converted by
    // OdDgFillTableElementSchema_SWIGUpcast, together with cMemoryOwn. This field keeps the
    // unconverted pointer for the native functions of this class.
    swigCPtr = new HandleRef(this, cPtr);
  }
  
[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDgFillTableElementSchema obj) {
    // A null wrapper maps to a HandleRef holding IntPtr.Zero. Native calls that take an optional
    // object therefore receive a null pointer instead of failing with a NullReferenceException
    // here.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Converts a generic OdRxObject by calling the native cast on its pointer, then wraps whatever
  /// pointer comes back in this type. The ownership of that wrapper depends on whether a memory
  /// transaction is open.
  /// </summary>
  public new static OdDgFillTableElementSchema cast(Teigha.Core.OdRxObject pObj) {
    // The transaction is read before the native call, so the ownership decision below uses the
    // transaction that was current when the call was made.
    global::Teigha.Core.MemoryTransaction transaction = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr __ret = TG_DbPINVOKE.OdDgFillTableElementSchema_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdDgFillTableElementSchema __result = null;
    // Two wrappers are built over the same pointer. The owning one goes to the transaction and the
    // returned one does not own, so the object's lifetime follows the transaction rather than the
    // caller's reference.
    if (transaction != null) {
      transaction.AddObject(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgFillTableElementSchema), __ret, true) as OdDgFillTableElementSchema);
      __result = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgFillTableElementSchema), __ret, false) as OdDgFillTableElementSchema;
    } else {
      // With no transaction, the caller's wrapper is created with ownership and is responsible for
      // the native object alone.
      __result = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgFillTableElementSchema), __ret, true) as OdDgFillTableElementSchema;
    }
    // The pending exception is checked only after wrapping. If the native side failed, the
    // wrappers above have already been built before the exception is thrown.
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return __result;
  }

  /// <summary>
  /// Returns the native class descriptor for this type, wrapped without ownership, with no instance
  /// needed. In contrast, isA reports the runtime class of a particular object.
  /// </summary>
  public new static global::Teigha.Core.OdRxClass desc() {
    global::Teigha.Core.OdRxClass ret = global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(global::Teigha.Core.OdRxClass), TG_DbPINVOKE.OdDgFillTableElementSchema_desc(), false) as global::Teigha.Core.OdRxClass;
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Asks the native object for its actual class, which can be a more derived class than the one
  /// desc returns.
  /// </summary>
  public override global::Teigha.Core.OdRxClass isA() {
    global::Teigha.Core.OdRxClass ret = global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(global::Teigha.Core.OdRxClass), TG_DbPINVOKE.OdDgFillTableElementSchema_isA(swigCPtr), false) as global::Teigha.Core.OdRxClass;
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Looks up a protocol extension registered for protocolClass on this object's class. The result
  /// is wrapped as a plain OdRxObject without ownership, so the caller must cast it to the expected
  /// type.
  /// </summary>
  public override global::Teigha.Core.OdRxObject queryX(global::Teigha.Core.OdRxClass protocolClass) {
    global::Teigha.Core.OdRxObject ret = global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(global::Teigha.Core.OdRxObject), TG_DbPINVOKE.OdDgFillTableElementSchema_queryX(swigCPtr, global::Teigha.Core.OdRxClass.getCPtr(protocolClass)), false) as global::Teigha.Core.OdRxObject;
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Creates a fresh native schema object and wraps it. It follows the same transaction rule as
  /// cast: with a transaction open, the transaction holds the owning wrapper; otherwise the
  /// returned wrapper owns the object.
  /// </summary>
  public new static OdDgFillTableElementSchema createObject() {
    global::Teigha.Core.MemoryTransaction transaction = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr __ret = TG_DbPINVOKE.OdDgFillTableElementSchema_createObject();
    OdDgFillTableElementSchema __result = null;
    if (transaction != null) {
      transaction.AddObject(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgFillTableElementSchema), __ret, true) as OdDgFillTableElementSchema);
      __result = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgFillTableElementSchema), __ret, false) as OdDgFillTableElementSchema;
    } else {
      __result = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgFillTableElementSchema), __ret, true) as OdDgFillTableElementSchema;
    }
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return __result;
  }

  /// <summary>
  /// Reads the entry id straight from the native object as an unsigned 32-bit value. No range check
  /// is done on the managed side.
  /// </summary>
  public virtual uint getEntryId() {
    uint ret = TG_DbPINVOKE.OdDgFillTableElementSchema_getEntryId(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Passes the id to native code unchanged. Any validation happens on the native side, and a
  /// failure there surfaces through the pending exception check.
  /// </summary>
  public virtual void setEntryId(uint uEntryId) {
    TG_DbPINVOKE.OdDgFillTableElementSchema_setEntryId(swigCPtr, uEntryId);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Returns the fill color index exactly as stored natively. The index is not resolved to a color
  /// here.
  /// </summary>
  public virtual uint getFillColorIndex() {
    uint ret = TG_DbPINVOKE.OdDgFillTableElementSchema_getFillColorIndex(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Stores the index without checking it against a color table on the managed side.
  /// </summary>
  public virtual void setFillColorIndex(uint uFillColorIndex) {
    TG_DbPINVOKE.OdDgFillTableElementSchema_setFillColorIndex(swigCPtr, uFillColorIndex);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Static and pointer-based, so it can report the native class name of an object before a wrapper
  /// of the right type exists. The new modifier hides the base class version instead of overriding
  /// it.
  /// </summary>
  protected new static string getRealClassName(IntPtr ptr) {
    string ret = TG_DbPINVOKE.OdDgFillTableElementSchema_getRealClassName(ptr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
namespace Teigha.TG {
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Managed view of a native filter member linkage. It exposes a member id, a member type taken from
/// OdDgLevelFilterTable, a name and an expression, each read and written through its own native
/// function.
/// </summary>
public class OdDgFilterMemberLinkage : OdDgAttributeLinkage {
  /// <summary>
  /// Holds the pointer this class passes to its own native functions. The base class receives the
  /// upcast form of the pointer instead.
  /// </summary>
  private HandleRef swigCPtr;
  private object locker = new object();
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDgFilterMemberLinkage(IntPtr cPtr, bool cMemoryOwn) : base(TG_DbPINVOKE.OdDgFilterMemberLinkage_SWIGUpcast(cPtr), cMemoryOwn) {
    // The base class gets the pointer converted by OdDgFilterMemberLinkage_SWIGUpcast, while this
    // field keeps the original pointer for this class's native calls.
    swigCPtr = new HandleRef(this, cPtr);
  }
  
[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDgFilterMemberLinkage obj) {
    // Returns IntPtr.Zero for a null wrapper, so native functions see a null pointer.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Casts through native code and wraps the result. With a transaction open, the owning wrapper is
  /// given to the transaction and the caller receives a non-owning one.
  /// </summary>
  public static OdDgFilterMemberLinkage cast(Teigha.Core.OdRxObject pObj) {
    global::Teigha.Core.MemoryTransaction transaction = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr __ret = TG_DbPINVOKE.OdDgFilterMemberLinkage_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdDgFilterMemberLinkage __result = null;
    if (transaction != null) {
      transaction.AddObject(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgFilterMemberLinkage), __ret, true) as OdDgFilterMemberLinkage);
      __result = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgFilterMemberLinkage), __ret, false) as OdDgFilterMemberLinkage;
    } else {
      __result = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgFilterMemberLinkage), __ret, true) as OdDgFilterMemberLinkage;
    }
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return __result;
  }

  /// <summary>
  /// Class descriptor for the linkage type, wrapped without ownership.
  /// </summary>
  public new static global::Teigha.Core.OdRxClass desc() {
    global::Teigha.Core.OdRxClass ret = global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(global::Teigha.Core.OdRxClass), TG_DbPINVOKE.OdDgFilterMemberLinkage_desc(), false) as global::Teigha.Core.OdRxClass;
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override global::Teigha.Core.OdRxClass isA() {
    global::Teigha.Core.OdRxClass ret = global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(global::Teigha.Core.OdRxClass), TG_DbPINVOKE.OdDgFilterMemberLinkage_isA(swigCPtr), false) as global::Teigha.Core.OdRxClass;
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Protocol extension lookup, returned as an untyped OdRxObject without ownership.
  /// </summary>
  public override global::Teigha.Core.OdRxObject queryX(global::Teigha.Core.OdRxClass protocolClass) {
    global::Teigha.Core.OdRxObject ret = global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(global::Teigha.Core.OdRxObject), TG_DbPINVOKE.OdDgFilterMemberLinkage_queryX(swigCPtr, global::Teigha.Core.OdRxClass.getCPtr(protocolClass)), false) as global::Teigha.Core.OdRxObject;
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Creates a new native linkage. Ownership of the returned wrapper follows the same transaction
  /// rule as cast.
  /// </summary>
  public new static OdDgFilterMemberLinkage createObject() {
    global::Teigha.Core.MemoryTransaction transaction = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr __ret = TG_DbPINVOKE.OdDgFilterMemberLinkage_createObject();
    OdDgFilterMemberLinkage __result = null;
    if (transaction != null) {
      transaction.AddObject(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgFilterMemberLinkage), __ret, true) as OdDgFilterMemberLinkage);
      __result = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgFilterMemberLinkage), __ret, false) as OdDgFilterMemberLinkage;
    } else {
      __result = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgFilterMemberLinkage), __ret, true) as OdDgFilterMemberLinkage;
    }
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return __result;
  }

  /// <summary>
  /// Member id as stored natively, returned unchanged.
  /// </summary>
  public virtual uint getMemberId() {
    uint ret = TG_DbPINVOKE.OdDgFilterMemberLinkage_getMemberId(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setMemberId(uint uId) {
    TG_DbPINVOKE.OdDgFilterMemberLinkage_setMemberId(swigCPtr, uId);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The native int is cast directly to the enum. A value with no named member still converts, so a
  /// caller's switch over member types should have a default case.
  /// </summary>
  public virtual OdDgLevelFilterTable.OdDgFilterMemberType getMemberType() {
    OdDgLevelFilterTable.OdDgFilterMemberType ret = (OdDgLevelFilterTable.OdDgFilterMemberType)TG_DbPINVOKE.OdDgFilterMemberLinkage_getMemberType(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The enum is sent to native code as its underlying int, so a value with no named member is
  /// passed through unchecked.
  /// </summary>
  public virtual void setMemberType(OdDgLevelFilterTable.OdDgFilterMemberType uType) {
    TG_DbPINVOKE.OdDgFilterMemberLinkage_setMemberType(swigCPtr, (int)uType);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The name string is marshalled from native code on each call, so repeated calls return separate
  /// managed strings.
  /// </summary>
  public virtual string getNameString() {
    string ret = TG_DbPINVOKE.OdDgFilterMemberLinkage_getNameString(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The name is marshalled to native code and stored there; this wrapper keeps no copy.
  /// </summary>
  public virtual void setNameString(string strName) {
    TG_DbPINVOKE.OdDgFilterMemberLinkage_setNameString(swigCPtr, strName);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Returns the filter expression as text. Any parsing or evaluation of it happens outside this
  /// wrapper.
  /// </summary>
  public virtual string getExpressionString() {
    string ret = TG_DbPINVOKE.OdDgFilterMemberLinkage_getExpressionString(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Stores the expression text as given, without any syntax check on the managed side.
  /// </summary>
  public virtual void setExpressionString(string strExpression) {
    TG_DbPINVOKE.OdDgFilterMemberLinkage_setExpressionString(swigCPtr, strExpression);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Resolves the native class name from a raw pointer, hiding the base version.
  /// </summary>
  protected new static string getRealClassName(IntPtr ptr) {
    string ret = TG_DbPINVOKE.OdDgFilterMemberLinkage_getRealClassName(ptr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
namespace Teigha.TG {
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Managed view of a native class instance for folder-dependent properties. Its folder name,
/// creation date, modification date and hidden flag are all read and written as strings.
/// </summary>
public class OdDgFolderDependentPropertiesClassInstance : OdDgECClassInstance {
  /// <summary>
  /// Pointer used for this class's own native functions, kept separate from the upcast pointer
  /// passed to the base.
  /// </summary>
  private HandleRef swigCPtr;
  private object locker = new object();
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDgFolderDependentPropertiesClassInstance(IntPtr cPtr, bool cMemoryOwn) : base(TG_DbPINVOKE.OdDgFolderDependentPropertiesClassInstance_SWIGUpcast(cPtr), cMemoryOwn) {
    // The base constructor receives the pointer from
    // OdDgFolderDependentPropertiesClassInstance_SWIGUpcast; this field keeps the original.
    swigCPtr = new HandleRef(this, cPtr);
  }
  
[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDgFolderDependentPropertiesClassInstance obj) {
    // A null wrapper yields a zero pointer instead of throwing.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Native cast plus wrapping. The transaction, when present, takes the owning wrapper.
  /// </summary>
  public new static OdDgFolderDependentPropertiesClassInstance cast(Teigha.Core.OdRxObject pObj) {
    global::Teigha.Core.MemoryTransaction transaction = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr __ret = TG_DbPINVOKE.OdDgFolderDependentPropertiesClassInstance_cast(Teigha.Core.OdRxObject.getCPtr(pObj));
    OdDgFolderDependentPropertiesClassInstance __result = null;
    if (transaction != null) {
      transaction.AddObject(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgFolderDependentPropertiesClassInstance), __ret, true) as OdDgFolderDependentPropertiesClassInstance);
      __result = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgFolderDependentPropertiesClassInstance), __ret, false) as OdDgFolderDependentPropertiesClassInstance;
    } else {
      __result = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgFolderDependentPropertiesClassInstance), __ret, true) as OdDgFolderDependentPropertiesClassInstance;
    }
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return __result;
  }

  /// <summary>
  /// Static class descriptor, wrapped without ownership.
  /// </summary>
  public new static global::Teigha.Core.OdRxClass desc() {
    global::Teigha.Core.OdRxClass ret = global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(global::Teigha.Core.OdRxClass), TG_DbPINVOKE.OdDgFolderDependentPropertiesClassInstance_desc(), false) as global::Teigha.Core.OdRxClass;
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override global::Teigha.Core.OdRxClass isA() {
    global::Teigha.Core.OdRxClass ret = global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(global::Teigha.Core.OdRxClass), TG_DbPINVOKE.OdDgFolderDependentPropertiesClassInstance_isA(swigCPtr), false) as global::Teigha.Core.OdRxClass;
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Protocol extension lookup on this instance, wrapped as an untyped, non-owning OdRxObject.
  /// </summary>
  public override global::Teigha.Core.OdRxObject queryX(global::Teigha.Core.OdRxClass protocolClass) {
    global::Teigha.Core.OdRxObject ret = global::Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(global::Teigha.Core.OdRxObject), TG_DbPINVOKE.OdDgFolderDependentPropertiesClassInstance_queryX(swigCPtr, global::Teigha.Core.OdRxClass.getCPtr(protocolClass)), false) as global::Teigha.Core.OdRxObject;
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// New native instance. Ownership of the returned wrapper follows the transaction rule used by
  /// cast.
  /// </summary>
  public new static OdDgFolderDependentPropertiesClassInstance createObject() {
    global::Teigha.Core.MemoryTransaction transaction = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
    IntPtr __ret = TG_DbPINVOKE.OdDgFolderDependentPropertiesClassInstance_createObject();
    OdDgFolderDependentPropertiesClassInstance __result = null;
    if (transaction != null) {
      transaction.AddObject(Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgFolderDependentPropertiesClassInstance), __ret, true) as OdDgFolderDependentPropertiesClassInstance);
      __result = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgFolderDependentPropertiesClassInstance), __ret, false) as OdDgFolderDependentPropertiesClassInstance;
    } else {
      __result = Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDgFolderDependentPropertiesClassInstance), __ret, true) as OdDgFolderDependentPropertiesClassInstance;
    }
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return __result;
  }

  /// <summary>
  /// Folder name, marshalled from native code on each call.
  /// </summary>
  public virtual string getFolderName() {
    string ret = TG_DbPINVOKE.OdDgFolderDependentPropertiesClassInstance_getFolderName(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setFolderName(string strValue) {
    TG_DbPINVOKE.OdDgFolderDependentPropertiesClassInstance_setFolderName(swigCPtr, strValue);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The creation date comes back as a string, not a DateTime. Any parsing and its format are left
  /// to the caller.
  /// </summary>
  public virtual string getDateCreated() {
    string ret = TG_DbPINVOKE.OdDgFolderDependentPropertiesClassInstance_getDateCreated(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The date string is stored as given; no date format is checked here.
  /// </summary>
  public virtual void setDateCreated(string strValue) {
    TG_DbPINVOKE.OdDgFolderDependentPropertiesClassInstance_setDateCreated(swigCPtr, strValue);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Modification date as a string; as with the creation date, nothing parses it here.
  /// </summary>
  public virtual string getDateModified() {
    string ret = TG_DbPINVOKE.OdDgFolderDependentPropertiesClassInstance_getDateModified(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setDateModified(string strValue) {
    TG_DbPINVOKE.OdDgFolderDependentPropertiesClassInstance_setDateModified(swigCPtr, strValue);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The hidden flag is a string rather than a bool, so callers must interpret its text themselves.
  /// </summary>
  public virtual string getIsHidden() {
    string ret = TG_DbPINVOKE.OdDgFolderDependentPropertiesClassInstance_getIsHidden(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Accepts any string for the hidden flag. No conversion or check to a boolean value happens
  /// here.
  /// </summary>
  public virtual void setIsHidden(string strValue) {
    TG_DbPINVOKE.OdDgFolderDependentPropertiesClassInstance_setIsHidden(swigCPtr, strValue);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Unlike cast and createObject, this wraps the result directly in an owning OdDgECClassReference
  /// and does not consult the memory transaction.
  /// </summary>
  public new static OdDgECClassReference getDefaultClassReference() {
    OdDgECClassReference ret = new OdDgECClassReference(TG_DbPINVOKE.OdDgFolderDependentPropertiesClassInstance_getDefaultClassReference(), true);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Native class name for a raw pointer, hiding the base version.
  /// </summary>
  protected new static string getRealClassName(IntPtr ptr) {
    string ret = TG_DbPINVOKE.OdDgFolderDependentPropertiesClassInstance_getRealClassName(ptr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
namespace Teigha.TG {
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Managed view of a folder node in a link tree. It holds an ordered list of child link nodes,
/// which can be counted, read by index, appended, removed, cloned as a whole and compared.
/// </summary>
public class OdDgFolderLinkNode : OdDgLinkNode {
  /// <summary>
  /// Pointer used for this node's own native functions, separate from the upcast pointer passed to
  /// the base.
  /// </summary>
  private HandleRef swigCPtr;
  private object locker = new object();
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public OdDgFolderLinkNode(IntPtr cPtr, bool cMemoryOwn) : base(TG_DbPINVOKE.OdDgFolderLinkNode_SWIGUpcast(cPtr), cMemoryOwn) {
    // The base class gets the pointer converted by OdDgFolderLinkNode_SWIGUpcast; this field keeps
    // the original.
    swigCPtr = new HandleRef(this, cPtr);
  }
  
[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  public static HandleRef getCPtr(OdDgFolderLinkNode obj) {
    // A null node maps to a zero pointer, which addChild and isEqual then pass on to native code.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Allocates a native folder node and wraps it with ownership. The pending exception check runs
  /// only after the base and this constructor have stored the pointer.
  /// </summary>
  public OdDgFolderLinkNode() : this(TG_DbPINVOKE.new_OdDgFolderLinkNode(), true) {
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Returns the node kind from native code, cast straight to the base enum without checking it.
  /// </summary>
  public override OdDgLinkNode.OdDgLinkNodeType getType() {
    OdDgLinkNode.OdDgLinkNodeType ret = (OdDgLinkNode.OdDgLinkNodeType)TG_DbPINVOKE.OdDgFolderLinkNode_getType(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Overrides the base name accessor, reading the name through this class's native function.
  /// </summary>
  public override string getName() {
    string ret = TG_DbPINVOKE.OdDgFolderLinkNode_getName(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Stores the name natively; this wrapper keeps no copy.
  /// </summary>
  public override void setName(string strName) {
    TG_DbPINVOKE.OdDgFolderLinkNode_setName(swigCPtr, strName);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Validity as the native node reports it.
  /// </summary>
  public override bool getValidFlag() {
    bool ret = TG_DbPINVOKE.OdDgFolderLinkNode_getValidFlag(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Count of direct children. Indexes from 0 to this count minus one are the ones meant for
  /// getChild and deleteChild.
  /// </summary>
  public uint getChildCount() {
    uint ret = TG_DbPINVOKE.OdDgFolderLinkNode_getChildCount(swigCPtr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The index goes to native code without a managed range check. The child is wrapped without
  /// ownership, so the returned wrapper does not take over the child held by this folder.
  /// </summary>
  public OdDgLinkNode getChild(uint uIndex) {
    IntPtr cPtr = TG_DbPINVOKE.OdDgFolderLinkNode_getChild(swigCPtr, uIndex);
    OdDgLinkNode ret = Teigha.Core.Helpers.odCreateObjectInternal<OdDgLinkNode>(typeof(OdDgLinkNode), cPtr, false);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Appends the node's pointer to the native child list. A null argument reaches native code as a
  /// zero pointer.
  /// </summary>
  public void addChild(OdDgLinkNode pChild) {
    TG_DbPINVOKE.OdDgFolderLinkNode_addChild(swigCPtr, OdDgLinkNode.getCPtr(pChild));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Removes the child at the given index. Any index past the end is handled by native code, not
  /// here.
  /// </summary>
  public void deleteChild(uint uIndex) {
    TG_DbPINVOKE.OdDgFolderLinkNode_deleteChild(swigCPtr, uIndex);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// pRet goes out as a pointer and comes back as a possibly different one. Because the rewrapping
  /// is in a finally block, pRet is replaced even when the native call fails or the pending
  /// exception is thrown.
  /// </summary>
  public override bool clone(ref OdDgLinkNode pRet) {
    // A null pRet starts the call with IntPtr.Zero, which the native clone can replace with the
    // new node.
    IntPtr cPtr = OdDgLinkNode.getCPtr(pRet).Handle;
    try {
      bool ret = TG_DbPINVOKE.OdDgFolderLinkNode_clone(swigCPtr, ref cPtr);
      if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } finally {
      // The transaction is read after the native call and decides who owns the cloned node.
      global::Teigha.Core.MemoryTransaction transaction = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
      if (transaction != null) {
        // With a transaction, it holds the owning wrapper for the clone, while pRet below is
        // created without ownership because transaction == null is false.
        transaction.AddObject(Teigha.Core.Helpers.odCreateObjectInternal<OdDgLinkNode>(typeof(OdDgLinkNode), cPtr, true));
      }
      // With no transaction, transaction == null is true, so pRet is created with ownership of the
      // clone.
      pRet = Teigha.Core.Helpers.odCreateObjectInternal<OdDgLinkNode>(typeof(OdDgLinkNode), cPtr, transaction == null);
    }
  }

  /// <summary>
  /// Compares this node with another in native code. A null argument is passed as a zero pointer.
  /// </summary>
  public override bool isEqual(OdDgLinkNode pObj) {
    bool ret = TG_DbPINVOKE.OdDgFolderLinkNode_isEqual(swigCPtr, OdDgLinkNode.getCPtr(pObj));
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Native class name for a raw pointer, hiding the base version.
  /// </summary>
  protected new static string getRealClassName(IntPtr ptr) {
    string ret = TG_DbPINVOKE.OdDgFolderLinkNode_getRealClassName(ptr);
    if (TG_DbPINVOKE.SWIGPendingException.Pending) throw TG_DbPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
