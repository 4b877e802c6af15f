/*
 * Computes object-snap points for ellipse entities. Each solve works in a local frame: world
 * points are shifted so the centre sits at the origin, then rotated so the major axis lies on +X.
 * Results are rotated and shifted back into world space. Perpendicular mode returns a nearest foot
 * point from a bisection solve and a second point from a stepping search, both run in the first
 * quadrant with signs restored afterwards. Tangent mode solves a quadratic for the slopes of
 * tangent lines through the shared start point, then keeps only touching points inside the arc's
 * angular span. The insert overload transforms every result once more.
 */
using Teigha.Core;
using Teigha.TD;
using QualenixLib.Extensions;
using QualenixLib.Utils;
using WelveDex.Helpers;
using WelveDex.Wrappers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelveDex.Snap
{
    /// <summary>
    /// Snap points for OdDbEllipse entities; math runs in a local frame where the centre is the
    /// origin and the major axis lies on the +X axis.
    /// </summary>
    class EllipseGripPoints : GripPoints
    {
        // метод деления отрезка пополам для решения нелинейного уравнения
        private double GetRoot(double r0, double z0, double z1, double g)
        {
            // Bisection for the root m of F(m) = (n0/(m+r0))² + (z1/(m+1))² − 1. Here r0 is the
            // squared axis ratio, and z0 and z1 are the point's coordinates divided by the
            // semi-axes; the caller turns m into the nearest point.
            double n0 = r0 * z0;
            double n1 = z1 - 1.0;
            // The bracket is [z1 − 1, 0] when the point is inside the ellipse (g < 0) and [z1 − 1,
            // sqrt(n0² + z1²) − 1] otherwise. The incoming g only picks the upper end and is then
            // reused to hold F.
            double n2 = 0.0;
            if (g >= 0.0)
            {
                n2 = Math.Sqrt(n0 * n0 + z1 * z1) - 1.0;
            }
            double m = 0.0;
            for (int i = 0; i < 1000; i++)
            {
                m = 0.5 * (n1 + n2);
                // Stops once the midpoint equals a bound, meaning doubles cannot split the
                // interval any further; the 1000-iteration cap is a backstop.
                if (m == n1 || m == n2)
                {
                    break;
                }
                double n3 = n0 / (m + r0);
                double n4 = z1 / (m + 1.0);
                g = n3 * n3 + n4 * n4 - 1.0;
                // F falls as m rises, so a positive value puts the root above m and a negative one
                // below it; an exact zero ends the search.
                if (g > 0.0)
                {
                    n1 = m;
                }
                else if (g < 0.0)
                {
                    n2 = m;
                }
                else
                {
                    break;
                }
            }
            return m;
        }
        /// <summary>
        /// Finds the nearest point (xr, yr) on the ellipse with semi-axes e0 ≥ e1 to a point with
        /// xp, yp ≥ 0, and returns the distance. The caller folds any point into this quadrant and
        /// restores the signs afterwards.
        /// </summary>
        private double MinDistancePointEllipse(double e0, double e1, double xp, double yp, out double xr, out double yr)
        {
            double result;
            if (yp > 0.0)
            {
                if (xp > 0.0)
                {
                    // General case: the coordinates are normalised by the semi-axes, so g is
                    // negative inside the ellipse, zero on it and positive outside.
                    double z = xp / e0;
                    double z2 = yp / e1;
                    double g = z * z + z2 * z2 - 1.0;
                    if (g != 0.0)
                    {
                        double r = e0 / e1 * (e0 / e1);
                        double root = GetRoot(r, z, z2, g);
                        // Maps the root back to the foot point by scaling each coordinate toward
                        // the axis by its own factor: r/(root + r) for x and 1/(root + 1) for y.
                        xr = r * xp / (root + r);
                        yr = yp / (root + 1.0);
                        result = Math.Sqrt((xr - xp) * (xr - xp) + (yr - yp) * (yr - yp));
                    }
                    else
                    {
                        xr = xp;
                        yr = yp;
                        result = 0.0;
                    }
                }
                else
                {
                    // On the Y axis (xp is 0) the nearest point is the minor vertex.
                    xr = 0.0;
                    yr = e1;
                    result = Math.Abs(yp - e1);
                }
            }
            else
            {
                // On the X axis (yp is 0) the nearest point leaves the axis only when e0·xp < e0²
                // − e1². Example: e0 = 2, e1 = 1, xp = 1 gives 2 < 3 and xde0 = 2/3, so (xr, yr) =
                // (4/3, √5/3 ≈ 0.745) at distance ≈ 0.816. For a circle denom0 is 0, so with xp ≥
                // 0 the vertex branch runs.
                double numer0 = e0 * xp;
                double denom0 = e0 * e0 - e1 * e1;
                if (numer0 < denom0)
                {
                    double xde0 = numer0 / denom0;
                    xr = e0 * xde0;
                    yr = e1 * Math.Sqrt(1.0 - xde0 * xde0);
                    result = Math.Sqrt((xr - xp) * (xr - xp) + yr * yr);
                }
                else
                {
                    xr = e0;
                    yr = 0.0;
                    result = Math.Abs(xp - e0);
                }
            }
            return result;
        }


        /// <summary>
        /// Walks a distance parameter in steps of 0.1, scaled by e0 when that exceeds one, until the
        /// point (a*x1/(dist+a), b*y1/(dist+b)) crosses the ellipse, from the side opposite the
        /// input point, then halves between the last two steps; resX and resY stay 0 if no
        /// crossing occurs in the loop.
        /// </summary>
        private void MinMaxDistancePointEllipse(double e0, double e1, double x1, double y1, bool isMax, out double resX, out double resY)
        {
            resX = 0.0;
            resY = 0.0;

            // Here a and b are squared semi-axes, unlike the parameters of CheckPointOnEllipse.
            // res is the implicit value of the input point and is negative when the point lies
            // inside.
            double a = e0 * e0;
            double b = e1 * e1;
            double xq1 = x1 * x1;
            double yq1 = y1 * y1;

            double aPart = xq1 / a;
            double bPart = yq1 / b;
            double res = aPart + bPart - 1;

            OdGePoint3d centrPoint = new OdGePoint3d(0, 0, 0);
            OdGePoint3d pickPoint = new OdGePoint3d(x1, y1, 0);
            // The step is scaled by e0 only when e0 exceeds 1, so e0 = 2 gives ±0.2. The maximum
            // search walks the parameter downward.
            double step = (isMax ? -0.1 : 0.1) * Math.Max(1.0, e0);

            double dist = Math.Abs(centrPoint.distanceTo(pickPoint));
            // Start offset is |p| + e0 − step for the maximum and |p| − e0 − step for the minimum.
            // Example: |p| = 3 and e0 = 2 give dist 5.2 with isMax and 0.8 without; inside points
            // then flip the sign.
            dist += isMax ? e0 - step : -(e0 + step);

            if(res < 0)
            {
                dist = -dist;
            }
            

            int i;
            for (i = 0; i < 1000000; i++)
            {
                // Candidate point on the normal family through the input point. A dist equal to −a
                // or −b makes these divisions by zero.
                double xp = a * x1 / (dist + a);
                double yp = b * y1 / (dist + b);

                double xp1 = xp * xp;
                double yp1 = yp * yp;

                double q1q = xp1 / a + yp1 / b - 1;
                // A crossing is the implicit value changing sign relative to the input point's
                // side; a candidate lying exactly on the ellipse counts as crossed.
                if(res < 0)
                {
                    if (q1q == 0 || q1q > 0)
                    {
                        resX = xp;
                        resY = yp;
                        break;
                    }
                }
                else
                {
                    if (q1q == 0 || q1q < 0)
                    {
                        resX = xp;
                        resY = yp;
                        break;
                    }
                }
                
                dist += step;
            }

            // Refinement needs a bracket. At i = 0 there is no earlier step, and at the cap no
            // crossing was found, so both cases skip NarrowCrossing. dist − step is the last
            // parameter before the crossing.
            if (i > 0 && i < 1000000)
                EllipseOverrule.NarrowCrossing(a, b, x1, y1, res < 0, dist - step, dist, ref resX, ref resY);
        }

        /// <summary>
        /// Implicit ellipse value for semi-axes a and b: negative inside, zero on, positive
        /// outside. Example: a = 2, b = 1 and (2, 0) give 0.
        /// </summary>
        private double CheckPointOnEllipse(double a, double b, double xp, double yp)
        {
            double xp1 = xp * xp;
            double yp1 = yp * yp;

            double a1 = a * a;
            double b1 = b * b;
            return xp1 / a1 + yp1 / b1 - 1;
        }

        /// <summary>
        /// Builds four points, one per quadrant, that lie on the ellipse at the same distance from
        /// the centre as (xp, yp).
        /// </summary>
        private void PerpEllipse(double a, double b, double xp, double yp, out List<OdGePoint3d> res) //получение прямой перпендикулярной эллипсу проходящей через xp, yp
        {
            res = new List<OdGePoint3d>();

            double delta = 0.01;

            OdGePoint3d centrPoint = new OdGePoint3d(0, 0, 0);
            OdGePoint3d pickPoint = new OdGePoint3d(xp, yp, 0);
            double f = (centrPoint - pickPoint).length();

            double p = CheckPointOnEllipse(a, b, xp, yp);
            double step = a / 10.0;
            for (double l = f; l < f + (a); l += step)
            {
                double betta = l;
                // Solves x² + y² = l² together with x²/a² + y²/b² = 1, giving x² = (1 −
                // l²/b²)/(1/a² − 1/b²) and y² = l² − x². Real values need b ≤ l ≤ a; outside that
                // range Math.Sqrt gives NaN, and a equal to b makes A zero.
                double A = 1 / (a * a) - 1 / (b * b);
                double bettaPart = betta * betta / (b * b);
                double numPart = 1 - bettaPart;
                double res1 = numPart / A;
                double x3 = Math.Sqrt(res1);
                double res2 = betta * betta - res1;
                double y3 = Math.Sqrt(res2);


                res.Add(new OdGePoint3d(x3, y3, 0));
                res.Add(new OdGePoint3d(-x3, -y3, 0));
                res.Add(new OdGePoint3d(x3, -y3, 0));
                res.Add(new OdGePoint3d(-x3, y3, 0));

                p = CheckPointOnEllipse(a, b, xp, yp);
                return;
            }
        }

        /// <summary>
        /// Tells whether pt lies inside the ellipse's open angular span from start to end. It
        /// compares polar angles about the centre, in degrees, using only the X and Y coordinates.
        /// </summary>
        private bool IsElipsePointInPath(OdDbEllipse ellipse, OdGePoint3d pt)
        {
            OdGePoint3d startPoint = new OdGePoint3d(0, 0, 0);
            ellipse.getStartPoint(startPoint);

            OdGePoint3d endPoint = new OdGePoint3d(0, 0, 0);
            ellipse.getEndPoint(endPoint);

            // Equal start and end points mean a full ellipse, so every point is accepted.
            if(startPoint.Equals(endPoint))
                return true;

            OdGePoint3d centerPoint = ellipse.center().Clone();

            double deltaX = pt.x - centerPoint.x;
            double deltaY = pt.y - centerPoint.y;
            double ptAngle = (CadPoint.NormalizeAngle(Math.Atan2(deltaY, deltaX))).ToDegree();

            deltaX = startPoint.x - centerPoint.x;
            deltaY = startPoint.y - centerPoint.y;
            double startAngle = (CadPoint.NormalizeAngle(Math.Atan2(deltaY, deltaX))).ToDegree();

            deltaX = endPoint.x - centerPoint.x;
            deltaY = endPoint.y - centerPoint.y;
            double endAngle = (CadPoint.NormalizeAngle(Math.Atan2(deltaY, deltaX))).ToDegree();

            bool res = false;
            // When start < end the span is a plain interval; otherwise it wraps through 0°, so
            // start 300° and end 60° accept 10° through the second test. All comparisons are
            // strict, so points exactly at the start or end angle are rejected.
            if (startAngle < endAngle)
            {
                if (startAngle < ptAngle && ptAngle < endAngle) res = true;
            }
            else
            {
                if (startAngle < ptAngle && ptAngle < 360) res = true;
                else if (0 < ptAngle && ptAngle < endAngle) res = true;
            }

            return res;
        }

        /// <summary>
        /// Dispatches on the snap mode and adds world-space points to snapPoints. Entities other
        /// than OdDbEllipse return eNotApplicable; modes without a case add nothing but still
        /// return eOk.
        /// </summary>
        public override OdResult getOsnapPoints(OdDbEntity pEntity, OsnapMode osnapMode, IntPtr gsSelectionMark, OdGePoint3d pickPoint, OdGePoint3d lastPoint, OdGeMatrix3d xWorldToEye, OdGePoint3dArray snapPoints)
        {
            OdDbEllipse ent = pEntity as OdDbEllipse;

            if (ent == null)
                return (OdResult)ErrorStatus.eNotApplicable;

            // v moves the centre to the origin, and angle is the direction of the major axis,
            // used to rotate the ellipse onto the X axis.
            List<OdGePoint3d> ellipsePoints = new List<OdGePoint3d>() { ent.center() };
            // v = origin − centre. Adding v and then rotating by −angle about Z takes a world
            // point into the local frame; rotating by angle and then subtracting v brings it back.
            // Only the XY part of the major axis sets the angle.
            OdGePoint3d entCenter = ent.center().Clone();
            OdGeVector3d v = new OdGePoint3d(0, 0, 0) - entCenter;
            OdGePoint3d testPt = new OdGePoint3d(0, 0, 0);
            ent.getStartPoint(testPt);
            double x = ent.majorAxis().x;
            double y = ent.majorAxis().y;
            double angle = Math.Atan2(y, x);
            OdResult result = (OdResult)ErrorStatus.eOk;

            switch (osnapMode)
            {
                case OsnapMode.kOsModeQuad:
                    // Quadrant snap is handled by the base implementation
                    return base.getOsnapPoints(pEntity, osnapMode, gsSelectionMark, pickPoint, lastPoint, xWorldToEye, snapPoints);
                case OsnapMode.kOsModeEnd:
                    // Snaps to endpoint of object
                    foreach (OdGePoint3d point in ent.GetEndPoints())
                        snapPoints.Add(point);

                    
                    break;
                case OsnapMode.kOsModeCen:

                    // Snaps to the center of a circle, arc, or ellipse. 
                    foreach (OdGePoint3d point in ellipsePoints)
                        snapPoints.Add(point);

                    
                    break;
                case OsnapMode.kOsModeMid:
                    // Snaps to the midpoint of the object. 
                    OdGePoint3d pt = ent.GetMidPoint();

                    if (pt != null)
                    {
                        // ellipsePoints already holds the centre, so this case adds both the
                        // centre and the midpoint.
                        ellipsePoints.Add(pt);
                        foreach (OdGePoint3d point in ellipsePoints)
                            snapPoints.Add(point);

                      
                    }
                    break;
                case OsnapMode.kOsModePerp:
                    // To draw a line that appears perpendicular to a specified line, arc, or circle object, use the intersection of the last point and the perpendicular construction line, 
                    //creating the "projected" endpoint.

                    if (SystemHelper.StartPoint == null)
                        break;

                    // The shared start point is taken out of block-insert coordinates when an
                    // insertion matrix is set, then moved into the local frame.
                    OdGePoint3d startPointForPerp = SystemHelper.StartPoint.Clone();
                    if (SystemHelper.BlkInsertionMatrix != null)
                        startPointForPerp = startPointForPerp.transformBy(SystemHelper.BlkInsertionMatrix.inverse());
                    startPointForPerp += v;
                    startPointForPerp = startPointForPerp.rotateBy(-angle, new OdGeVector3d(0, 0, 1), new OdGePoint3d(0, 0, 0));

                    double xp = startPointForPerp.x;
                    double yp = startPointForPerp.y;
                    double majorAxis = ent.majorAxis().length();
                    double minorAxis = ent.minorAxis().length();


                    bool isXMinus = xp < 0;
                    bool isYMinus = yp < 0;

                    // a is the larger axis length and b the smaller, matching the e0 ≥ e1 that
                    // MinDistancePointEllipse expects.
                    double a = majorAxis > minorAxis ? majorAxis : minorAxis;
                    double b = majorAxis > minorAxis ? minorAxis : majorAxis;

                    double xr = 0;
                    double yr = 0;


                    // Both searches run on the first-quadrant image (|xp|, |yp|). The recorded
                    // signs are reapplied afterwards, which holds because the ellipse is symmetric
                    // about both axes.
                    MinDistancePointEllipse(a, b, Math.Abs(xp), Math.Abs(yp), out xr, out yr);

                    double minX = 0;
                    double minY = 0;

                    // The maximum-distance walk supplies the second snap point. If it finds no
                    // crossing, its (0, 0) result maps back to the ellipse centre.
                    MinMaxDistancePointEllipse(a, b, Math.Abs(xp), Math.Abs(yp), true, out minX, out minY);

                    if (isXMinus) xr *= -1;
                    if (isYMinus) yr *= -1;

                    if (isXMinus) minX *= -1;
                    if (isYMinus) minY *= -1;

                    OdGePoint3d perpPoint = new OdGePoint3d(xr, yr, 0);
                    OdGePoint3d maxPoint = new OdGePoint3d(minX, minY, 0);

                    // Back to world space: undo the rotation first, then the translation.
                    perpPoint = perpPoint.rotateBy(angle, new OdGeVector3d(0, 0, 1), new OdGePoint3d(0, 0, 0));
                    perpPoint -= v;

                    maxPoint = maxPoint.rotateBy(angle, new OdGeVector3d(0, 0, 1), new OdGePoint3d(0, 0, 0));
                    maxPoint -= v;



                    snapPoints.Add(perpPoint);
                    snapPoints.Add(maxPoint);

                    break;
                case OsnapMode.kOsModeTan:
                    // Tangent points on the ellipse as seen from the last point
                    if (SystemHelper.StartPoint == null)
                        break;

                    // The start point is prepared as in perpendicular mode: mapped out of
                    // block-insert coordinates when needed, then moved into the local frame.
                    OdGePoint3d tanPoint = SystemHelper.StartPoint.Clone();
                    if (SystemHelper.BlkInsertionMatrix != null)
                        tanPoint = tanPoint.transformBy(SystemHelper.BlkInsertionMatrix.inverse());

                    majorAxis = ent.majorAxis().length();
                    minorAxis = ent.minorAxis().length();

                    double major2 = majorAxis * majorAxis;
                    double minor2 = minorAxis * minorAxis;

                   
                    tanPoint += v;
                    tanPoint = tanPoint.rotateBy(-angle, new OdGeVector3d(0, 0, 1), new OdGePoint3d(0, 0, 0));
                    

                    double y0 = tanPoint.y;
                    double x0 = tanPoint.x;

                   


                    // Slopes k of the lines y = k(x − x0) + y0 that touch x²/A + y²/B = 1, where A
                    // and B are the squared axis lengths, solve c0·k² + b0·k + d0 = 0. That is
                    // AB[(A − x0²)k² + 2x0y0·k + (B − y0²)] = 0. Example: A = 4, B = 1 and the
                    // point (0, 2) give c0 = 16, b0 = 0, d0 = −12, so k = ±0.866.
                    double a0 = major2 * y0 * y0 - major2 * minor2;
                    double c0 = (major2 * (y0 * y0) - minor2 * (x0 * x0) - a0) * major2;
                    double b0 = 2 * minor2 * major2 * x0 * y0;
                    double d0 = -minor2 * a0;

                    // A negative discriminant means no tangent exists, so nothing is added; zero
                    // gives one slope used twice. c0 is zero when |x0| equals the semi-major
                    // length, and the slope divisions then give infinite or NaN values.
                    double del = b0 * b0 - 4 * (c0 * d0);
                    double k1 = 0;
                    double k2 = 0;

                    if (del == 0)
                    {
                        k1 = -b0 / (2 * c0);
                        k2 =k1;
                    }
                    else if (del > 0)
                    {
                        k1 = (-b0 +Math.Sqrt(del))/(2*c0);
                        k2 = (-b0 -Math.Sqrt(del))/(2*c0);
                    }
                    else
                    {
                        break;
                    }

                    // Substituting each line into B·x² + A·y² = AB gives a1·x² + b1·x + c1 = 0.
                    // Tangency makes this a double root, so x = −b1/(2a1). Continuing the example,
                    // k = 0.866 gives a1 = 4, b1 ≈ 13.86, x1 ≈ −1.732 and y1 = 0.5.
                    double a1 = minor2 + major2 * (k1 * k1);
                    double b1 = -major2 * 2 * x0 * (k1 * k1) + major2 * 2 * y0 * k1;
                    double c1 = major2 * (x0 * x0) * (k1 * k1) - major2 * 2 * x0 * y0 * k1 + a0;
                    double d1 = b1 * b1 - 4 * (a1 * c1);

                    double x1 = -b1 / (2 * a1);

                    double a2 = minor2 + major2 * (k2 * k2);
                    double b2 = -major2 * 2 * x0 * (k2 * k2) + major2 * 2 * y0 * k2;
                    double c2 = major2 * (x0 * x0) * (k2 * k2) - major2 * 2 * x0 * y0 * k2 + a0;
                    double d2 = b2 * b2 - 4 * (a2 * c2);

                    double x2 = -b2 / (2 * a2);

                    double y1 = k1 * x1 - k1 * x0 + y0;
                    double y2 = k2 * x2 - k2 * x0 + y0;

                    OdGePoint3d res1 = new OdGePoint3d(x1, y1, 0.0);
                    OdGePoint3d res2 = new OdGePoint3d(x2, y2, 0.0);

                    

                    res1 = res1.rotateBy(angle, new OdGeVector3d(0, 0, 1), new OdGePoint3d(0, 0, 0));
                    res1 -= v;

                    res2 = res2.rotateBy(angle, new OdGeVector3d(0, 0, 1), new OdGePoint3d(0, 0, 0));
                    res2 -= v;

                    // Tangent points outside an arc's span are dropped, so an open arc can yield
                    // zero, one or two points.
                    List<OdGePoint3d> checkPoints = new List<OdGePoint3d>();
                    if (IsElipsePointInPath(ent, res1))
                        checkPoints.Add(res1);

                    if (IsElipsePointInPath(ent, res2))
                        checkPoints.Add(res2);

                    foreach (OdGePoint3d point in checkPoints.ToList())
                        snapPoints.Add(point);

                    break;
            }
            return result;

        }
        /// <summary>
        /// Collects the untransformed points in a fresh array, then adds each one mapped through
        /// insert; the result code passes through unchanged.
        /// </summary>
        public override OdResult getOsnapPoints(OdDbEntity pEntity, OsnapMode osnapMode, IntPtr gsSelectionMark, OdGePoint3d pickPoint, OdGePoint3d lastPoint, OdGeMatrix3d xWorldToEye, OdGePoint3dArray snapPoints, OdGeMatrix3d insert)
        {
            OdGePoint3dArray array = new OdGePoint3dArray();
            OdResult res = this.getOsnapPoints(pEntity, osnapMode, gsSelectionMark, pickPoint, lastPoint, xWorldToEye, array);

            foreach (OdGePoint3d pt in array)
            {
                snapPoints.Add(pt.transformBy(insert));
            }

            return res;
        }

        /// <summary>
        /// Single shared instance; the class keeps no instance state, so one object can serve every
        /// call.
        /// </summary>
        public static EllipseGripPoints GripPoints = new EllipseGripPoints();
    }
}
