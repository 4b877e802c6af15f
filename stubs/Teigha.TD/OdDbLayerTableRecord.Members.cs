// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// the code walks on a drawing answer from the engine stand-in's objects (DxfEngine.cs), the others return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  partial class OdDbLayerTableRecord {
    public Teigha.Core.OdCmColor color() { return default; }
    public void setColorIndex(short a0) { NObj.Of<NLayer>(swigCPtr).Color = a0; }
    public void setLinetypeObjectId(Teigha.TD.OdDbObjectId a0) { }
    public void setIsPlottable(bool a0) { NObj.Of<NLayer>(swigCPtr).Plottable = a0; }
  }
}
