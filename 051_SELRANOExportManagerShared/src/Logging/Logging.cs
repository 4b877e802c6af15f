/*
 * Writes diagnostic text into one file per day, through a single shared instance. The files go
 * under a folder in common application data chosen by the running environment. Initialize should
 * run first: it sets the debug switch and, when debugging, picks and creates the folder. printOut
 * appends lines under a lock. On the first write after each day ends, it moves to a new file name
 * and deletes files older than the retention period.
 */
using System;
using System.IO;
using System.Text;

namespace SELRANO.ExportManager.Shared.Logging
{
    public class Logging
    {
        public enum LogEnvironment
        {
            EventServer,
            ManagementClient,
            ServerService,
            WPFClient,
            // Names the other parts use for the same environments.
            Service = ServerService,
            ExportManagerService = ServerService,
            ServerPlugin = EventServer,
            Local = WPFClient,
        }
        public string LogDirectory
        {
            get { return logDirectory; }
        }
        public bool DebugMode
        {
            set { _DebugMode = value; }
        }
        public int KeepLogFiles
        {
            set { _KeepLogFilesForDays = value; }
        }
        /// <summary>
        /// With isDebug false the directory is never set, which has no effect because printOut then
        /// writes nothing. Aliases such as Service and ServerPlugin share values with the four
        /// names tested here, so they select the same folders.
        /// </summary>
        public static void Initialize(LogEnvironment logEnvironment, bool isDebug)
        {
            Logging log = Logging.getLoggingInstance();
            log._DebugMode = isDebug;
            if (log._DebugMode)
            {
                if (logEnvironment == LogEnvironment.EventServer)
                {
                    log.logDirectory = logDirectoryEventServer;
                }
                else if (logEnvironment == LogEnvironment.ServerService)
                {
                    log.logDirectory = logDirectoryServiceServer;
                }
                else if (logEnvironment == LogEnvironment.ManagementClient)
                {
                    log.logDirectory = logDirectoryManagementClient;
                }
                else if (logEnvironment == LogEnvironment.WPFClient)
                {
                    log.logDirectory = logDirectoryWPFClient;
                }

                if (!Directory.Exists(log.logDirectory))
                {
                    Directory.CreateDirectory(log.logDirectory);
                }
            }
        }
        private Logging()
        {
        }
        private static Logging loggerObject = null;

        public static Logging getLoggingInstance()
        {
            if (loggerObject == null)
            {
                loggerObject = new Logging();
            }
            return loggerObject;
        }

        /// <summary>
        /// Each path ends in a backslash so printOut can append the file name by plain
        /// concatenation.
        /// </summary>
        static string logDirectoryEventServer = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\SmartSoftware\SELRANO.SmartExportManager\Logfiles\EventServer\";
        static string logDirectoryServiceServer = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\SmartSoftware\SELRANO.SmartExportManager\Logfiles\ServerService\";
        static string logDirectoryManagementClient = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\SmartSoftware\SELRANO.SmartExportManager\Logfiles\ManagementClient\";
        static string logDirectoryWPFClient = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\SmartSoftware\SELRANO.SmartExportManager\Logfiles\Client\";

        private string logDirectory;
        /// <summary>
        /// True by default, so printOut writes even before Initialize. With logDirectory still
        /// null, the concatenated path is only the file name, relative to the working directory.
        /// </summary>
        private bool _DebugMode = true;
        private int _KeepLogFilesForDays = 14;
        private bool isClientLogging;
        private int retryDepth;

        /// <summary>
        /// Holds 23:59:59 of the day the current file belongs to. Its default value is earlier than
        /// any current time, so the first write sets it and runs a cleanup.
        /// </summary>
        DateTime currentDateTime;
        public void printOut(string toPrint, bool isLog)
        {
            if (_DebugMode)
            {
                lock (this)
                {
                    try
                    {
                        // A write at 00:00:05 is later than the stored 23:59:59, so the day rolls
                        // over: the file name takes the new date and old files are pruned, once
                        // per day.
                        if (currentDateTime < DateTime.Now)
                        {
                            currentDateTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);
                            cleanUpLogfiles();
                        }
                        string logFile = currentDateTime.ToString("yyyyMMdd") + "_log.txt";

                        string logPath = logDirectory + logFile;


                        string timeStamp = DateTime.Now.ToString();
                        using (System.IO.StreamWriter fileStream = new StreamWriter(logPath, true, Encoding.UTF8))
                        {
                            // isLog true writes the text without a timestamp; the retry path uses
                            // this for its own error line.
                            if (isLog == true)
                            {
                                fileStream.Write("\r\n" + toPrint);
                            }
                            else
                            {
                                fileStream.Write("\r\n" + timeStamp + "\t" + toPrint);
                            }

                            fileStream.Flush();
                            fileStream.Close();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Retries by calling itself once; the lock is reentrant, and a failure that
                        // keeps repeating is dropped after that single retry.
                        if (retryDepth < 1)
                        {
                            retryDepth++;
                            try
                            {
                                printOut(ex.Message + " try again...", true);
                                printOut(toPrint, isLog);
                            }
                            finally
                            {
                                retryDepth--;
                            }
                        }
                    }
                }
            }
        }

        private void cleanUpLogfiles()
        {
            try
            {
                // The limit keeps the time of day. With 14 days and a cleanup at 10:00, a file for
                // the date 14 days back counts as midnight, falls below the limit and is deleted.
                // The file from 13 days back stays, which leaves 14 files including today's.
                DateTime deleteLimit = DateTime.Now.AddDays(_KeepLogFilesForDays * -1);
                DirectoryInfo dir = new DirectoryInfo(logDirectory);
                FileInfo[] files = dir.GetFiles();
                foreach (FileInfo info in files)
                {
                    // A file whose name does not fit yyyyMMdd_log.txt makes a Parse or the
                    // DateTime constructor throw. That ends the whole pass in the outer catch, so
                    // the files after it are not checked until the next rollover.
                    string dateStr = info.Name.Replace("_log.txt", "");
                    // yyyyMMdd
                    // 20170108
                    int ye = int.Parse(dateStr.Substring(0, 4));
                    int mo = int.Parse(dateStr.Substring(4, 2));
                    int da = int.Parse(dateStr.Substring(6, 2));
                    DateTime dayOfLog = new DateTime(ye, mo, da);
                    if (dayOfLog < deleteLimit)
                    {
                        info.Delete();
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
