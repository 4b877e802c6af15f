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
        // The same modes under the names the viewer (part 049) reads.
        kNone = None, kEndPoint = Endpoint, kMidPoint = Midpoint, kCenter = Center, kNode = Node,
        kQuadrant = Quadrant, kIntersection = Intersection, kInsertion = Insertion,
        kPerpendicular = Perpendicular, kTangent = Tangent, kNearest = Nearest,
        kOsModeEnd = Endpoint, kOsModeMid = Midpoint, kOsModeCen = Center, kOsModeNode = Node,
        kOsModeQuad = Quadrant, kOsModeInters = Intersection, kOsModeInsert = Insertion,
        kOsModePerp = Perpendicular, kOsModeTan = Tangent, kOsModeNear = Nearest,
        kOsModeApp = ApparentIntersection, kOsModeExt = Extension, kOsModePara = Parallel,
        kOsModeGeom = Quick,
        // Two-/three-point circle construction, not a running object snap.
        CIR2P3P = 32768,
    }
}
