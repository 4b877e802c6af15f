// Stands in for the host SDK (VideoOS.Platform.Client and ClientControl): the desktop client's plug-in points
// (view items, toolbar plug-ins, options pages, themes) as plain WinForms/WPF bases. No video is rendered.
using System;
using System.Collections.Generic;
using System.Drawing;
using VideoOS.Platform.Client;

namespace VideoOS.Platform
{
    public class ClientControl
    {
        private static ClientControl _instance;
        public static ClientControl Instance { get => _instance ?? (_instance = new ClientControl()); set => _instance = value; }

        public static readonly Guid LiveBuildInWorkSpaceId = new Guid("1A4C1F8E-2B12-4C8B-9F1E-0C1D5E2B0001");
        public static readonly Guid PlaybackBuildInWorkSpaceId = new Guid("1A4C1F8E-2B12-4C8B-9F1E-0C1D5E2B0002");

        public Theme Theme { get; set; } = new Theme();
        public TimeZoneInfo SelectedTimeZoneInfo { get; set; } = TimeZoneInfo.Local;
        // Kept as object so that the class also loads where WPF is missing (Mono).
        private object _flowDirection;
        public System.Windows.FlowDirection FlowDirection { get => _flowDirection is System.Windows.FlowDirection f ? f : System.Windows.FlowDirection.LeftToRight; set => _flowDirection = value; }

        public delegate void NewImageViewerControlHandler(ImageViewerAddOn imageViewerAddOn);
        public event NewImageViewerControlHandler NewImageViewerControlEvent;

        /// <summary>Called by the host when it opens an image viewer.</summary>
        public void OnNewImageViewerControl(ImageViewerAddOn addOn) => NewImageViewerControlEvent?.Invoke(addOn);

        /// <summary>Gives a WinForms control and its children the current theme's colours.</summary>
        public void RegisterUIControlForAutoTheming(object control)
        {
            if (!(control is System.Windows.Forms.Control winForms)) return;
            winForms.BackColor = Theme.BackgroundColor;
            winForms.ForeColor = Theme.TextColor;
            foreach (System.Windows.Forms.Control child in winForms.Controls) RegisterUIControlForAutoTheming(child);
        }
        public void ShowHelp(System.Windows.Forms.Control control, string topicId) { }
        public void ShowHelp(System.Windows.Forms.Control control, int topicId) { }

        public ViewControl GenerateViewControl(List<ViewControlItem> items, params object[] options) => new ViewControl(items);
    }
}

namespace VideoOS.Platform.Client
{
    public enum ThemeType { Dark, Light }

    public class Theme
    {
        public ThemeType ThemeType { get; set; } = ThemeType.Dark;
        public Color BackgroundColor { get; set; } = Color.FromArgb(40, 40, 40);
        public Color TextColor { get; set; } = Color.White;
    }

    public enum WorkSpaceState { Normal, Setup }
    public enum NavigationType { Forward, ForwardNavigation, BackwardNavigation, WizardCancellation }
    public enum ImageViewerType { Standard, SmartView, Unknown }
    public enum ToolbarPluginType { Action, UserControl }
    public enum ToolbarPluginOverflowMode { AsNeeded, Always, Never }

    public static class ViewAndLayoutItem
    {
        public static readonly Guid CameraBuiltinId = new Guid("2D0C9E0A-0B3E-4E6A-9A5B-3B5C9D5B0001");
        public static readonly Guid HotspotBuiltinId = new Guid("2D0C9E0A-0B3E-4E6A-9A5B-3B5C9D5B0002");
    }

    public class PlaybackCommandData
    {
        public string Command { get; set; }
        public DateTime DateTime { get; set; }
        public double Speed { get; set; }
    }

    public abstract class ViewControlItem
    {
        protected ViewControlItem(int position) { Position = position; }
        public int Position { get; }
    }

    public partial class ViewControl
    {
        public ViewControl(List<ViewControlItem> items) { Items = items ?? new List<ViewControlItem>(); }
        public List<ViewControlItem> Items { get; set; }
    }

    /// <summary>The handle a plug-in gets for one image viewer (a camera tile) in the client.</summary>
    public partial class ImageViewerAddOn
    {
        public FQID CameraFQID { get; set; }
        public string CameraName { get; set; }
        public ImageViewerType ImageViewerType { get; set; }
        public bool InLiveMode { get; set; } = true;
        public Size Size { get; set; }
        public FQID PlaybackControllerFQID { get; set; }
        public event EventHandler CloseEvent;
        public event EventHandler StartLiveEvent;
        public event EventHandler StopLiveEvent;
        public event EventHandler PropertyChangedEvent;
        public event EventHandler UserControlSizeOrLocationChangedEvent;
        private readonly Dictionary<Guid, object> _overlays = new Dictionary<Guid, object>();
        /// <summary>
        /// This stub only files the elements under a new id and ignores renderParameters, so
        /// nothing is drawn; the SDK shows the elements over the viewer's video.
        /// </summary>
        public Guid ActiveElementsOverlayAdd(object elements, object renderParameters) { var id = Guid.NewGuid(); _overlays[id] = elements; return id; }
        public void ActiveElementsOverlayRemove(Guid id) { _overlays.Remove(id); }
        public void Close() => CloseEvent?.Invoke(this, EventArgs.Empty);
        public void StartLive() => StartLiveEvent?.Invoke(this, EventArgs.Empty);
        public void StopLive() => StopLiveEvent?.Invoke(this, EventArgs.Empty);
    }

    public abstract partial class ViewItemManager
    {
        public virtual void PropertiesLoaded() { }
        public virtual ViewItemWpfUserControl GenerateViewItemWpfUserControl() => null;
        public virtual ViewItemUserControl GenerateViewItemUserControl() => null;
        public virtual PropertiesUserControl GeneratePropertiesUserControl() => null;
        public virtual IEnumerable<FQID> RelatedCameraIds => new List<FQID>();
        private readonly Dictionary<string, string> _properties = new Dictionary<string, string>();
        public string GetProperty(string key) => _properties.TryGetValue(key, out var v) ? v : null;
        public void SetProperty(string key, string value) { _properties[key] = value; }
        /// <summary>
        /// Saving here only raises PropertyChangedEvent, and the values stay in this manager's
        /// in-memory dictionary; the SDK also stores the properties with the view item's
        /// configuration.
        /// </summary>
        public void SaveProperties() => PropertyChangedEvent?.Invoke(this, EventArgs.Empty);
    }

    public abstract class ViewItemPlugin
    {
        public abstract Guid Id { get; }
        public abstract string Name { get; }
        public virtual Image Icon => null;
        public abstract void Init();
        public abstract void Close();
        public abstract ViewItemManager GenerateViewItemManager();
        internal virtual bool PreventInclusion => false;
        public virtual bool HideSetupItem => false;
    }

    public class ViewItemToolbarPlaceDefinition
    {
        public List<Guid> ViewItemIds { get; set; } = new List<Guid>();
        public List<Guid> WorkSpaceIds { get; set; } = new List<Guid>();
        public List<WorkSpaceState> WorkSpaceStates { get; set; } = new List<WorkSpaceState>();
    }

    public abstract class ViewItemToolbarPlugin
    {
        public abstract Guid Id { get; }
        public abstract string Name { get; }
        public virtual ToolbarPluginOverflowMode ToolbarPluginOverflowMode => ToolbarPluginOverflowMode.AsNeeded;
        public virtual ToolbarPluginType ToolbarPluginType => ToolbarPluginType.Action;
        public ViewItemToolbarPlaceDefinition ViewItemToolbarPlaceDefinition { get; } = new ViewItemToolbarPlaceDefinition();
        public abstract void Init();
        public abstract void Close();
        public abstract ViewItemToolbarPluginInstance GenerateViewItemToolbarPluginInstance();
    }

    public abstract partial class ViewItemToolbarPluginInstance
    {
        public Item ViewItemInstance { get; private set; }
        public Item Window { get; private set; }
        public virtual string Title { get; set; }
        public virtual string Tooltip { get; set; }
        public virtual bool Enabled { get; set; } = true;
        public virtual bool Visible { get; set; } = true;
        public virtual Image Icon { get; set; }
        public virtual void Init(Item viewItemInstance, Item window) { ViewItemInstance = viewItemInstance; Window = window; }
        public abstract void Close();
        public virtual void Activate() { }
        public virtual ToolbarPluginWpfUserControl GenerateWpfUserControl() => null;
        public event EventHandler TitleChanged;
        protected void OnTitleChanged() => TitleChanged?.Invoke(this, EventArgs.Empty);
    }

    public abstract class WorkSpaceToolbarPlugin
    {
        public abstract Guid Id { get; }
        public abstract string Name { get; }
        public abstract void Init();
        public abstract void Close();
    }

    public abstract class ToolsOptionsDialogPlugin
    {
        public abstract Guid Id { get; }
        public abstract string Name { get; }
        public abstract void Init();
        public abstract void Close();
        public virtual System.Windows.Forms.UserControl GenerateUserControl() => null;
        public virtual bool SaveChanges() => true;
    }

    public abstract class OptionsDialogPlugin : ToolsOptionsDialogPlugin { }

    /// <summary>WPF base of a view item's content in the client.</summary>
    public partial class ViewItemWpfUserControl : System.Windows.Controls.UserControl
    {
        public virtual void Init() { }
        public virtual void Close() { }
        public virtual bool Selectable => false;
        public virtual bool Maximizable => false;
        public virtual bool ShowToolbar => true;
        public virtual void Selected() { }
        public virtual void Deselected() { }
    }

    /// <summary>WinForms base of a view item's content in the client.</summary>
    public class ViewItemUserControl : System.Windows.Forms.UserControl
    {
        public virtual void Init() { }
        public virtual void Close() { }
    }

    public class PropertiesUserControl : System.Windows.Forms.UserControl
    {
        public virtual void Init() { }
        public virtual void Close() { }
    }

    /// <summary>WPF base of a toolbar plug-in's control.</summary>
    public class ToolbarPluginWpfUserControl : System.Windows.Controls.UserControl
    {
        public virtual void Init() { }
        public virtual void Close() { }
    }
}
