/*
 * Gives object-snap points for circles. GetSnapPoints casts the entity to OdDbCircle and,
 * depending on the snap mode, returns the center, four quadrant points, two perpendicular feet,
 * the tangent points or the nearest point. Other entities and other modes get an empty sequence.
 * The perpendicular and tangent modes read the shared SystemHelper.StartPoint, mapping it first by
 * the inverse of SystemHelper.BlkInsertionMatrix when that matrix is set, and they return nothing
 * while no start point is stored. GetTangentPointsAtCircle works in x and y only, so the caller
 * copies the center's z onto its results.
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
    public class CircleOverrule : Overrule
    {  
        #region Static

        public static CircleOverrule Overrule = new CircleOverrule();

        #endregion Static
        
        #region OdRxOverrule Overrides

        /// <summary>
        /// Accepts every object; GetSnapPoints does the type check itself and yields nothing for
        /// entities that are not circles.
        /// </summary>
        public override bool isApplicable(OdRxObject pOverruledSubject)
        {
            return true;
        }

        #endregion OdRxOverrule Overrides

        #region Static Functions

        /// <summary>
        /// Returns the number of distinct tangent points. It gives 0 for a zero radius or a point
        /// inside the circle, 1 for a point exactly on it (both outputs are then that point), and 2
        /// otherwise. Only x and y are filled; z stays 0.
        /// </summary>
        public static int GetTangentPointsAtCircle(OdGePoint3d center, double radius, OdGePoint3d pt, out OdGePoint3d pt0, out OdGePoint3d pt1)
        { 
            pt0 = new OdGePoint3d(0, 0, 0);
            pt1 = new OdGePoint3d(0, 0, 0);

           if (radius == 0) 
               return 0;  

           var cx = center.x;
           var  cz = center.y;
           var  px = pt.x;
           var  pz = pt.y;

           // dx and dz are the offset from the center measured in radii, so den is the squared
           // distance divided by the squared radius. The den == 1 test is an exact floating-point
           // match, so a point only near the circle falls into the 0 or 2 case.
           var  dx = (pt.x - cx) / radius;
           var  dz = (pt.y - cz) / radius;
           var  den = dx * dx + dz * dz;
           if (den == 1) 
           { 
               pt0 = new OdGePoint3d(px, pz, 0);
               pt1 = new OdGePoint3d(px, pz, 0);
               return 1;                
           }    
           if (den < 1) return 0;

           //We have a point outside the circle, so compute the tangent points (z0 and z1)
           var  f = dz * Math.Sqrt(den - 1);
           // z0 and z1 are the x offsets of the tangent points, measured in radii. Example: center
           // (0,0), radius 1, point (0,2) gives dx 0, dz 2, den 4 and f ≈ 3.464. Then z0 ≈ -0.866,
           // z1 ≈ 0.866, and both y values come out as 0.5.
           var  z0 = (dx - f) / den;
           var  z1 = (dx + f) / den;
           if (dz != 0) 
           {
               pt0.y = cz + radius * (1 - z0 * dx) / dz;
               pt1.y = cz + radius * (1 - z1 * dx) / dz;
           } 
           else 
           {
               // When dz is 0 the point is level with the center, so the two tangent points mirror
               // each other about the center's y. Example: radius 1, point (2,0) gives z0 = z1 =
               // 0.5 and f ≈ 0.866, so the points are (0.5, ±0.866).
               f = radius * Math.Sqrt(1 - z0 * z0);
               pt0.y = cz + f; 
               pt1.y = cz - f;
           } //Special case when dz==0 to avoid dividing by 0 while finding z
            
           pt0.x = cx + radius * z0;
           pt1.x = cx + radius * z1;

           return 2;
        }


        #endregion Static Functions

        #region Protected Functions

        protected override IEnumerable<OdGePoint3d> GetSnapPoints(OdDbEntity pSubject, OsnapMode osnapMode, IntPtr gsSelectionMark, OdGePoint3d pickPoint, OdGePoint3d lastPoint, OdGeMatrix3d xWorldToEye, OdGePoint3dArray snapPoints)
        {
            var res = Enumerable.Empty<OdGePoint3d>();

            var circle = pSubject as OdDbCircle;
            if (circle == null) return res;

            OdGePoint3d center = circle.center();
            double circleRadius = circle.radius();

            // The Polar extension builds these from the center at the arguments 0, 90, 180 and
            // 270. They are computed for every mode, though only the quadrant case returns them.
            OdGePoint3d quadrant1 = center.Polar(0, circleRadius);
            OdGePoint3d quadrant2 = center.Polar(90, circleRadius);
            OdGePoint3d quadrant3 = center.Polar(180, circleRadius);
            OdGePoint3d quadrant4 = center.Polar(270, circleRadius);
            
            switch (osnapMode)
            {
                case OsnapMode.OsMode_Cen:
                case OsnapMode.OsMode_NCen:
                    res = new List<OdGePoint3d>() { circle.center() };
                    break;
                case OsnapMode.OsMode_Quad:
                    res = new List<OdGePoint3d>() { quadrant1, quadrant2, quadrant3, quadrant4 };
                    break;
                case OsnapMode.OsMode_Perp:
                    if (SystemHelper.StartPoint == null) break;

                    OdGePoint3d transformedStartPoint = SystemHelper.StartPoint.Clone();
                    if (SystemHelper.BlkInsertionMatrix != null) transformedStartPoint = transformedStartPoint.transformBy(SystemHelper.BlkInsertionMatrix.inverse());

                    // Both feet lie on the line through the center and the start point: the center
                    // plus and minus the unit direction scaled to the radius. Example: center
                    // (0,0,0), radius 2 and start (5,0,0) give (2,0,0) and (-2,0,0).
                    var perpVector = transformedStartPoint - center;
                    perpVector = perpVector.normalize();
                    perpVector = perpVector.Mul(circleRadius);

                    var perpPoint = center + perpVector;
                    var perpPointStartPoint = center - perpVector;
                    res = new OdGePoint3d[] { perpPoint, perpPointStartPoint};
                    break;
                case OsnapMode.OsMode_Tan:
                    if (SystemHelper.StartPoint == null) break;

                    OdGePoint3d transformedStartPoint2 = SystemHelper.StartPoint.Clone();
                    if (SystemHelper.BlkInsertionMatrix != null) transformedStartPoint2 = transformedStartPoint2.transformBy(SystemHelper.BlkInsertionMatrix.inverse());

                    OdGePoint3d tan1 = new OdGePoint3d();
                    OdGePoint3d tan2 = new OdGePoint3d();

                    // A zero count leaves the result empty. A count of 1 returns the same point
                    // twice.
                    if (GetTangentPointsAtCircle(circle.center(), circle.radius(), transformedStartPoint2, out tan1, out tan2) == 0)
                        break;
                    tan1.z = center.z;
                    tan2.z = center.z;
                    res = new OdGePoint3d[] { tan1, tan2 };

                    break;
                case OsnapMode.OsMode_Nto:
                    // Moving the pick point to the center's height measures the direction within
                    // the circle's plane. Only the foot on the pick's side is returned.
                    OdGePoint3d pickPointCorrected = pickPoint.Clone();
                    pickPointCorrected.z = center.z;

                    OdGeVector3d nearVector = pickPointCorrected - center;
                    nearVector = nearVector.normalize();
                    nearVector = nearVector.Mul(circleRadius);

                    OdGePoint3d nearPoint = center + nearVector;
                    OdGePoint3d nearPointStartPoint = center - nearVector;
                    res = new OdGePoint3d[] { nearPoint };

                    break;
                default:
                    break;
            }

            return res;
        }

        #endregion Protected Functions
    }
}
