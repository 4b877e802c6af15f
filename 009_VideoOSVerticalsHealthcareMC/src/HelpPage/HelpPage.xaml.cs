/*
 * Builds the help page's browser content: a localized HTML fragment gets the product name, is
 * wrapped in a styled HTML document, and is loaded from a string.
 */
using System;
using System.Globalization;
using System.Windows;
using VideoOS.Platform;
using VideoOS.Platform.Messaging;
using VideoOS.Plugins.Common.OEM;
using VideoOS.Verticals.Healthcare.MC.Resources;

namespace VideoOS.Verticals.Healthcare.MC.HelpPage
{
    public partial class HelpPage
    {
        public IOemResourcesController OemResourcesController { get; set; }

        public HelpPage()
        {
            // Set before the formatting below reads it, so assigning this property later does not
            // change the page already shown.
            OemResourcesController = new OemResourcesController();
            InitializeComponent();

            string html = string.Format(CultureInfo.CurrentCulture, Strings.HelpPage_Html,
						OemResourcesController.SmartClientProductName);
            // The body style fixes font, margins and white background; returning false from
            // oncontextmenu suppresses the right-click menu.
            string data = string.Format(CultureInfo.CurrentCulture,
						"<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.01 Transitional//EN\"><html><head><title></title><meta http-equiv='Content-Type' content='text/html;charset=UTF-16'></head><body oncontextmenu='return false' style='MARGIN: 0em; OVERFLOW: auto; WIDTH: 100%; HEIGHT: 100%; BACKGROUND-COLOR: white; FONT-SIZE: 8pt; FONT-FAMILY: Verdana, Arial, sans-serif; COLOR: black'>{0}</body></html>",
						html);
            _webBrowser.NavigateToString(data);
        }
    }
}
