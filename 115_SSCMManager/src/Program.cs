/*
 * Obtains a manager interface from the factory, shows the manager, and reports an unsuccessful
 * result's error description in a message box titled with the product name.
 */
using System;
using System.Windows.Forms;
using SSCM.Interface;
using SSCMStringLibrary;

namespace SSCMManager
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Must run before any window is created, so it stays ahead of the factory call.
            Application.SetCompatibleTextRenderingDefault(false);

            ISSCM_1_0 scm = Factory.Retrieve10Interface("");
            // A null interface ends the program silently, with no message shown.
            if (scm != null)
            {
                ISSCMResult1_0 result = scm.ShowManager();

                if (!result.Success)
                {
                    MessageBox.Show(result.ErrorDescription, OemResources.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }
    }
}
