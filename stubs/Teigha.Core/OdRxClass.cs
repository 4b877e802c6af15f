// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers. Each class has its one class object
// (NClass below), whose parent is the class object of its base class; the protocol extensions added to a
// class are kept on it.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  public partial class OdRxClass : Teigha.Core.OdRxObject {
    private HandleRef swigCPtr;
    public OdRxClass(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdRxClass obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    private NClass C { get { return NativeHeap.Get<NClass>(swigCPtr); } }
    /// <summary>The class object of a wrapper class, as its desc() answers it.</summary>
    public static OdRxClass Of(Type wrapper) { return new OdRxClass(NClass.Of(wrapper).Ptr, false); }
    public bool isDerivedFrom(OdRxClass a0) {
      var other = NativeHeap.Get<NClass>(getCPtr(a0));
      for (var c = C; c != null; c = c.Parent)
        if (c == other) return true;
      return false;
    }
  }

  /// <summary>The engine's class object: one for each wrapper class, its parent the class object of the
  /// wrapper's base class, with the protocol extensions (by their protocol class) added to it.</summary>
  public sealed class NClass : INativeObject {
    private static readonly Dictionary<Type, NClass> classes = new Dictionary<Type, NClass>();
    public readonly IntPtr Ptr;
    public readonly NClass Parent;
    public readonly Dictionary<IntPtr, OdRxObject> Extensions = new Dictionary<IntPtr, OdRxObject>();
    private NClass(Type wrapper) {
      if (wrapper != typeof(OdRxObject) && wrapper.BaseType != null) Parent = Of(wrapper.BaseType);
      Ptr = NativeHeap.Add(this);
    }
    public Type Wrapper { get { return typeof(OdRxClass); } }
    public static NClass Of(Type wrapper) {
      lock (classes) {
        NClass c;
        if (!classes.TryGetValue(wrapper, out c)) classes[wrapper] = c = new NClass(wrapper);
        return c;
      }
    }
  }
}
