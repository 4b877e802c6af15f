// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// return empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  partial class OdDbSelectionSet {
    public static Teigha.TD.OdDbSelectionSet select(Teigha.TD.OdDbObjectId a0, Teigha.Core.OdGePoint3d[] a1, Teigha.TD.OdDbVisualSelection.Mode a2) { return default; }
    public static Teigha.TD.OdDbSelectionSet select(object a0, Teigha.Core.OdGePoint3d[] a1) { return default; }
  }
}
