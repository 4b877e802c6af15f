/*
 * Command-line host for the export. It reads an XML request file, parses it into AviConfigData and
 * hands it with a token to AviGenWorker.AviGenProcess. Each failure stage gets its own process
 * exit code: 1 for a missing file, 2 for a parse error, 3 for a null result, 10 to 12 for the
 * worker's own exceptions, and 99 for anything else. File-log paths are redirected into the
 * server's common application data folder.
 */
namespace VideoOS.Server.AviGen
{
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Xml;

    using Common.Integration;
    using Common.Integration.AviConfig;

    using Diagnostics.Logging;

    using AVIExporterClient;

    class Program
    {
        static void Main(string[] args)
        {
            // Attached before any logger is requested.
            LogManager.ModifyLogParameter += LogManager_ModifyLogParameter;

            ILog logger = LogManager.GetLogger("NotificationMediaProvider");

            // Generate AVI, JPG from ConfIGuration File
            string configuationFileName;

            // Collect the data 
            string token = string.Empty;

            // Without arguments, the default file name is resolved against the working directory
            // and no token is set. AviGenProcess rejects an empty token, so a run without a token
            // ends with exit code 99.
            if (args == null || args.Length == 0)
            {
                configuationFileName = "avi_config.xml";
            }
            else
            {                
                configuationFileName = args[0];
                // The token is only taken when there are exactly two arguments; any other count
                // leaves it empty.
                if (args.Length == 2)
                {
                    token = args[1];    
                }
            }

            if (!File.Exists(configuationFileName))
            {
                logger.LogError("Could not find configuration file: '{0}'", configuationFileName);
                Environment.ExitCode = 1;
                return;
            }

            AviConfigData aviConfigData = null;
            try
            {
                string xml;
                using (var sr = new StreamReader(configuationFileName))
                {
                    xml = sr.ReadToEnd();
                }

                // The indented copy of the request is built only when debug logging is on.
                if (logger.IsDebugEnabled)
                {
                    var s = XmlLogHelper(xml);
                    logger.LogDebug(s);
                }

                aviConfigData = AviConfigData.FromXml(xml);
            }
            catch (Exception e) // note filenotfound and argument-null
            {
                logger.LogError("Error parsing configuration file");
                logger.LogError(e.Message);
                Environment.ExitCode = 2;
                return;
            }
            if (aviConfigData == null)
            {
                Environment.ExitCode = 3;
                return;
            }
            logger.LogInfo("Configuration OK");
            logger.LogDebug("Config ok, output in dir: " + aviConfigData.TempDirectory);

            // redduce priority of this process
            Process.GetCurrentProcess().PriorityClass = ProcessPriorityClass.BelowNormal;

            try
            {
                // Initialize the AVI Exporter ManagedWrapper
                ManagedWrapper.minitialize();

                // A missing Avi or MediaSources section is only logged; processing still
                // continues.
                if (aviConfigData.Avi == null)
                {
                    logger.LogDebug("Avi Config Data Avi is null");
                }

                if (aviConfigData.MediaSources == null)
                {
                    logger.LogDebug("Avi Config Data MediaSource is null");
                }

                AviGenWorker.AviGenProcess(aviConfigData, token);

                logger.LogInfo("All done...");
            }
            catch (CodecNotSupportedException cne)
            {
                logger.LogError("CodecNotSupportedException: {0}", cne.ToString());
                Environment.ExitCode = 10;
            }
            catch (NoImagesAvailableException nie)
            {
                logger.LogError("NoImagesAvailableException: {0}", nie.ToString());
                Environment.ExitCode = 11;
            }
            catch (ConnectionBrokenException cbe)
            {
                logger.LogError("ConnectionBrokenException: {0}", cbe.ToString());
                Environment.ExitCode = 12;
            }
            catch (Exception e)
            {
                logger.LogError("Error creating AVI: {0}", e.ToString());
                Environment.ExitCode = 99;
            }
        }

        /// <summary>
        /// Rewrites File log paths into the common application data folder. For example,
        /// "~/Logs/a.log" becomes "/Logs/a.log", then "\Logs\a.log", then "Logs\a.log", which is
        /// then combined with that folder. The leading backslash is trimmed so that Path.Combine
        /// keeps the folder.
        /// </summary>
        private static void LogManager_ModifyLogParameter(object sender, LogManager.LogInitializeParameterEventArgs e)
        {
            // If file-logging is active, the path will be relative to the installation folder.
            // Therefore, the Log folder root is set to the server's common application data folder
            if (e.LogType == "File")
            {
                if (e.Key == "Filename" || e.Key == "Archive")
                {
                    string value = (String) e.Value2;
                    value = value.Replace("~", "").Replace("/", @"\"); // make sure no double forward slashes
                    if (System.IO.Path.IsPathRooted(value))
                    {
                        value = value.TrimStart('\\');
                    }
                    e.Value = System.IO.Path.Combine(OemResources.Instance.Server.CommonApplicationDataFolder, value);
                }
            }
        }


        /// <summary>
        /// Returns an indented copy of the XML for the debug log. Malformed XML yields an empty
        /// string, so the parse error is reported by FromXml instead.
        /// </summary>
        static string XmlLogHelper(string xml)
        {
            try
            {
                var xdoc = new XmlDocument(); // add reference to System.Xml
                xdoc.LoadXml(xml);

                using (var stringWriter = new StringWriter(CultureInfo.InvariantCulture))
                {
                    var xmlTextWriter = new XmlTextWriter(stringWriter) {Formatting = Formatting.Indented};
                    xdoc.WriteTo(xmlTextWriter);
                    xmlTextWriter.Flush();
                    return stringWriter.ToString();
                }
            }
            catch (XmlException)
            {
                return string.Empty;
            }
        }
    }
}
