// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// return empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  public partial class OdResBuf : Teigha.Core.OdRxObject {
    private HandleRef swigCPtr;
    public OdResBuf(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { swigCPtr = new HandleRef(this, cPtr); }
    public static HandleRef getCPtr(OdResBuf obj) { return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr; }
    public static Teigha.TD.OdResBuf newRb(int a0) { return default; }
    public void setString(string a0) { }
    public void setInt16(int a0) { }
    public void setNext(Teigha.TD.OdResBuf a0) { }
    public Teigha.TD.OdResBuf next() { return default; }
    public string getString() { return default; }
    public int restype() { return default; }
    public bool getBool() { return default; }
    public sbyte getInt8() { return default; }
    public short getInt16() { return default; }
    public int getInt32() { return default; }
    public double getDouble() { return default; }
    public Teigha.Core.OdGePoint3d getPoint3d() { return default; }
    public Teigha.Core.OdBinaryData getBinaryChunk() { return default; }
    public Teigha.Core.OdDbHandle getHandle() { return default; }
    public void setInt8(sbyte a0) { }
    public void setBinaryChunk(Teigha.Core.OdBinaryData a0) { }
    public void setPoint3d(Teigha.Core.OdGePoint3d a0) { }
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
