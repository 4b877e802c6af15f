// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// return empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  public class ExDbCommandContext : Teigha.TD.OdDbCommandContext {
    public ExDbCommandContext(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { }
    public static Teigha.TD.ExDbCommandContext createObject(Teigha.Core.OdEdBaseIO a0, Teigha.TD.OdDbDatabase a1) { return default; }
    public static Teigha.TD.ExDbCommandContext createObject(Teigha.TD.ExStringIO a0, Teigha.TD.OdDbDatabase a1) { return default; }
  }
}
