/*
 * Routes the host's snap queries through an overridable GetSnapPoints and gives subclasses a set
 * of static geometry helpers. Both getOsnapPoints overloads call GetSnapPoints and append what it
 * returns to snapPoints, the second mapping each new point by insertionMat; when GetSnapPoints
 * returns snapPoints itself, those points are already there and are not added twice. The default
 * GetSnapPoints defers to the Teigha base overrule. The helpers cover midpoints, vertex averages,
 * box corners and edges, point-to-line projection, on-line tests within SelectionTolerance, and
 * line/circle, circle/circle and line/line intersections, mostly in the XY plane.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Teigha.TD;
using Teigha.Core;
using QualenixLib.Extensions;

namespace WelveDex.Snap
{
    public class Overrule : OdDbOsnapOverrule
    {
        /// <summary>
        /// Shared tolerance for IsOnLine, where it bounds a cross product rather than a distance,
        /// and for IsOnSegment, where it widens the X and Y range at both ends.
        /// </summary>
        private static double SelectionTolerance = 0.1;

        public override OdResult getOsnapPoints(OdDbEntity pSubject, OsnapMode osnapMode, IntPtr gsSelectionMark, OdGePoint3d pickPoint, OdGePoint3d lastPoint, OdGeMatrix3d xWorldToEye, OdGePoint3dArray snapPoints)
        {
            var pts = GetSnapPoints(pSubject, osnapMode, gsSelectionMark, pickPoint, lastPoint, xWorldToEye, snapPoints);
            // GetSnapPoints may return a lazy sequence; ToList materializes it before snapPoints
            // is changed.
            if (!ReferenceEquals(pts, snapPoints))
                foreach(OdGePoint3d item in pts.ToList())
                    snapPoints.Add(item);

            return OdResult.eOk;
        }

        public override OdResult getOsnapPoints(OdDbEntity pSubject, OsnapMode osnapMode, IntPtr gsSelectionMark, OdGePoint3d pickPoint, OdGePoint3d lastPoint, OdGeMatrix3d xWorldToEye, OdGePoint3dArray snapPoints, OdGeMatrix3d insertionMat)
        {
            // The count before the call marks where newly added points begin, so only those are
            // mapped in the in-place branch.
            int first = snapPoints.Count;
            var pts = GetSnapPoints(pSubject, osnapMode, gsSelectionMark, pickPoint, lastPoint, xWorldToEye, snapPoints);
            // Points the base call put into snapPoints itself are mapped in place.
            if (ReferenceEquals(pts, snapPoints))
            {
                for (int i = first; i < snapPoints.Count; i++)
                    snapPoints[i] = snapPoints[i].transformBy(insertionMat);
                return OdResult.eOk;
            }
            // Points from an override are transformed as they are appended; earlier entries in
            // snapPoints are left as they are.
            foreach (OdGePoint3d point in pts)
            {
                OdGePoint3d ptToAdd = point.transformBy(insertionMat);
                snapPoints.Add(ptToAdd);
            }

            return OdResult.eOk;
        }

        protected virtual IEnumerable<OdGePoint3d> GetSnapPoints(OdDbEntity pSubject, OsnapMode osnapMode, IntPtr gsSelectionMark, OdGePoint3d pickPoint, OdGePoint3d lastPoint, OdGeMatrix3d xWorldToEye, OdGePoint3dArray snapPoints)
        {
            // The base call fills snapPoints itself, so the same array is returned; the callers
            // do not add those points to it again.
            var res = base.getOsnapPoints(pSubject, osnapMode, gsSelectionMark, pickPoint, lastPoint, xWorldToEye, snapPoints);

            // Only eInvalidInput becomes an empty result; any other status, error or not, passes
            // the array on as is.
            if (res == OdResult.eInvalidInput)
                return Enumerable.Empty<OdGePoint3d>();
            else
                return snapPoints;
        }

        /// <summary>
        /// Returns enumerable of middle points of line segments
        /// </summary>
        protected static IEnumerable<OdGePoint3d> EnumerateSegmentsMidpoints(IEnumerable<Tuple<OdGePoint3d, OdGePoint3d>> segments)
        {
            // Each midpoint is the average of the two ends, e.g. (0,0,0) and (4,2,0) give (2,1,0).
            return segments.Select(s => GetGravityCenter(new[] { s.Item1, s.Item2 }));
        }

        /// <summary>
        /// Returns gravity center of specified polygon
        /// </summary>
        protected static OdGePoint3d GetGravityCenter(IEnumerable<OdGePoint3d> points)
        {
            // Averages the vertices rather than computing an area centroid: (0,0,0), (2,0,0),
            // (2,2,0) give (4/3, 2/3, 0). An empty input leaves the origin, since n stays 0 and
            // the division is skipped.
            OdGePoint3d GravityCenter = new OdGePoint3d(0.0, 0.0, 0.0);
            int n = 0;
            double TotalX = 0.0;
            double TotalY = 0.0;
            double TotalZ = 0.0;
            foreach (OdGePoint3d item in points)
            {
                n++;
                TotalX += item.x;
                TotalY += item.y;
                TotalZ += item.z;
            }
            if (n > 0)
                GravityCenter = new OdGePoint3d(TotalX / n, TotalY / n, TotalZ / n);

            return GravityCenter;
        }

        /// <summary>
        /// Returns enumerable of points that represents summits of specified 3D contour
        /// </summary>
        protected static IEnumerable<OdGePoint3d> EnumerateSummits(OdGeExtents3d contour3D)
        {
            // Yields the four corners at minZ and then the four at maxZ; Distinct drops repeats by
            // the point type's equality, as arise when minZ equals maxZ.
            var minX = contour3D.minPoint().x;
            var minY = contour3D.minPoint().y;
            var minZ = contour3D.minPoint().z;
            var maxX = contour3D.maxPoint().x;
            var maxY = contour3D.maxPoint().y;
            var maxZ = contour3D.maxPoint().z;

            return EnumeratePointRectangle2D(minX, minY, maxX, maxY, minZ)
                   .Concat(EnumeratePointRectangle2D(minX, minY, maxX, maxY, maxZ))
                   .Distinct();
        }

        /// <summary>
        /// Returns enumerable of 2D summits of specified rectangle
        /// </summary>
        protected static IEnumerable<OdGePoint3d> EnumeratePointRectangle2D(double minX, double minY, double maxX, double maxY, double z)
        {
            // Corners come in order (minX,minY), (maxX,minY), (maxX,maxY), (minX,maxY), so
            // consecutive pairs are rectangle edges.
            yield return new OdGePoint3d(minX, minY, z);
            yield return new OdGePoint3d(maxX, minY, z);
            yield return new OdGePoint3d(maxX, maxY, z);
            yield return new OdGePoint3d(minX, maxY, z);
        }

        /// <summary>
        /// Returns enumerable of line segments for 3D contour
        /// </summary>
        protected static IEnumerable<Tuple<OdGePoint3d, OdGePoint3d>> EnumerateSegments(OdGeExtents3d contour3D)
        {
            // Builds the eight box corners and yields up to twelve edges: four at minZ, four at
            // maxZ, then four joining them. An edge is skipped when its two corners compare equal
            // under Equals.
            var minX = contour3D.minPoint().x;
            var minY = contour3D.minPoint().y;
            var minZ = contour3D.minPoint().z;
            var maxX = contour3D.maxPoint().x;
            var maxY = contour3D.maxPoint().y;
            var maxZ = contour3D.maxPoint().z;

            // rectangle summits
            var lowLeftBack = new OdGePoint3d(minX, minY, minZ);
            var lowRightBack = new OdGePoint3d(maxX, minY, minZ);
            var highRightBack = new OdGePoint3d(maxX, maxY, minZ);
            var highLeftBack = new OdGePoint3d(minX, maxY, minZ);

            // rectangle summits front
            var lowLeftFront = new OdGePoint3d(minX, minY, maxZ);
            var lowRightFront = new OdGePoint3d(maxX, minY, maxZ);
            var highRightFront = new OdGePoint3d(maxX, maxY, maxZ);
            var highLeftFront = new OdGePoint3d(minX, maxY, maxZ);

            // back side
            if(!lowLeftBack.Equals(lowRightBack))
                yield return Tuple.Create(lowLeftBack, lowRightBack);

            if (!lowRightBack.Equals(highRightBack))
                yield return Tuple.Create(lowRightBack, highRightBack);

            if (!highRightBack.Equals(highLeftBack))
                yield return Tuple.Create(highRightBack, highLeftBack);

            if (!highLeftBack.Equals(lowLeftBack))
                yield return Tuple.Create(highLeftBack, lowLeftBack);

            // front side
            if (!lowLeftFront.Equals(lowRightFront))
                yield return Tuple.Create(lowLeftFront, lowRightFront);

            if (!lowRightFront.Equals(highRightFront))
                yield return Tuple.Create(lowRightFront, highRightFront);

            if (!highRightFront.Equals(highLeftFront))
                yield return Tuple.Create(highRightFront, highLeftFront);

            if (!highLeftFront.Equals(lowLeftFront))
                yield return Tuple.Create(highLeftFront, lowLeftFront);

            // different sides   
            if (!lowLeftBack.Equals(lowLeftFront))
                yield return Tuple.Create(lowLeftBack, lowLeftFront);

            if (!lowRightBack.Equals(lowRightFront))
                yield return Tuple.Create(lowRightBack, lowRightFront);

            if (!highRightBack.Equals(highRightFront))
                yield return Tuple.Create(highRightBack, highRightFront);

            if (!highLeftBack.Equals(highLeftFront))
                yield return Tuple.Create(highLeftBack, highLeftFront);
        }

        /// <summary>
        /// Returns enumerable of line segments formed by specified points and a polygon representing its closures if specified.
        /// </summary>
        protected static IEnumerable<Tuple<OdGePoint3d, OdGePoint3d>> EnumerateSegments(IEnumerable<OdGePoint3d> points, bool closePolygon)
        {
            // Runs lazily: the points are copied to an array only when the result is first
            // enumerated. Fewer than two points give no segments.
            var arrPoints = points.ToArray();

            if (arrPoints.Length <= 1)
                yield break;

            for (int index = 0; index < arrPoints.Length - 1; index++)
            {
                // Consecutive equal points are skipped, so A, B, B, C with closePolygon gives A-B,
                // B-C and C-A.
                if (!arrPoints[index].Equals(arrPoints[index + 1]))
                {
                    yield return Tuple.Create(new OdGePoint3d(arrPoints[index]), new OdGePoint3d(arrPoints[index + 1]));
                }
            }

            if (closePolygon)
            {
                // The closing edge runs from the last point back to the first and is left out when
                // they coincide, as for a list that already ends on its start.
                if (!arrPoints[arrPoints.Length - 1].Equals(arrPoints[0]))
                {
                    yield return Tuple.Create(new OdGePoint3d(arrPoints[arrPoints.Length - 1]), new OdGePoint3d(arrPoints[0]));
                }
            }
        }

        public static OdGePoint3d PerpLinePoint(OdGePoint3d startPoint, OdGePoint3d endPoint, OdGePoint3d lp)
        {
            // Projects lp onto the infinite line through the two points: P is the dot product of
            // (lp - start) with (end - start) divided by the latter's squared length. With start
            // (0,0,0), end (4,0,0), lp (1,3,0): P = 4/16 = 0.25, result (1,0,0). P is not limited
            // to 0..1, so lp (6,1,0) gives (6,0,0). Equal start and end make the divisor zero.
            OdGeVector3d v1 = new OdGeVector3d(startPoint.x, startPoint.y, startPoint.z);
            OdGeVector3d v2 = new OdGeVector3d(endPoint.x, endPoint.y, endPoint.z);
            OdGeVector3d vp = new OdGeVector3d(lp.x, lp.y, lp.z);
            OdGeVector3d v12 = v2 - v1;
            OdGeVector3d vp1 = vp - v1;
            double P = (vp1.dotProduct(v12) / v12.dotProduct(v12));
            OdGeVector3d vdist = v12 * P;
            return new OdGePoint3d(startPoint.Add(vdist));
        }

        public static bool IsOnLine(OdGePoint3d startPoint, OdGePoint3d endPoint, OdGePoint3d pt)
        {
            // Tests only X and Y: a is the 2D cross product of (pt - start) and (end - start), and
            // the point passes when a lies strictly between -SelectionTolerance and
            // +SelectionTolerance. Since a grows with segment length, the allowed offset shrinks
            // on long lines: with start (0,0) and end (10,0), pt (5,0.005) gives a = -0.05 and
            // passes, pt (5,0.02) gives -0.2 and fails.
            double dx = pt.x - startPoint.x;
            double dy = pt.y - startPoint.y;
            double dx2 = endPoint.x - startPoint.x;
            double dy2 = endPoint.y - startPoint.y;
            double a = (dx * dy2) - (dy * dx2);
            if (-SelectionTolerance >= a || a >= SelectionTolerance) return false;

            return true;
        }

        public static bool IsOnSegment(OdGePoint3d startPoint, OdGePoint3d endPoint, OdGePoint3d pt)
        {
            // A point must pass IsOnLine and then fall inside the segment's X and Y range widened
            // by SelectionTolerance at both ends; Z is not checked.
            if (IsOnLine(startPoint, endPoint, pt))
            {
                bool bX;
                // The bounds are ordered by signed value. With start.x = -5
                // and end.x = 2, the range checked is -5.1..2.1.
                if (startPoint.x <= endPoint.x)
                    bX = (startPoint.x - SelectionTolerance) <= pt.x && pt.x <= (endPoint.x + SelectionTolerance);
                else
                    bX = (endPoint.x - SelectionTolerance) <= pt.x && pt.x <= (startPoint.x + SelectionTolerance);

                if (!bX)
                    return false;

                // Same range test on Y, ordered so a segment running downward still gets the lower
                // bound first.
                bool bY;
                if (startPoint.y <= endPoint.y)
                    bY = (startPoint.y - SelectionTolerance) <= pt.y && pt.y <= (endPoint.y + SelectionTolerance);
                else
                    bY = (endPoint.y - SelectionTolerance) <= pt.y && pt.y <= (startPoint.y + SelectionTolerance);

                return bY;
            }
            return false;
        }

        public static OdGePoint3d PerpLinePoint(OdGeLineSeg3d line, OdGePoint3d lp)
        {
            // As with the point overload, the result lies on the infinite line through the
            // segment, not clamped to it.
            return PerpLinePoint(line.startPoint(), line.endPoint(), lp);
        }

        public static int IntersLineCircle2D(OdGePoint3d point1,
                                             OdGePoint3d point2,
                                             OdGePoint3d center,
                                             double radius,
                                             out OdGePoint3d intersection1,
                                             out OdGePoint3d intersection2)
        {
            // Writes the line as p1 + t(p2 - p1) and solves a t^2 + b t + c = 0 for its distance
            // to center equal to radius, in X and Y only. t is not limited to 0..1, so hits on the
            // extension of the segment count. Example: p1 (-2,0), p2 (2,0), unit circle at origin:
            // a = 16, b = -16, c = 3, det = 64, t = 0.75 and 0.25, points (1,0) and (-1,0).
            double cx = center.x;
            double cy = center.y;
            double ax = (point2.x - point1.x);
            double ay = (point2.y - point1.y);
            double a = ax * ax + ay * ay;
            double b = 2.0 * (ax * (point1.x - cx) + ay * (point1.y - cy));
            double c = (point1.x - cx) * (point1.x - cx) + (point1.y - cy) * (point1.y - cy) - radius * radius;
            double det = b * b - 4.0 * a * c;
            // a at or below 1e-7 means p1 and p2 are at or near the same point, giving no
            // direction; both outs are then null, as for a miss.
            if ((a <= 0.0000001) || (det < 0))
            {
                intersection1 = null;
                intersection2 = null;
                // No real solutions.
                return 0;
            }
            else if (det == 0)
            {
                // One solution.
                double t = -b / (2 * a);
                // Results get z = 0 whatever the input heights.
                intersection1 = new OdGePoint3d(point1.x + t * ax, point1.y + t * ay, 0);
                intersection2 = null;
                return 1;
            }
            else
            {
                // Two solutions.
                double t = (float)((-b + Math.Sqrt(det)) / (2 * a));
                intersection1 = new OdGePoint3d(point1.x + t * ax, point1.y + t * ay, 0);
                t = (float)((-b - Math.Sqrt(det)) / (2 * a));
                intersection2 = new OdGePoint3d(point1.x + t * ax, point1.y + t * ay, 0);
                return 2;
            }
        }

        public static int IntersLineCircle2D(OdDbLine line,
                                             OdDbCircle circle,
                                             out OdGePoint3d intersection1,
                                             out OdGePoint3d intersection2)
        {
            // Only X and Y of the line ends and circle center are used by the overload called
            // below; the circle's normal is not consulted.
            OdGePoint3d point1 = new OdGePoint3d(line.startPoint().x, line.startPoint().y, line.startPoint().z);
            OdGePoint3d point2 = new OdGePoint3d(line.endPoint().x, line.endPoint().y, line.endPoint().z);
            OdGePoint3d center = circle.center();
            double radius = circle.radius();

            return IntersLineCircle2D(point1, point2, center, radius, out intersection1, out intersection2);
        }

        protected bool IsInModelSpace(OdDbEntity pSubject)
        {
            OdDbObjectId owner = pSubject.blockId();  // BlockTableRecord
            owner = pSubject.ownerId();  // BlockTableRecord
            bool b = false;
            // True only when the owner opens as a block table record whose name, upper-cased, is
            // *MODEL_SPACE; an invalid owner id or any other owner gives false.
            if (owner.isValid())
            {
                using (var obj = owner.safeOpenObject(OpenMode.kForRead))
                {
                    if (obj != null)
                    {
                        if (obj.isKindOf(OdDbBlockTableRecord.desc()))
                        {
                            var cast = OdDbBlockTableRecord.cast(obj);
                            var ownerName = cast.getName();
                            if (ownerName.ToUpper().Equals("*MODEL_SPACE")) b = true;
                        }
                            
                    }
                }
            }
            return b;
        }

        protected static int IntersCircleCircle(OdGePoint3d center, double radius, OdGePoint3d center2, double radius2, out OdGePoint3d inters, out OdGePoint3d inters2)
        {
            // Both outs start null, so each early return leaves them unset, and the second stays
            // null when 1 is returned.
            inters = null;
            inters2 = null;
            double x1, x2, y1, y2;
            x1 = center.x;
            y1 = center.y;
            x2 = center2.x;
            y2 = center2.y;
            var dx = x1 - x2;
            var dy = y1 - y2;
            var dist = Math.Sqrt(dx * dx + dy * dy);
            // Zero is returned when the circles are apart, when one lies inside the other, or when
            // the centers coincide.
            if (dist > radius + radius2)
                return 0; // Circles do not intersect. dist is greater than the sum of the radii.
            if (dist < Math.Abs(radius - radius2))
                return 0; // One circle is contained within the other. dist is less that the difference of the radii.
            if (dist == 0)
                return 0; // circles have the same center.

            var theta = Math.Acos((radius2 * radius2 + dist * dist - radius * radius) / (2 * radius2 * dist));
            var a = radius * Math.Cos(theta);
            var h = radius * Math.Sin(theta);

            // a is the distance from the first center along the line of centers to the chord
            // joining the crossing points, h is half that chord. For centers (0,0) and (6,0), both
            // radius 5: dist = 6, a = 3, h = 4, base point (3,0), results (3,-4) and (3,4).
            a = (radius * radius - radius2 * radius2 + dist * dist) / (2 * dist);
            h = Math.Sqrt(radius * radius - a * a);

            var PointX = x1 + (x2 - x1) / dist * a;
            var PointY = y1 + (y2 - y1) / dist * a;

            // The two points sit h away on either side of the base point, along the perpendicular
            // to the line of centers.
            var PointX3 = PointX + (-dy / dist) * h;
            var PointY3 = PointY - (-dx / dist) * h;
            var PointX4 = PointX - (-dy / dist) * h;
            var PointY4 = PointY + (-dx / dist) * h;
            inters = new OdGePoint3d(PointX3, PointY3, 0);
            // Only outer touching, with dist exactly equal to the sum of the radii, returns 1;
            // touching from inside passes the checks above and returns 2 with both points equal,
            // as h is 0.
            if (dist == (radius + radius2))
                return 1; // One solution POINTS ARE EQUAL. circles are touching
            inters2 = new OdGePoint3d(PointX4, PointY4, 0);
            return 2; // Two solutions.
        }

        public static int IntersCircleCircle(OdDbCircle circle, OdDbCircle circle2, out OdGePoint3d inters, out OdGePoint3d inters2)
        {
            OdGePoint3d center = circle.center();
            double radius = circle.radius();
            OdGePoint3d center2 = circle2.center();
            double radius2 = circle2.radius();
            return IntersCircleCircle(center, radius, center2, radius2, out inters, out inters2);
        }

        protected static void IntersLineLineInternal(System.Drawing.PointF p1, System.Drawing.PointF p2, System.Drawing.PointF p3, System.Drawing.PointF p4,
                                                     out bool linesIntersect, out bool segmentsIntersect,
                                                     out System.Drawing.PointF intersection, out System.Drawing.PointF closeP1, out System.Drawing.PointF closeP2)
        {
            // Get the segments' parameters.
            float dx12 = p2.X - p1.X;
            float dy12 = p2.Y - p1.Y;
            float dx34 = p4.X - p3.X;
            float dy34 = p4.Y - p3.Y;

            // Solve for t1 and t2
            float denominator = (dy12 * dx34 - dx12 * dy34);

            // t1 and t2 place the crossing on p1-p2 and p3-p4 as fractions from p1 and p3;
            // parallel lines make the denominator zero and t1 infinite. Example: (0,0)-(2,2)
            // against (0,2)-(2,0): denominator 8, t1 = t2 = 0.5, intersection (1,1).
            float t1 = ((p1.X - p3.X) * dy34 + (p3.Y - p1.Y) * dx34) / denominator;
            if (float.IsInfinity(t1))
            {
                // The lines are parallel (or close enough to it).
                linesIntersect = false;
                segmentsIntersect = false;
                intersection = new System.Drawing.PointF(float.NaN, float.NaN);
                closeP1 = new System.Drawing.PointF(float.NaN, float.NaN);
                closeP2 = new System.Drawing.PointF(float.NaN, float.NaN);
                return;
            }
            linesIntersect = true;

            float t2 = ((p3.X - p1.X) * dy12 + (p1.Y - p3.Y) * dx12) / -denominator;

            // Find the intersection point.
            intersection = new System.Drawing.PointF(p1.X + dx12 * t1, p1.Y + dy12 * t1);

            // The segments intersect if t1 and t2 are between 0 and 1.
            segmentsIntersect = ((t1 >= 0) && (t1 <= 1) && (t2 >= 0) && (t2 <= 1));

            // Find the closest points on the segments.
            if (t1 < 0)
            {
                t1 = 0;
            }
            else if (t1 > 1)
            {
                t1 = 1;
            }

            if (t2 < 0)
            {
                t2 = 0;
            }
            else if (t2 > 1)
            {
                t2 = 1;
            }

            // With t1 and t2 clamped to 0..1, each close point is the line crossing when it lies
            // on that segment, otherwise the segment end on the crossing's side.
            closeP1 = new System.Drawing.PointF(p1.X + dx12 * t1, p1.Y + dy12 * t1);
            closeP2 = new System.Drawing.PointF(p3.X + dx34 * t2, p3.Y + dy34 * t2);
        }

        protected static void IntersLineLine(OdGePoint3d p1, OdGePoint3d p2, OdGePoint3d p3, OdGePoint3d p4,
                                                     out bool linesIntersect, out bool segmentsIntersect,
                                                     out OdGePoint3d intersection, out OdGePoint3d closeP1, out OdGePoint3d closeP2)
        {
            // Coordinates are cut to float and Z is dropped; outputs are rebuilt as doubles with z
            // = 0, so results carry float precision.
            System.Drawing.PointF lp1 = new System.Drawing.PointF((float)p1.x, (float)p1.y);
            System.Drawing.PointF lp2 = new System.Drawing.PointF((float)p2.x, (float)p2.y);
            System.Drawing.PointF lp3 = new System.Drawing.PointF((float)p3.x, (float)p3.y);
            System.Drawing.PointF lp4 = new System.Drawing.PointF((float)p4.x, (float)p4.y);
            System.Drawing.PointF outInters, outcloseP1, outcloseP2;
            IntersLineLineInternal(lp1, lp2, lp3, lp4, out linesIntersect, out segmentsIntersect, out outInters, out outcloseP1, out outcloseP2);

            intersection = new OdGePoint3d((double)outInters.X, (double)outInters.Y, 0);
            closeP1 = new OdGePoint3d((double)outcloseP1.X, (double)outcloseP1.Y, 0);
            closeP2 = new OdGePoint3d((double)outcloseP2.X, (double)outcloseP2.Y, 0);
        }

        public static bool IntersLineLine(OdGePoint3d sP1, OdGePoint3d eP1, OdGePoint3d sP2, OdGePoint3d eP2, bool lineInters, out OdGePoint3d intersPt)
        {
            OdGePoint3d tempP1, tempP2;
            bool linesInters, segmentsInters;
            IntersLineLine(sP1, eP1, sP2, eP2, out linesInters, out segmentsInters, out intersPt, out tempP1, out tempP2);
            // A parallel result comes back with NaN coordinates and is turned into false here.
            if (intersPt == null || double.IsNaN(intersPt.x) || double.IsNaN(intersPt.y))
                return false;

            // lineInters true asks about the infinite lines; false asks about the segments.
            if (lineInters)
                return linesInters;
            else
            {
                if (!segmentsInters)
                {
                    // When the segments do not cross, the result is still accepted if the crossing
                    // lies within 1 unit in both X and Y of sP1 and of eP2 at once.
                    if (Math.Abs(sP1.x - intersPt.x) < 1 && Math.Abs(sP1.y - intersPt.y) < 1 && Math.Abs(eP2.x - intersPt.x) < 1 && Math.Abs(eP2.y - intersPt.y) < 1)
                        return true;
                    else
                        return false;

                }
                else
                    return true;

            }
        }

        public static bool IntersLineLine(OdGePoint3d sP1, OdGePoint3d eP1, OdGePoint3d sP2, OdGePoint3d eP2, out OdGePoint3d intersPt)
        {
            // Segment mode: the crossing must lie within both segments or meet the 1-unit end rule
            // above.
            return IntersLineLine(sP1, eP1, sP2, eP2, false, out intersPt);
        }

        public static bool IntersLineLine(OdDbLine line1, OdDbLine line2, out OdGePoint3d intersPt)
        {
            OdGePoint3d spL1, epL1, spL2, epL2;
            // getStartPoint and getEndPoint are given pre-built points to fill, so each is created
            // first.
            spL1 = new OdGePoint3d(0, 0, 0);
            epL1 = new OdGePoint3d(0, 0, 0);
            line1.getStartPoint(spL1);
            line1.getEndPoint(epL1);

            spL2 = new OdGePoint3d(0, 0, 0);
            epL2 = new OdGePoint3d(0, 0, 0);
            line2.getStartPoint(spL2);
            line2.getEndPoint(epL2);

            return IntersLineLine(spL1, epL1, spL2, epL2, out intersPt);
        }

        public static bool IntersLineLine(OdDbLine line1, OdGeLineSeg3d seg2, out OdGePoint3d intersPt)
        {
            OdGePoint3d spL1, epL1, spL2, epL2;
            spL1 = new OdGePoint3d(0, 0, 0);
            epL1 = new OdGePoint3d(0, 0, 0);
            line1.getStartPoint(spL1);
            line1.getEndPoint(epL1);

            spL2 = seg2.startPoint();
            epL2 = seg2.endPoint();

            return IntersLineLine(spL1, epL1, spL2, epL2, out intersPt);
        }
    }

}
