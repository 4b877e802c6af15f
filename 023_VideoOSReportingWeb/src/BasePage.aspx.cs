/*
 * Serves as the common base for report pages. Before controls are built, it picks the culture and
 * theme from the query string, builds a normalized query string and resolves the requested time
 * zone. It then authenticates the user token and checks a read permission. Any failure redirects
 * to ErrorPage.aspx with an error code followed by the normalized parameters. Derived pages use
 * the protected fields for localization and links, can override the three security properties to
 * check other permissions, and read the public members to turn further query parameters into
 * report settings with defaults.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Web;
using System.Web.UI;
using VideoOS.Reporting.Web.Plugin.Business;
using VideoOS.Reporting.Web.Plugin.Business.Model;
using VideoOS.Management.Common;
using VideoOS.Reporting.Web.Plugin.Live;
using VideoOS.Reporting.Web.Plugin.Settings;

namespace VideoOS.Reporting.Web
{
    public class BasePage : Page
    {
        /// <summary>
        /// Normalized query string starting with '?', built in Page_PreInit; redirects replace its
        /// '?' with '&amp;' to append it after the Error parameter, and derived pages reuse it in
        /// links.
        /// </summary>
        protected string _queryString = string.Empty;
        protected string _userToken;
        protected CultureInfo _culture;
        protected TimeZoneInfo _timeZoneInfo;
        /// <summary>
        /// UTC offset of the requested time zone at the server's current time; the TimeZoneInfo
        /// property displays it.
        /// </summary>
        protected TimeSpan _offset;

        /// <summary>
        /// Page.Theme can only be assigned up to PreInit, which is why theme and culture are
        /// resolved here; a missing Culture falls back to en-us.
        /// </summary>
        protected void Page_PreInit(object sender, EventArgs e)
        {
            _culture = new CultureInfo(Request.QueryString["Culture"] ?? "en-us");

            ((BaseMaster)Master).ErrorHeaderText = HttpContext.GetGlobalResourceObject("ErrorPage", "ErrorHeader", _culture).ToString();

            // Matching is case-insensitive, and any value other than DARK, including a missing
            // one, gives the Light theme.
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

            // Example: ThemeType=dark and Culture=de-de give
            // "?ThemeType=Dark&Culture=de-DE&Id=...", with canonical theme and culture names; only
            // UserToken is URL-encoded.
            _queryString = string.Format(CultureInfo.InvariantCulture, "?ThemeType={0}&Culture={1}&Id={2}&TimeZone={3}&UserToken={4}&GraphTimeScale={5}",
                Page.Theme,
                _culture.Name,
                Request.QueryString["Id"],
                Request.QueryString["TimeZone"],
                Server.UrlEncode(Request.QueryString["UserToken"]),
                Request.QueryString["GraphTimeScale"]
            );

            try
            {
                // A missing or unrecognized TimeZone id makes this throw, and the general catch
                // turns that into an InvalidTimeZone redirect.
                _timeZoneInfo = System.TimeZoneInfo.FindSystemTimeZoneById(Request.QueryString["TimeZone"]);
                _offset = _timeZoneInfo.GetUtcOffset(DateTime.Now);

                // When the settings require secure access, a non-HTTPS request is sent to the
                // Unauthorized error.
                if (ConfigSettings.Secure && !Request.IsSecureConnection)
                {
                    Response.Redirect(string.Format(CultureInfo.InvariantCulture, "ErrorPage.aspx?Error=Unauthorized{0}", _queryString.Replace("?", "&")));
                }
            }
            catch (ThreadAbortException)
            {
                // Response.Redirect ends the request by throwing ThreadAbortException; rethrowing
                // it stops the catch below from replacing an intended redirect with the
                // InvalidTimeZone one.
                throw;
            }
            catch
            {
                Response.Redirect(string.Format(CultureInfo.InvariantCulture, "ErrorPage.aspx?Error=InvalidTimeZone{0}", _queryString.Replace("?", "&")));
            }
        }

        /// <summary>
        /// Runs after Page_PreInit, so _queryString is already built for the redirect URLs.
        /// </summary>
        protected void Page_Init(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(Request.QueryString["UserToken"]))
            {
                Response.Redirect(string.Format(CultureInfo.InvariantCulture, "ErrorPage.aspx?Error=Unauthorized{0}", _queryString.Replace("?", "&")));
            }
            else
            {
                _userToken = Request.QueryString["UserToken"];
            }

            IdentityTokenInfo authenticatedIdentity = ReportSecurity.AuthenticateToken(_userToken);
            // The identity must authenticate and also be allowed to read the object given by the
            // three virtual properties; failing either check redirects with Unauthorized.
            if ((authenticatedIdentity == null) || (!ReportSecurity.AuthorizedToRead(authenticatedIdentity, NamespaceIdentifier, SecurityAction, SecurityObject)))
            {
                Response.Redirect(string.Format(CultureInfo.InvariantCulture, "ErrorPage.aspx?Error=Unauthorized{0}", _queryString.Replace("?", "&")));
            }
        }

        /// <summary>
        /// Inputs to the permission check that pages can override; by default a page requires
        /// GENERIC_READ on "/" in the SystemMonitor namespace.
        /// </summary>
        protected virtual string NamespaceIdentifier
        {
            get { return SecurityNamespaceIdentifier.SystemMonitor.ToString(); }
        }

        protected virtual string SecurityAction
        {
            get { return "GENERIC_READ"; }
        }

        protected virtual string SecurityObject
        {
            get { return "/"; }
        }

        public string TimeZoneInfo
        {
            get
            {
                // Produces "<TimeZoneText> GMT-05 <TimeHours>" for a -5 hour offset; the "+00;-00"
                // format gives "+00" for zero and a minus sign for negative offsets.
                return string.Format(CultureInfo.InvariantCulture, "{0} GMT{1} {2}",
                    HttpContext.GetGlobalResourceObject("Global", "TimeZoneText", _culture).ToString(),
                    _offset.TotalHours.ToString("+00;-00", _culture),
                    HttpContext.GetGlobalResourceObject("Global", "TimeHours", _culture).ToString());
            }
        }

        public Timescale Timescale
        {
            get
            {
                // Case-insensitive; a missing or unknown GraphTimeScale falls back to Week.
                switch (Request.QueryString["GraphTimeScale"]?.ToString().ToUpperInvariant())
                {
                    case "DAY":
                        return Timescale.Day;
                    case "MONTH":
                        return Timescale.Month;
                    case "WEEK":
                    default:
                        return Timescale.Week;
                }
            }
        }

        public AlarmTimescale AlarmTimescale
        {
            get
            {
                // Reads the same parameter as Timescale but also accepts SIXMONTH and YEAR; the
                // fallback is still Week.
                switch (Request.QueryString["GraphTimeScale"]?.ToString().ToUpperInvariant())
                {
                    case "DAY":
                        return AlarmTimescale.Day;
                    case "MONTH":
                        return AlarmTimescale.Month;
                    case "SIXMONTH":
                        return AlarmTimescale.SixMonth;
                    case "YEAR":
                        return AlarmTimescale.Year;
                    case "WEEK":
                    default:
                        return AlarmTimescale.Week;
                }
            }
        }

        public AlarmReportType AlarmReportType
        {
            get
            {
                // A missing or unknown ReportType yields Empty.
                switch (Request.QueryString["ReportType"]?.ToString().ToUpperInvariant())
                {
                    case "EMPTY":
                        return AlarmReportType.Empty;
                    case "CATEGORY":
                        return AlarmReportType.Category;
                    case "STATE":
                        return AlarmReportType.State;
                    case "PRIORITY":
                        return AlarmReportType.Priority;
                    case "REASONCODE":
                        return AlarmReportType.ReasonCode;
                    case "SITE":
                        return AlarmReportType.Site;
                    case "RESPONSETIME":
                        return AlarmReportType.ResponseTime;
                    default:
                        return AlarmReportType.Empty;
                }
            }
        }

        public Guid GetSubReportType()
        {
            return GetSubReportType(false);
        }

        public Guid GetSubReportType(bool isCompareValue)
        {
            Guid result;

            // Reads SubReportType, or SubReportTypeCompare when isCompareValue is true; if the
            // value is missing or not a Guid, a new random Guid is returned, so repeated calls
            // differ.
            var value = Request.QueryString[isCompareValue ? "SubReportTypeCompare" : "SubReportType"]?.ToString();
            if (!Guid.TryParse(value, out result))
            {
                result = Guid.NewGuid();
            }
            return result;
        }

        public ResponseTime GetAlarmResponseTime()
        {
            return GetAlarmResponseTime(false);
        }

        public ResponseTime GetAlarmResponseTime(bool isCompareValue)
        {
            // Reads ResponseTime or ResponseTimeCompare; missing or unknown values give OneHour.
            switch (Request.QueryString[isCompareValue ? "ResponseTimeCompare" : "ResponseTime"]?.ToString().ToUpperInvariant())
            {
                case "THIRTYMINUTES":
                    return ResponseTime.ThirtyMinutes;
                case "ONEDAY":
                    return ResponseTime.OneDay;
                case "TWODAYS":
                    return ResponseTime.TwoDays;
                case "ONEWEEK":
                    return ResponseTime.OneWeek;
                case "TWOHOURS":
                    return ResponseTime.TwoHours;
                case "EIGHTHOURS":
                    return ResponseTime.EightHours;
                case "ONEHOUR":
                default:
                    return ResponseTime.OneHour;
            }
        }
    }
}
