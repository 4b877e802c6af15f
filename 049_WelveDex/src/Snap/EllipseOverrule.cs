/*
 * Gives object-snap points for ellipses and elliptical arcs. End, center and midpoint come from
 * QualenixExtensions, and quadrant points come from the base class. For the perpendicular and
 * tangent modes, the stored SystemHelper.StartPoint is mapped into block space, shifted so the
 * center sits at the origin, and rotated by minus the major axis's angle. The result is then
 * solved in that frame and mapped back the same way in reverse. Perpendicular feet use
 * MinDistancePointEllipse, whose bisection is GetRoot, for the near foot and
 * MinMaxDistancePointEllipse with NarrowCrossing for the far foot. Both work on the first-quadrant
 * mirror of the point. Tangent points come from a quadratic in the slope and are filtered by
 * IsElipsePointInPath.
 */
using System;
using System.Collections.Generic;
using Teigha.TD;
using Teigha.Core;
using System.Linq;
using QualenixLib.Extensions;
using WelveDex.Helpers;
using QualenixLib.Utils;
using WelveDex.Wrappers;

namespace WelveDex.Snap
{
    using System.Windows;

    /// <summary>
    /// Snap points for ellipses and elliptical arcs, worked in a frame centred on the ellipse and
    /// rotated so its major axis lies along X.
    /// </summary>
    public class EllipseOverrule : Overrule
    {
        #region Static

        public static EllipseOverrule Overrule = new EllipseOverrule();

        #endregion Static

        #region OdRxOverrule Overrides

        public override bool isApplicable(OdRxObject pOverruledSubject)
        {
            return true;
        }

        #endregion OdRxOverrule Overrides

        #region Function Static


        /// <summary>
        /// Bisects for the root t of G(t) = (n0/(t+r0))² + (z1/(t+1))² - 1, which falls as t grows.
        /// When G is positive at the midpoint, the lower bound n1 moves up; when negative, the
        /// upper bound n2 moves down. The search stops when the midpoint equals a bound (double
        /// precision exhausted), when G is exactly 0, or after 1000 rounds.
        /// </summary>
        double GetRoot(double r0, double z0, double z1, double g) 
        {
            double n0 = r0 * z0;
            double n1 = z1 - 1;
            // A negative g marks a point inside the ellipse, and the upper bound is then 0.
            // Otherwise the upper bound is sqrt(n0² + z1²) - 1.
            double n2 = (g < 0 ? 0 : Math.Sqrt(n0 * n0 + z1 * z1) - 1);

            double t = 0.0;

            for (int i = 0; i < 1000; i++)
            {
                t = (n1 + n2) / 2.0;
                if (t == n1 || t == n2)
                {
                    break;
                }
                double gg0 = n0 / (t + r0);
                double gg1 = z1 / (t + 1);
                g = gg0 * gg0 + gg1 * gg1 - 1.0;
                if (g > 0)
                {
                    n1 = t;
                } 
                else if (g < 0) 
                {
                    n2 = t;
                } 
                else 
                {
                    break;
                }
            }
            return t;                
        }

        /// <summary>
        /// Gives the nearest point (xr, yr) on an axis-aligned ellipse with semi-axes e0 and e1 to
        /// the point (xp, yp), and returns its distance. The caller passes e0 ≥ e1 and non-negative
        /// coordinates, so the branches marked xp == 0 and yp == 0 cover exactly those cases.
        /// </summary>
        double MinDistancePointEllipse(double e0, double e1, double xp, double yp, out double xr, out double yr) 
        {
            double distance;
            if (yp > 0) 
            {
                if (xp > 0) 
                {
                    double z0 = xp / e0;
                    double z1 = yp / e1;
                    double g = z0 * z0 + z1 * z1 - 1;
                    if (g != 0) 
                    {
                        // The foot is the point scaled by r0/(sbar + r0) in x and 1/(sbar + 1) in
                        // y, where sbar is GetRoot's root. A g of exactly 0 means the point
                        // already lies on the ellipse and is returned as-is.
                        double r0 = (e0 / e1) * (e0 / e1);
                        double sbar = GetRoot(r0, z0, z1, g);
                        xr = r0 * xp / (sbar + r0);
                        yr = yp / (sbar + 1);
                        distance = Math.Sqrt((xr - xp)*(xr - xp) + (yr - yp)*(yr - yp));
                    } 
                    else 
                    {
                        xr = xp;
                        yr = yp;
                        distance = 0;
                    }
                } 
                else // xp == 0
                { 
                    xr = 0;
                    // On the minor axis the nearest point is the top vertex. Example: e0 2, e1 1
                    // and point (0,3) give (0,1) at distance 2.
                    yr = e1;
                    distance = Math.Abs(yp - e1);
                }
            } 
            else // yp == 0
            { 
                double numer0 = e0 * xp;
                double denom0 = e0 * e0 - e1 * e1;
                // Example: e0 2, e1 1 and point (1,0) give numer0 2 and denom0 3, so xde0 is 2/3.
                // The foot is (1.333, 0.745) at distance ≈ 0.816. From (3,0), numer0 6 ≥ 3 selects
                // the vertex (2,0) at distance 1. With equal axes denom0 is 0, so the vertex is
                // always chosen.
                if (numer0 < denom0) 
                {
                    double xde0 = numer0 / denom0;
                    xr = e0 * xde0;
                    yr = e1 * Math.Sqrt(1 - xde0*xde0);
                    distance = Math.Sqrt((xr - xp)*(xr - xp) + yr*yr);
                } 
                else 
                {
                    xr = e0;
                    yr = 0;
                    distance = Math.Abs(xp - e0);
                }
            }
            return distance;
        }

        /// <summary>
        /// Marches a parameter in steps of 0.1, scaled by the larger semi-axis when that exceeds one,
        /// until the projected point crosses the ellipse, then halves between the last two steps,
        /// giving a far or near foot point. Up to a million iterations are allowed, and resX/resY
        /// stay zero if there is no crossing.
        /// </summary>
        void MinMaxDistancePointEllipse(double e0, double e1, double x1, double y1, bool isMax, out double resX, out double resY) 
        {
            resX = 0;
            resY = 0;
            
            double e0s = e0 * e0;
            double e1s = e1 * e1;

            double energy0 = x1 * x1 / e0s;
            double energy1 = y1 * y1 / e1s;
            double energy = energy0 + energy1 - 1;
            
            OdGePoint3d center1 = new OdGePoint3d(0,0,0);
            OdGePoint3d point1 = new OdGePoint3d(x1, y1, 0);
            // Example: e0 2 with isMax gives step1 -0.2 and a starting parameter equal to the
            // point's distance from the origin plus 2.2.
            double step1 = (isMax ? -0.1 : +0.1) * Math.Max(1.0, e0);
            double length1 = Math.Abs(center1.distanceTo(point1));
            length1 += (isMax ? e0 - step1 : -(e0 + step1));

            // energy tells inside (negative) from outside. For a point inside, the start is
            // negated and the march waits for value ≥ 0; for a point outside it waits for value ≤
            // 0.
            if (energy < 0) {
                length1 = -length1;
            }

            int i;
            for (i = 0; i < 1000000; i++) 
            {
                // Projects the point for parameter length1 in the same form as the nearest-foot
                // formula. value is the ellipse test of that projection.
                double gX = e0s*x1/(length1 + e0s);
                double gY = e1s*y1/(length1 + e1s);
                double value = gX*gX/e0s + gY*gY/e1s - 1;

                if (energy < 0) 
                {
                    if (value == 0 || value > 0) {
                        resX = gX;
                        resY = gY;
                        break;
                    }
                } 
                else
                {
                    if (value == 0 || value < 0) {
                        resX = gX;
                        resY = gY;
                        break;
                    }
                }

                // When the loop breaks at step i > 0, length1 has crossed and length1 - step1 has
                // not. These two values are the bracket NarrowCrossing halves.
                length1 += step1;
            }

            // The scaled step is coarse, so the crossing found is narrowed by halving between the
            // last two parameters.
            if (i > 0 && i < 1000000)
                NarrowCrossing(e0s, e1s, x1, y1, energy < 0, length1 - step1, length1, ref resX, ref resY);
        }

        /// <summary>
        /// Halves between a parameter before the crossing (lower) and one at or past it (upper),
        /// keeping in resX/resY the last point found at or past the ellipse; inside tells that the
        /// march came from inside it.
        /// </summary>
        internal static void NarrowCrossing(double e0s, double e1s, double x1, double y1, bool inside, double lower, double upper, ref double resX, ref double resY)
        {
            for (int k = 0; k < 100; k++)
            {
                double mid = (lower + upper) / 2;
                // Stops once the midpoint equals a bound, because the interval can no longer be
                // split in double precision.
                if (mid == lower || mid == upper) break;
                double gX = e0s*x1/(mid + e0s);
                double gY = e1s*y1/(mid + e1s);
                double value = gX*gX/e0s + gY*gY/e1s - 1;
                // This is the same crossing test the march used, so upper stays on the crossed
                // side and lower on the other.
                if (inside ? value >= 0 : value <= 0)
                {
                    upper = mid;
                    resX = gX;
                    resY = gY;
                }
                else
                    lower = mid;
            }
        }

        /// <summary>
        /// Evaluates the implicit ellipse: negative inside, zero on it, positive outside. Example
        /// with a 2 and b 1: (2,0) gives 0, (1,0) gives -0.75 and (3,0) gives 1.25.
        /// </summary>
        double CheckPointOnEllipse(double a, double b, double xp, double yp)
        {
            double xx = xp * xp;
            double yy = yp * yp;
            double aa = a * a;
            double bb = b * b;
            return xx / aa + yy / bb - 1;
        }

        void PerpEllipse(double a, double b, double xp, double yp, out List<OdGePoint3d> res) 
        {
            res = new List<OdGePoint3d>();

            double step = 0.01;
            
            OdGePoint3d center1 = new OdGePoint3d(0, 0, 0);
            OdGePoint3d point1 = new OdGePoint3d(xp, yp, 0);
            double svpLength = (center1 - point1).length();

            double temp = CheckPointOnEllipse(a, b, xp, yp);

            double currLength = a / 10;

            for (double radius = svpLength; radius < svpLength + a; radius += step) 
            {
                double r = radius;
                double tmp = 1 / (a * a) - 1 / (b * b);
                double tmp2 = r * r / (b * b);
                double tmp3 = (1 - tmp2) / tmp;
                double xp1 = Math.Sqrt(tmp3);
                double yp1 = Math.Sqrt(r * r - tmp3);
                res.Add(new OdGePoint3d(xp1, yp1, 0));
                res.Add(new OdGePoint3d(-xp1, -yp1, 0));
                res.Add(new OdGePoint3d(xp1, -yp1, 0));
                res.Add(new OdGePoint3d(-xp1, yp1, 0));

                temp = CheckPointOnEllipse(a, b, xp, yp);
                return;
            }
        }

        /// <summary>
        /// Tells whether a point lies within the arc's sweep by comparing polar angles around the
        /// center, in degrees and in x and y only. An arc whose start and end points coincide
        /// counts as full. Comparisons are strict, so points exactly at the start or end angle are
        /// rejected.
        /// </summary>
        bool IsElipsePointInPath(OdDbEllipse ellipse, OdGePoint3d pt) 
        {
            var pointStart = new OdGePoint3d(0, 0, 0);
            ellipse.getStartPoint(pointStart);
            var pointEnd = new OdGePoint3d(0, 0, 0);
            ellipse.getEndPoint(pointEnd);

            // если первая и последняя точки дуги совпадают, то считаем, что это не дуга, а замкнутый круг
            if (pointStart.Equals(pointEnd)) return true;

            var center = ellipse.center().Clone();

            var dX = pt.x - center.x;
            var dY = pt.y - center.y;
            var mainAngle = QualenixGeom.ToDegree(CadPoint.NormalizeAngle(Math.Atan2(dY, dX)));

            dX = pointStart.x - center.x;
            dY = pointStart.y - center.y;
            var angleStart = QualenixGeom.ToDegree(CadPoint.NormalizeAngle(Math.Atan2(dY, dX)));

            dX = pointEnd.x - center.x;
            dY = pointEnd.y - center.y;
            var angleEnd = QualenixGeom.ToDegree(CadPoint.NormalizeAngle(Math.Atan2(dY, dX)));

            var res = false;
            // When start < end the sweep is one interval. Otherwise it wraps through 0. Example:
            // start 300 and end 60 accept 330 and 30 but reject 180.
            if (angleStart < angleEnd)
            {
                if (angleStart < mainAngle && mainAngle < angleEnd) res = true;
            }
            else
            {
                if (angleStart < mainAngle && mainAngle < 360) res = true;
                else if (0 < mainAngle && mainAngle < angleEnd) res = true;
            }
            
            return res;
        }



        #endregion Function Static

        #region Protected Functions

        protected override IEnumerable<OdGePoint3d> GetSnapPoints(OdDbEntity pSubject, OsnapMode osnapMode, IntPtr gsSelectionMark, OdGePoint3d pickPoint, OdGePoint3d lastPoint, OdGeMatrix3d xWorldToEye, OdGePoint3dArray snapPoints)
        {
            var res = Enumerable.Empty<OdGePoint3d>();

            var ellipse = pSubject as OdDbEllipse;
            if (ellipse == null) return res;

            // Seeded with the center. The center mode returns this list as-is, and the midpoint
            // mode returns it with the midpoint appended.
            List<OdGePoint3d> myEndPoints = new List<OdGePoint3d>() { ellipse.center() };

            var center = ellipse.center().Clone();
            // temp is minus the center. Adding it moves a point into the ellipse-centered frame,
            // and subtracting it moves the point back.
            var temp = new OdGePoint3d(0, 0, 0) - center;

            OdGePoint3d pointStart = new OdGePoint3d(0, 0, 0);
            ellipse.getStartPoint(pointStart);

            var dX = ellipse.majorAxis().x;
            var dY = ellipse.majorAxis().y;
            // The frame is rotated by the angle of the major axis. The perpendicular and tangent
            // math assumes this lines the axes up with X and Y.
            var angle = Math.Atan2(dY, dX);
            
            switch (osnapMode)
            {
                case OsnapMode.OsMode_Quad:
                    // Quadrant points are left entirely to the base Overrule.
                    return base.GetSnapPoints(pSubject, osnapMode, gsSelectionMark, pickPoint, lastPoint, xWorldToEye, snapPoints);
                case OsnapMode.OsMode_End:
                    res = QualenixExtensions.GetEndPoints(ellipse);
                    break;
                case OsnapMode.OsMode_Cen:
                    res = myEndPoints;
                    break;
                case OsnapMode.OsMode_Mid:
                    var middle = QualenixExtensions.GetMidPoint(ellipse);
                    // When GetMidPoint gives null, the result stays empty.
                    if (middle != null)
                    {
                        myEndPoints.Add(middle);
                        res = myEndPoints;
                    }
                    break;
                case OsnapMode.OsMode_Perp:
                    if (SystemHelper.StartPoint == null) break;

                    OdGePoint3d transformedStartPoint = SystemHelper.StartPoint.Clone();
                    if (SystemHelper.BlkInsertionMatrix != null) transformedStartPoint = transformedStartPoint.transformBy(SystemHelper.BlkInsertionMatrix.inverse());

                    // The start point is shifted and rotated into the frame where the ellipse's
                    // major axis lies along X.
                    transformedStartPoint += temp;

                    transformedStartPoint = transformedStartPoint.rotateBy(-angle, new OdGeVector3d(0, 0, 1), new OdGePoint3d(0, 0, 0));

                    var pickPointCorrected = transformedStartPoint.x;
                    var pickPointCorrected2 = transformedStartPoint.y;

                    var major = ellipse.majorAxis().length();
                    var minor = ellipse.minorAxis().length();

                    // Both solvers take non-negative coordinates, so the point is mirrored into
                    // the first quadrant. The recorded signs then mirror the feet back.
                    bool isXNegative = pickPointCorrected < 0;
                    bool isYNegative = pickPointCorrected2 < 0;

                    // Sorting the axis lengths keeps the solvers' e0 ≥ e1 rule.
                    var bigger = major > minor ? major : minor;
                    var lower = major > minor ? minor : major;
                    double x1 = 0;
                    double y1 = 0;
                    double distance = MinDistancePointEllipse(bigger, lower, Math.Abs(pickPointCorrected), Math.Abs(pickPointCorrected2), out x1, out y1);
                    
                    double x2 = 0;
                    double y2 = 0;

                    // isMax true asks the marching search for the far foot. The near foot comes
                    // from MinDistancePointEllipse above.
                    MinMaxDistancePointEllipse(bigger, lower, Math.Abs(pickPointCorrected), Math.Abs(pickPointCorrected2), true, out x2, out y2);

      
                    if (isXNegative) x1 = x1*-1;
                    if (isYNegative) y1 = y1*-1;

                    if (isXNegative) x2 = x2 * -1;
                    if (isYNegative) y2 = y2 * -1;
                    
                    var point1 = new OdGePoint3d(x1, y1, 0);
                    var point2 = new OdGePoint3d(x2, y2, 0);

                    // Each foot is rotated back by the axis angle and moved back to the ellipse's
                    // center.
                    point1 = point1.rotateBy(angle, new OdGeVector3d(0, 0, 1), new OdGePoint3d(0, 0, 0));
                    point1 -= temp;

                    point2 = point2.rotateBy(angle, new OdGeVector3d(0, 0, 1), new OdGePoint3d(0, 0, 0)); 
                    point2 -= temp;

                    res = new OdGePoint3d[] { point1, point2};

                    break;
                case OsnapMode.OsMode_Tan: 
                    if (SystemHelper.StartPoint == null) break;

                    OdGePoint3d transformedStartPoint2 = SystemHelper.StartPoint.Clone();
                    if (SystemHelper.BlkInsertionMatrix != null) transformedStartPoint2 = transformedStartPoint2.transformBy(SystemHelper.BlkInsertionMatrix.inverse());

                    double a = ellipse.majorAxis().length();
                    double b = ellipse.minorAxis().length();

                    transformedStartPoint2 += temp;
                    transformedStartPoint2 = transformedStartPoint2.rotateBy(-angle, new OdGeVector3d(0, 0, 1), new OdGePoint3d(0, 0, 0));

                    // With the ellipse as b²x² + a²y² = a²b² and a line of slope k through the
                    // start point (sx, sy), tangency gives n k² + o k + p = 0. Dividing through by
                    // a²b², this is (a² - sx²)k² + 2 sx sy k - (sy² - b²) = 0. tanY1 and tanY2 are
                    // its two slopes.
                    var svcirc = a * a;
                    var scev = b * b;
                    var sy = transformedStartPoint2.y;
                    var sx = transformedStartPoint2.x;

                    var m = svcirc * sy * sy - svcirc * scev;
                    var n = (svcirc * (sy * sy) - scev * (sx * sx) - m) * svcirc;
                    var o = 2 * scev * svcirc * sx * sy;
                    var p = -scev * m;
                    var delta = o * o - 4 * (n * p);

                    var tanY1 = 0d;
                    var tanY2 = 0d;
                    
                    // A negative discriminant means the start point is inside the ellipse, so no
                    // tangent exists and the result stays empty. A zero discriminant means a
                    // single slope, used for both points.
                    if (delta == 0d)
                    {
                        tanY1 = -(o) / (2 * n);
                        tanY2 = tanY1;
                    }
                    else if (delta > 0d) 
                    {
                        tanY1 = (-o + Math.Sqrt(delta))/(2*n);
                        tanY2 = (-o - Math.Sqrt(delta))/(2*n);
                    }
                    else 
                    {
                        break;
                    }

                    // Putting the line into the ellipse gives b2·x² + a1·x + c1 = 0, which has a
                    // double root at the touch point. Its x is -a1/(2·b2). Example: a 2, b 1 and
                    // start (0,2) give slopes ±0.866 and touch points (∓1.732, 0.5).
                    var b2 = scev + svcirc * tanY1 * tanY1;
                    var a1 = -svcirc * 2 * sx * tanY1 * tanY1 + svcirc * 2 * sy * tanY1;
                    var c1 = svcirc * sx * sx * tanY1 * tanY1 - svcirc * 2 * sx * sy * tanY1 + m;
                    var delta1 = a1 * a1 - 4 * (b2 * c1);
                    var tanX1 = -a1 / (2 * b2);

                    b2 = scev + svcirc * tanY2 * tanY2;
                    a1 = -svcirc * 2 * sx * tanY2 * tanY2 + svcirc * 2 * sy * tanY2;
                    c1 = svcirc * sx * sx * tanY2 * tanY2 - svcirc * 2 * sx * sy * tanY2 + m;
                    var delta2 = a1 * a1 - 4 * (b2 * c1);
                    var tanX2 = -a1 / (2 * b2);

                    // y comes from the tangent line y = k(x - sx) + sy.
                    var py1 = tanY1*tanX1 - tanY1*sx + sy;
                    var py2 = tanY2*tanX2 - tanY2*sx + sy;

                    var tanPoint1 = new OdGePoint3d(tanX1, py1, 0);
                    var tanPoint2 = new OdGePoint3d(tanX2, py2, 0);

                    tanPoint1 = tanPoint1.rotateBy(angle, new OdGeVector3d(0, 0, 1), new OdGePoint3d(0, 0, 0)); tanPoint1 -= temp;
                    tanPoint2 = tanPoint2.rotateBy(angle, new OdGeVector3d(0, 0, 1), new OdGePoint3d(0, 0, 0)); tanPoint2 -= temp;

                    var newRes = new List<OdGePoint3d>();
                    // Only points inside the arc's sweep are kept. For a full ellipse both points
                    // are kept.
                    if (IsElipsePointInPath(ellipse, tanPoint1)) newRes.Add(tanPoint1);
                    if (IsElipsePointInPath(ellipse, tanPoint2)) newRes.Add(tanPoint2);
                    res = newRes.ToList(); 

                    break;
                default:
                    break;
            }

            return res;
        }
        
        #endregion Protected Functions

    }
}
