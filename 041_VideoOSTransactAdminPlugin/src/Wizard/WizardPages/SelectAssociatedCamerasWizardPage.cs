// The add-source wizard's camera page and its closing page (missing from the first commit; AddTransactSourceWizard
// creates them): the cameras to show with the source's transactions, then Finish.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using VideoOS.Transact.AdminPlugin.Resources;
using VideoOS.Transact.AdminPlugin.UserControls;

namespace VideoOS.Transact.AdminPlugin.Wizard.WizardPages
{
    internal class SelectAssociatedCamerasWizardPage : WizardPage
    {
        /// <summary>
        /// Holds the cameras the user picks. The page reads them only through AssociatedCameras.
        /// </summary>
        private readonly OrderedCameraSelection _cameras = new OrderedCameraSelection();

        public SelectAssociatedCamerasWizardPage()
        {
            var panel = new DockPanel();
            var description = new TextBlock { Text = Strings.SelectAssociatedCamerasWizardPage_Description, Margin = new System.Windows.Thickness(0, 0, 0, 6) };
            DockPanel.SetDock(description, Dock.Top);
            panel.Children.Add(description);
            // Added last, the camera selection fills the space below the description.
            panel.Children.Add(_cameras);
            Content = panel;
            // Both directions are enabled from the start, and ApproveNavigation never checks the
            // selection, so the page lets the user move on with no cameras chosen.
            EnableForwardNavigation = true;
            EnableBackwardNavigation = true;
        }

        /// <summary>
        /// Each selected camera is projected to its FQID.ObjectId in the selection's order. The
        /// projection is lazy, so it reflects the selection at the moment it is enumerated.
        /// </summary>
        public IEnumerable<Guid> AssociatedCameras => _cameras.SelectedCameras.Select(c => c.FQID.ObjectId);

        public override bool ApproveNavigation(NavigationType navigationType) => true;
        public override void PageShown(NavigationType navigationType) { }
        public override void PageHided(NavigationType navigationType) { }
    }

    /// <summary>
    /// The closing page shows only a text and offers Back and Finish.
    /// </summary>
    internal class AddTransactSourceCompleteWizardPage : WizardPage
    {
        public AddTransactSourceCompleteWizardPage()
        {
            Content = new TextBlock { Text = Strings.AddTransactSourceCompleteWizardPage_Title, TextWrapping = System.Windows.TextWrapping.Wrap };
            EnableBackwardNavigation = true;
            // Both flags are needed so that the Finish button is shown and can be clicked on this
            // page.
            ShowWizardFinish = true;
            EnableWizardFinish = true;
        }

        public override bool ApproveNavigation(NavigationType navigationType) => true;
        public override void PageShown(NavigationType navigationType) { }
        public override void PageHided(NavigationType navigationType) { }
    }
}
