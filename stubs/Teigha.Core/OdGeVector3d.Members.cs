// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers; the engine is not rebuilt: members return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  partial class OdGeVector3d {
    public static Teigha.Core.OdGeVector3d kZAxis { get; set; }
    public double x { get; set; }
    public double y { get; set; }
    public static Teigha.Core.OdGeVector3d kYAxis { get; set; }
    public static Teigha.Core.OdGeVector3d kXAxis { get; set; }
    public OdGeVector3d(int a0, int a1, int a2) { }
    public Teigha.Core.OdGeVector3d normalize() { return default; }
    public Teigha.Core.OdGeVector3d Mul(double a0) { return default; }
    public OdGeVector3d(double a0, double a1, double a2) { }
    public static Teigha.Core.OdGeVector3d operator -(Teigha.Core.OdGeVector3d a, Teigha.Core.OdGeVector3d b) { return default; }
    public double dotProduct(Teigha.Core.OdGeVector3d a0) { return default; }
    public static Teigha.Core.OdGeVector3d operator *(Teigha.Core.OdGeVector3d a, double b) { return default; }
    public Teigha.Core.OdGeVector3d normal() { return default; }
    public double length() { return default; }
    public bool isCodirectionalTo(Teigha.Core.OdGeVector3d a0) { return default; }
    public OdGeVector3d(System.IntPtr a0, bool a1, int a2) { }
    public OdGeVector3d(Teigha.Core.OdGeVector3d a0) { }
    public bool IsEqual(Teigha.Core.OdGeVector3d a0) { return default; }
    public double z { get; set; }
    public void transformBy(object a0) { }
    public Teigha.Core.OdGeVector3d crossProduct(Teigha.Core.OdGeVector3d a0) { return default; }
  }
}
