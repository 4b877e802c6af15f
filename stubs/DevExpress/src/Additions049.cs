// Stand-in for DevExpress WinForms members that part 049 (WelveDex) calls, over plain WinForms; see XtraEditors.cs.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public partial class FormIconOptions { public Icon Icon { get; set; } }
    public partial class MarqueeProgressBarControl { public object EditValue { get; set; } }
    public partial class MemoEdit { public void ScrollToCaret() => TextBox?.ScrollToCaret(); }
    public partial class CheckEdit { public void Toggle() => Checked = !Checked; }
}

namespace DevExpress.XtraEditors.Repository
{
    public class CheckBoxOptions { public Controls.CheckBoxStyle Style { get; set; } }
    public class CheckEditImageOptions { public Image ImageChecked { get; set; } public Image ImageUnchecked { get; set; } }
    public partial class RepositoryItemCheckEdit { public CheckEditImageOptions ImageOptions { get; } = new CheckEditImageOptions(); }
    public partial class RepositoryItemCheckedComboBoxEdit { public bool AllowMultiSelect { get; set; } }
}

namespace DevExpress.XtraBars.Docking { public partial class DockPanel { public void Register(DockManager manager) => DockManager = manager; } }
namespace DevExpress.XtraBars.Ribbon { public partial class RibbonControl { public bool AutoSizeItems { get; set; } } }
namespace DevExpress.XtraTreeList { public partial class TreeListOptionsFind { public bool ClearFindOnClose { get; set; } } }
namespace DevExpress.XtraTreeList.Columns { public partial class TreeListColumn { public SortOrder SortOrder { get; set; } } }

namespace DevExpress.XtraTreeList.Data
{
    /// <summary>The tree list's name for the unbound column types: the same values as DevExpress.Data's.</summary>
    public static class UnboundColumnType { public const DevExpress.Data.UnboundColumnType String = DevExpress.Data.UnboundColumnType.String; }
}

namespace DevExpress.XtraWaitForm
{
    /// <summary>A wait form whose caption and description the splash screen manager sets.</summary>
    public class WaitForm : XtraEditors.XtraForm
    {
        public virtual void SetCaption(string caption) { }
        public virtual void SetDescription(string description) { }
    }
}

namespace DevExpress.XtraSplashScreen
{
    public static partial class SplashScreenManager
    {
        /// <summary>The manager of the open splash form; null when none is open.</summary>
        public static Manager Default => _form != null && !_form.IsDisposed ? new Manager() : null;
        public static void ShowForm(Form parentForm, System.Type splashFormType, bool useFadeIn, bool useFadeOut) => ShowForm(parentForm, splashFormType, useFadeIn, useFadeOut, false);
        public class Manager
        {
            public bool IsSplashFormVisible => SplashScreenManager.IsSplashFormVisible;
            public void SetWaitFormCaption(string caption) => (_form as XtraWaitForm.WaitForm)?.SetCaption(caption);
            public void SetWaitFormDescription(string description) => (_form as XtraWaitForm.WaitForm)?.SetDescription(description);
        }
    }
}

namespace DevExpress.Utils.Paint
{
    public partial class XPaint
    {
        /// <summary>Draws the text; the part to highlight is not marked in this stand-in.</summary>
        public void DrawMultiColorString(GraphicsCache cache, Rectangle bounds, string text, string highlightText, AppearanceObject appearance, Color foreColor, Color highlightBackColor, bool matchCase, int startIndex)
            => appearance.DrawString(cache, text, bounds);
    }
}
