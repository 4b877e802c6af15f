/*
 * Supplies object-snap points for splines: endpoint mode returns the points GetEndPoints gives,
 * midpoint mode returns the single point from GetMidPoint, and every other mode returns an empty
 * sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using QualenixLib.Extensions;
using Teigha.Core;
using Teigha.TD;

namespace WelveDex.Snap
{
	/// <summary>
	/// This class overrules a Spline and supplies its end and mid points for OSNAP
	///</summary>
	public class SplineOverrule : Overrule
	{
		public static SplineOverrule Overrule = new SplineOverrule();

		public override bool isApplicable([NotNull] OdRxObject pOverruledSubject)
		{
			return true;
		}

		protected override IEnumerable<OdGePoint3d> GetSnapPoints([NotNull] OdDbEntity pSubject, OsnapMode osnapMode, IntPtr gsSelectionMark, OdGePoint3d pickPoint, OdGePoint3d lastPoint, OdGeMatrix3d xWorldToEye, OdGePoint3dArray snapPoints)
		{
			IEnumerable<OdGePoint3d> result = Enumerable.Empty<OdGePoint3d>();

			// Non-spline subjects get the empty sequence.
			if (!(pSubject is OdDbSpline spline)) return result;
			var intersectPoints = new List<OdGePoint3d>();

			switch (osnapMode)
			{
				case OsnapMode.kOsModeEnd:
					result = spline.GetEndPoints();
					break;
				case OsnapMode.kOsModeMid:
					var midPoint = spline.GetMidPoint();
					// A null midpoint leaves the result empty rather than yielding a null point.
					if (midPoint != null)
					{
						intersectPoints.Add(midPoint);
						result = intersectPoints;
					}
					break;
			}

			return result;
		}

	}
}
