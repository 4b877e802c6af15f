using System.Collections.Generic;
using System.IO;
using System.Linq;
using VideoOS.Installer.Common;
using VideoOS.Installer.Interfaces;
using VideoOS.Installer.ServerPagesSetupPlugin;
using VideoOS.Installer.UI.Framework;
using VideoOS.Installer.UI.Framework.IISSetup;
using VideoOS.Server.Admin.Utilities;
using Xunit;

namespace VideoOS.Installer.ServerPagesSetupPlugin.Tests
{
    public class ServerPagesTests
    {
        [Fact]
        public void CertificatePageListsTheManagementServerEndpoints()
        {
            var content = new ManagementServerCertificateSubscriber().GetContent();
            Assert.NotEmpty(content.ServerEndpoints);
            // At least one server endpoint is registered by a type whose name contains
            // ManagementServerEndpointRegistrar.
            Assert.Contains(content.ServerEndpoints, e => e.RegistrationServiceType.Contains("ManagementServerEndpointRegistrar"));
            Assert.NotEmpty(content.ClientEndpoints);
        }

        [Fact]
        public void ExternallyManagedDatabaseLeavesTheInstallPageWithoutEnablingClr()
        {
            GlobalData.Clear();
            GlobalData.SetValue("InstallNewServerChecked", "0");
            GlobalData.SetValue("IS_EXTERNALLY_MANAGED", "true");
            GlobalData.SetValue("SQL-CREATE-DATABASE", "yes");
            GlobalData.SetValue("SQL_CONNECTION_STRING_MS", "Server=127.0.0.1;Database=Surveillance;Connect Timeout=1");
            // Not a new server and externally managed: the page can be left, and SQL-SERVER-LOCAL
            // is set to "no" in GlobalData.
            Assert.True(new DbInstallSetupPageActions().BeforeLeavePage(new Dictionary<string, string>()));
            Assert.Equal("no", GlobalData.ToDict()["SQL-SERVER-LOCAL"]);
        }

        [Fact]
        public void NewDatabaseOnAnUnreachableServerKeepsTheUserOnTheInstallPage()
        {
            GlobalData.Clear();
            GlobalData.SetValue("InstallNewServerChecked", "1");
            GlobalData.SetValue("InstallNewServerText", "127.0.0.1,1");
            GlobalData.SetValue("IS_EXTERNALLY_MANAGED", "false");
            GlobalData.SetValue("SQL-CREATE-DATABASE", "yes");
            GlobalData.SetValue("SQL_CONNECTION_STRING_MS", "Server=127.0.0.1,1;Database=Surveillance;Connect Timeout=1");
            // A new database on port 1 cannot be reached, so BeforeLeavePage returns false and the
            // user stays on the page.
            Assert.False(new DbInstallSetupPageActions().BeforeLeavePage(new Dictionary<string, string>()));
        }

        /// <summary>Needs an X display (DISPLAY): the wizard is a form.</summary>
        [Fact]
        public void TypicalModeTakesThePort80SiteAndTheWizardFinishesWithoutThePage()
        {
            // The saved text, or null if there was no file, lets the finally block restore the
            // exact earlier state.
            string savedIis = File.Exists(IisConfiguration.FilePath) ? File.ReadAllText(IisConfiguration.FilePath) : null;
            try
            {
                IisConfiguration.Update(c =>
                {
                    c.Sites.Add(new IisWebsite { Id = "WizardTest", Name = "Wizard test site", HttpPort = 80, HttpsPort = 443 });
                    return true;
                });
                // InstalledWebsites is static; it is cleared and given only the test site, so
                // typical mode has one port 80 site to take.
                IISSetupPageActions.InstalledWebsites.Clear();
                IISSetupPageActions.InstalledWebsites.Add(new SiteInfo("WizardTest", "Wizard test site", "*", 80, 443, (int)SiteObjectState.Started));
                GlobalData.Clear();
                GlobalData.SetValue("INSTALLATION_MODE", "Typical");
                using (var wizard = new Wizard(new IWizardPage[] { new IISSetupCorporatePage() }, new PageSetupActionsBase[] { new IISCorporateSetupActions() }))
                {
                    // The test expects Start to return false and Finished to be true once the only
                    // page is skipped.
                    Assert.False(wizard.Start());
                    Assert.True(wizard.Finished);
                }
                // Typical mode records the chosen site's id in WebSiteId.
                Assert.Equal("WizardTest", GlobalData.ToDict()["WebSiteId"]);
            }
            finally
            {
                if (savedIis == null)
                    File.Delete(IisConfiguration.FilePath);
                else
                    File.WriteAllText(IisConfiguration.FilePath, savedIis);
            }
        }

        [Fact]
        public void EnterpriseSlaveWarningIsCheckedInTheKeptDatabaseOnly()
        {
            GlobalData.Clear();
            GlobalData.SetValue("IS_UPGRADE", "true");
            GlobalData.SetValue("SQL-KEEP-DATA", "yes");
            GlobalData.SetValue("SQL-CREATE-DATABASE", "yes");
            GlobalData.SetValue("SQL_CONNECTION_STRING_MS", "Server=127.0.0.1,1;Database=Surveillance;Connect Timeout=1");
            var actions = new EnterpriseSlaveWarningPageActions();
            // With SQL-CREATE-DATABASE "yes" the page is not shown and no error is raised, unlike
            // the "no" case below where the unreachable server is queried.
            Assert.False(actions.BeforeActivatePage(new Dictionary<string, string>()));

            GlobalData.SetValue("SQL-CREATE-DATABASE", "no");
            // With "no" the kept database is checked, and the unreachable server makes that check
            // fail with InstallationAdapterException.
            Assert.Throws<VideoOS.Installer.Interfaces.InstallationAdapterException>(() => actions.BeforeActivatePage(new Dictionary<string, string>()));
        }
    }
}
