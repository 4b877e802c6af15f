// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// the code walks on a drawing answer from the engine stand-in's objects (DxfEngine.cs), the others return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  partial class OdDbObject {
    public void erase() { erase(true); }
    public Teigha.TD.OdResBuf xData(string a0) { return default; }
    public virtual void copyFrom(Teigha.Core.OdRxObject a0) { }
    public Teigha.TD.OdDbObjectId objectId() { return new OdDbObjectId(swigCPtr.Handle, false); }
  }
}
