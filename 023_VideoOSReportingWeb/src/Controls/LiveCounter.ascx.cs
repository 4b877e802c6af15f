// The site's live counter control (its .ascx and code-behind are missing from the part), written from its callers
// (RecordingServerReport, ServerReport, FailoverServerReport): a title, a percentage bar with the value's text, and
// a warning look when the value crosses the page's threshold in the given direction or the reading failed.
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace VideoOS.Reporting.Web.Controls
{
    /// <summary>Which side of the warning threshold is bad for a counter.</summary>
    public enum WarningCriteria
    {
        None,
        Above,
        Below
    }

    public partial class LiveCounter : UserControl
    {
        /// <summary>Percent past which (Above) or under which (Below) the counter warns.</summary>
        public const float WarningAbovePercent = 80f;
        public const float WarningBelowPercent = 20f;

        private readonly Label _title = new Label();
        private readonly Panel _bar = new Panel();
        private readonly Label _value = new Label();

        public string Title { get; set; }

        public string ErrorText { get; set; }

        public bool Warning { get; private set; }

        public string ValueText => _value.Text;

        protected override void CreateChildControls()
        {
            Controls.Add(_title);
            Controls.Add(_bar);
            Controls.Add(_value);
        }

        public void Refresh(float valueInPercent, string text, bool error, WarningCriteria criteria)
        {
            _title.Text = Title;
            if (error)
            {
                Warning = true;
                _value.Text = ErrorText;
                _bar.Width = System.Web.UI.WebControls.Unit.Percentage(0);
                return;
            }
            Warning = (criteria == WarningCriteria.Above && valueInPercent > WarningAbovePercent)
                      || (criteria == WarningCriteria.Below && valueInPercent < WarningBelowPercent);
            _value.Text = text;
            _bar.Width = System.Web.UI.WebControls.Unit.Percentage(System.Math.Max(0, System.Math.Min(100, valueInPercent)));
            _bar.CssClass = Warning ? "LiveCounterWarning" : "LiveCounterBar";
            _bar.ToolTip = valueInPercent.ToString("0", CultureInfo.InvariantCulture) + "%";
        }
    }
}
