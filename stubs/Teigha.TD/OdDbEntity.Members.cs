// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// the code walks on a drawing answer from the engine stand-in's objects (DxfEngine.cs), the others return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  partial class OdDbEntity {
    public void getGripPoints(Teigha.Core.OdGePoint3dArray a0) { }
    public Teigha.TD.OdDbObjectId ownerId() { return new OdDbObjectId(E?.Owner?.Ptr ?? IntPtr.Zero, false); }
    public Teigha.Core.OdResult getGeomExtents(Teigha.Core.OdGeExtents3d a0) { return default; }
    public void setColor(Teigha.Core.OdCmColor a0) { }
    public Teigha.TD.OdDbEntity clone() { return default; }
    public static Teigha.TD.OdDbEntity cast(Teigha.TD.OdDbObject a0) { return a0 as OdDbEntity; }
    public static Teigha.TD.OdDbEntity cast(Teigha.Core.OdGiDrawable a0) { return a0 as OdDbEntity; }
    public void setMaterial(Teigha.TD.OdDbObjectId a0) { }
    public static Teigha.Core.OdRxClass desc() { return Teigha.Core.OdRxClass.Of(typeof(OdDbEntity)); }
    public Teigha.TD.OdResBuf xData(string a0) { return default; }
    public Teigha.TD.OdDbObjectId id() { return objectId(); }
    public Teigha.TD.OdDbObjectId blockId() { return ownerId(); }
    public Teigha.TD.OdDbDatabase database() { return E?.Db == null ? null : new OdDbDatabase(E.Db.Ptr, false); }
    public Teigha.Core.OdResult getOsnapPoints(Teigha.Core.OsnapMode a0, System.IntPtr a1, Teigha.Core.OdGePoint3d a2, Teigha.Core.OdGePoint3d a3, Teigha.Core.OdGeMatrix3d a4, Teigha.Core.OdGePoint3dArray a5) { return default; }
    public Teigha.Core.OdResult getOsnapPoints(Teigha.Core.OsnapMode a0, System.IntPtr a1, Teigha.Core.OdGePoint3d a2, Teigha.Core.OdGePoint3d a3, Teigha.Core.OdGeMatrix3d a4, Teigha.Core.OdGePoint3dArray a5, Teigha.Core.OdGeMatrix3d a6) { return default; }
  }
}
