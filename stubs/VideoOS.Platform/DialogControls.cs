// Stands in for the host SDK (VideoOS.Platform.UI.Controls): more of the client's dialog controls,
// as plain WPF controls (part 092's dialogs). No host styling.
using System.Windows.Controls;

namespace VideoOS.Platform.UI.Controls
{
    public partial class VideoOSDialogActionButtonPrimary
    {
        public string Text { get => Content as string; set => Content = value; }
    }

    public partial class VideoOSDialogActionButtonText
    {
        public string Text { get => Content as string; set => Content = value; }
        public VideoOSIconSourceBase IconSource { get; set; }
    }

    public partial class VideoOSTable
    {
        public enum SortDirections { Ascending, Descending }
    }

    public partial class VideoOSIconBuiltInSource
    {
        public enum Appearances { Default, Filled, Outlined, Highlighted }

        public Appearances Appearance { get; set; }
    }
}
