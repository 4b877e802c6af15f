// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers; the engine is not rebuilt: members return
// empty handles and default values, except where the engine stand-in computes from the drawing (NativeHeap).
using System;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  public partial class OdError : System.Exception {
    private readonly Teigha.Core.OdResult _code;
    private readonly string _description;
    public Teigha.Core.OdResult code() { return _code; }
    public string description() { return _description; }
    public OdError(System.IntPtr a0, bool a1) { }
    /// <summary>The engine's error, as the engine stand-in raises it (e.g. a file it cannot read).</summary>
    public OdError(Teigha.Core.OdResult code, string description) : base(description) { _code = code; _description = description; }
    public static object getCPtr(Teigha.Core.OdError a0) { return default; }
  }
}
