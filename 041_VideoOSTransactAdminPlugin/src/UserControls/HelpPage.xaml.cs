using System;
using System.Windows;
using System.Windows.Controls;
using VideoOS.Platform;
using VideoOS.Transact.AdminPlugin.Resources;

namespace VideoOS.Transact.AdminPlugin.UserControls
{
    /// <summary>
    /// Visual part of HelpPage. This is the UserControl that is placed on the Admin Plugin's Tabpage.    
    /// </summary>
    public partial class HelpPage
    {
        /// <summary>
        /// Gets the title for this UserControl.
        /// Specifying this property enables this UserControl to be drop-in ready for the Admin Plugin.
        /// </summary>
        public static string Title
        {
            get
            {
                return OemResources.TransactProductNamePlain + ":";
            }
        }

        /// <summary>
        /// Gets the HeaderVisibility for the header of the form.
        /// </summary>
        /// <value>
        /// The HeaderVisibility.
        /// </value>
        public static Visibility HeaderVisibility
        {
            get
            {
                    // The header is hidden only when every link of the chain is present and the
                    // server type differs from "XPCO"; any missing link falls through to Visible.
                    if (EnvironmentManager.Instance != null &&
                        EnvironmentManager.Instance.CurrentSite != null &&
                        EnvironmentManager.Instance.CurrentSite.ServerId != null &&
                        EnvironmentManager.Instance.CurrentSite.ServerId.ServerType != "XPCO")
                    {
                        return Visibility.Collapsed;
                    }
            
                // Show header when connected to XPCO or when there is no connection (to support off-line mode).
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Initializes a new instance of the HelpPage class.
        /// </summary>
        public HelpPage()
        {
            InitializeComponent();

            // The help text is a format string whose placeholders receive the short product name
            // and the client product name, so its braces must stay balanced.
            var innerHtmlTextTemplate = string.Format(System.Globalization.CultureInfo.CurrentCulture, Strings.HelpPage_Html, OemResources.TransactProductNameShort, OemResources.SmartClientProductName);
            // The fragment is wrapped in a full document; the context menu is suppressed and the
            // body fills the browser with a fixed small font.
            var htmlDocText =
                string.Format(System.Globalization.CultureInfo.CurrentCulture, "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.01 Transitional//EN\"><html><head><title></title><meta http-equiv='Content-Type' content='text/html;charset=UTF-16'></head><body oncontextmenu='return false' style='MARGIN: 0em; OVERFLOW: auto; WIDTH: 100%; HEIGHT: 100%; BACKGROUND-COLOR: white; FONT-SIZE: 8pt; FONT-FAMILY: Verdana, Arial, sans-serif; COLOR: black'>{0}</body></html>", innerHtmlTextTemplate);

            // The page is built from a string in memory, so no file or address is involved.
            _webBrowser.NavigateToString(htmlDocText);
        }
    }
}
