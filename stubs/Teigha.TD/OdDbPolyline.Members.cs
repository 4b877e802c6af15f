// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// return empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  partial class OdDbPolyline {
    public static Teigha.TD.OdDbPolyline cast(Teigha.TD.OdDbObject a0) { return default; }
    public static Teigha.Core.OdRxClass desc() { return Teigha.Core.OdRxClass.Of(typeof(OdDbPolyline)); }
  }
}
