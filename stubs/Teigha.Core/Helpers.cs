// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Wraps a native pointer in its managed class, the most derived one the engine stand-in's object has
// (NativeHeap); a zero pointer gives no wrapper (null). Further flags some callers pass are not used here.
using System;

namespace Teigha.Core {
  public static partial class Helpers {
    public static OdRxObject odrxCreateObjectInternalUniversal(Type type, IntPtr cPtr, bool cMemoryOwn, params bool[] flags) {
      return (OdRxObject)odCreateObjectInternal<object>(type, cPtr, cMemoryOwn);
    }

    public static T odCreateObjectInternal<T>(Type type, IntPtr cPtr, bool cMemoryOwn) where T : class {
      if (cPtr == IntPtr.Zero) return null;
      var native = NativeHeap.Get(cPtr) as INativeObject;
      if (native != null && type.IsAssignableFrom(native.Wrapper)) type = native.Wrapper;
      return (T)Activator.CreateInstance(type, cPtr, cMemoryOwn);
    }
  }
}
