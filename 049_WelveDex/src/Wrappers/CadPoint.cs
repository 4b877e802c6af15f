/*
 * A mutable 3D point with conversions to and from Teigha 2D/3D points. Angle and distance work in
 * the XY plane only, while equality and midpoint use all three coordinates.
 */
using System;

using Teigha.Core;



using Teigha.TD;

namespace WelveDex.Wrappers
{
    public class CadPoint
    {
        #region Public

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public CadPoint()
        {
            X = 0;
            Y = 0;
            Z = 0;
        }

        public CadPoint(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public CadPoint(OdGePoint3d pt)
        {
            X = pt.x;
            Y = pt.y;
            Z = pt.z;
        }

        /// <summary>
        /// A 2D source has no Z, so Z is set to 0.
        /// </summary>
        public CadPoint(OdGePoint2d pt)
        {
            X = pt.x;
            Y = pt.y;
            Z = 0;
        }

        public override string ToString()
        {
            return string.Format("Point({0}, {1}, {2})", X, Y, Z);
        }

        public OdGePoint3d ToQualenixPoint3D()
        {
            return new OdGePoint3d(X, Y, Z);
        }
        public OdGePoint2d ToQualenixPoint2D()
        {
            return new OdGePoint2d(X, Y);
        }
        /// <summary>
        /// Each axis is checked separately with a strict "&lt;". A difference exactly equal to tol
        /// counts as unequal.
        /// </summary>
        public bool EqualsTo(CadPoint pt2, double tol = 0.000001)
        {
            return Math.Abs(X - pt2.X) < tol && Math.Abs(Y - pt2.Y) < tol && Math.Abs(Z - pt2.Z) < tol;
        }

        /// <summary>
        /// Atan2 returns a value in (-π, π], which is normalized into [0, 2π). From the origin to
        /// (0, -1): -π/2 becomes 3π/2.
        /// </summary>
        public double AngleTo(CadPoint pt2)
        {
            double dx = pt2.X - X;
            double dy = pt2.Y - Y;
            double angle = Math.Atan2(dy, dx);
            return NormalizeAngle(angle);
        }

        /// <summary>
        /// Only adds 2π while the angle is negative; values of 2π or more are returned unchanged.
        /// </summary>
        public static double NormalizeAngle(double a)
        {
            while (a < 0)
                a += Math.PI *2;
            return a;
        }

        /// <summary>
        /// Z is ignored: (0,0,0) to (3,4,9) gives 5.
        /// </summary>
        public double DistanceTo(CadPoint pt2)
        {
            double dx = pt2.X - X;
            double dy = pt2.Y - Y;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        public CadPoint MidTo(CadPoint pt2)
        {
            double mX = (pt2.X + this.X) * 0.5;
            double mY = (pt2.Y + this.Y) * 0.5;
            double mZ = (pt2.Z + this.Z) * 0.5;
            return new CadPoint(mX, mY, mZ);
        }
        #endregion
    }
}
