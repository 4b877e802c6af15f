// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// return empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  partial class TD_Db {
    public static Teigha.Core.RxSystemServicesImpl odSystemServices() { return default; }
    public static void odDbGetPreviewBitmap(Teigha.Core.OdStreamBuf a0, Teigha.Core.OdThumbnailImage a1) { }
    public static void odInitialize(Teigha.Core.RxSystemServicesImpl a0) { }
    public static void odUninitialize() { }
    public static Teigha.Core.OdStreamBuf newUndoStream(Teigha.TD.ExHostAppServices a0) { return default; }
    public static Teigha.Core.OdDbUndoController newUndoController(bool a0, Teigha.Core.OdStreamBuf a1) { return default; }
    public static Teigha.TD.OdResBuf oddbEntGet(Teigha.TD.OdDbObjectId a0) { return default; }
    public static Teigha.Core.OdResult oddbEntMod(Teigha.TD.OdDbLayout a0, Teigha.TD.OdResBuf a1) { return default; }
    public static Teigha.TD.OdResBuf oddbEntGet(Teigha.TD.OdDbLayout a0) { return default; }
    public static Teigha.Core.OdResult oddbEntMod(Teigha.TD.OdDbLayout a0, object a1) { return default; }
    public static Teigha.Core.OdGsDevice setupActiveLayoutViews(object a0, Teigha.TD.OdGiContextForDbDatabase a1) { return default; }
  }
}
