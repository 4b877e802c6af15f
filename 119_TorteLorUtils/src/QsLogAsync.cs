/*
 * Buffers log entries in memory and appends them to the log file in batches driven by a one-shot
 * System.Threading.Timer. Write only formats text into a StringBuilder under a lock. The
 * constructor starts the timer, and each Tick swaps out the buffer, appends it to FullLogFileName
 * and re-arms the timer for BatchInterval milliseconds while the logger is listening. ShutDown
 * stops this cycle, disposes the timer and runs one last Tick on the calling thread. The dialog
 * and viewer methods read the file, so they see only entries already flushed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;

namespace TorteLor.Utils
{
    public class QsLogAsync : IQsLog
    {
        const string DialogTitle = "Northwind Software";

        private const string GlobalLogName = "TorteLorGlobal";
        private const string ApplicationLogSuffix = "QsApplications";
        private const string CustomLogSuffix = "QsCustom";
        private const long GlobalMaxSize = 100 * 1024 * 1024;//100MB

        /// <summary>
        /// These counters rise after an entry is queued, outside the lock, and GetEntriesCount
        /// reads them. They count accepted entries, not flushed ones.
        /// </summary>
        protected int InformationCount;
        protected int WarningCount;
        protected int ErrorCount;

        /// <summary>
        /// Default text for every ShowMessageWarning overload; WornigMessageText replaces it.
        /// </summary>
        private string _warningMessage = "Sono stati registrati degli errori.\nSi desidera visualizzare il file di registrazione con informazioni aggiuntive?";


        /// <summary>
        /// Static, so it affects every instance. When true, each flushed batch is also passed to
        /// Trace.Write, which sends it to the configured trace listeners.
        /// </summary>
        public static bool LogToConsole = false;

        /// <summary>
        /// Static flush delay in milliseconds, read each time the timer is armed, so a change
        /// applies from the next arming. At 1000, an entry waits about one second at most before
        /// reaching disk.
        /// </summary>
        public static int BatchInterval = 1000;

        /// <summary>
        /// Holds the pending text and also serves as the lock shared by Write and Tick. Tick
        /// empties it in place rather than replacing it, so the lock target never changes.
        /// </summary>
        StringBuilder _logQueue;
        /// <summary>
        /// Armed with Timeout.Infinite as its period, so it fires once per arming and cannot
        /// overlap itself; Tick re-arms it.
        /// </summary>
        private System.Threading.Timer _logTimer;
        

        public void Write(string message)
        {
            this.Write(message, "", LogMessageTypeEnum.Information);
        }

        public void Write(string message, LogMessageTypeEnum logMessageType)
        {
            this.Write(message, "", logMessageType);
        }

        public void Write(string message, string category)
        {
            this.Write(message, category, LogMessageTypeEnum.Information);
        }

        public void Write(string message, string category, LogMessageTypeEnum logMessageType)
        {
            try
            {
                // Formatting happens inside the lock, so entries from different threads are never
                // interleaved within the buffer.
                lock (_logQueue)
                {
                    ScriviMessaggio(_logQueue, logMessageType, message, category);
                }

                // Reached only if formatting did not throw, so a failed entry is not counted.
                this.IncrementaContatore(logMessageType);
            }
            catch
            {
                //nothing
            }
        }

        /// <summary>
        /// Any value other than the three known types returns 0.
        /// </summary>
        public int GetEntriesCount(LogMessageTypeEnum logMessageType)
        {
            switch (logMessageType)
            {
                case LogMessageTypeEnum.Information:
                    return this.InformationCount;
                case LogMessageTypeEnum.Warning:
                    
                    return this.WarningCount;
                case LogMessageTypeEnum.Error:
                    return this.ErrorCount;
                default:
                    return 0;
            }
        }

        public bool ShowMessageWarning()
        {
            return (MessageBox.Show(this._warningMessage, DialogTitle, MessageBoxButtons.YesNo) == DialogResult.Yes);
        }

        public bool ShowMessageWarning(IWin32Window owner)
        {
            return (MessageBox.Show(owner, this._warningMessage, DialogTitle, MessageBoxButtons.YesNo) == DialogResult.Yes);
        }

        public bool ShowMessageWarning(IWin32Window owner, MessageBoxIcon icon)
        {
            return (MessageBox.Show(owner, this._warningMessage, DialogTitle, MessageBoxButtons.YesNo, icon) == DialogResult.Yes);
        }

        public bool ShowMessageWarning(string title)
        {
            return (MessageBox.Show(this._warningMessage, title, MessageBoxButtons.YesNo) == DialogResult.Yes);
        }

        public bool ShowMessageWarning(IWin32Window owner, string title)
        {
            return (MessageBox.Show(owner, this._warningMessage, title, MessageBoxButtons.YesNo) == DialogResult.Yes);
        }

        public bool ShowMessageWarning(IWin32Window owner, string title, MessageBoxIcon icon)
        {
            return (MessageBox.Show(owner, this._warningMessage, title, MessageBoxButtons.YesNo, icon) == DialogResult.Yes);
        }

        public bool ShowMessageWarning(string title, MessageBoxIcon icon)
        {
            return (MessageBox.Show(this._warningMessage, title, MessageBoxButtons.YesNo, icon) == DialogResult.Yes);
        }

        public void ShowLogDialog()
        {
            this.ShowLogDialog(null, DialogTitle, "", null, null, null);
        }

        public void ShowLogDialog(IWin32Window owner)
        {
            this.ShowLogDialog(owner, DialogTitle, null, null, null, null);
        }

        public void ShowLogDialog(string mailAddress, string mailName)
        {
            this.ShowLogDialog(null, DialogTitle, mailAddress, mailName, null, null);
        }

        public void ShowLogDialog(IWin32Window owner, string mailAddress, string mailName)
        {
            this.ShowLogDialog(owner, DialogTitle, mailAddress, mailName, null, null);
        }

        public void ShowLogDialog(string title, string mailAddress, string mailName)
        {
            this.ShowLogDialog(null, title, mailAddress, mailName, null, null);
        }

        public void ShowLogDialog(IWin32Window owner, string title, string mailAddress, string mailName)
        {
            this.ShowLogDialog(owner, title, mailAddress, mailName, null, null);
        }

        /// <summary>
        /// Close() only returns true here, so the form opens the file as it stands; queued entries
        /// appear in the file only after the next Tick.
        /// </summary>
        public void ShowLogDialog(IWin32Window owner, string title, string mailAddress, string mailName, string subject, string body)
        {
            LogForm logForm = new LogForm(this.FullLogFileName, title, mailAddress, mailName, subject, body);

            this.Close();

            if (owner != null)
                logForm.Show(owner);
            else
                logForm.Show();
        }

        /// <summary>
        /// Apre il file di log con l'applicazione associata
        /// </summary>
        public void ShowLog()
        {
            // Returns silently when nothing has been flushed yet, because the file is first
            // created by Tick.
            if (!File.Exists(this.FullLogFileName))
                return;

            this.Close();

            Process.Start(this.FullLogFileName);
        }


        public bool Close()
        {
            return true;
        }


        public bool Close(bool delete)
        {
            try
            {
                if (this.Close())
                {

                    // Only the file is removed. The timer keeps running, and a later Tick with
                    // queued text recreates the file through AppendAllText.
                    if (delete && File.Exists(this.FullLogFileName))
                        File.Delete(this.FullLogFileName);

                    return true;
                }
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }





        /// <summary>
        /// Starts the timer immediately, so the log directory is created during construction. A
        /// root path, which has no directory part, throws from here.
        /// </summary>
        internal QsLogAsync(string logFfn, LogFileTypeEnum logType, string logName, bool timeStamp, bool messageType, bool appDomainName, bool category)
        {
            this.FullLogFileName = logFfn;
            this.Name = logName;
            this.LogType = logType;
            this.PutTimeStamp = timeStamp;
            this.PutMessageType = messageType;
            this.PutAppDomainName = appDomainName;
            this.PutCategory = category;
            this.InformationCount = 0;
            this.WarningCount = 0;
            this.ErrorCount = 0;


            _logQueue = new StringBuilder();
            // Created without a due time, so it does not fire until Start arms it.
            _logTimer = new System.Threading.Timer(Tick);

            // Runs last, because it reads FullLogFileName and arms a timer whose callback uses
            // _logQueue.
            Start();

        }


        public void Start()
        {
            // Makes repeated Start calls do nothing while the logger is already listening.
            if (_listening)
                return;

            _listening = true;

            EnsureTargetDirectory();

            // The first flush comes BatchInterval milliseconds from now.
            _logTimer.Change(BatchInterval, Timeout.Infinite);
        }

        public void ShutDown()
        {
            if (!_listening)
                return;


            // Cleared before disposal, so a Tick that runs later does not re-arm the timer.
            _listening = false;


            _logTimer.Dispose();

            // Final flush on the caller's thread; with _listening false, this Tick does not
            // re-arm. If the append fails, the text goes back into the queue and stays there.
            Tick(null);
        }


        /// <summary>
        /// Throws when FullLogFileName has no directory part, for example a root path. A bare file
        /// name needs no folder; a relative folder is otherwise created as given.
        /// </summary>
        void EnsureTargetDirectory()
        {
            string folder = Path.GetDirectoryName(this.FullLogFileName);

            // Path examples: C:\logs\a.log gives C:\logs, a bare a.log gives an empty string, and
            // a root path gives null.
            if (folder == null)
                throw new DirectoryNotFoundException("Target logging directory not defined.");


            if (folder.Length != 0 && !Directory.Exists(folder))
                Directory.CreateDirectory(folder);
        }

        /// <summary>
        /// Swaps the queue out under the lock and writes outside it, so Write calls never wait on
        /// disk I/O. If the append fails, the swapped text is put back at the front of the queue
        /// and written on a later flush, and the finally block still re-arms the timer.
        /// </summary>
        private void Tick(object state)
        {
            // Declared outside the try so the catch can put the batch back.
            string currentText = null;
            try
            {

                lock (_logQueue)
                {
                    currentText = _logQueue.ToString();
                    // Empties the builder while the lock is held, so later Writes start a new
                    // batch.
                    _logQueue.Length = 0;
                }

                // Empty batches skip the disk; this return still passes through finally, so the
                // timer is re-armed.
                if (string.IsNullOrEmpty(currentText))
                    return;

                if (LogToConsole)
                    Trace.Write(currentText);

                // Checked on every flush, so a log folder deleted while the program runs is
                // created again.
                EnsureTargetDirectory();

                // AppendAllText creates the file when it does not exist yet.
                File.AppendAllText(this.FullLogFileName, currentText);
                
            }
            catch
            {
                // The batch goes back in front of newer entries and is written on a later flush.
                if (!string.IsNullOrEmpty(currentText))
                    lock (_logQueue)
                    {
                        _logQueue.Insert(0, currentText);
                    }
            }
            finally
            {
                // Re-arms only while listening; ShutDown clears the flag before disposing the
                // timer.
                if (_listening)
                {
                    try
                    {
                        _logTimer.Change(BatchInterval, Timeout.Infinite);
                    }
                    catch (ObjectDisposedException)
                    {
                        // ShutDown disposed the timer after the check above.
                    }
                }
            }

        }

        private void ScriviMessaggio(StringBuilder sb, LogMessageTypeEnum messageType, string message, string category)
        {
            int entryStart = sb.Length;
            // With all four parts on, category Db and type Information, the prefix is "-", a
            // space, the 19-character timestamp, " (", "Information)" padded to 12, a space, the
            // process name padded to 24 and " [Db]: ". That makes 67 characters, which is the
            // indent of every continuation line.
            sb.Append("-");

            if (this.PutTimeStamp)
            {
                sb.Append(' ');
                sb.Append(String.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now));
            }

            if (this.PutMessageType)
            {
                sb.Append(' ');
                sb.Append('(');
                // The type name plus ")" is left-aligned in 12 columns. "Information)" fills them
                // exactly, "Error)" gets 6 trailing spaces, and longer names are not cut.
                sb.Append(String.Format("{0,-12}", messageType.ToString() + ")"));
            }

            if (this.PutAppDomainName)
            {
                sb.Append(' ');
                // Left-aligned in 24 columns and not cut when longer; a null process name gives 24
                // spaces.
                sb.Append(String.Format("{0,-24}", QsLog.GetCurrentProcessName()));
            }

            if (this.PutCategory)
            {
                sb.Append(" [");
                // A null or empty category still leaves "[]: " in the entry.
                if (!string.IsNullOrEmpty(category))
                    sb.Append(category);

                sb.Append("]: ");

            }
            else
                sb.Append(": ");


            // sb.Length - entryStart is the prefix width of this entry, even when sb already holds
            // earlier unflushed entries. "\r\n" is replaced before "\n" and "\r", so one line
            // break yields one placeholder, not two.
            string messageToAdd = message.Replace("\r\n", "§" + new string(' ', sb.Length - entryStart));
            messageToAdd = messageToAdd.Replace("\n", "§" + new string(' ', sb.Length - entryStart));
            messageToAdd = messageToAdd.Replace("\r", "§" + new string(' ', sb.Length - entryStart));
            // Placeholders become CRLF only after all three passes, so the CRLFs inserted here are
            // not split again.
            messageToAdd = messageToAdd.Replace("§", "\r\n");
            sb.Append(messageToAdd);
            // Every entry ends with CRLF, so entries queued one after another stay on separate
            // lines.
            sb.Append("\r\n");
        }

        private void IncrementaContatore(LogMessageTypeEnum messageType)
        {
            switch (messageType)
            {
                case LogMessageTypeEnum.Information:
                    this.InformationCount++;
                    break;
                case LogMessageTypeEnum.Warning:
                    this.WarningCount++;
                    break;
                case LogMessageTypeEnum.Error:
                    this.ErrorCount++;
                    break;
                default:
                    break;
            }
        }

        private static Dictionary<string, IQsLog> _loggers = new Dictionary<string, IQsLog>();
        /// <summary>
        /// True between Start and ShutDown; Tick reads it to decide whether to re-arm the timer.
        /// </summary>
        private bool _listening;

        /// <summary>
        /// Percorso completo del file di log
        /// </summary>
        public string FullLogFileName { get; internal set; }

        public LogFileTypeEnum LogType { get; internal set; }

        public string Name { get; internal set; }

        /// <summary>
        /// The Put... flags are read on each Write, so changing them affects later entries, not
        /// ones already queued.
        /// </summary>
        public bool PutTimeStamp { get; set; }

        public bool PutMessageType { get; set; }

        public bool PutAppDomainName { get; set; }

        public bool PutCategory { get; set; }

        public string WornigMessageText
        {
            get { return _warningMessage; }
            set { _warningMessage = value; }
        }

        /// <summary>
        /// Another name for DeleteOnExit, which QsLog.BackupLog checks before archiving and
        /// deleting the file.
        /// </summary>
        public bool BackupModeEnabled
        {
            get { return this.DeleteOnExit; }
            set { this.DeleteOnExit = value; }
        }

        public bool DeleteOnExit { get; set; }
    }
}
