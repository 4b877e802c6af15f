/*
 * Wraps the installer Wizard so its CollectWizardPages step can be called directly from tests; the
 * partial test class carries the TestClass attribute.
 */
using EventServerSQLSelectWizardPage.Utils;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using VideoOS.Installer.UI;
using VideoOS.Installer.UI.Framework;

namespace EventServerSQLSelectWizardPage_Test
{
    internal class EventServerSQLSelectWizardPage_Wizard : Wizard
    {
        public void TestCollectWizardPages()
        {
            CollectWizardPages();
        }
    }

    [TestClass]
    public partial class EventServerSQLSelectWizardPage_Test
    {
    }
}
