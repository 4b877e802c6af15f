// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// return empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  public class OdDbMaterial : Teigha.TD.OdDbObject {
    private HandleRef swigCPtr;
    public OdDbMaterial(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdDbMaterial obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public static Teigha.TD.OdDbMaterial createObject() { return default; }
    public Teigha.TD.OdDbObjectId id() { return default; }
    public void setName(string a0) { }
    public void setDiffuse(Teigha.Core.OdGiMaterialColor a0, Teigha.Core.OdGiMaterialMap a1) { }
    public void setAmbient(Teigha.Core.OdGiMaterialColor a0) { }
    public void setOpacity(double a0, Teigha.Core.OdGiMaterialMap a1) { }
    public void setRefraction(double a0, Teigha.Core.OdGiMaterialMap a1) { }
    public void setSpecular(Teigha.Core.OdGiMaterialColor a0, Teigha.Core.OdGiMaterialMap a1) { }
    public void setSelfIllumination(double a0) { }
    public void setDescription(string a0) { }
    public void setTranslucence(double a0) { }
  }
}
