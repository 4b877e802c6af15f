// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// return empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  public partial class OdDbLayerTableRecord : Teigha.TD.OdDbSymbolTableRecord {
    private HandleRef swigCPtr;
    public OdDbLayerTableRecord(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdDbLayerTableRecord obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public static Teigha.TD.OdDbLayerTableRecord createObject() { return default; }
    public void setName(string a0) { }
    public string getName() { return default; }
    public Teigha.TD.OdDbObjectId objectId() { return default; }
    public void setIsLocked(bool a0) { }
    public static Teigha.TD.OdDbLayerTableRecord cast(Teigha.TD.OdDbObject a0) { return default; }
    public bool isLocked() { return default; }
    public void upgradeOpen() { }
    public string description() { return default; }
    public bool isFrozen() { return default; }
    public bool isHidden() { return default; }
    public void setDescription(string a0) { }
    public bool isOff() { return default; }
    public void setIsOff(bool a0) { }
    public void setIsFrozen(bool a0) { }
    public void downgradeOpen() { }
    public ushort colorIndex() { return default; }
    public Teigha.TD.OdDbObjectId linetypeObjectId() { return default; }
  }
}
