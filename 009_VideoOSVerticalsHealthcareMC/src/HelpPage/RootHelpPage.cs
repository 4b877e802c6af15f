/*
 * Shows localized help text in a WinForms web browser that fills the control. InitializeComponent
 * creates the browser and fills it through InsertHtml before setting docking, size and name and
 * adding it to Controls. InsertHtml inserts the Smart Client product name into the localized help
 * pattern and wraps the result in a fixed HTML page.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using VideoOS.Plugins.Common.OEM;
using VideoOS.Platform.Log;
using VideoOS.Verticals.Healthcare.MC.Resources;

namespace VideoOS.Verticals.Healthcare.MC.HelpPage
{
    public class RootHelpPage : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        public RootHelpPage()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private WebBrowser _centralHelpPage;

        private void InitializeComponent()
        {
            this._centralHelpPage = new WebBrowser();
            InsertHtml();

            this._centralHelpPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this._centralHelpPage.Location = new Point(0, 52);
            this._centralHelpPage.MinimumSize = new Size(20, 20);
            this._centralHelpPage.Name = "_centralHelpPage";
            this._centralHelpPage.ScriptErrorsSuppressed = true;
            this._centralHelpPage.Size = new Size(515, 321);
            this.Controls.Add(this._centralHelpPage);
        }

        public void InsertHtml()
        {
            var oemResourcesController = new OemResourcesController();
            string myString = string.Format(CultureInfo.CurrentCulture, Strings.HelpPage_Html, oemResourcesController.SmartClientProductName);
            // The help text fills the page's single {0} slot. The body style sets margins, font
            // and colours, and its oncontextmenu handler suppresses the right-click menu.
            string html =
               String.Format(CultureInfo.CurrentCulture,
                   "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.01 Transitional//EN\">" +
                   "<html><head><title></title><meta http-equiv='Content-Type' content='text/html;charset=UTF-16'></head>" +
                   "<body oncontextmenu='return false' style='MARGIN: 0em; OVERFLOW: auto; WIDTH: 100%; HEIGHT: 100%; " +
                   "BACKGROUND-COLOR: white; FONT-SIZE: 8pt; FONT-FAMILY: Verdana, Arial, sans-serif; COLOR: black'>{0}</body></html>", myString);
            // Setting DocumentText loads the page straight from the string, so no file or address
            // is involved.
            _centralHelpPage.DocumentText = html;
        }
        #endregion
    }
}
