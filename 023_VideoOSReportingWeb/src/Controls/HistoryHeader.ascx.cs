// The site's history page header (its .ascx and code-behind are missing from the part), written from its callers
// (the History*.aspx pages): the header text, and links that open the same page again for a day, week or month
// (the Timescale query parameter BasePage reads), keeping the other parameters.
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace VideoOS.Reporting.Web.Controls
{
    public partial class HistoryHeader : UserControl
    {
        private readonly Label _header = new Label();

        public string HeaderText { get; set; }

        public string HostName { get; set; }

        public CultureInfo Culture { get; set; } = new CultureInfo("en-us");

        protected override void CreateChildControls()
        {
            Controls.Add(_header);
            foreach (var scale in new[] { "Day", "Week", "Month" })
            {
                Controls.Add(new HyperLink
                {
                    Text = HttpContext.GetGlobalResourceObject("Global", "lbl" + scale, Culture)?.ToString() ?? scale,
                    NavigateUrl = TimescaleUrl(Request.Url.PathAndQuery, scale)
                });
            }
        }

        protected override void OnPreRender(System.EventArgs e)
        {
            _header.Text = HeaderText;
            _header.ToolTip = HostName;
            base.OnPreRender(e);
        }

        /// <summary>The given page address with its Timescale parameter set to the given scale.</summary>
        public static string TimescaleUrl(string pathAndQuery, string scale)
        {
            int q = pathAndQuery.IndexOf('?');
            var query = HttpUtility.ParseQueryString(q < 0 ? string.Empty : pathAndQuery.Substring(q + 1));
            query["Timescale"] = scale;
            return (q < 0 ? pathAndQuery : pathAndQuery.Substring(0, q)) + "?" + query;
        }
    }
}
