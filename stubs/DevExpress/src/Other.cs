// Stands in for DevExpress.XtraTab, DevExpress.XtraSplashScreen, DevExpress.XtraLayout and DevExpress.XtraPrinting:
// tabs are a TabControl, the splash screen is a borderless form shown while the main form loads.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace DevExpress.XtraTab
{
    public class XtraTabPage : TabPage
    {
        public AppearanceObject Appearance2 { get; } = new AppearanceObject();
        /// <summary>
        /// Only stored: false leaves the tab shown, while DevExpress hides it.
        /// </summary>
        public bool PageVisible { get; set; } = true;
        public bool PageEnabled { get => Enabled; set => Enabled = value; }
        public ImageOptions ImageOptions { get; } = new ImageOptions();
    }

    public class XtraTabControl : TabControl, ISupportInitialize
    {
        public XtraTabPage SelectedTabPage { get => SelectedTab as XtraTabPage; set => SelectedTab = value; }
        public int SelectedTabPageIndex { get => SelectedIndex; set => SelectedIndex = value; }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public event TabPageChangedEventHandler SelectedPageChanged;
        public XtraTabPageCollection2 TabPages2 => null;
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            // PrevPage is always null in this stub, while DevExpress passes the page that was
            // selected before.
            SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(null, SelectedTabPage));
        }
        public void BeginInit() { }
        public void EndInit() { }
    }
    public class XtraTabPageCollection2 { }
    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page) { PrevPage = prevPage; Page = page; }
        public XtraTabPage PrevPage { get; }
        public XtraTabPage Page { get; }
    }
    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);
}

namespace DevExpress.XtraSplashScreen
{
    public enum ShowMode { Form, Image }

    public class SplashImageOptions
    {
        public Image Image { get; set; }
        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
    }

    /// <summary>A borderless centred form that shows its image.</summary>
    public class SplashScreen : XtraForm
    {
        public SplashScreen() { FormBorderStyle = FormBorderStyle.None; StartPosition = FormStartPosition.CenterScreen; ShowInTaskbar = false; }
        public ShowMode ShowMode { get; set; }
        public SplashImageOptions SplashImageOptions { get; } = new SplashImageOptions();
        public bool AllowControlsInImageMode { get; set; }
        protected override void OnLoad(EventArgs e)
        {
            if (SplashImageOptions.Image != null)
            {
                BackgroundImage = SplashImageOptions.Image;
                if (ShowMode == ShowMode.Image) ClientSize = SplashImageOptions.Image.Size;
            }
            base.OnLoad(e);
        }
        public virtual void ProcessCommand(Enum cmd, object arg) { }
    }

    /// <summary>Shows one splash form at a time and closes it when asked.</summary>
    public static partial class SplashScreenManager
    {
        static Form _form;
        public static bool IsSplashFormVisible => _form != null && _form.Visible;
        /// <summary>
        /// Fades are ignored, and the form runs on the calling thread rather than on its own thread
        /// as in DevExpress. So while the caller is busy, it repaints only through this Refresh.
        /// </summary>
        public static void ShowForm(Form parentForm, Type splashFormType, bool useFadeIn, bool useFadeOut, bool throwExceptionIfAlreadyOpened)
        {
            if (_form != null && !_form.IsDisposed)
            {
                if (throwExceptionIfAlreadyOpened) throw new InvalidOperationException("Splash Form has already been opened.");
                return;
            }
            _form = (Form)Activator.CreateInstance(splashFormType);
            _form.Owner = parentForm != null && parentForm.IsHandleCreated ? parentForm : null;
            _form.Show();
            _form.Refresh();
        }
        public static void ShowForm(Type splashFormType) => ShowForm(null, splashFormType, false, false, false);
        public static void CloseForm() => CloseForm(false, 0, null);
        public static void CloseForm(bool throwExceptionIfAlreadyClosed) => CloseForm(throwExceptionIfAlreadyClosed, 0, null);
        public static void CloseForm(bool throwExceptionIfAlreadyClosed, int closingDelay, Form parentForm)
        {
            if (_form == null || _form.IsDisposed)
            {
                if (throwExceptionIfAlreadyClosed) throw new InvalidOperationException("Splash Form has already been closed.");
                return;
            }
            var f = _form;
            _form = null;
            if (f.InvokeRequired) f.BeginInvoke(new Action(f.Close)); else f.Close();
            parentForm?.Activate();
        }
        public static void SendCommand(Enum cmd, object arg) => (_form as SplashScreen)?.ProcessCommand(cmd, arg);
    }
}

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public enum ErrorType { None, Default, Information, Warning, Critical, User1 }

    /// <summary>Error marks beside editors, over the WinForms ErrorProvider.</summary>
    public class DXErrorProvider : ErrorProvider
    {
        public DXErrorProvider() { }
        public DXErrorProvider(IContainer container) : base(container) { }
        /// <summary>
        /// ErrorType is dropped, so all marks share one icon, where DevExpress shows one per type.
        /// </summary>
        public void SetError(Control control, string text, ErrorType type) => SetError(control, text);
        public bool HasErrors { get; private set; }
        /// <summary>
        /// HasErrors follows only the latest call. Clearing one control gives false while others
        /// still have errors, whereas DevExpress checks every control.
        /// </summary>
        public new void SetError(Control control, string text) { base.SetError(control, text); HasErrors = !string.IsNullOrEmpty(text); }
        public void ClearErrors() { HasErrors = false; Clear(); }
    }
}

// Namespaces the callers import without using a type from them; each holds a marker so the import resolves.
namespace DevExpress.XtraLayout { public static class NamespaceMarker { } }
namespace DevExpress.XtraPrinting { public static class NamespaceMarker { } }
namespace DevExpress.XtraEditors.ViewInfo { public static class NamespaceMarker { } }
namespace DevExpress.XtraEditors.Container { public static class NamespaceMarker { } }
