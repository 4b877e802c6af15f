/*
 * Shows the localized error message for redirects from report pages, taking culture and theme from
 * the same query parameters as those pages and choosing the message from the Error parameter.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace VideoOS.Reporting.Web
{
    public class ErrorPage : Page
    {
        protected HtmlGenericControl h1ErrorHeader;
        protected Label LabelErrorText;

        protected CultureInfo culture = new CultureInfo("en-us");

        /// <summary>
        /// The theme must be set during PreInit; the culture and theme defaults match the report
        /// pages (en-us, Light).
        /// </summary>
        protected void Page_PreInit(object sender, EventArgs e)
        {
            culture = new CultureInfo(Request.QueryString["Culture"] ?? "en-us");

            switch (Request.QueryString["ThemeType"]?.ToString().ToUpperInvariant())
            {
                case "DARK":
                    Page.Theme = "Dark";
                    break;
                case "LIGHT":
                default:
                    Page.Theme = "Light";
                    break;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            h1ErrorHeader.InnerText = HttpContext.GetGlobalResourceObject("ErrorPage", "ErrorHeader", culture).ToString();

            // Only UNAUTHORIZED gets its own message; MissingParameter, InvalidTimeZone, a missing
            // Error and any other value share the general system-error text.
            switch (Request.QueryString["Error"]?.ToString().ToUpperInvariant())
            {
                case "UNAUTHORIZED":
                    LabelErrorText.Text = string.Format(CultureInfo.InvariantCulture, "{0} {1}", HttpContext.GetGlobalResourceObject("ErrorPage", "ErrorDescription", culture).ToString(), HttpContext.GetGlobalResourceObject("AlarmErrorMessages", "ErrorMsg7", culture).ToString());
                    break;
                case "MISSINGPARAMETER":
                case "INVALIDTIMEZONE":
                default:
                    LabelErrorText.Text = string.Format(CultureInfo.InvariantCulture, "{0} {1}", HttpContext.GetGlobalResourceObject("ErrorPage", "ErrorDescription", culture).ToString(), HttpContext.GetGlobalResourceObject("ErrorPage", "GeneralError_SystemError", culture).ToString());
                    break;                
            }
        }
    }
}
