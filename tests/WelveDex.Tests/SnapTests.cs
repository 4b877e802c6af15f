using System;
using System.Reflection;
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
    }
}
