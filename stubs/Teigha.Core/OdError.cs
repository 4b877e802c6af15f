// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers; the engine is not rebuilt: members return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  public partial class OdError : System.Exception {
    public Teigha.Core.OdResult code() { return default; }
    public string description() { return default; }
    public OdError(System.IntPtr a0, bool a1) { }
    public static object getCPtr(Teigha.Core.OdError a0) { return default; }
  }
}
