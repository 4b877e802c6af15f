/*
 * Answers object-snap queries for splines from the points GetEndPoints returns. Endpoint mode
 * gives those points, midpoint mode gives the midpoints of segments built from them, and center
 * mode gives their gravity center for closed splines only. Perpendicular and nearest give the foot
 * of a point on the straight chord from the first point to the last. The second overload runs the
 * first into a scratch array and transforms each result by the block insertion matrix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using QualenixLib.Extensions;
using Teigha.Core;
using Teigha.TD;
using WelveDex.Helpers;

namespace WelveDex.Snap
{
	/// <summary>
	/// This grip points class overrules a Spline, and override behavior of OSNAP
	/// </summary>
	class SplineGripPoints : GripPoints
	{
		public static SplineGripPoints GripPoints = new SplineGripPoints();

		public override OdResult getOsnapPoints([NotNull] OdDbEntity ent, OsnapMode osnapMode, IntPtr gsSelectionMark, OdGePoint3d pickPoint, OdGePoint3d lastPoint, OdGeMatrix3d viewXform, OdGePoint3dArray snapPoints)
		{
			// Non-spline entities return eAmbiguousOutput and add no points.
			if (!(ent is OdDbSpline spline)) return OdResult.eAmbiguousOutput;
			IEnumerable<OdGePoint3d> cntrlPoints = spline.GetEndPoints();
			OdResult result = OdResult.eOk;
			switch (osnapMode)
			{
				case OsnapMode.kOsModeEnd:
					foreach (var p in cntrlPoints) snapPoints.Add(p);
					break;
				case OsnapMode.kOsModeMid:
					var midPoints = EnumerateSegmentsMidpoints(EnumerateSegments(cntrlPoints, spline.isClosed()));
					foreach (var p in midPoints) snapPoints.Add(p);
					break;
				case OsnapMode.kOsModeCen:
					if (spline.isClosed())
					{
						var p = GetGravityCenter(cntrlPoints);
						snapPoints.Add(p);
					}

					break;
				case OsnapMode.kOsModePerp:
					if (SystemHelper.StartPoint == null) break;
					var sp = SystemHelper.StartPoint.Clone();
					if (SystemHelper.BlkInsertionMatrix != null) sp = sp.transformBy(SystemHelper.BlkInsertionMatrix.inverse());
					// Perpendicular is measured to the chord between the first and last points,
					// not to the curve, after the start point is moved into block-local
					// coordinates.
					var l = new OdGeLineSeg3d(cntrlPoints.First(), cntrlPoints.Last());
					var pp = PerpLinePoint(l, sp);
					snapPoints.Add(pp);
					break;
				case OsnapMode.kOsModeNear:
					var line = new OdGeLineSeg3d(cntrlPoints.First(), cntrlPoints.Last());
					var pickedPerpPoint = PerpLinePoint(line, pickPoint);
					snapPoints.Add(pickedPerpPoint);
					break;
			}

			return result;
		}

		public override OdResult getOsnapPoints(OdDbEntity pEntity, OsnapMode osnapMode, IntPtr gsSelectionMark, OdGePoint3d pickPoint, OdGePoint3d lastPoint, OdGeMatrix3d xWorldToEye, OdGePoint3dArray snapPoints, OdGeMatrix3d insert)
		{
			//transform results to inserted block local CS
			OdGePoint3dArray tmpArray = new OdGePoint3dArray();
			// Collecting into a scratch array keeps points already in snapPoints from being
			// transformed again.
			OdResult result = getOsnapPoints(pEntity, osnapMode, gsSelectionMark, pickPoint, lastPoint, xWorldToEye, tmpArray);
			foreach (OdGePoint3d pt in tmpArray)
			{
				snapPoints.Add(pt.transformBy(insert));
			}

			return result;
		}
	}
}
