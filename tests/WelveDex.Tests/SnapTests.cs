using System;
using System.Collections.Generic;
using System.Reflection;
using Teigha.Core;
using Teigha.TD;
using WelveDex.Snap;
using Xunit;

namespace WelveDex.Tests
{
    public class SnapTests
    {
        // Perpendicular snap on an ellipse with semi-axes 500 and 300, from (600, 100): the far
        // foot lies on the ellipse, on the other side of the centre, not at the centre itself.
        [Fact]
        public void FarPerpendicularFootOnLargeEllipseLiesOnTheEllipse()
        {
            var args = new object[] { 500.0, 300.0, 600.0, 100.0, true, null, null };
            typeof(EllipseOverrule).GetMethod("MinMaxDistancePointEllipse", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(EllipseOverrule.Overrule, args);
            double x = (double)args[5], y = (double)args[6];

            Assert.Equal(-498.94, x, 1);
            Assert.Equal(-19.54, y, 1);
            Assert.True(Math.Abs(x * x / 250000 + y * y / 90000 - 1) < 1e-6);
        }

        // An overrule whose points come from the engine's own call, which fills the given array and
        // hands that same array back (Overrule.GetSnapPoints).
        private class EngineFilledOverrule : Overrule
        {
            protected override IEnumerable<OdGePoint3d> GetSnapPoints(OdDbEntity pSubject, OsnapMode osnapMode, IntPtr gsSelectionMark, OdGePoint3d pickPoint, OdGePoint3d lastPoint, OdGeMatrix3d xWorldToEye, OdGePoint3dArray snapPoints)
            {
                snapPoints.Add(new OdGePoint3d(10, 20, 0));
                return snapPoints;
            }
        }

        [Fact]
        public void SnapPointsFilledByTheEngineAreGivenOnce()
        {
            var snapPoints = new OdGePoint3dArray();
            var result = new EngineFilledOverrule().getOsnapPoints(null, OsnapMode.kOsModeEnd, IntPtr.Zero,
                new OdGePoint3d(0, 0, 0), new OdGePoint3d(0, 0, 0), null, snapPoints);

            Assert.Equal(OdResult.eOk, result);
            var point = Assert.Single(snapPoints);
            Assert.Equal(10, point.x);
            Assert.Equal(20, point.y);
        }
    }
}
