// Stand-in for the native memory of the Teigha/ODA CAD engine (not available here): the engine stand-in keeps
// the objects it computes from a drawing (database, tables, records, entities, iterators) in this table and
// hands out their index as the "native pointer" that the managed wrappers carry.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  /// <summary>An object of the engine stand-in, with the managed wrapper class the engine would give it.</summary>
  public interface INativeObject {
    Type Wrapper { get; }
  }

  public static class NativeHeap {
    private static readonly List<object> objects = new List<object> { null };

    public static IntPtr Add(object obj) {
      lock (objects) {
        objects.Add(obj);
        return new IntPtr(objects.Count - 1);
      }
    }

    public static object Get(IntPtr ptr) {
      long i = ptr.ToInt64();
      lock (objects) return i > 0 && i < objects.Count ? objects[(int)i] : null;
    }

    /// <summary>The object behind a wrapper's pointer; P/Invoke arguments come as a HandleRef or an IntPtr.</summary>
    public static T Get<T>(object handle) where T : class {
      if (handle is HandleRef h) return Get(h.Handle) as T;
      if (handle is IntPtr p) return Get(p) as T;
      return null;
    }
  }
}
