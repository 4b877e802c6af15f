// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers; the engine is not rebuilt: members return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  static partial class Globals {
    /// <summary>The engine's global command stack: empty, since no command module of the engine is loaded here.</summary>
    public static Teigha.Core.OdEdCommandStack odedRegCmds() { return new Teigha.Core.OdEdCommandStack(IntPtr.Zero, false); }
  }
}
