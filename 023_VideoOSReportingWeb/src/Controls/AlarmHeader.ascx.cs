/*
 * Draws a report header with a timescale menu, a report type drop-down, and print and refresh
 * buttons. Page_Load builds one link per timescale from the current query string, highlights the
 * host page's scale, and fills the drop-down on the first request. The host page must derive from
 * BasePage, because this control reads AlarmTimescale and AlarmReportType from it. Choosing a
 * scale or report type reloads the same page with one query parameter replaced. Print returns the
 * page as a PDF download, and refresh clears the session's alarm cache and reloads.
 */
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using Syncfusion.HtmlConverter;
using Syncfusion.Pdf;
using VideoOS.Reporting.Web.Plugin.Business;
using VideoOS.Reporting.Web.Plugin.Business.Model;

namespace VideoOS.Reporting.Web.Controls
{
    public partial class AlarmHeader : UserControl
    {
        /// <summary>
        /// Every resource string this control loads uses this culture, so a host must set it before
        /// this control's Page_Load runs.
        /// </summary>
        public CultureInfo Culture { get; set; } = new CultureInfo("en-us");

        public string HeaderText { get; set; }
        public string HostName { get; set; }

        protected void Page_Load(object sender, EventArgs e)
        {
            Header6.Text = HeaderText;

            LabelSelectReportType.Text = HttpContext.GetGlobalResourceObject("AlarmStrings", "labelSelectReportType", Culture).ToString();

            // One parsed copy of the query is reused, and each step overwrites only
            // GraphTimeScale, so every link keeps all other parameters. For example,
            // ?SessionId=x&GraphTimeScale=Day produces a Week link ending in
            // ?SessionId=x&GraphTimeScale=Week. If GraphTimeScale is absent it is appended.
            NameValueCollection query = HttpUtility.ParseQueryString(Request.Url.Query);

            query["GraphTimeScale"] = AlarmTimescale.Day.ToString();
            LabelDay.Text = HttpContext.GetGlobalResourceObject("AlarmGlobal", "Day", Culture).ToString();
            hlDay.NavigateUrl = string.Format(CultureInfo.InvariantCulture, "{0}?{1}", Request.Url.AbsolutePath, query.ToString());

            query["GraphTimeScale"] = AlarmTimescale.Week.ToString();
            LabelWeek.Text = HttpContext.GetGlobalResourceObject("AlarmGlobal", "Week", Culture).ToString();
            hlWeek.NavigateUrl = string.Format(CultureInfo.InvariantCulture, "{0}?{1}", Request.Url.AbsolutePath, query.ToString());

            query["GraphTimeScale"] = AlarmTimescale.Month.ToString();
            LabelMonth.Text = HttpContext.GetGlobalResourceObject("AlarmGlobal", "Month", Culture).ToString();
            hlMonth.NavigateUrl = string.Format(CultureInfo.InvariantCulture, "{0}?{1}", Request.Url.AbsolutePath, query.ToString());

            query["GraphTimeScale"] = AlarmTimescale.SixMonth.ToString();
            LabelSixMonth.Text = HttpContext.GetGlobalResourceObject("AlarmGlobal", "SixMonth", Culture).ToString();
            hlSixMonth.NavigateUrl = string.Format(CultureInfo.InvariantCulture, "{0}?{1}", Request.Url.AbsolutePath, query.ToString());

            query["GraphTimeScale"] = AlarmTimescale.Year.ToString();
            LabelYear.Text = HttpContext.GetGlobalResourceObject("AlarmGlobal", "Year", Culture).ToString();
            hlYear.NavigateUrl = string.Format(CultureInfo.InvariantCulture, "{0}?{1}", Request.Url.AbsolutePath, query.ToString());

            // The cast throws InvalidCastException when the control sits on a page that does not
            // derive from BasePage.
            SetScale(((BasePage)Page).AlarmTimescale);

            LinkButtonPrint.ToolTip = HttpContext.GetGlobalResourceObject("Global", "TTPrintPDF", Culture).ToString();
            LinkButtonRefresh.ToolTip = HttpContext.GetGlobalResourceObject("Global", "TTRefresh", Culture).ToString();

            // Items are added only on the first request. On postbacks the list is expected to come
            // back from view state, so adding the items again would duplicate them.
            if (!IsPostBack)
            {
                // Each item's value is the enum name, which the change handler parses back with
                // Enum.TryParse.
                DropDownListReport.Items.Add(
                    new System.Web.UI.WebControls.ListItem(HttpContext.GetGlobalResourceObject("AlarmStrings", "ReportEmpty", Culture).ToString(),
                        AlarmReportType.Empty.ToString()));
                DropDownListReport.Items.Add(
                    new System.Web.UI.WebControls.ListItem(HttpContext.GetGlobalResourceObject("AlarmStrings", "ReportCategory", Culture).ToString(),
                        AlarmReportType.Category.ToString()));
                DropDownListReport.Items.Add(
                    new System.Web.UI.WebControls.ListItem(HttpContext.GetGlobalResourceObject("AlarmStrings", "ReportState", Culture).ToString(),
                        AlarmReportType.State.ToString()));
                DropDownListReport.Items.Add(
                    new System.Web.UI.WebControls.ListItem(HttpContext.GetGlobalResourceObject("AlarmStrings", "ReportPriority", Culture).ToString(),
                        AlarmReportType.Priority.ToString()));
                DropDownListReport.Items.Add(
                    new System.Web.UI.WebControls.ListItem(HttpContext.GetGlobalResourceObject("AlarmStrings", "ReportReasonCode", Culture).ToString(),
                        AlarmReportType.ReasonCode.ToString()));
                DropDownListReport.Items.Add(
                    new System.Web.UI.WebControls.ListItem(HttpContext.GetGlobalResourceObject("AlarmStrings", "ReportSite", Culture).ToString(),
                        AlarmReportType.Site.ToString()));
                DropDownListReport.Items.Add(
                    new System.Web.UI.WebControls.ListItem(HttpContext.GetGlobalResourceObject("AlarmStrings", "ReportResponseTime", Culture).ToString(),
                        AlarmReportType.ResponseTime.ToString()));

                // The value must match one of the names added above, because a value not in the
                // list makes SelectedValue throw.
                DropDownListReport.SelectedValue = ((BasePage)Page).AlarmReportType.ToString();
            }
        }

        /// <summary>
        /// Gives only the label for the given scale the MenuBlockSelected class and the other four
        /// MenuBlock. A value outside the five cases leaves the classes untouched.
        /// </summary>
        private void SetScale(AlarmTimescale scale)
        {
            switch (scale)
            {
                case AlarmTimescale.Day:
                    LabelDay.CssClass = "MenuBlockSelected ThemeAlignCenter";
                    LabelWeek.CssClass = "MenuBlock ThemeAlignCenter";
                    LabelMonth.CssClass = "MenuBlock ThemeAlignCenter";
                    LabelSixMonth.CssClass = "MenuBlock ThemeAlignCenter";
                    LabelYear.CssClass = "MenuBlock ThemeAlignCenter";
                    break;
                case AlarmTimescale.Week:
                    LabelDay.CssClass = "MenuBlock ThemeAlignCenter";
                    LabelWeek.CssClass = "MenuBlockSelected ThemeAlignCenter";
                    LabelMonth.CssClass = "MenuBlock ThemeAlignCenter";
                    LabelSixMonth.CssClass = "MenuBlock ThemeAlignCenter";
                    LabelYear.CssClass = "MenuBlock ThemeAlignCenter";
                    break;
                case AlarmTimescale.Month:
                    LabelDay.CssClass = "MenuBlock ThemeAlignCenter";
                    LabelWeek.CssClass = "MenuBlock ThemeAlignCenter";
                    LabelMonth.CssClass = "MenuBlockSelected ThemeAlignCenter";
                    LabelSixMonth.CssClass = "MenuBlock ThemeAlignCenter";
                    LabelYear.CssClass = "MenuBlock ThemeAlignCenter";
                    break;
                case AlarmTimescale.SixMonth:
                    LabelDay.CssClass = "MenuBlock ThemeAlignCenter";
                    LabelWeek.CssClass = "MenuBlock ThemeAlignCenter";
                    LabelMonth.CssClass = "MenuBlock ThemeAlignCenter";
                    LabelSixMonth.CssClass = "MenuBlockSelected ThemeAlignCenter";
                    LabelYear.CssClass = "MenuBlock ThemeAlignCenter";
                    break;
                case AlarmTimescale.Year:
                    LabelDay.CssClass = "MenuBlock ThemeAlignCenter";
                    LabelWeek.CssClass = "MenuBlock ThemeAlignCenter";
                    LabelMonth.CssClass = "MenuBlock ThemeAlignCenter";
                    LabelSixMonth.CssClass = "MenuBlock ThemeAlignCenter";
                    LabelYear.CssClass = "MenuBlockSelected ThemeAlignCenter";
                    break;
            }
        }

        /// <summary>
        /// Response.Redirect ends the request, so an unparsable value never reaches the code after
        /// this check.
        /// </summary>
        protected void DropDownListReport_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!Enum.TryParse(DropDownListReport.SelectedValue.ToString(), out AlarmReportType type))
            {
                Response.Redirect(string.Format(CultureInfo.InvariantCulture, "ErrorPage.aspx{0}", Request.Url.Query));
            }

            // Rebuilds the current URL with ReportType set to the chosen name and the other
            // parameters kept, so the page reloads for the new report.
            NameValueCollection query = HttpUtility.ParseQueryString(Request.Url.Query);
            query["ReportType"] = type.ToString();

            Response.Redirect(string.Format(CultureInfo.InvariantCulture, "{0}?{1}", Request.Url.AbsolutePath, query.ToString()));
        }

        protected void LinkButtonPrint_Click(object sender, EventArgs e)
        {
            // The converter loads the page URL as a separate request. The dark theme parameter is
            // switched to the light one, ignoring case, so the PDF is rendered with the light
            // theme.
            HtmlToPdfConverter pdfConverter = new HtmlToPdfConverter();

            using (PdfDocument document = pdfConverter.Convert(
                    Regex.Replace(Request.Url.ToString(), "ThemeType=Dark", "ThemeType=Light",
                                  RegexOptions.IgnoreCase)))
            {
                // Writes the PDF into the current response as Report.pdf, and the using block
                // disposes the document after it is closed.
                document.Save("Report.pdf", HttpContext.Current.Response, HttpReadType.Save);
                document.Close(true);
            }
        }

        protected void LinkButtonRefresh_Click(object sender, EventArgs e)
        {
            // Without a valid SessionId parameter nothing is cleared and the postback simply
            // re-renders the page. Otherwise the cache for that session is cleared before the same
            // URL is requested again.
            if (Guid.TryParse(Request.QueryString["SessionId"], out Guid sessionId))
            {
                AlarmProvider.ClearAlarmCache(sessionId);
                Response.Redirect(Request.Url.ToString());
            }
        }
    }
}
