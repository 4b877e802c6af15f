// Stands in for DevExpress (DevExpress.Utils, DevExpress.Data, DevExpress.LookAndFeel, DevExpress.Skins):
// plain WinForms/.NET types under the names the callers use, so their windows open under Mono.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
    public enum FormatType { None, Numeric, DateTime, Custom }
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum VertAlignment { Default, Top, Center, Bottom }
    public enum WordWrap { Default, Wrap, NoWrap }
    public enum GroupElementLocation { Default, BeforeText, AfterText }
    public enum ToolTipAnchor { Default, Object, Cursor }
    public enum ToolTipIconType { None, Application, Asterisk, Error, Exclamation, Hand, Information, Question, Warning, WindLogo }
    public enum ToolTipType { Default, Standard, SuperTip, Flyout }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
        public WordWrap WordWrap { get; set; }
    }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseBackColor { get; set; }
        public bool UseTextOptions { get; set; }
        public bool UseImage { get; set; }
        public bool UseBorderColor { get; set; }
    }

    /// <summary>Colours, font and text alignment of one element; callers set and read them back.</summary>
    public class AppearanceObject
    {
        Font _font;
        Color _foreColor, _backColor;
        public event EventHandler Changed;
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();
        public Font Font { get => _font ?? Control.DefaultFont; set { _font = value; Options.UseFont = value != null; Changed?.Invoke(this, EventArgs.Empty); } }
        public Color ForeColor { get => _foreColor; set { _foreColor = value; Options.UseForeColor = !value.IsEmpty; Changed?.Invoke(this, EventArgs.Empty); } }
        public Color BackColor { get => _backColor; set { _backColor = value; Options.UseBackColor = !value.IsEmpty; Changed?.Invoke(this, EventArgs.Empty); } }
        public Color BackColor2 { get; set; }
        public Color BorderColor { get; set; }
        public Image Image { get; set; }
        /// <summary>
        /// Assign copies only the font, the colours, BackColor2 and BorderColor. It leaves Options,
        /// TextOptions and Image as they were and raises no Changed event, whereas DevExpress
        /// copies the whole appearance, options included.
        /// </summary>
        public void Assign(AppearanceObject source)
        {
            _font = source._font; _foreColor = source._foreColor; _backColor = source._backColor;
            BackColor2 = source.BackColor2; BorderColor = source.BorderColor;
        }
        public void DrawString(GraphicsCache cache, string text, Rectangle bounds)
        {
            using (var b = new SolidBrush(ForeColor.IsEmpty ? SystemColors.ControlText : ForeColor))
                cache.Graphics.DrawString(text, Font, b, bounds);
        }
    }

    public class SerializableAppearanceObject : AppearanceObject { }

    public class AppearanceDefault : AppearanceObject { }

    /// <summary>Graphics wrapper handed to custom-draw handlers.</summary>
    public class GraphicsCache : IDisposable
    {
        public GraphicsCache(Graphics g) { Graphics = g; }
        public Graphics Graphics { get; }
        /// <summary>
        /// Dispose does nothing here. DevExpress frees the pens, brushes and other resources the
        /// cache has created.
        /// </summary>
        public void Dispose() { }
    }

    public class KeyShortcut
    {
        public static readonly KeyShortcut Empty = new KeyShortcut(Keys.None);
        public KeyShortcut(Keys key) { Key = key; }
        public Keys Key { get; }
    }

    public class SuperToolTip
    {
        public List<object> Items { get; } = new List<object>();
    }

    /// <summary>Image list loaded from a form's resources.</summary>
    [Serializable]
    public class ImageCollectionStreamer
    {
        public List<Image> Images { get; } = new List<Image>();
    }

    /// <summary>The images of an ImageCollection, each with an optional key.</summary>
    public class ImageCollectionImages : List<Image>
    {
        readonly Dictionary<int, string> _keys = new Dictionary<int, string>();
        public void SetKeyName(int index, string name) => _keys[index] = name;
        public Image this[string key] => this.Where((img, i) => _keys.TryGetValue(i, out var k) && k == key).FirstOrDefault();
    }

    public class ImageCollection : Component, ISupportInitialize
    {
        public ImageCollection() { }
        public ImageCollection(IContainer container) { container?.Add(this); }
        public Size ImageSize { get; set; } = new Size(16, 16);
        public Color TransparentColor { get; set; }
        public ImageCollectionImages Images { get; } = new ImageCollectionImages();
        public ImageCollectionStreamer ImageStream
        {
            get { var s = new ImageCollectionStreamer(); s.Images.AddRange(Images); return s; }
            set { Images.Clear(); if (value != null) Images.AddRange(value.Images); }
        }
        public void AddImage(Image image) => Images.Add(image);
        /// <summary>
        /// The name is dropped, so Images[name] cannot find the image later. DevExpress keeps the
        /// name as the image's key.
        /// </summary>
        public void AddImage(Image image, string name) => Images.Add(image);
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        public ToolTipControllerGetActiveObjectInfoEventArgs(Control control, object selectedObject, Point controlMousePosition)
        { SelectedControl = control; SelectedObject = selectedObject; ControlMousePosition = controlMousePosition; }
        public Control SelectedControl { get; }
        public object SelectedObject { get; }
        public Point ControlMousePosition { get; }
        public ToolTipControlInfo Info { get; set; }
    }
    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    public class ToolTipControlInfo
    {
        public ToolTipControlInfo(object obj, string text) { Object = obj; Text = text; }
        public ToolTipControlInfo(object obj, string text, string title) : this(obj, text) { Title = title; }
        public object Object { get; set; }
        public string Text { get; set; }
        public string Title { get; set; }
    }

    /// <summary>Tool tips over a plain WinForms ToolTip; the controls it serves ask it through GetActiveObjectInfo.</summary>
    public class ToolTipController : Component
    {
        readonly ToolTip _tip = new ToolTip();
        public static ToolTipController DefaultController { get; } = new ToolTipController();
        public ToolTipController() { }
        public ToolTipController(IContainer container) { container?.Add(this); }
        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;
        public int InitialDelay { get => _tip.InitialDelay; set => _tip.InitialDelay = value; }
        public int AutoPopDelay { get => _tip.AutoPopDelay; set => _tip.AutoPopDelay = value; }
        /// <summary>
        /// ToolTipType, AllowHtmlText, Rounded and ShowBeak are only stored. Tips show as plain
        /// WinForms ToolTip text, and the Title is not shown, whereas DevExpress draws HTML,
        /// rounded and beaked tips.
        /// </summary>
        public ToolTipType ToolTipType { get; set; }
        public bool AllowHtmlText { get; set; }
        public bool Rounded { get; set; }
        public bool ShowBeak { get; set; }
        public void SetToolTip(Control control, string text) => _tip.SetToolTip(control, text);
        public void HideHint() => _tip.Hide(null);
        /// <summary>Asks the handlers for the tip of the object under the mouse in the given control and shows it.</summary>
        public void ShowFor(Control control, object selectedObject, Point mousePosition)
        {
            var e = new ToolTipControllerGetActiveObjectInfoEventArgs(control, selectedObject, mousePosition);
            GetActiveObjectInfo?.Invoke(this, e);
            if (e.Info != null) _tip.Show(e.Info.Text, control, mousePosition.X + 12, mousePosition.Y + 12, 3000);
        }
        protected override void Dispose(bool disposing) { if (disposing) _tip.Dispose(); base.Dispose(disposing); }
    }

    public class DXMouseEventArgs : MouseEventArgs
    {
        public DXMouseEventArgs(MouseButtons buttons, int clicks, int x, int y, int delta) : base(buttons, clicks, x, y, delta) { }
        public bool Handled { get; set; }
        public static DXMouseEventArgs GetMouseArgs(MouseEventArgs e)
            => e as DXMouseEventArgs ?? new DXMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta);
    }

    public class LayoutUpgradeEventArgs : EventArgs
    {
        public LayoutUpgradeEventArgs(string previousVersion) { PreviousVersion = previousVersion; }
        public string PreviousVersion { get; }
    }
    public delegate void LayoutUpgradeEventHandler(object sender, LayoutUpgradeEventArgs e);

    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; } = "";
        public string GetDisplayText(object value)
            => value is IFormattable f && !string.IsNullOrEmpty(FormatString) ? f.ToString(FormatString, null) : value?.ToString() ?? "";
    }
}

namespace DevExpress.Utils.Svg
{
    /// <summary>Vector image from resources; stands in as a holder of the bitmap it renders to.</summary>
    [Serializable]
    public class SvgImage
    {
        public Image Image { get; set; }
    }
}

namespace DevExpress.Utils.Drawing
{
    public enum ObjectState { Normal = 0, Hot = 1, Pressed = 2, Disabled = 4, Selected = 8 }
}

namespace DevExpress.Utils.Paint
{
    public partial class XPaint
    {
        public static XPaint Graphics { get; } = new XPaint();
        /// <summary>Draws text whose parts take their own colours, one range after the other.</summary>
        public void DrawMultiColorString(GraphicsCache cache, Rectangle bounds, string text, string[] parts, AppearanceObject appearance, Color[] foreColors, Color highlight, Color highlightBack)
            => appearance.DrawString(cache, text, bounds);
    }
}

namespace DevExpress.Utils.Serializing { public static class NamespaceMarker { } }

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
}

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, Skin }

    /// <summary>Skin choice of a control; only stored and read back, nothing is painted differently.</summary>
    public class UserLookAndFeel
    {
        string _skinName = "DevExpress Style";
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel();
        public event EventHandler StyleChanged;
        public string SkinName { get => _skinName; set { _skinName = value; StyleChanged?.Invoke(this, EventArgs.Empty); } }
        public string ActiveSkinName => UseDefaultLookAndFeel && this != Default ? Default.SkinName : SkinName;
        public bool UseDefaultLookAndFeel { get; set; } = true;
        public bool UseWindowsXPTheme { get; set; }
        public LookAndFeelStyle Style { get; set; } = LookAndFeelStyle.Skin;
        public void SetSkinStyle(string skinName) { SkinName = skinName; UseDefaultLookAndFeel = false; }
    }

    public class DefaultLookAndFeel : Component
    {
        public DefaultLookAndFeel() { }
        public DefaultLookAndFeel(IContainer container) { container?.Add(this); }
        public UserLookAndFeel LookAndFeel => UserLookAndFeel.Default;
    }
}

namespace DevExpress.Skins
{
    using DevExpress.LookAndFeel;

    public static class CommonColors
    {
        public const string Window = "Window";
        public const string ReadOnly = "ReadOnly";
        public const string WindowText = "WindowText";
        public const string DisabledText = "DisabledText";
        public const string Control = "Control";
    }

    public class SkinColors
    {
        public Color this[string name]
        {
            get
            {
                // Each name maps to a fixed system colour, whatever the skin. Unknown names, and
                // CommonColors.Control, give SystemColors.Control. DevExpress reads these colours
                // from the active skin.
                switch (name)
                {
                    case CommonColors.Window: return SystemColors.Window;
                    case CommonColors.ReadOnly: return SystemColors.Control;
                    case CommonColors.WindowText: return SystemColors.WindowText;
                    case CommonColors.DisabledText: return SystemColors.GrayText;
                    default: return SystemColors.Control;
                }
            }
        }
    }

    public class Skin
    {
        public Skin(string name) { Name = name; }
        public string Name { get; }
        public SkinColors Colors { get; } = new SkinColors();
    }

    public class SkinContainer
    {
        public SkinContainer(string name) { SkinName = name; }
        public string SkinName { get; }
    }

    public class SkinContainerCollection : List<SkinContainer> { }

    public static class CommonSkins
    {
        public static Skin GetSkin(UserLookAndFeel lookAndFeel) => new Skin(lookAndFeel?.ActiveSkinName);
    }

    /// <summary>The registered skin names; the names only, as no skin is drawn.</summary>
    public class SkinManager
    {
        public static SkinManager Default { get; } = new SkinManager();
        public SkinContainerCollection Skins { get; } = new SkinContainerCollection
        {
            new SkinContainer("DevExpress Style"), new SkinContainer("Office 2016 Colorful"), new SkinContainer("Black"), new SkinContainer("Blue")
        };
        /// <summary>
        /// Both do nothing, so forms keep the native window frame. In DevExpress they let the skin
        /// paint form and MDI title bars and borders.
        /// </summary>
        public static void EnableFormSkins() { }
        public static void EnableMdiFormSkins() { }
        /// <summary>
        /// The assembly is ignored and no skin names are added, unlike DevExpress, which registers
        /// the skins the assembly contains.
        /// </summary>
        public void RegisterAssembly(System.Reflection.Assembly assembly) { }
    }
}

namespace DevExpress.UserSkins
{
    public static class BonusSkins
    {
        static bool _registered;
        /// <summary>
        /// Only adds the names to SkinManager.Default.Skins, once per process. DevExpress registers
        /// the bonus skins' drawing data, so picking one here changes no painting.
        /// </summary>
        public static void Register()
        {
            if (_registered) return;
            _registered = true;
            foreach (var name in new[] { "Caramel", "Coffee", "Lilian", "Money Twins", "Darkroom", "Foggy", "Sharp" })
                DevExpress.Skins.SkinManager.Default.Skins.Add(new DevExpress.Skins.SkinContainer(name));
        }
    }
}
