// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// the code walks on a drawing answer from the engine stand-in's objects (DxfEngine.cs), the others return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  partial class OdDbObjectId {
    public static implicit operator Teigha.Core.OdDbStub(OdDbObjectId id) { return id == null ? null : new Teigha.Core.OdDbStub(IntPtr.Zero, false); }
    public bool IsEqual(Teigha.TD.OdDbObjectId a0) { return a0 != null && getCPtr(a0).Handle == swigCPtr.Handle; }
    public OdDbObjectId(System.IntPtr a0) : this(a0, false) { }
  }
}
