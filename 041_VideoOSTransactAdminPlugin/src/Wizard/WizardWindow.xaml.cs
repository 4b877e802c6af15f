/*
 * Modal WPF window that steps through the WizardPage list held by a WizardHandler, showing one
 * page at a time as the sole child of _wizardPageGrid. ShowWizard stores the handler, marks the
 * result InProgress and shows the dialog; on load the first page appears, and the Next, Back,
 * Finish and Cancel buttons each ask the current page's ApproveNavigation before acting. ShowPage
 * moves the page event subscriptions from the old page to the new one and tells the handler of the
 * change, so pages can refresh the buttons or request navigation themselves. On close the last
 * page is hidden by showing no page, and the handler's WizardResult tells the caller whether the
 * wizard completed.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Markup;
using SysF = System.Windows.Forms;
using VideoOS.Platform;

namespace VideoOS.Transact.AdminPlugin.Wizard
{
    /// <summary>
    /// A window that guides the user through a number of pages.
    /// </summary>
    partial class WizardWindow: IComponentConnector
    {
        /// <summary>
        /// Set by ShowWizard; the event handlers below use it without a null check, so the window
        /// has to be opened through ShowWizard rather than Show or ShowDialog directly.
        /// </summary>
        private WizardHandler _wizardHandler;

        #region -- Constructor--

        internal WizardWindow()
        {
            // Make sure the theming is handled correctly
            ClientControl.Instance.RegisterUIControlForAutoTheming(this);
            InitializeComponent();
        }
        #endregion

        #region -- Public methods --
        /// <summary>
        /// Show the wizard
        /// </summary>
        /// <param name="wizardHandler">The handler describing the wizard</param>
        /// <returns>True if the wizard completed, otherwise false</returns>
        internal bool ShowWizard(WizardHandler wizardHandler)
        {
            _wizardHandler = wizardHandler;
            // Reset on every call, since the Closed handler treats a result still InProgress as a
            // cancellation.
            _wizardHandler.WizardResult = WizardResult.InProgress;

            // Make sure a modal dialog gets an owner. If the application open form collection has a different set 
            // of open forms than using the parent would allow for, then that would be a better owner.
            AddOwnerToModalWindow(this);

            // Blocks until the window closes; the closing handlers set the final WizardResult.
            ShowDialog();
            // True only when the wizard was completed; the outcome is also kept in the handler's
            // WizardResult.
            return _wizardHandler.WizardResult == WizardResult.Completed;
        }
        #endregion
        #region -- Private methods --

        private void WizardWindow_OnLoaded(object sender, RoutedEventArgs e)
        {
            // With no page in the grid, NavigateForward shows WizardPages[0], so at least one page
            // must exist.
            NavigateForward();
        }

        private void WizardWindow_OnClosing(object sender, CancelEventArgs e)
        {
            // A completed wizard closes unchecked; any other close, including the title bar button
            // and the cancel button, must pass the page's cancellation flag and its
            // ApproveNavigation.
            if (_wizardHandler.WizardResult != WizardResult.Completed)
            {
                if (_wizardPageGrid.Children.Count > 0)
                {
                    var wizardPage = (WizardPage)_wizardPageGrid.Children[0];
                    // On the cancel button path ApproveNavigation has already been asked once, so
                    // it is asked a second time here.
                    if (!wizardPage.EnableWizardCancellation ||
                        !wizardPage.ApproveNavigation(NavigationType.WizardCancellation))
                    {
                        e.Cancel = true;
                    }
                }
            }

            // Called even when the close was just vetoed.
            _wizardHandler.OnClosing();
        }

        private void WizardWindow_OnClosed(object sender, EventArgs e)
        {
            // Still InProgress means Finish never ran, so any accepted close counts as a
            // cancellation and the last page gets PageHided with WizardCancellation; after Finish
            // it gets ForwardNavigation.
            if (_wizardHandler.WizardResult == WizardResult.InProgress)
            {
                _wizardHandler.WizardResult = WizardResult.Canceled;
                ShowPage(null, NavigationType.WizardCancellation);
            }
            else
            {
                ShowPage(null, NavigationType.ForwardNavigation);
            }
        }

        private void _finishButton_OnClick(object sender, RoutedEventArgs e)
        {
            // The current page must approve a forward move before the result is marked Completed;
            // the Closing handler then skips the cancellation check.
            if (_wizardPageGrid.Children.Count > 0 &&
                !((WizardPage)_wizardPageGrid.Children[0]).ApproveNavigation(NavigationType.ForwardNavigation))
            {
                return;
            }

            _wizardHandler.WizardResult = WizardResult.Completed;
            Close();
        }

        private void _cancelButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (_wizardPageGrid.Children.Count > 0 &&
                !((WizardPage)_wizardPageGrid.Children[0]).ApproveNavigation(NavigationType.WizardCancellation))
            {
                return;
            }

            // Close runs the Closing checks, which can still keep the window open.
            Close();
        }

        private void _nextButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (_wizardPageGrid.Children.Count > 0 &&
                !((WizardPage)_wizardPageGrid.Children[0]).ApproveNavigation(NavigationType.ForwardNavigation))
            {
                return;
            }
            NavigateForward();
        }

        private void _previousButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (_wizardPageGrid.Children.Count > 0 &&
                !((WizardPage)_wizardPageGrid.Children[0]).ApproveNavigation(NavigationType.BackwardNavigation))
            {
                return;
            }
            NavigateBackward();
        }

        private void wizardPage_ShowOrEnableNavigationChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        private void wizardPage_NavigationRequested(object sender, NavigationEventArgs e)
        {
            // A page's request goes through the same approval as a button click; any other
            // navigation type is ignored.
            switch (e.NavigationType)
            {
                case NavigationType.ForwardNavigation:
                    _nextButton_OnClick(this, null);
                    break;
                case NavigationType.BackwardNavigation:
                    _previousButton_OnClick(this, null);
                    break;
                case NavigationType.WizardCancellation:
                    _cancelButton_OnClick(this, null);
                    break;
            }
        }

        private  void NavigateBackward()
        {
           
            if (_wizardPageGrid.Children.Count > 0)
            {
                var currentPage = ((WizardPage)_wizardPageGrid.Children[0]);
                // A page not found in WizardPages gives index -1, and the first page gives 0; both
                // leave the current page in place.
                if (_wizardHandler.WizardPages.IndexOf(currentPage) > 0)
                {
                    // For pages A, B, C with C shown and B skippable, the loop below moves on to A
                    // and shows it.
                    var newPage = _wizardHandler.WizardPages[_wizardHandler.WizardPages.IndexOf(currentPage) - 1];

                    // The loop stops at the first page, so it is shown even if it is skippable.
                    while (_wizardHandler.SkipPageInBackwardNavigation(newPage) && _wizardHandler.WizardPages.IndexOf(newPage) > 0)
                    {
                        newPage = _wizardHandler.WizardPages[_wizardHandler.WizardPages.IndexOf(newPage) - 1];
                    }

                    ShowPage(newPage, NavigationType.BackwardNavigation);
                }
            }
            else
            {
                // Reached only when no page is shown.
                ShowPage(_wizardHandler.WizardPages[0], NavigationType.BackwardNavigation);
            }
        }

        private void NavigateForward()
        {
            if (_wizardPageGrid.Children.Count > 0)
            {
                var currentPage = (WizardPage)_wizardPageGrid.Children[0];
                // Forward moves skip nothing: the next page in the list is shown, and on the last
                // page nothing happens.
                if (_wizardHandler.WizardPages.IndexOf(currentPage) < _wizardHandler.WizardPages.Count - 1)
                {
                    ShowPage(_wizardHandler.WizardPages[_wizardHandler.WizardPages.IndexOf(currentPage) + 1], NavigationType.ForwardNavigation);
                }
            }
            else
            {
                ShowPage(_wizardHandler.WizardPages[0], NavigationType.ForwardNavigation);
            }
        }

        private void ShowPage(WizardPage wizardPage, NavigationType navigationType)
        {
            WizardPage existingWizardPage = null;

            if (_wizardPageGrid.Children.Count > 0)
            {
                existingWizardPage = (WizardPage)_wizardPageGrid.Children[0];
                // Handlers are detached before PageHided, so flag changes made while hiding do not
                // touch the buttons for a page that is leaving.
                existingWizardPage.ShowOrEnableNavigationChanged -= wizardPage_ShowOrEnableNavigationChanged;
                existingWizardPage.NavigationRequested -= wizardPage_NavigationRequested;
                existingWizardPage.PageHided(navigationType);
                _wizardPageGrid.Children.Clear();
            }

            // Either side can be null: the old page on the first show, the new page when the
            // window closes.
            _wizardHandler.PageChanged(existingWizardPage, wizardPage);

            if (wizardPage != null)
            {
                _wizardPageGrid.Children.Add(wizardPage);
                // PageShown runs before the handlers are attached; flags it sets are still picked
                // up by the UpdateButtons call at the end.
                wizardPage.PageShown(navigationType);
                wizardPage.ShowOrEnableNavigationChanged += wizardPage_ShowOrEnableNavigationChanged;
                wizardPage.NavigationRequested += wizardPage_NavigationRequested;
            }

            UpdateButtons();
        }

        private void UpdateButtons()
        {
            // With no page, Next and Back stay visible but disabled while Finish and Cancel remain
            // usable.
            if (_wizardPageGrid.Children.Count == 0)
            {
                UpdateButtonState(_nextButton, true, false);
                UpdateButtonState(_previousButton, true, false);
                UpdateButtonState(_finishButton, true, true);
                UpdateButtonState(_cancelButton, true, true);
                return;
            }
            
            var wizardPage = (WizardPage)_wizardPageGrid.Children[0];

            // Captions come from the handler per page and are refreshed on every page change or
            // flag change.
            _nextButton.Content = _wizardHandler.ForwardNavigationName(wizardPage);
            _finishButton.Content = _wizardHandler.FinishButtonName(wizardPage);

            // Back is never shown on the first page and Next never on the last, whatever the
            // page's own flags say.
            if (_wizardHandler.WizardPages.IndexOf(wizardPage) > 0)
            {
                UpdateButtonState(_previousButton, wizardPage.ShowBackwardNavigation, wizardPage.EnableBackwardNavigation);
            }
            else
            {
                UpdateButtonState(_previousButton, false, false);
            }

            if (_wizardHandler.WizardPages.IndexOf(wizardPage) < _wizardHandler.WizardPages.Count-1)
            {
                UpdateButtonState(_nextButton, wizardPage.ShowForwardNavigation, wizardPage.EnableForwardNavigation);
            }
            else
            {
                UpdateButtonState(_nextButton, false, false);
            }
            // Finish appears only when the page asks for it.
            if (wizardPage.ShowWizardFinish)
            {
                UpdateButtonState(_finishButton, wizardPage.ShowWizardFinish, wizardPage.EnableWizardFinish);
            }
            else
            {
                UpdateButtonState(_finishButton, false, false);
            }
            UpdateButtonState(_cancelButton, wizardPage.ShowWizardCancellation, wizardPage.EnableWizardCancellation);
        }

        private static void UpdateButtonState(Button button, bool visible, bool enabled)
        {
            // Collapsed, unlike Hidden, also frees the button's space in the layout.
            button.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
            button.IsEnabled = enabled;
        }

        /// <summary>
        /// Make sure a modal dialog gets an owner
        /// </summary>
        private static void AddOwnerToModalWindow(Window window)
        {
            // The first open Windows Forms form becomes the owner through its window handle; with
            // no open forms the window has no owner. This has to happen before ShowDialog.
            if (SysF.Application.OpenForms != null && SysF.Application.OpenForms.Count > 0)
            {
                var p = new WindowInteropHelper(window);
                // just grab the first as we can't really behave in any other way anyway
                p.Owner = SysF.Application.OpenForms[0].Handle;
            }
        }
        #endregion

    }
}
