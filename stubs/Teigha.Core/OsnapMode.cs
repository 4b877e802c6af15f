// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers; the engine is not rebuilt: members return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  public enum OsnapMode {
    kOsModeEnd,
    kOsModeMid,
    kOsModeCen,
    kOsModeNode,
    kOsModeQuad,
    kOsModeIns,
    kOsModePerp,
    kOsModeTan,
    kOsModeNear,
    kOsModeApint,
    kOsModePar,
    kOsModeStart,
    kOsModeIntersec,
    OsMode_End = kOsModeEnd,
    OsMode_Mid = kOsModeMid,
    OsMode_Cen = kOsModeCen,
    OsMode_Node = kOsModeNode,
    OsMode_Quad = kOsModeQuad,
    OsMode_Perp = kOsModePerp,
    OsMode_Tan = kOsModeTan,
    OsMode_Nto = kOsModeNear,
    OsMode_NCen = 100,

  }
}
