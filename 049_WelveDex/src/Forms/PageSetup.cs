/*
 * A page setup and print dialog that loads a layout's plot configuration name, paper and plot
 * style table into its fields. On OK it writes them back through the database's plot settings
 * validator, together with a plot window if one was supplied. Status tells the caller which button
 * closed the dialog, and each button's DialogResult makes ShowDialog return OK, Retry or Cancel.
 * After Window the caller picks two points, passes them to SetWindowArea and shows the dialog
 * again; the window reaches the layout only when a later OK is pressed. Terminate disposes the
 * form once the caller is done with it.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Teigha.TD;
using WelveDex.Wrappers;

namespace WelveDex.Forms
{
    /// <summary>
    /// Mode changes only the title. It is also exposed through the Mode property.
    /// </summary>
    public enum ShowPrintDialogMode
    {
        PageSetup,
        Print
    }

    /// <summary>
    /// The page setup / print dialog over a layout: the plotter configuration (the installed
    /// printers), the paper and the plot style table of the layout. OK stores the choices in the
    /// layout through the plot settings validator; Window closes the dialog so the caller can pick the
    /// plot window on the drawing and open it again.
    /// </summary>
    public class PageSetup : XtraForm
    {
        /// <summary>
        /// This may be null. In that case the fields start empty and Apply writes nothing.
        /// </summary>
        private readonly OdDbLayout _layout;
        private readonly ComboBox _printer = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };
        private readonly TextBox _media = new TextBox { Dock = DockStyle.Top };
        private readonly TextBox _styleSheet = new TextBox { Dock = DockStyle.Top };
        private readonly Label _window = new Label { Dock = DockStyle.Top, Height = 20 };

        public PageSetup(OdDbHostAppServices hostApp, OdDbLayout layout, ShowPrintDialogMode mode)
        {
            _layout = layout;
            Mode = mode;
            Text = mode == ShowPrintDialogMode.Print ? "Print" : "Page Setup";
            ClientSize = new System.Drawing.Size(380, 200);
            // Installed printers are listed first. A configuration name that is not among them is
            // appended so it can still be selected: with installed P1 and P2 and a layout set to
            // X, the list is P1, P2, X and X is selected. A null or empty name leaves nothing
            // selected.
            foreach (string p in PrinterSettings.InstalledPrinters) _printer.Items.Add(p);
            var cfg = layout?.getPlotCfgName();
            if (!string.IsNullOrEmpty(cfg) && !_printer.Items.Contains(cfg)) _printer.Items.Add(cfg);
            _printer.SelectedItem = cfg;
            // The paper and style table are free text, and Apply passes them to the validator
            // without checking them.
            _media.Text = layout?.getCanonicalMediaName();
            _styleSheet.Text = layout?.getCurrentStyleSheet();
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft, Height = 36 };
            // With right-to-left flow the buttons read OK, Window <, Cancel from left to right.
            buttons.Controls.Add(Button("Cancel", DialogStatus.Cancel, DialogResult.Cancel));
            buttons.Controls.Add(Button("Window <", DialogStatus.Window, DialogResult.Retry));
            buttons.Controls.Add(Button("OK", DialogStatus.Ok, DialogResult.OK));
            // Top-docked controls stack in reverse order of adding, so from the top they read: the
            // printer label and list, the paper label and box, the style label and box, then the
            // window text.
            Controls.Add(_window);
            Controls.Add(_styleSheet);
            Controls.Add(new Label { Text = "Plot style table", Dock = DockStyle.Top, Height = 18 });
            Controls.Add(_media);
            Controls.Add(new Label { Text = "Paper", Dock = DockStyle.Top, Height = 18 });
            Controls.Add(_printer);
            Controls.Add(new Label { Text = "Printer / plotter", Dock = DockStyle.Top, Height = 18 });
            Controls.Add(buttons);
        }

        private Button Button(string text, DialogStatus status, DialogResult result)
        {
            // The Click handler sets Status and, for OK, applies the settings while the dialog is
            // still open. The modal dialog then closes with this result.
            var b = new Button { Text = text, AutoSize = true, DialogResult = result };
            b.Click += (s, e) =>
            {
                Status = status;
                if (status == DialogStatus.Ok) Apply();
            };
            return b;
        }

        protected override void OnShown(EventArgs e)
        {
            // Resetting here means a dialog reopened after Window starts from Cancel again.
            // Closing from the title bar keeps Cancel.
            Status = DialogStatus.Cancel;
            base.OnShown(e);
        }

        private void Apply()
        {
            // Without a layout, Apply returns here and also skips the printer name on
            // PrintDocument.
            if (_layout == null) return;
            // The using block disposes the validator once the settings are written.
            using (var validator = _layout.database().appServices().plotSettingsValidator())
            {
                // The configuration and paper are written together, and only when a printer is
                // selected. Otherwise neither one changes.
                if (_printer.SelectedItem != null) validator.setPlotCfgName(_layout, (string)_printer.SelectedItem, _media.Text);
                // The style sheet is always written, even when the text is empty.
                validator.setCurrentStyleSheet(_layout, _styleSheet.Text);
                // The window is applied only when both corners are set. Switching the plot type to
                // kWindow makes the plot use that area.
                if (WindowMin != null && WindowMax != null)
                {
                    validator.setPlotWindowArea(_layout, WindowMin.X, WindowMin.Y, WindowMax.X, WindowMax.Y);
                    validator.setPlotType(_layout, OdDbPlotSettings.PlotType.kWindow);
                }
            }
            // If a PrintDocument is supplied, it gets the chosen printer so that a later print
            // goes to the same device.
            if (PrintDocument != null && _printer.SelectedItem != null) PrintDocument.PrinterSettings.PrinterName = (string)_printer.SelectedItem;
        }

        public ShowPrintDialogMode Mode { get; }

        public DialogStatus Status { get; private set; }

        public PrintDocument PrintDocument { get; set; }

        /// <summary>
        /// Set only through SetWindowArea.
        /// </summary>
        public CadPoint WindowMin { get; private set; }

        public CadPoint WindowMax { get; private set; }

        /// <summary>The plot window picked on the drawing (lower-left, upper-right).</summary>
        public void SetWindowArea(CadPoint lowerLeft, CadPoint upperRight)
        {
            WindowMin = lowerLeft;
            WindowMax = upperRight;
            // Corners (0, 0) and (210, 297) show as "Window: (0, 0) - (210, 297)". The numbers
            // follow the current culture's format.
            _window.Text = string.Format("Window: ({0}, {1}) - ({2}, {3})", lowerLeft.X, lowerLeft.Y, upperRight.X, upperRight.Y);
        }

        /// <summary>Releases the dialog once the caller is done with it.</summary>
        public void Terminate()
        {
            // Once disposed, the dialog cannot be shown again.
            Dispose();
        }
    }
}
