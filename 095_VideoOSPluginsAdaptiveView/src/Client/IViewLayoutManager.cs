using System.Collections.Generic;
using System.Drawing;

namespace VideoOS.Plugins.AdaptiveView.Client
{
    /// <summary>
    /// Lays out a number of view items in the host's view coordinates.
    /// </summary>
    public interface IViewLayoutManager
    {
        List<Rectangle> CreateViewLayout(int itemCount);
    }
}
