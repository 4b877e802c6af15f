// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// the code walks on a drawing answer from the engine stand-in's objects (DxfEngine.cs), the others return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  public partial class OdResBuf : Teigha.Core.OdRxObject {
    /// <summary>
    /// All of these type constants start as null in this stub and are never set here, so they
    /// compare equal to one another, unlike the engine's value types, which are distinct.
    /// </summary>
    private HandleRef swigCPtr;
    public OdResBuf(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdResBuf obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    // The buffer's code and value are kept by the engine stand-in (NRb in DxfEngine.cs).
    private NRb Rb { get { return NObj.Of<NRb>(swigCPtr); } }
    private object V { get { return Rb?.Value; } }
    public static Teigha.TD.OdResBuf newRb(int a0) { return new OdResBuf(new NRb(a0).Ptr, true); }
    public void setString(string a0) { Rb.Value = a0; }
    public void setInt16(int a0) { Rb.Value = (long)(short)a0; }
    public void setNext(Teigha.TD.OdResBuf a0) { Rb.Next = NObj.Of<NRb>(getCPtr(a0)); }
    public Teigha.TD.OdResBuf next() { var n = Rb?.Next; return n == null ? null : new OdResBuf(n.Ptr, false); }
    public string getString() { return V as string ?? System.Convert.ToString(V, System.Globalization.CultureInfo.InvariantCulture); }
    public int restype() { return Rb.Code; }
    public bool getBool() { return System.Convert.ToInt64(V) != 0; }
    public sbyte getInt8() { return unchecked((sbyte)System.Convert.ToInt64(V)); }
    public short getInt16() { return unchecked((short)System.Convert.ToInt64(V)); }
    public int getInt32() { return unchecked((int)System.Convert.ToInt64(V)); }
    public double getDouble() { return System.Convert.ToDouble(V, System.Globalization.CultureInfo.InvariantCulture); }
    public Teigha.Core.OdGePoint3d getPoint3d() { var p = V as double[] ?? new double[3]; return new Teigha.Core.OdGePoint3d(p[0], p[1], p.Length > 2 ? p[2] : 0); }
    public Teigha.Core.OdBinaryData getBinaryChunk() {
      var bytes = V as byte[] ?? new byte[0];
      var bin = new Teigha.Core.OdBinaryData();
      bin.resize((uint)bytes.Length);
      for (int i = 0; i < bytes.Length; i++) bin[i] = bytes[i];
      return bin;
    }
    /// <summary>
    /// Always an empty handle in this stub, whatever the buffer holds, whereas the engine's result
    /// buffer returns the handle it stores.
    /// </summary>
    public Teigha.Core.OdDbHandle getHandle() { return default; }
    public void setInt8(sbyte a0) { Rb.Value = (long)a0; }
    public void setBinaryChunk(Teigha.Core.OdBinaryData a0) { var b = new byte[a0.Count]; a0.CopyTo(0, b, 0, b.Length); Rb.Value = b; }
    public void setPoint3d(Teigha.Core.OdGePoint3d a0) { Rb.Value = new[] { a0.x, a0.y, a0.z }; }
    public class ValueType {
      public static Teigha.TD.OdResBuf.ValueType kRtNone { get; set; }
      public static Teigha.TD.OdResBuf.ValueType kRtDouble { get; set; }
      public static Teigha.TD.OdResBuf.ValueType kRtPoint2d { get; set; }
      public static Teigha.TD.OdResBuf.ValueType kRtInt16 { get; set; }
      public static Teigha.TD.OdResBuf.ValueType kRtAngle { get; set; }
      public static Teigha.TD.OdResBuf.ValueType kRtString { get; set; }
      public static Teigha.TD.OdResBuf.ValueType kRtEntName { get; set; }
      public static Teigha.TD.OdResBuf.ValueType kRtPickSet { get; set; }
      public static Teigha.TD.OdResBuf.ValueType kRtOrient { get; set; }
      public static Teigha.TD.OdResBuf.ValueType kRtPoint3d { get; set; }
      public static Teigha.TD.OdResBuf.ValueType kRtInt32 { get; set; }
      public static Teigha.TD.OdResBuf.ValueType kRtVoid { get; set; }
      public static Teigha.TD.OdResBuf.ValueType kRtListBeg { get; set; }
      public static Teigha.TD.OdResBuf.ValueType kRtListEnd { get; set; }
      public static Teigha.TD.OdResBuf.ValueType kRtDote { get; set; }
      public static Teigha.TD.OdResBuf.ValueType kRtNil { get; set; }
      public static Teigha.TD.OdResBuf.ValueType kRtDxf0 { get; set; }
      public static Teigha.TD.OdResBuf.ValueType kRtT { get; set; }
      public static Teigha.TD.OdResBuf.ValueType kRtResBuf { get; set; }
      public bool HasValue { get; set; }
    }
  }
}
