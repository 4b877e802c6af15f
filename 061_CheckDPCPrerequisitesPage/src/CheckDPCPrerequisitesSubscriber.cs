/*
 * Lets the prerequisites check run as a subscription to the wizard's common warning page.
 * BeforeActivate hands the decision to a new CheckDPCPrerequisitesPageActions and logs its answer,
 * while GetContent builds the warning text with two links taken from the shared OEM resource
 * package. No parameters are collected.
 */
using System.Collections.Generic;
using VideoOS.Installer.Interfaces.Content;
using VideoOS.Installer.Logging;

namespace CheckDPCPrerequisitesPage
{
    internal class CheckDPCPrerequisitesSubscriber : IWizardCommonPageSubscription<WarningPageContent>
    {
        #region IWizardCommonPageSubscription interface methods
        /// <summary>
        /// A new Guid object is created on each read, but its value is fixed, so the subscription
        /// keeps a stable identity.
        /// </summary>
        public System.Guid Id => new System.Guid("1D59888B-2BF4-467D-9739-0D9C8E0A01D5");

        public bool BeforeActivate(Dictionary<string, string> parameters)
        {
            CheckDPCPrerequisitesPageActions cls = new CheckDPCPrerequisitesPageActions();
            // A fresh actions object is enough, because the registry reads and the cached resource
            // package are all static.
            bool bRet = cls.BeforeActivatePage(parameters);
            LogManager.Write($"CheckDPCPrerequisites, subscriber {nameof(BeforeActivate)} returned {bRet}");
            return bRet;
        }

        public Dictionary<string, string> CollectParameters(WarningPageContent content)
        {
            return null;
        }

        public WarningPageContent GetContent()
        {
            ContentLinkText bodyContent = new ContentLinkText(
                    Properties.Resources.WarningPageBodyDetails
                );

            string linkHref1 = CheckDPCPrerequisitesPageActions.OemResources.GetResourceItem("VendorDPDriverListLink").ResourceValueAsObject.ToString();
            string linkHref2 = CheckDPCPrerequisitesPageActions.OemResources.GetResourceItem("VendorDPDownloadLink").ResourceValueAsObject.ToString();
            // The Uri constructor throws if a resource value is not an absolute address, and that
            // exception leaves GetContent unhandled.
            System.Uri linkUri1 = new System.Uri(linkHref1);
            System.Uri linkUri2 = new System.Uri(linkHref2);
            ContentLinkText subbody = new ContentLinkText(
                    Properties.Resources.WarningPageBodySubsection,
                        (Properties.Resources.WarningPageDevicePackPage, linkUri1),
                        (Properties.Resources.WarningPageDownloadPage, linkUri2)
            );

            WarningPageContent content = new WarningPageContent(
                    Properties.Resources.WarningPageHeadingDetails,
                    bodyContent,
                    Properties.Resources.WarningPageHeadingSubsection,
                    subbody,
                    20
                );

            return content;
        }
        #endregion
    }
}
