using System;
using System.Collections.Generic;
using System.Drawing;

namespace VideoOS.Plugins.AdaptiveView.Client
{
    /// <summary>
    /// The smallest near-square grid that holds the items, over the host's 1000 x 1000 view; the cells run row
    /// by row, and a grid may hold more cells than items.
    /// </summary>
    public class ViewLayoutManager : IViewLayoutManager
    {
        private const int ViewSize = 1000;

        public List<Rectangle> CreateViewLayout(int itemCount)
        {
            if (itemCount < 0) throw new ArgumentOutOfRangeException(nameof(itemCount));
            var columns = Math.Max(1, (int)Math.Ceiling(Math.Sqrt(itemCount)));
            var rows = Math.Max(1, (itemCount + columns - 1) / columns);
            var layout = new List<Rectangle>();
            for (var row = 0; row < rows; row++)
                for (var column = 0; column < columns; column++)
                    layout.Add(new Rectangle(column * ViewSize / columns, row * ViewSize / rows, ViewSize / columns, ViewSize / rows));
            return layout;
        }
    }
}
