using System;
using System.Collections.Generic;
using Teigha.Core;
using Teigha.TD;

namespace WelveDex.Overlays
{
    public enum RubberWindowMode
    {
        None,
        Zoom,
        Select
    }

    /// <summary>The face, edge or corner of the view widget under the mouse.</summary>
    public enum WidgetViewPosition
    {
        None,
        Top, Bottom, Left, Right, Front, Back,
        TopFrontLeft, TopFrontRight, TopBackLeft, TopBackRight,
        BottomFrontLeft, BottomFrontRight, BottomBackLeft, BottomBackRight
    }
}

namespace WelveDex.Services
{
    /// <summary>
    /// The measuring dimensions drawn in the viewer: it keeps the ones created in the current drawing
    /// so they can be deleted together.
    /// </summary>
    public static class DimensionService
    {
        private static readonly List<OdDbObjectId> Dimensions = new List<OdDbObjectId>();

        public static void Add(OdDbObjectId id)
        {
            Dimensions.Add(id);
        }

        /// <summary>A new drawing starts with no dimensions of the old one.</summary>
        public static void OpeningNewDrawing()
        {
            Dimensions.Clear();
        }

        public static void DeleteAllDimension()
        {
            foreach (var id in Dimensions)
            {
                using (var obj = id.safeOpenObject(OpenMode.kForWrite))
                    obj?.erase(true);
            }
            Dimensions.Clear();
        }

        /// <summary>
        /// Direction of the extension lines of a linear dimension (radians from the Y axis): vertical
        /// (0, the horizontal distance is measured) when the cursor lies between the two points along
        /// X, horizontal (pi/2, the vertical distance) otherwise.
        /// </summary>
        public static double GetLinearRadAngle(OdGePoint3d first, OdGePoint3d second, OdGePoint3d cursor)
        {
            var minX = Math.Min(first.x, second.x);
            var maxX = Math.Max(first.x, second.x);
            return cursor.x >= minX && cursor.x <= maxX ? 0.0 : Math.PI / 2;
        }
    }
}
