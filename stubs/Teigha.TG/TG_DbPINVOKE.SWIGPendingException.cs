// Stand-in for the part of the SWIG P/Invoke class of the Teigha/ODA DGN engine (Teigha.TG) that the
// first commit does not hold. The native library is not available here: the added entry points
// (TG_DbPINVOKE.Members.cs) return zero handles and default values, and no native exception is pending.
using System;

namespace Teigha.TG {
  partial class TG_DbPINVOKE {
    public class SWIGPendingException {
      public static bool Pending { get { return false; } }
      public static Exception Retrieve() { return null; }
    }
  }
}
