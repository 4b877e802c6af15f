// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers; the engine is not rebuilt: members return
// empty handles and default values, except where the engine stand-in computes from the drawing (NativeHeap).
using System;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  public partial class OdBinaryData : Teigha.Core.OdRxObject {
    private HandleRef swigCPtr;
    public OdBinaryData(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdBinaryData obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    private byte[] data = new byte[0];
    public int Count { get { return data.Length; } }
    public void CopyTo(int a0, byte[] a1, int a2, int a3) { Array.Copy(data, a0, a1, a2, a3); }
    public OdBinaryData() : this(IntPtr.Zero, true) { }
    public void resize(uint a0) { Array.Resize(ref data, (int)a0); }
    public byte this[int a0] { get { return data[a0]; } set { data[a0] = value; } }
  }
}
