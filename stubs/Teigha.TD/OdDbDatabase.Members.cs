// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// the code walks on a drawing answer from the engine stand-in's objects (DxfEngine.cs), the others return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  partial class OdDbDatabase {
    private NDb D { get { return NObj.Of<NDb>(swigCPtr); } }
    public void setCLAYER(Teigha.TD.OdDbObjectId a0) { var l = NObj.Of<NLayer>(OdDbObjectId.getCPtr(a0)); if (l != null) D.CLayer = l; }
    public bool getTILEMODE() { return D.TileMode; }
    public Teigha.TD.OdDbObjectId getCLAYER() { return new OdDbObjectId(D.CLayer.Ptr, false); }
    public void setTILEMODE(bool a0) { D.TileMode = a0; }
    public void setREGENMODE(bool a0) { }
  }
}
