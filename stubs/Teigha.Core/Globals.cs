// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers; the engine is not rebuilt: members return
// empty handles and default values; the module linker loads none of the engine's modules.
using System;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  public static partial class Globals {
    public static void odActivate(string a0, string a1) { }
    // The engine's module linker; the stand-in has none of the engine's renderers, exporters or command sets:
    // loadModule gives null, as for a module that is not installed; loadApp gives an empty module only for the
    // modules that merely register with the engine (OdRxDynamicLinker.Members.cs).
    private static readonly Teigha.Core.OdRxDynamicLinker linker = new Teigha.Core.OdRxDynamicLinker(IntPtr.Zero, false);
    public static Teigha.Core.OdRxDynamicLinker odrxDynamicLinker() { return linker; }
    public static Teigha.Core.RxSystemServicesImpl odrxSystemServices() { return default; }
  }
}
