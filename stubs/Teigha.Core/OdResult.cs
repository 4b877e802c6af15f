// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers; the engine is not rebuilt: members return
// empty handles and default values, except where the engine stand-in computes from the drawing (NativeHeap).
using System;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  public enum OdResult {
    eOk,
    eInvalidFileVersion,
    eAmbiguousOutput,
    eInvalidInput,
    eNotApplicable,
    eNotImplemented,
    eUserExit,
    eFileNotFound,
    eDwgObjectImproperlyRead,
    eKeyNotFound,
    eDuplicateRecordName,
    eNullObjectId,
    eWasErased,

  }
}
