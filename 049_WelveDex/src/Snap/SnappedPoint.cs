/*
 * Pairs a snapped 3D point with the snap mode that produced it; disposing the pair disposes the
 * held point.
 */
using System;
using Teigha.Core;

namespace WelveDex.Snap
{
    public class SnappedPoint : IDisposable
    {
        public OdGePoint3d Point
        {
            get; set;

        }
        public OsnapMode SnapMode { get; set; }

        public SnappedPoint(OdGePoint3d point, OsnapMode snapMode)
        {
            Point = point;
            SnapMode = snapMode;
        }

        public void Dispose()
        {
            if (Point != null) Point.Dispose();
        }
    }
}
