// Stand-in for the SWIG P/Invoke class of the Teigha/ODA DWG engine (Teigha.TD), whose native library
// is not available here. No native call is made: the entry points that the code walks on a drawing
// (TD_DbPINVOKE.Engine.cs) answer from the engine stand-in's objects (DxfEngine.cs); the others
// (TD_DbPINVOKE.Members.cs) return zero handles and default values. An engine error (e.g. a file it
// cannot read) is left pending, as the native side does, and thrown by the wrapper after the call.
using System;

namespace Teigha.TD {
  partial class TD_DbPINVOKE {
    public class SWIGPendingException {
      [ThreadStatic] private static Exception pending;
      public static bool Pending { get { return pending != null; } }
      public static void Set(Exception e) { pending = e; }
      public static Exception Retrieve() { var e = pending; pending = null; return e; }
    }
  }
}
