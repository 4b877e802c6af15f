/*
 * Runs a configuration dialog for the export manager. It fills the dialog from a stored access
 * file (server address, user and password) and from a stored server configuration file. It then
 * reopens the dialog until the entered credentials pass a connection check or the user cancels. On
 * success it writes the access file when an address was entered and always writes the server
 * configuration, either updating the stored record or creating a new one. Write failures are
 * reported in a message box and do not stop the program.
 */
using SELRANO.ExportManager.Shared;
using SELRANO.ExportManager.Shared.Configuration;
using SELRANO.WinService.ExportManager;
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace SELRANO.SystemTray.ExportManagerConfiguration
{
    using ExportManagerConfiguration = SELRANO.ExportManager.Shared.Configuration.ExportManagerConfiguration;
    static class Program
    {
        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Both calls must come before any window is created, because
            // SetCompatibleTextRenderingDefault throws once a window exists.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            //Variablen initialisieren
            string msURL = String.Empty;
            string user = String.Empty;
            string pass = String.Empty;

            // The export path and retention values below are defaults; on the first loop pass they
            // are replaced by the stored server configuration if that file can be read.
            string exportPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\SmartSoftware\SELRANO.SmartExportManager\Export\";
            int maxRetainDays = 60;
            int maxRetainSize = 100;

            //Prüfen ob ein Configfile für die lokale Anmeldung existiert
            string accessFile = ExportManagerConfiguration.confPath + ExportManagerConfiguration.confAccessFile;

            //Falls Konfig geschrieben wird, dann die bereits geschriebenen Informationen im Konfigurationsdialog vorab anzeigen
            string[] accessConfig = LocalConfigReaderWriter.ReadLocalAccessConfiguration(accessFile);
            // A null result means there is no usable access file, so the dialog opens with an
            // empty address, user and password; otherwise the three entries are taken by position.
            if (accessConfig != null)
            {
                msURL = accessConfig[0];
                user = accessConfig[1];
                pass = accessConfig[2];
            }

            bool cancel = false; //cancel Konfiguration?
            bool valid = false; //gültige Anmeldedaten?

            ExtendedDRARIVELSystemInfo pwschecker = new ExtendedDRARIVELSystemInfo();
            string exceptionText = "";
            // Makes the first pass read the server configuration and open the dialog without an
            // error text; later passes skip the read and show exceptionText.
            bool onlyOnce = true;

            ExportServerService customerSettings = null;

            // Each pass ends either with cancel set by closing the dialog or with valid set by a
            // successful Connect; a failed check loops back with the last entries filled in.
            while (!cancel && !valid)
            {
                //Dialog anzeigen
                AccountSettingsWindow accountConfig;

                if (onlyOnce)
                {
                    customerSettings = LocalConfigReaderWriter.ReadLocalServerConfiguration(ExportManagerConfiguration.confPath + ExportManagerConfiguration.confServerIdFile);
                    if(customerSettings != null)
                    {
                        exportPath = customerSettings.ExportPath;
                        maxRetainDays = customerSettings.MaxRetainDays;
                        maxRetainSize = customerSettings.MaxRetainSize;
                    }

                    accountConfig = new AccountSettingsWindow(
                    msURL, user, pass,
                    exportPath, maxRetainDays, maxRetainSize, false);

                    onlyOnce = false;
                }
                else
                {
                    accountConfig = new AccountSettingsWindow(
                    msURL, user, pass,
                    exportPath, maxRetainDays, maxRetainSize, exceptionText, false);
                }

                //Prüfen, ob gültige Credentials
                if (accountConfig.ShowDialog() == true)
                {
                    // User and password are trimmed before the check and before saving; the
                    // address and the other values are kept exactly as entered.
                    user = accountConfig.User.Trim();
                    pass = accountConfig.Pass.Trim();
                    msURL = accountConfig.MSUrl;
                    exportPath = accountConfig.ExportPath;
                    maxRetainDays = accountConfig.MaxRetainDays;
                    maxRetainSize = accountConfig.MaxRetainSize;

                    valid = pwschecker.Connect(msURL, user, pass, "Negotiate");
                    // The text is set after every attempt but is only shown when the loop repeats,
                    // that is after a failed Connect.
                    exceptionText = "Connection to Server failed!\nCheck Address, Username and Password!";

                } else
                {
                    // Any dialog result other than true ends the loop, and nothing is written
                    // afterwards.
                    cancel = true;
                }

            }

            //Lokale Configuration schreiben
            if (!cancel)
            {

                // The access file is written only for a non-empty address, after the configuration
                // folder is created if it does not exist.
                if (!msURL.Equals(String.Empty))
                {
                    if (!Directory.Exists(ExportManagerConfiguration.confPath))
                    {
                        Directory.CreateDirectory(ExportManagerConfiguration.confPath);
                    }

                    if (!LocalConfigReaderWriter.WriteLocalAccessConfiguration(accessFile, msURL, user, pass))
                    {
                        MessageBox.Show("The access to the configuration file under \n " + accessFile + "\n was denied as it might be created or modified by another user.\n\nTry to give access to the current user or delete the file in order to write a new configuration!",
                                    "Failed to write access configuration!");
                    }
                }

                // A stored record keeps its name, host and Guid; only the export path and
                // retention values are overwritten.
                if(customerSettings != null)
                {
                    customerSettings.ExportPath = exportPath;
                    customerSettings.MaxRetainDays = maxRetainDays;
                    customerSettings.MaxRetainSize = maxRetainSize;
                }
                else
                {
                    // A new record is named "EM " plus the host name (for host PC01, "EM PC01")
                    // and gets a fresh Guid.
                    customerSettings = new ExportServerService(
                        "EM " + Dns.GetHostName(),
                        Dns.GetHostName(),
                        Guid.NewGuid(),
                        exportPath,
                        maxRetainDays,
                        maxRetainSize);
                }

                string confServerIdFile = ExportManagerConfiguration.confPath + ExportManagerConfiguration.confServerIdFile;

                // Written on every confirmed run, whether or not the access file was written.
                if (!LocalConfigReaderWriter.WriteLocalServerConfiguration(
                        confServerIdFile, customerSettings))
                {

                    MessageBox.Show("The access to the configuration file under \n " + confServerIdFile + "\n was denied as it might be created or modified by another user.\n\nTry to give access to the current user or delete the file in order to write a new configuration!",
                                    "Failed to write Server Service configuration!");
                }
            }
        }
    }
}
