// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers; the engine is not rebuilt: members return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  partial class OdRxDynamicLinker {
    public Teigha.Core.OdGsModule loadModule(string a0, bool a1) { return default; }
    // The modules that only register with the engine when loaded (the viewer loads and drops them at start) load as
    // empty modules; the others (renderers, exporters, raster services) are not there: null, as for a missing module.
    private static readonly string[] registeringModules = { "PlotStyleServices", "PlotSettingsValidator", "DbCommands", "GripPoints" };
    public Teigha.Core.OdRxModule loadApp(string a0, bool a1) { return Array.IndexOf(registeringModules, a0) >= 0 ? new Teigha.Core.OdRxModule(IntPtr.Zero, false) : null; }
  }
}
