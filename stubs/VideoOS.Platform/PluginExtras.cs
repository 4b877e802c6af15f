// Stands in for the host SDK: the few members the Sticky Notes and Healthcare plug-ins call beyond the rest of the
// stand-in (a log overload, the admin client's root-node control, the item picker's label and
// its start from the host's items, the message box's OK text, a built-in icon source).
using System;

namespace VideoOS.Platform
{
    public partial class EnvironmentManager
    {
        public virtual void Log(string nameOfClass, bool error, string where, string text, Exception exception)
        {
            Log(error, nameOfClass + "." + where, text, exception);
        }
    }

    public abstract partial class PluginDefinition
    {
        /// <summary>The control the admin client shows when the plug-in's top node is selected.</summary>
        public virtual System.Windows.Forms.UserControl GenerateUserControl() => null;
    }
}

namespace VideoOS.Platform.UI
{
    public partial class ItemPickerForm
    {
        /// <summary>The text above the picker's tree.</summary>
        public string TopLabel { get; set; }

        /// <summary>Offers the host's own items (the system tree) to pick from.</summary>
        public void Init() => Init(Configuration.Instance.GetItems());
    }
}

namespace VideoOS.Platform.UI.Controls
{
    public static partial class VideoOSMessageBox
    {
        public partial class Options
        {
            public string OKButtonText { get; set; }
        }
    }

    /// <summary>One of the client's built-in icons.</summary>
    public partial class VideoOSIconBuiltInSource : VideoOSIconSourceBase
    {
        public enum Icons { ArrowLeftPanel, ArrowRightPanel, BlankNoSelection, ErrorOrCriticalBreakingEvent, Done, Up, Down }

        public Icons Icon { get; set; }

        public override bool Equals(object obj) => obj is VideoOSIconBuiltInSource other && other.Icon == Icon;
        public override int GetHashCode() => Icon.GetHashCode();
    }
}
