using System.Windows;

namespace VideoOS.RemoteClient.UI.Common.WPF.VideoPlayer.Util
{
  /// <summary>
  /// Maps points and rectangles between a bounds rectangle and relative 0..1 coordinates (or another target
  /// rectangle). For example, (1, 0.5) denormalized over (-1, -1, 2, 2) is (1, 0).
  /// </summary>
  internal static class Normalization
  {
    internal static Point NormalizeValue(Point value, Rect bounds) => NormalizeValue(value, bounds, new Rect(0, 0, 1, 1));

    internal static Point NormalizeValue(Point value, Rect bounds, Rect target) =>
      new Point(target.X + (value.X - bounds.X) / bounds.Width * target.Width, target.Y + (value.Y - bounds.Y) / bounds.Height * target.Height);

    internal static Point DeNormalizeValue(Point value, Rect bounds) => NormalizeValue(value, new Rect(0, 0, 1, 1), bounds);

    internal static Rect NormalizeValue(Rect value, Rect bounds) => NormalizeValue(value, bounds, new Rect(0, 0, 1, 1));

    internal static Rect NormalizeValue(Rect value, Rect bounds, Rect target) =>
      new Rect(NormalizeValue(value.TopLeft, bounds, target), NormalizeValue(value.BottomRight, bounds, target));

    internal static Rect DeNormalizeValue(Rect value, Rect bounds) => NormalizeValue(value, new Rect(0, 0, 1, 1), bounds);

    /// <summary>The part of the rectangle inside the bounds; Rect.Empty when none is.</summary>
    internal static Rect AdjustToBounds(this Rect value, Rect bounds) => Rect.Intersect(value, bounds);

    internal static Rect ToRect(this Int32Rect value) => new Rect(value.X, value.Y, value.Width, value.Height);
  }
}
