/*
 * Computes object-snap points for circles and arcs. CircleGripPoints and ArcGripPoints check the
 * entity's type, then copy the points from the shared ArcPoints helper into the caller's
 * snapPoints array. ArcOverrule returns that same sequence straight from GetSnapPoints. ArcPoints
 * works in angles around the centre and keeps the centre's z. Each snap mode picks its own points,
 * and any mode without a case gets no points. An entity of the wrong type gets eNotApplicable from
 * the grip classes and an empty sequence from the overrule.
 */
using System;
using System.Collections.Generic;
using Teigha.Core;
using Teigha.TD;
using QualenixLib.Extensions;

namespace WelveDex.Snap
{
    /// <summary>AutoCAD-style result codes that the snap handlers hand back as OdResult.</summary>
    public enum ErrorStatus
    {
        eOk = OdResult.eOk,
        eNotApplicable = 4
    }

    /// <summary>Snap points for OdDbCircle: centre, the four quadrants and the nearest point to the pick.</summary>
    public class CircleGripPoints : GripPoints
    {
        /// <summary>
        /// One shared instance that needs no state, since every call works only on its arguments.
        /// </summary>
        public static CircleGripPoints GripPoints = new CircleGripPoints();

        public override OdResult getOsnapPoints(OdDbEntity ent, OsnapMode osnapMode, IntPtr gsSelectionMark,
            OdGePoint3d pickPoint, OdGePoint3d lastPoint, OdGeMatrix3d viewXform, OdGePoint3dArray snapPoints)
        {
            var circle = ent as OdDbCircle;
            if (circle == null)
                return (OdResult)ErrorStatus.eNotApplicable;
            // A circle is passed as a full turn from 0 to 2π with full set, so ArcPoints gives no
            // end or middle points and accepts every angle as on the curve.
            foreach (var pt in ArcPoints(circle.center(), circle.radius(), 0, 2 * Math.PI, true, osnapMode, pickPoint))
                snapPoints.Add(pt);
            return (OdResult)ErrorStatus.eOk;
        }

        /// <summary>
        /// The snap points of a circular arc from startAngle to endAngle (radians, counter-clockwise
        /// in the XY plane). A full circle has no end or middle points.
        /// </summary>
        internal static IEnumerable<OdGePoint3d> ArcPoints(OdGePoint3d center, double radius, double startAngle, double endAngle,
            bool full, OsnapMode osnapMode, OdGePoint3d pickPoint)
        {
            // The point at angle a, measured counter-clockwise from +X. For example, centre
            // (0,0,0), radius 2 and a = π/2 give about (0,2,0).
            Func<double, OdGePoint3d> at = a => new OdGePoint3d(center.x + radius * Math.Cos(a), center.y + radius * Math.Sin(a), center.z);
            // The sweep is raised by whole turns until it is not negative, so an arc from 3π/2 to
            // π/2 has a sweep of -π + 2π = π. Equal start and end angles give a sweep of 0.
            var sweep = endAngle - startAngle;
            while (sweep < 0) sweep += 2 * Math.PI;
            // Tests whether angle a lies on the arc: its offset from the start is made
            // non-negative and compared with the sweep. With start 3π/2 and sweep π, angle 0 gives
            // an offset of π/2 and is kept. Angle π/2 gives exactly π, the end point, and is also
            // kept.
            Func<double, bool> onArc = a =>
            {
                if (full) return true;
                var d = a - startAngle;
                while (d < 0) d += 2 * Math.PI;
                return d <= sweep;
            };
            var res = new List<OdGePoint3d>();
            switch (osnapMode)
            {
                case OsnapMode.kOsModeCen:
                    res.Add(new OdGePoint3d(center.x, center.y, center.z));
                    break;
                case OsnapMode.kOsModeQuad:
                    // The four quadrant angles are 0, π/2, π and 3π/2. For an arc, only those
                    // within the sweep are added.
                    for (var q = 0; q < 4; q++)
                        if (onArc(q * Math.PI / 2)) res.Add(at(q * Math.PI / 2));
                    break;
                case OsnapMode.kOsModeEnd:
                    // The second end uses start + sweep, which equals endAngle up to a whole turn.
                    if (!full) { res.Add(at(startAngle)); res.Add(at(startAngle + sweep)); }
                    break;
                case OsnapMode.kOsModeMid:
                    // For example, start 3π/2 plus half of a π sweep gives 2π, which is the point
                    // (radius, 0) relative to the centre.
                    if (!full) res.Add(at(startAngle + sweep / 2));
                    break;
                case OsnapMode.kOsModeNear:
                    // The pick point's direction from the centre, measured in XY only. A pick
                    // exactly at the centre gives Atan2(0,0) = 0, which is the +X point.
                    var a0 = Math.Atan2(pickPoint.y - center.y, pickPoint.x - center.x);
                    if (onArc(a0)) res.Add(at(a0));
                    break;
            }
            return res;
        }
    }

    /// <summary>Snap points for OdDbArc: ends, middle, centre, quadrants on the arc and the nearest point.</summary>
    public class ArcGripPoints : GripPoints
    {
        public static ArcGripPoints GripPoints = new ArcGripPoints();

        public override OdResult getOsnapPoints(OdDbEntity ent, OsnapMode osnapMode, IntPtr gsSelectionMark,
            OdGePoint3d pickPoint, OdGePoint3d lastPoint, OdGeMatrix3d viewXform, OdGePoint3dArray snapPoints)
        {
            var arc = ent as OdDbArc;
            if (arc == null)
                return (OdResult)ErrorStatus.eNotApplicable;
            // full is false here, so ends and middle are produced, and quadrants and nearest
            // points are kept only inside the sweep.
            foreach (var pt in CircleGripPoints.ArcPoints(arc.center(), arc.radius(), arc.startAngle(), arc.endAngle(), false, osnapMode, pickPoint))
                snapPoints.Add(pt);
            return (OdResult)ErrorStatus.eOk;
        }
    }
}

namespace WelveDex.Snap.Overrules
{
    /// <summary>Object snap overrule for arcs: the same points as ArcGripPoints.</summary>
    public class ArcOverrule : Overrule
    {
        public static ArcOverrule Overrule = new ArcOverrule();

        /// <summary>
        /// Accepts every subject. Entities that are not arcs are filtered out by the cast in
        /// GetSnapPoints.
        /// </summary>
        public override bool isApplicable(OdRxObject pOverruledSubject)
        {
            return true;
        }

        protected override IEnumerable<OdGePoint3d> GetSnapPoints(OdDbEntity pSubject, OsnapMode osnapMode, IntPtr gsSelectionMark, OdGePoint3d pickPoint, OdGePoint3d lastPoint, OdGeMatrix3d xWorldToEye, OdGePoint3dArray snapPoints)
        {
            var arc = pSubject as OdDbArc;
            // An empty result for anything that is not an arc, so the snap gets no points from it.
            if (arc == null) return new OdGePoint3d[0];
            return CircleGripPoints.ArcPoints(arc.center(), arc.radius(), arc.startAngle(), arc.endAngle(), false, osnapMode, pickPoint);
        }
    }
}
