using System;

namespace QualenixLib.Utils
{
    /// <summary>
    ///    Defines the return values of getSnapMode(Database)
    /// </summary>
    [Flags]
    public enum SnapMode
    {
        /// <summary>
        /// The values are single bits, so several modes combine with bitwise OR.
        /// </summary>
        None = 0,
        Endpoint = 1,
        Midpoint = 2,
        Center = 4,
        Node = 8,
        Quadrant = 16,
        Intersection = 32,
        Insertion = 64,
        Perpendicular = 128,
        Tangent = 256,
        Nearest = 512,
        Quick = 1024,
        ApparentIntersection = 2048,
        Extension = 4096,
        Parallel = 8192,
    }
}
