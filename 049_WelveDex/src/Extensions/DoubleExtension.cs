using QualenixLib.Utils;

namespace WelveDex
{
    /// <summary>Angle conversions on a double, over QualenixGeom's formulas.</summary>
    internal static class DoubleExtension
    {
        public static double ToRadian(this double degrees) => QualenixGeom.ToRadian(degrees);
        public static double ToDegree(this double radians) => QualenixGeom.ToDegree(radians);
    }
}
