// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers; the engine is not rebuilt: members return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  partial class OdGePoint3d {
    public bool isEqualTo(Teigha.Core.OdGePoint3d a0) { return default; }
    public static Teigha.Core.OdGeVector3d operator -(Teigha.Core.OdGePoint3d a, Teigha.Core.OdGePoint3d b) { return default; }
    public sbyte distanceTo(Teigha.Core.OdGePoint3d a0) { return default; }
    public Teigha.Core.OdGePoint3d rotateBy(double a0, Teigha.Core.OdGeVector3d a1, Teigha.Core.OdGePoint3d a2) { return default; }
    public static Teigha.Core.OdGePoint3d kOrigin { get; set; }
    public static Teigha.Core.OdGePoint3d operator +(Teigha.Core.OdGePoint3d a, Teigha.Core.OdGeVector3d b) { return default; }
    public static Teigha.Core.OdGePoint3d operator -(Teigha.Core.OdGePoint3d a, Teigha.Core.OdGeVector3d b) { return default; }
    public Teigha.Core.OdGePoint3d Add(Teigha.Core.OdGeVector3d a0) { return default; }
    public void set(double a0, double a1, int a2) { }
    public Teigha.Core.OdGePoint3d Div(double a0) { return default; }
    public Teigha.Core.OdGePoint3d orthoProject(Teigha.Core.OdGePlane a0) { return default; }
    public bool isCodirectionalTo(Teigha.Core.OdGePoint3d a0) { return default; }
    public double length() { return default; }
    public static Teigha.Core.OdGePoint3d operator +(Teigha.Core.OdGePoint3d a, Teigha.Core.OdGePoint3d b) { return default; }
    public Teigha.Core.OdGePoint3d normalize() { return default; }
    public Teigha.Core.OdGePoint3d Mul(double a0) { return default; }
    public Teigha.Core.OdGeVector3d normal() { return default; }
    public Teigha.Core.OdGePoint3d asVector() { return default; }
    public Teigha.Core.OdGePoint3d transformBy(object a0) { return default; }
  }
}
