/*
 * Hands out shared loggers from static caches: one global log, one application log per process
 * name and one log per custom tag. Each log is a .log file in a fixed Log folder under the user's
 * ApplicationData folder. GetGlobalLog, GetApplicationLog and GetCustomLog build synchronous
 * QsConcretLog objects kept in _logGlobal, _logsApplication and _logsCustom. The ...2 factories
 * build timer-batched QsLogAsync objects, all kept together in _loggers. Each factory returns null
 * when setup fails inside its try block. EndLogs is meant to run before the application exits: it
 * passes every cached logger to BackupLog, which zips and deletes only the logs whose DeleteOnExit
 * is set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO.Compression;

namespace TorteLor.Utils
{
    public static class QsLog
    {
        internal const string DialogTitle = "Northwind Software";

        private const string GlobalLogName = "TorteLorGlobal";
        private const string ApplicationLogSuffix = "QsApplications";
        private const string CustomLogSuffix = "QsCustom";
        /// <summary>
        /// Size cap for the global file, 100 * 1024 * 1024 = 104,857,600 bytes. GetGlobalLog checks
        /// it only on calls after the first, and GetGlobalLog2 checks it only when it first creates
        /// its logger.
        /// </summary>
        private const long GlobalMaxSize = 100 * 1024 * 1024;//100MB

        /// <summary>
        /// Set once by the static constructor and used by every QsConcretLog factory; the ...2
        /// factories rebuild the same folder path inline.
        /// </summary>
        private static string MyUsersQsLogPath;



        static QsLog()
        {
            MyUsersQsLogPath = Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Northwind Software\Log");
        }

        /// <summary>
        /// Replaced rather than reused whenever GetGlobalLog finds the file missing or oversized,
        /// so its entry counters start again from zero.
        /// </summary>
        private static IQsLog _logGlobal;
        /// <summary>
        /// Keyed by process name; the value is the QsConcretLog that writes to that name's
        /// QsApplications file.
        /// </summary>
        private static Dictionary<string, IQsLog> _logsApplication = new Dictionary<string, IQsLog>();
        /// <summary>
        /// Keyed by the raw custom tag exactly as the caller passed it.
        /// </summary>
        private static Dictionary<string, IQsLog> _logsCustom = new Dictionary<string, IQsLog>();
        

        /// <summary>
        /// Restituisce il log globale per l'applicazione (file di log unico per tutto il computer)
        /// </summary>
        /// <returns></returns>
        public static IQsLog GetGlobalLog()
        {
            try
            {
                string logFfn = Path.Combine(MyUsersQsLogPath, GlobalLogName + ".log");

                // The cached log is returned only if its file exists and is below GlobalMaxSize. A
                // missing file, or one deleted here for reaching the cap, leads to a fresh
                // instance. The first call has no instance yet, so it skips the size check.
                if (_logGlobal != null)
                {
                    bool logFileRemoved = true;

                    if (File.Exists(logFfn))
                    {
                        FileInfo fileInfo = new FileInfo(logFfn);
                        if (fileInfo.Length >= GlobalMaxSize)
                        {
                            fileInfo.Delete();
                            logFileRemoved = false;
                        }
                    }
                    else
                        logFileRemoved = false;

                    if (logFileRemoved)
                        return _logGlobal;
                }


                // Only the global logs carry the process-name column. DeleteOnExit false means
                // BackupLog leaves this file alone.
                _logGlobal = new QsConcretLog()
                {
                    FullLogFileName = logFfn,
                    Name = GlobalLogName,
                    LogType = LogFileTypeEnum.Global,
                    PutTimeStamp = true,
                    PutMessageType = true,
                    PutAppDomainName = true,
                    PutCategory = true,
                    InformationCount = 0,
                    WarningCount = 0,
                    ErrorCount = 0,
                    DeleteOnExit = false
                };

                return _logGlobal;
            }
            catch
            {
                // Any failure, such as an I/O error while reading the file size, yields null, so
                // callers must check the result.
                return null;
            }
        }



        /// <summary>
        /// Restituisce il log specifico dell'applicazione sul computer corrente
        /// </summary>
        /// <returns></returns>
        public static IQsLog GetApplicationLog()
        {
            if (_logsApplication == null)
                _logsApplication = new Dictionary<string, IQsLog>();


            try
            {
                // The process name is both the cache key and the file-name stem; UnknownApp
                // remains only if the lookup throws. For example, Billing.exe logs to
                // BillingQsApplications.log.
                string appName = "UnknownApp";
                try
                {
                     appName = GetCurrentProcessName();
                }
                catch
                {
                    //nothing
                }

                if (_logsApplication.TryGetValue(appName, out IQsLog log))
                    return log;

                string FilePath = Path.Combine(MyUsersQsLogPath, appName + ApplicationLogSuffix + ".log");

                // This is the only QsConcretLog kind created with DeleteOnExit true, so EndLogs
                // archives and deletes these files.
                QsConcretLog logApplication = new QsConcretLog()
                {
                    FullLogFileName = FilePath,
                    Name = appName + ApplicationLogSuffix,
                    LogType = LogFileTypeEnum.Application,
                    PutTimeStamp = true,
                    PutMessageType = true,
                    PutAppDomainName = false,
                    PutCategory = true,
                    InformationCount = 0,
                    WarningCount = 0,
                    ErrorCount = 0,
                    DeleteOnExit = true
                };

                _logsApplication[appName] = logApplication;

                return logApplication;
            }
            catch (Exception ex)
            {
                // The error is shown in a message box. A failure of the box itself is swallowed so
                // that null is still returned.
                try
                {
                    System.Windows.Forms.MessageBox.Show(ex?.ToString() + Environment.NewLine + ex.StackTrace);
                }
                catch
                {

                }

                return null;
            }
        }



        /// <summary>
        /// Restituisce il log specifico per l'utente sul computer corrente
        /// </summary>
        /// <returns></returns>
        public static IQsLog GetCustomLog(string customTag, bool deleteIfExists)
        {
            // The path and the optional delete run before the try and before the cache lookup.
            // With deleteIfExists true, the file is removed even when a cached log is then
            // returned, and a failed delete reaches the caller. The non-short-circuit & calls
            // File.Exists whatever deleteIfExists is.
            string logFfn = Path.Combine(MyUsersQsLogPath, customTag + CustomLogSuffix + ".log");
            if (File.Exists(logFfn) & deleteIfExists)
                File.Delete(logFfn);

            try
            {
                if (_logsCustom == null)
                    _logsCustom = new Dictionary<string, IQsLog>();

                if(_logsCustom.TryGetValue(customTag, out IQsLog log))
                    return log;

                // Custom logs start with DeleteOnExit false, so EndLogs leaves their files in
                // place unless a caller sets BackupModeEnabled.
                QsConcretLog logCustom = new QsConcretLog()
                {
                    FullLogFileName = logFfn,
                    Name = customTag + CustomLogSuffix,
                    LogType = LogFileTypeEnum.Custom,
                    PutTimeStamp = true,
                    PutMessageType = true,
                    PutAppDomainName = false,
                    PutCategory = true,
                    InformationCount = 0,
                    WarningCount = 0,
                    ErrorCount = 0,
                    DeleteOnExit = false
                };

                _logsCustom[customTag] = logCustom;

                return logCustom;
            }
            catch
            {
                return null;
            }
        }



        /// <summary>
        /// One cache shared by all three ...2 factories. Its keys are GlobalLogName, the process
        /// name and the raw custom tag, so a tag equal to either of the other keys returns that
        /// logger.
        /// </summary>
        private static Dictionary<string, IQsLog> _loggers = new Dictionary<string, IQsLog>();


        /// <summary>
        /// Restituisce il log globale per l'applicazione (file di log unico per tutto il computer)
        /// </summary>
        /// <returns></returns>
        public static IQsLog GetGlobalLog2()
        {
            try
            {
                if (_loggers == null)
                    _loggers = new Dictionary<string, IQsLog>();

                // A cached logger is returned without any size check; the cap is applied only when
                // the logger is created.
                if (_loggers.TryGetValue(GlobalLogName, out IQsLog log))
                    return log;

                string logFfn = Path.Combine(Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Northwind Software\Log"), GlobalLogName + ".log");

                // The flags turn on timestamp, type, process name and category. The constructor
                // has already started the timer and created the folder by the time the oversized
                // file below is deleted.
                QsLogAsync logger = new QsLogAsync(logFfn, LogFileTypeEnum.Global, GlobalLogName, true, true, true, true)
                {
                    DeleteOnExit = false
                };

                if (File.Exists(logger.FullLogFileName))
                {
                    FileInfo fileInfo = new FileInfo(logger.FullLogFileName);
                    if (fileInfo.Length >= GlobalMaxSize)
                        fileInfo.Delete();
                }

                _loggers[GlobalLogName] = logger;

                return logger;
            }
            catch
            {
                return null;
            }
        }



        /// <summary>
        /// Restituisce il log specifico dell'applicazione sul computer corrente
        /// </summary>
        /// <returns></returns>
        public static IQsLog GetApplicationLog2()
        {
            if (_loggers == null)
                _loggers = new Dictionary<string, IQsLog>();

            try
            {
                string appName = "UnknownApp";
                try
                {
                    appName = GetCurrentProcessName();
                }
                catch
                {
                    //nothing
                }

                if (_loggers.TryGetValue(appName, out IQsLog log))
                    return log;

                // Same folder as MyUsersQsLogPath, rebuilt here from ApplicationData.
                string logFfn = Path.Combine(Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Northwind Software\Log"), appName + ApplicationLogSuffix + ".log");

                // The process-name column is off. DeleteOnExit true lets EndLogs archive this
                // file.
                QsLogAsync logger = new QsLogAsync(logFfn, LogFileTypeEnum.Application, appName + ApplicationLogSuffix, true, true, false, true)
                {
                    DeleteOnExit = true
                };

                _loggers[appName] = logger;

                return logger;
            }
            catch (Exception ex)
            {
                try
                {
                    System.Windows.Forms.MessageBox.Show(ex?.ToString() + Environment.NewLine + ex.StackTrace);
                }
                catch
                {
                    
                }

                return null;
            }
        }



        /// <summary>
        /// Restituisce il log specifico per l'utente sul computer corrente
        /// </summary>
        /// <returns></returns>
        public static IQsLog GetCustomLog2(string customTag, bool deleteIfExists)
        {
            if (_loggers == null)
                _loggers = new Dictionary<string, IQsLog>();

            try
            {
                // Unlike GetCustomLog, the cache is checked first, so deleteIfExists only takes
                // effect when the logger for this tag is first created.
                if (_loggers.TryGetValue(customTag, out IQsLog log))
                    return log;

                string logFfn = Path.Combine(Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Northwind Software\Log"), customTag + CustomLogSuffix + ".log");
                if (File.Exists(logFfn) & deleteIfExists)
                    File.Delete(logFfn);

                QsLogAsync logger = new QsLogAsync(logFfn, LogFileTypeEnum.Custom, customTag + CustomLogSuffix, true, true, false, true)
                {
                    DeleteOnExit = false
                };

                _loggers[customTag] = logger;

                return logger;
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        /// backup di tutti i file di log (custom, applicativi e globale), va chiamata prima della chiusura dell'applicativo, se non verranno remossi solo i file di log creati come explicitamente richiesto.
        /// </summary>
        public static void EndLogs()
        {
            // A single catch wraps every loop, so an exception from one BackupLog call skips all
            // loggers not yet handled.
            try
            {
                if (_logsCustom != null)
                {
                    foreach (IQsLog logCustom in _logsCustom.Values)
                        BackupLog(logCustom);
                }

                if (_logsApplication != null)
                {
                    foreach (IQsLog logApplication in _logsApplication.Values)
                        BackupLog(logApplication);
                }

                // _logGlobal may still be null; BackupLog returns at once in that case.
                BackupLog(QsLog._logGlobal);


                foreach(IQsLog logger in _loggers.Values)
                    BackupLog(logger);
            }
            catch (Exception)
            {
                //nothing
            }

        }



        internal static void BackupLog(IQsLog log)
        {
            // Nothing is done without a file on disk or with DeleteOnExit false; with the
            // factories' defaults, only application logs pass this check.
            if(log == null || string.IsNullOrEmpty(log.FullLogFileName) || !File.Exists(log.FullLogFileName) || !log.DeleteOnExit)
            {
                return;
            }

            // For a QsConcretLog, this closing entry is appended synchronously before the file is
            // archived.
            log.Write("Logger session closed", "Logger", LogMessageTypeEnum.Information);

            // The archive sits beside the log: BillingQsApplications.log goes into
            // BillingQsApplications.bak, which is a zip file despite its extension.
            string zipFilename = Path.ChangeExtension(log.FullLogFileName, ".bak");

            if (!string.IsNullOrEmpty(zipFilename))
            {
                bool fileExists = false;

                if (File.Exists(zipFilename))
                {
                    fileExists = true;

                    FileInfo zipFileInfo = new FileInfo(zipFilename);

                    // Integer division means the archive is replaced once it reaches 2049 KiB
                    // (2,098,176 bytes). For example, 3,000,000 bytes gives 2929 and the archive
                    // is recreated, while 2,000,000 gives 1953 and it is updated.
                    if ((zipFileInfo.Length / 1024) > 2048)
                    {
                        try
                        {
                            zipFileInfo.Delete();
                        }
                        catch
                        {
                            //nothing
                        }
                        fileExists = false;
                    }
                }

                // Update adds an entry to the existing archive; Create starts a new one.
                ZipArchiveMode zipArchive = fileExists ? ZipArchiveMode.Update : ZipArchiveMode.Create;

                using (ZipArchive archive = ZipFile.Open(zipFilename, zipArchive))
                {
                    // Each backup adds one entry named by GetZipFileEntry, so successive sessions
                    // sit side by side in the same archive.
                    archive.CreateEntryFromFile(log.FullLogFileName, GetZipFileEntry(log.FullLogFileName));
                }
            }

            try
            {
                // The log is removed after archiving. If the delete fails it is ignored, and the
                // next session appends to the old file.
                File.Delete(log.FullLogFileName ?? string.Empty);
            }
            catch
            {
                //nothing
            }
        }




        private static string GetZipFileEntry(string logFfn)
        {
            // The entry name is the log's base name plus the local time in the pattern
            // yyyy-dd-M-HH-mm-ss, with day before an unpadded month, followed by .log.
            return string.Format("{0}.{1:yyyy-dd-M-HH-mm-ss}.log", Path.GetFileNameWithoutExtension(logFfn), DateTime.Now);
        }




        internal static string GetCurrentProcessName()
        {
            // When MainModule is null, the null-conditional passes null on and the method returns
            // null. The result feeds the process-name column and the application-log key.
            return Path.GetFileNameWithoutExtension(global::System.Diagnostics.Process.GetCurrentProcess().MainModule?.ModuleName);
        }
    }
}
