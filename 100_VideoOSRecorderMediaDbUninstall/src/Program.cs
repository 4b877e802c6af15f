/*
 * Removes the media and archive databases of one or more recording server instances, given the
 * install folder as the first argument. It checks the folder, makes it the current directory,
 * loads the recorder configuration from it, and reads the instance count from the registry. Each
 * instance is handled in turn: it derives that instance's recorder id, reads its cached
 * configuration DataSet, starts an uninstall manager and removes every recording and archive
 * storage path listed. All progress goes into one StringBuilder, which is written to two log files
 * at the end. The error flags are returned as the exit code.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using Microsoft.Win32;
using VideoOS.Common.Integration.Configuration;
using VideoOS.Common.Integration;

namespace VideoOS.Recorder.MediaDbUninstall
{
    class Program
    {
        /// <summary>
        /// Main program for database uninstall
        /// Error flags can have the values: 0 (success), 1 (General error from which something could be fixed), 2 (error that must be reported to the user), 8 (recorder not found in configuration), or a sum of these
        /// </summary>
        /// <param name="args">'0': the platform install folder</param>
        /// <returns>The error flags. All information is written to log files</returns>
        static int Main(string[] args)
        {
            // Accumulates the flag values described in the summary; each catch adds its own value
            // at most once.
            int errorFlags = 0;
            string currDir = Environment.CurrentDirectory;
            string installFolder = string.Empty;
            // Log buffer for the whole run; nothing reaches disk until the final write block.
            StringBuilder sb = new StringBuilder();

            // Only this check and the invalid folder case write to the console, because the log
            // location is not yet in use.
            if (args.Length == 0)
            {
                System.Console.WriteLine("Specify install folder");

                return 1;
            }

            installFolder = args[0];

            try
            {
                sb.AppendLine("Argument 1 before modification: " + installFolder);

                // Only one trailing character is removed, so "C:\Rec\" becomes "C:\Rec" but
                // "C:\Rec\\" becomes "C:\Rec\"; a trailing quote can come from a quoted argument
                // that ends in a backslash.
                if (installFolder.EndsWith("\\") || installFolder.EndsWith("\""))
                {
                    installFolder = installFolder.Remove(installFolder.Length - 1);
                }

                sb.AppendLine("Argument 1 after modification: " + installFolder);
                //installFolder must be a valid directory
                {
                    DirectoryInfo di = new DirectoryInfo(installFolder);

                    if (!di.Exists)
                    {
                        // A bare exception is thrown so the missing folder takes the same path as
                        // any other failure: a console message and exit code 1.
                        throw new Exception();
                    }
                }

                Environment.CurrentDirectory = installFolder;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Specified install folder is invalid: " + ex.ToString());

                return 1;
            }

            sb.AppendLine("Starting removal of media databases...");
            sb.AppendLine("Current dir: " + Environment.CurrentDirectory);
            sb.AppendLine("Base dir: " + AppDomain.CurrentDomain.BaseDirectory);
            sb.AppendLine("");

            //recorder configuration
            try
            {
                sb.AppendLine("Loading recording server configuration...");
                // The base directory must be set before LoadXml so the configuration is read from
                // the given install folder.
                RecorderConfig.Instance.Files.BaseDirectory = installFolder;

                RecorderConfig.Instance.LoadXml();

                sb.AppendLine("Recording server configuration loaded");
            }
            catch (Exception ex)
            {
                sb.AppendLine("Load of recording server configuration failed: " + ex.ToString());

                // The flags are still 0 here, so a failed load sets them to 1 and processing goes
                // on.
                if (errorFlags < 1)
                {
                    errorFlags++;
                }
            }
            String hive = "HKEY_LOCAL_MACHINE";
            string installationsKey = @"Software\VideoOS\Recorder\Installation";
            string regPath = hive + "\\" + installationsKey;
            // Defaults to one instance if the registry read fails or the key is absent.
            String NoOfInstances = "1";
            // Get no of instances here

            try
            {
                sb.AppendLine("Getting No of instances...");
                // Registry.GetValue returns the default "1" when the value name is missing and
                // null when the key itself is missing, so the null check keeps the default in that
                // case; a value that is not a string makes the cast throw, which is logged.
                var lValue = Registry.GetValue(regPath, "NoOfInstances", "1");

                if (lValue != null)
                    NoOfInstances = (String)lValue;

                if (!String.IsNullOrEmpty(NoOfInstances))
                {
                    sb.AppendLine(string.Format("No of instances is: {0}", NoOfInstances));
                }
            }
            catch (Exception ex)
            {
                sb.AppendLine(string.Format("Could not get No of instances, failed with following error: {0}", ex.ToString()));
            }

            IUninstallMediaDbManager mediaDbManager = null;
            // The count is parsed again on each pass; instances are numbered from 0 up to the
            // count minus one.
            for (int instanceCounter = 0; instanceCounter < int.Parse(NoOfInstances); instanceCounter++)
            {
                sb.AppendLine(string.Format("Starting uninstall for mediadatabase of Recorder instance: {0}", instanceCounter));
                Guid recorderId;
                if (instanceCounter > 0)
                {
                    // Add the instance counter to the last byte of the guid
                    var bytes = RecorderConfig.Instance.Main.RecorderId.ToByteArray();
                    // The byte sum wraps modulo 256: a last byte of 0xFE with instance 3 gives
                    // 0x101, stored as 0x01.
                    bytes[15] = (byte)(bytes[15] + (byte)instanceCounter);
                    recorderId = new Guid(bytes);
                }
                else
                {
                    // Instance 0 uses the configured id unchanged.
                    recorderId = new Guid(RecorderConfig.Instance.Main.RecorderId.ToByteArray());
                };
                sb.AppendLine(string.Format("Got RecorderId, Recorder Instance: {0}, InstanceId: {1}", instanceCounter.ToString(), recorderId.ToString()));
                try
                {

                    //load configuration
                    ConfigurationDataSet cds;
                    try
                    {
                        sb.AppendLine("Starting Configuration Manager...");
                        cds = new ConfigurationDataSet();
                        if (instanceCounter > 0)
                        {
                            string fileName = "ConfigurationDataset.xml";
                            // Extra instances read their cache from a numbered subfolder, such as
                            // OfflineDirectory\2\ConfigurationDataset.xml for instance 2.
                            string cachePath = Path.GetFullPath(Path.Combine(RecorderConfig.Instance.Files.OfflineDirectory + @"\" + instanceCounter.ToString(), fileName));
                            cds.ReadXml(cachePath, System.Data.XmlReadMode.Auto);
                            sb.AppendLine(string.Format("  ConfigurationDatasetCachePath: {0}...", cachePath));
                        }
                        else
                        {
                            cds.ReadXml(RecorderConfig.Instance.Files.ConfigurationDataSetCachePath, System.Data.XmlReadMode.Auto);
                            sb.AppendLine(string.Format("  ConfigurationDatasetCachePath: {0}...", RecorderConfig.Instance.Files.ConfigurationDataSetCachePath));
                        }
                        sb.AppendLine("Configuration Manager started");
                    }
                    catch (Exception ex)
                    {
                        sb.AppendLine(string.Format("Could not read configuration DataSet (path: {0}): {1}", RecorderConfig.Instance.Files.ConfigurationDataSetCachePath, ex.ToString()));
                        sb.AppendLine("Ignoring above error. If the Recorder has never been started the configuration has not been written, hence we have nothing to do");
                        // The rethrow goes to the outer catch, which logs it and moves on to the
                        // next instance; the finally block still runs.
                        throw;
                    }

                    // The manager wraps the DataSet just read and gives the recorder lookup below;
                    // disposing it ends its use for this instance.
                    using (ConfigurationManager config = new ConfigurationManager(cds, new NoDynamicLoadDatasetLoader()))
                    {
                        //create media database manager
                        try
                        {
                            sb.AppendLine("Starting mediadatabase client...");
                            sb.AppendLine("  Creating media db manager...");

                            // The manager is bound to this instance's derived id and the database
                            // settings from the loaded recorder configuration.
                            mediaDbManager = UninstallMediaDbManagerFactory.Instance.CreateUninstallMediaDbManager(cds, recorderId, RecorderConfig.Instance.Database);

                            sb.AppendLine("  Initializing...");
                            // Initialize then Start must succeed before any RemoveDatabase call; a
                            // failure in either sets flag 2 and ends this instance.
                            mediaDbManager.Initialize();

                            sb.AppendLine("  Starting...");
                            mediaDbManager.Start();

                            sb.AppendLine("Mediadatabase client started");
                        }
                        catch (Exception ex)
                        {
                            sb.AppendLine(string.Format("Could not create mediadatabase client: {0}", ex.ToString()));

                            // Adds 2 only while flag 2 is not set, so 0 becomes 2, 1 becomes 3
                            // and 8 becomes 10. A later instance cannot add 2 again.
                            if ((errorFlags & 2) == 0)
                            {
                                errorFlags = errorFlags + 2;
                            }

                            throw;
                        }

                        VideoOS.Common.Integration.Configuration.Recorder recorder;

                        try
                        {
                            // Confirms the derived id exists in this instance's configuration.
                            recorder = config.Recorders[recorderId];

                            sb.AppendLine(string.Format("Setting recorder: {0}...", recorder.Name));
                        }
                        catch (Exception ex)
                        {
                            sb.AppendLine(string.Format("Could not construct MediaDatabases object: {0}", ex.ToString()));

                            // Flag 8 is added only while the flags are below 8, so 2 becomes 10
                            // and 3 becomes 11, and a later instance cannot add it again.
                            if (errorFlags < 8)
                            {
                                errorFlags = errorFlags + 8;
                            }

                            throw;
                        }

                        // Each recording storage is removed by its path and its key as a string; a
                        // failing row is logged and skipped without setting a flag.
                        foreach (ConfigurationDataSet.RecordingStorageRow row in config.Dataset.RecordingStorage.Rows)
                        {
                            try
                            {
                                sb.AppendLine(string.Format("Removing media database: {0} ...", row.path));

                                mediaDbManager.RemoveDatabase(row.path, row.pkid.ToString());
                            }
                            catch (Exception ex)
                            {
                                sb.AppendLine(string.Format("Could not remove media database (path: {0}): {1}", row.path, ex.ToString()));
                                sb.AppendLine("Ignoring above error as it might be due to unavailable database");
                            }
                        }

                        // Archive storages are removed by path and folder name instead of a key;
                        // failures are also only logged.
                        foreach (ConfigurationDataSet.ArchiveStorageRow row in config.Dataset.ArchiveStorage.Rows)
                        {
                            try
                            {
                                sb.AppendLine(string.Format("Removing archive database: {0} ...", row.path));

                                mediaDbManager.RemoveDatabase(row.path, row.folder);
                            }
                            catch (Exception ex)
                            {
                                sb.AppendLine(string.Format("Could not remove archive database (path: {0}): {1}", row.path, ex.ToString()));
                                sb.AppendLine("Ignoring above error as it might be due to unavailable database");
                            }
                        }

                        sb.AppendLine("Successfully removed media databases");
                    }
                }
                catch (Exception ex)
                {
                    // Catches everything rethrown above so that one instance's failure does not
                    // stop the loop.
                    sb.AppendLine(string.Format("Exception occurred: {0}", ex.ToString()));
                }
                finally
                {
                    try
                    {
                        // mediaDbManager is declared outside the loop, so it holds whichever
                        // manager was last created, possibly for an earlier instance.
                        if (mediaDbManager != null)
                            mediaDbManager.Stop();
                    }
                    catch (Exception ex)
                    {
                        sb.AppendLine(string.Format("Could not close MediaDbManager: {0}", ex.ToString()));
                    }

                    // Restores the directory that was current before the install folder was set.
                    Environment.CurrentDirectory = currDir;
                }
            }

            //write log file
            try
            {
                sb.AppendLine("Error code: " + Convert.ToString(errorFlags));

                // The log is written under the common application data Logs folder and again under
                // TEMP.
                string filePath = Path.Combine(Path.Combine(OemResources.Instance.Recorder.CommonApplicationDataFolder, "Logs"), "MediaDbUninstall.log");

                System.IO.File.WriteAllText(filePath, sb.ToString());

                // Overwrites any log from an earlier run in the TEMP folder.
                System.IO.File.WriteAllText(Path.Combine(Environment.GetEnvironmentVariable("TEMP"), "MediaDbUninstall.log"), sb.ToString());
            }
            catch
            {
            }

            // The flags are returned whether or not the log files could be written, since write
            // failures are swallowed.
            return errorFlags;
        }
    }
}
