/*
 * Wraps a native text iterator. createObject passes the string, its length, the raw flag, the code
 * page as an int and the text style pointer to the native factory. With a current
 * MemoryTransaction, an owning wrapper is registered with it and the caller gets a non-owning one;
 * otherwise the caller's wrapper owns the iterator. Each call ends with a pending-exception check
 * that rethrows native errors.
 */
namespace Teigha.TD {
  using System;
  using System.Runtime.InteropServices;
  
  public class OdDbTextIterator : Teigha.Core.OdBaseTextIterator {
    private HandleRef swigCPtr;
    private object locker = new object();


    /// <summary>
    /// The base receives the upcast pointer, while swigCPtr keeps this type's pointer for its own
    /// native calls.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    public OdDbTextIterator(IntPtr cPtr, bool cMemoryOwn) : base(TD_DbPINVOKE.OdDbTextIterator_SWIGUpcast(cPtr), cMemoryOwn) {      
  swigCPtr = new HandleRef(this, cPtr);
    }

    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    public static HandleRef getCPtr(OdDbTextIterator obj) {
      return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
    }

    public static OdDbTextIterator createObject(string textString, int length, bool raw, Teigha.Core.OdCodePageId codePageId, Teigha.Core.OdGiTextStyle pTextStyle) {
      Teigha.Core.MemoryTransaction mtr = Teigha.Core.MemoryManager.GetMemoryManager().GetCurrentTransaction();
      IntPtr cPtr = TD_DbPINVOKE.OdDbTextIterator_createObject(textString, length, raw, (int)codePageId, Teigha.Core.OdGiTextStyle.getCPtr(pTextStyle));
      OdDbTextIterator ret = null;
      if (mtr != null) {
        mtr.AddObject((global::System.IDisposable)(OdDbTextIterator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbTextIterator), cPtr, true));
        ret = (OdDbTextIterator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbTextIterator), cPtr, false);
      } else {
        ret = (OdDbTextIterator)Teigha.Core.Helpers.odrxCreateObjectInternalUniversal(typeof(OdDbTextIterator), cPtr, true);
      }
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    protected static string getRealClassName(IntPtr ptr) {
      string ret = TD_DbPINVOKE.OdDbTextIterator_getRealClassName(ptr);
      if (TD_DbPINVOKE.SWIGPendingException.Pending) throw TD_DbPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
  }
}
