// Stands in for the host SDK: the admin client's built-in item images (VideoOS.Platform.UI.Util) and an item's icon, asked for by part 038.
// The host has no image set of its own here: the list is empty and an item has no icon.
using System.Drawing;
using System.Windows.Forms;

namespace VideoOS.Platform.UI
{
    public static class Util
    {
        public static ImageList ImageList { get; } = new ImageList();

        /// <summary> Index of the built-in image of an item's kind in ImageList; -1 when the host has none. </summary>
        public static int BuiltInItemToImageIndex(Item item) => -1;
    }

    public static class ItemIconExtensions
    {
        /// <summary> The item's icon with its state overlay; null when the item has no icon. </summary>
        public static Image IconWithOverlay(this Item item) => null;
    }
}
