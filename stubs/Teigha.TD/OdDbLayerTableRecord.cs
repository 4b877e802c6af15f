// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// the code walks on a drawing answer from the engine stand-in's objects (DxfEngine.cs), the others return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  public partial class OdDbLayerTableRecord : Teigha.TD.OdDbSymbolTableRecord {
    private HandleRef swigCPtr;
    public OdDbLayerTableRecord(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdDbLayerTableRecord obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public static Teigha.TD.OdDbLayerTableRecord createObject() { return new OdDbLayerTableRecord(new NLayer(null).Ptr, true); }
    private NLayer L { get { return NObj.Of<NLayer>(swigCPtr); } }
    public void setName(string a0) { L.Name = a0; }
    public string getName() { return L.Name; }
    public Teigha.TD.OdDbObjectId objectId() { return new OdDbObjectId(swigCPtr.Handle, false); }
    public void setIsLocked(bool a0) { L.Locked = a0; }
    public static Teigha.TD.OdDbLayerTableRecord cast(Teigha.TD.OdDbObject a0) { return a0 as OdDbLayerTableRecord; }
    public bool isLocked() { return L.Locked; }
    public void upgradeOpen() { }
    public string description() { return L.Description; }
    public bool isFrozen() { return L.Frozen; }
    public bool isHidden() { return L.Hidden; }
    public void setDescription(string a0) { L.Description = a0; }
    public bool isOff() { return L.Off; }
    public void setIsOff(bool a0) { L.Off = a0; }
    public void setIsFrozen(bool a0) { L.Frozen = a0; }
    public void downgradeOpen() { }
    public ushort colorIndex() { return (ushort)L.Color; }
    public Teigha.TD.OdDbObjectId linetypeObjectId() { return default; }
  }
}
