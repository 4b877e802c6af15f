// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// the code walks on a drawing answer from the engine stand-in's objects (DxfEngine.cs), the others return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;
using System.Linq;
using System.Collections.Generic;

namespace Teigha.TD {
  public partial class OdDbBlockTableRecord : Teigha.TD.OdDbSymbolTableRecord {
    private HandleRef swigCPtr;
    public OdDbBlockTableRecord(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdDbBlockTableRecord obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public string pathName() { return ""; }
    private NBlock B { get { return NObj.Of<NBlock>(swigCPtr); } }
    public string getName() { return B.Name; }
    public void getGeomExtents(Teigha.Core.OdGeExtents3d a0) { }
    public Teigha.TD.OdDbObjectIterator newIterator() { return new OdDbObjectIterator(new NIter(B.Entities.Select(e => new KeyValuePair<string, NObj>(e.Type, e)), typeof(OdDbObjectIterator)).Ptr, true); }
    public static Teigha.TD.OdDbBlockTableRecord cast(Teigha.TD.OdDbObject a0) { return a0 as OdDbBlockTableRecord; }
  }
}
