// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// return empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  partial class TD_Db {
    public static Teigha.Core.RxSystemServicesImpl odSystemServices() { return default; }
    public static void odUninitialize() { }
    public static void odInitialize(Teigha.Core.RxSystemServicesImpl a0) { }
    public static void odDbGetPreviewBitmap(Teigha.Core.OdStreamBuf a0, Teigha.Core.OdThumbnailImage a1) { }
  }
}
