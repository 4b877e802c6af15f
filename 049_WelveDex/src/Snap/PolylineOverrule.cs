/*
 * Supplies object-snap points for lightweight polylines by dispatching on the snap mode in
 * GetSnapPoints: vertices for endpoint, segment midpoints for midpoint, and at most one point from
 * PerpPoint for perpendicular and nearest. Perpendicular starts from the shared
 * SystemHelper.StartPoint, moved into block-local coordinates when SystemHelper.BlkInsertionMatrix
 * is set, while nearest uses the pick point. Center and intersection yield nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using QualenixLib.Extensions;
using Teigha.Core;
using Teigha.TD;
using WelveDex.Helpers;
using WelveDex.Properties;

namespace WelveDex.Snap
{
	/// <summary>
	/// This class overrules a polyline so that it returns perpendicular points
	/// for the perpendicular and nearest OSNAP modes.
	///</summary>
	public class PolylineOverrule : Overrule
	{
		public static PolylineOverrule Overrule = new PolylineOverrule();

		public override bool isApplicable([NotNull] OdRxObject pOverruledSubject)
		{
			return true;
		}

		/// <summary>
		/// Chooses the line segment whose perpendicular foot from mp is closest to mp, then returns
		/// the foot of lp on that same segment; arc and point segments are ignored, so the list
		/// holds zero or one point.
		/// </summary>
		IEnumerable<OdGePoint3d> PerpPoint(OdDbPolyline pline, OdGePoint3d mp, OdGePoint3d lp, OsnapMode osnapMode)
		{
			var perpPoints = new List<OdGePoint3d>();
			OdGePoint3d result = null;
			var minDist = 0.0;
			var firstIteration = true;
			for (uint i = pline.numVerts(), n = 0; n < i; ++n)
			{
				var segType = pline.segType(n);
				switch (segType)
				{
					case OdDbPolyline.SegType.kLine:
                        var lineSeg = new OdGeLineSeg3d();
						pline.getLineSegAt(n, lineSeg);
						var p = PerpLinePoint(lineSeg, mp).Clone();
						var dist = p.distanceTo(mp);
						var v1 = p - lineSeg.startPoint();
						var v2 = p - lineSeg.endPoint();
						if (firstIteration || dist < minDist)
						{
							// A foot past either end makes both vectors point the same way and the
							// segment is rejected; for segment (0,0)-(10,0) and mp (4,3), p is
							// (4,0), v1 (4,0) and v2 (-6,0), so it is kept with dist 3.
							if (!v1.isCodirectionalTo(v2))
							{
								// Nearest mode also requires the distance to be under the aperture
								// radius setting, while perpendicular mode takes any closer
								// segment.
								if (osnapMode != OsnapMode.kOsModeNear || dist < Settings.Default.AperturePixelRadius)
								{
									minDist = dist;
									result = PerpLinePoint(lineSeg, lp).Clone();
									firstIteration = false;
								}
							}
						}

						break;
					case OdDbPolyline.SegType.kArc:
						break;
					case OdDbPolyline.SegType.kPoint:
						break;
				}
			}

			if (result != null)
				perpPoints.Add(result);
			return perpPoints;
		}

		protected override IEnumerable<OdGePoint3d> GetSnapPoints([NotNull] OdDbEntity pSubject, OsnapMode osnapMode, IntPtr gsSelectionMark, OdGePoint3d pickPoint, OdGePoint3d lastPoint, OdGeMatrix3d xWorldToEye, OdGePoint3dArray snapPoints)
		{
			IEnumerable<OdGePoint3d> result = Enumerable.Empty<OdGePoint3d>();
			if (!(pSubject is OdDbPolyline pline)) return result;

			switch (osnapMode)
			{
				case OsnapMode.kOsModeCen:
					break;
				case OsnapMode.kOsModeEnd:
					result = pline.GetAllPoints();
					break;
				case OsnapMode.kOsModeMid:
					result = pline.GetAllMidPoints();
					break;
				case OsnapMode.kOsModePerp:
					if (SystemHelper.StartPoint == null) break;
					var sp = SystemHelper.StartPoint.Clone();
					if (SystemHelper.BlkInsertionMatrix != null) sp = sp.transformBy(SystemHelper.BlkInsertionMatrix.inverse());
					result = PerpPoint(pline, pickPoint, sp, osnapMode);
					break;
				case OsnapMode.kOsModeNear:
					result = PerpPoint(pline, pickPoint, pickPoint, osnapMode);
					break;
                case OsnapMode.kOsModeIntersec:
                    break;
            }

			return result;
		}

	}
}
