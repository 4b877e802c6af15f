// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// the code walks on a drawing answer from the engine stand-in's objects (DxfEngine.cs), the others return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  partial class OdDbObjectIterator {
    public bool seek(Teigha.TD.OdDbObjectId a0) { var it = It; if (it == null) return false; int i = it.Items.FindIndex(kv => kv.Value.Ptr == OdDbObjectId.getCPtr(a0).Handle); if (i >= 0) it.Index = i; return i >= 0; }
  }
}
