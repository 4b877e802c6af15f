// Stand-in for the SWIG P/Invoke class of the Teigha/ODA DWG engine (Teigha.TD), whose native library
// is not available here. No native call is made: the entry points (TD_DbPINVOKE.Members.cs) return
// zero handles and default values, and no native exception is ever pending.
using System;

namespace Teigha.TD {
  partial class TD_DbPINVOKE {
    public class SWIGPendingException {
      public static bool Pending { get { return false; } }
      public static Exception Retrieve() { return null; }
    }
  }
}
