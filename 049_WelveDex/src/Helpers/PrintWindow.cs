/*
 * Holds a rectangular print area as two corner points, with a flag that says whether the corners
 * were set. Either constructor with points or SetWindow sets the flag. The Orientation property
 * derives portrait or landscape from the corners' width and height.
 */
using WelveDex.Helpers;
using Teigha.Core;

namespace WelveDex.Helpers
{
    public class PrintWindow
    {
        public OdGePoint3d PointLowLeft { get; set; }

        public OdGePoint3d PointTopRight { get; set; }

        /// <summary>
        /// False only after the parameterless constructor, until SetWindow is called.
        /// </summary>
        public bool IsValid { get; set; }

        public PrintWindow()
        {
            IsValid = false;
        }

        public PrintWindow(OdGePoint3d pointLowLeft, OdGePoint3d pointTopRight)
        {
            PointLowLeft = pointLowLeft;
            PointTopRight = pointTopRight;
            IsValid = true;
        }

        /// <summary>
        /// For example, corners (0,0) and (420,297) give landscape. A square window gives portrait,
        /// because equal sides are not greater.
        /// </summary>
        public PrintHelper.PaperOrientation Orientation
        {
            get
            {
                var w = PointTopRight.x - PointLowLeft.x;
                var h = PointTopRight.y - PointLowLeft.y;
                return w > h ? PrintHelper.PaperOrientation.Landscape : PrintHelper.PaperOrientation.Portrait;
            }
        }

        public void SetWindow(OdGePoint3d pointLowLeft, OdGePoint3d pointTopRight)
        {
            PointLowLeft = pointLowLeft;
            PointTopRight = pointTopRight;
            IsValid = true;
        }
    }
}
