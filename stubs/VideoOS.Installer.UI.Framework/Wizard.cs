// Stand-in for the installer framework's VideoOS.Installer.UI.Framework: the installer's wizard window. It shows the
// plug-ins' pages in turn with Back / Next / Cancel: before a page it runs the page actions of that page name and the
// page's OnBeforeActivate (either may skip it), hands it the global installer data (SetParameters) and raises
// PageActivated; on Next it asks OnBeforeContinue, stores CollectParameters into GlobalData and asks the page
// actions' BeforeLeavePage.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using VideoOS.Installer.Common;
using VideoOS.Installer.Interfaces;
using VideoOS.Installer.Logging;

namespace VideoOS.Installer.UI.Framework
{
    public partial class Wizard : Form
    {
        private readonly List<IWizardPage> _pages;
        private readonly List<PageSetupActionsBase> _actions;
        private readonly Panel _content = new Panel { Dock = DockStyle.Fill };
        private int _index = -1;

        public Wizard(IEnumerable<IWizardPage> pages, IEnumerable<PageSetupActionsBase> actions)
        {
            _pages = pages.Where(p => p != null).ToList();
            _actions = (actions ?? Enumerable.Empty<PageSetupActionsBase>()).ToList();
            Text = "Installer";
            ClientSize = new Size(640, 540);
            NavigationPanel = new Panel { Dock = DockStyle.Bottom, Height = 44 };
            BackButton = new Button { Text = "< Back", Location = new Point(380, 10), Size = new Size(75, 24) };
            NextButton = new Button { Text = "Next >", Location = new Point(460, 10), Size = new Size(75, 24) };
            CancelButton = new Button { Text = "Cancel", Location = new Point(550, 10), Size = new Size(75, 24) };
            BackButton.Click += (s, e) => MoveToPreviousPage();
            NextButton.Click += (s, e) => MoveToNextPage();
            CancelButton.Click += (s, e) => Cancel();
            NavigationPanel.Controls.AddRange(new Control[] { BackButton, NextButton, CancelButton });
            Controls.Add(_content);
            Controls.Add(NavigationPanel);
        }

        /// <summary>Raised when the user cancels; setting Cancel keeps the wizard open.</summary>
        public event CancelEventHandler CloseFromCancel;

        public Button BackButton { get; }

        public Button NextButton { get; }

        public new Button CancelButton { get; }

        public Panel NavigationPanel { get; }

        public bool NextEnabled
        {
            get => NextButton.Enabled;
            set => NextButton.Enabled = value;
        }

        public bool BackEnabled
        {
            get => BackButton.Enabled;
            set => BackButton.Enabled = value;
        }

        public IWizardPage CurrentPage => _index >= 0 && _index < _pages.Count ? _pages[_index] : null;

        /// <summary>True once the user went past the last page (or a finish page).</summary>
        public bool Finished { get; private set; }

        /// <summary>Shows the first page that wants to be shown; false when none does (the wizard then finishes).</summary>
        public bool Start()
        {
            _index = -1;
            bool shown = ShowPage(0, 1);
            if (!shown)
            {
                Finish();
            }
            return shown;
        }

        public void HidePreviousButton() => BackButton.Visible = false;

        public void ShowPreviousButton() => BackButton.Visible = true;

        public void HideNavigationButtons()
        {
            BackButton.Visible = false;
            NextButton.Visible = false;
        }

        public void MoveToNextPage()
        {
            IWizardPage page = CurrentPage;
            if (page != null)
            {
                if (!Guard(page.OnBeforeContinue))
                {
                    LogManager.Write("Wizard: " + page.PageName + " kept (OnBeforeContinue returned false)");
                    return;
                }
                Dictionary<string, string> collected = null;
                Guard(() => (collected = page.CollectParameters()) != null);
                foreach (var pair in collected ?? new Dictionary<string, string>())
                {
                    GlobalData.SetValue(pair.Key, pair.Value, page.PageName + ".CollectParameters()");
                }
                var parameters = GlobalData.ToDict();
                if (!_actions.Where(a => a.PageName == page.PageName).All(a => Guard(() => a.BeforeLeavePage(parameters))))
                {
                    LogManager.Write("Wizard: " + page.PageName + " kept (BeforeLeavePage returned false)");
                    return;
                }
                if ((page as WizardPageBase)?.WizardPage.FinishPage == true)
                {
                    Finish();
                    return;
                }
            }
            if (!ShowPage(_index + 1, 1))
            {
                Finish();
            }
        }

        public void MoveToPreviousPage()
        {
            ShowPage(_index - 1, -1);
        }

        public void Cancel()
        {
            var args = new CancelEventArgs();
            CloseFromCancel?.Invoke(this, args);
            if (args.Cancel)
            {
                return;
            }
            CurrentPage?.OnBeforeCancel();
            LogManager.Write("Wizard: cancelled");
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void Finish()
        {
            Finished = true;
            LogManager.Write("Wizard: finished");
            DialogResult = DialogResult.OK;
            Close();
        }

        private bool ShowPage(int from, int step)
        {
            for (int i = from; i >= 0 && i < _pages.Count; i += step)
            {
                IWizardPage page = _pages[i];
                var parameters = GlobalData.ToDict();
                bool show = _actions.Where(a => a.PageName == page.PageName).All(a => Guard(() => a.BeforeActivatePage(parameters)));
                var basePage = page as WizardPageBase;
                show = show && Guard(step > 0 || basePage == null ? (Func<bool>)page.OnBeforeActivate : basePage.OnBeforeActivateOnPrevious);
                LogManager.Write(string.Format(CultureInfo.InvariantCulture, "Wizard: page {0} {1}", page.PageName, show ? "shown" : "skipped"));
                if (!show)
                {
                    continue;
                }
                _index = i;
                if (!Guard(() => { page.SetParameters(parameters); return true; }))
                {
                    return true;
                }
                if (basePage != null)
                {
                    basePage.Wizard = this;
                    _content.Controls.Clear();
                    basePage.Dock = DockStyle.Fill;
                    _content.Controls.Add(basePage);
                    basePage.WizardPage.RaiseActivated(step > 0);
                }
                return true;
            }
            return false;
        }

        /// <summary>Runs a page's step; an error it reports is logged (and shown when the window is up), a fatal one ends the wizard.</summary>
        private bool Guard(Func<bool> step)
        {
            try
            {
                return step();
            }
            catch (UIFrameworkErrorException ex)
            {
                LogManager.Write(ex.Message, ex.InnerException?.ToString() ?? string.Empty, TraceEventType.Error);
                if (Visible)
                {
                    MessageBox.Show(this, ex.Message, Text);
                }
                if (ex.Fatal)
                {
                    DialogResult = DialogResult.Abort;
                    Close();
                }
                return false;
            }
        }
    }
}
