using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;

namespace TorteLor.Utils
{
    /// <summary>
    /// Synchronous log: each Write opens, appends and closes the file. Entries are on disk when
    /// Write returns, at the cost of one file open per entry. No lock is taken, so concurrent
    /// writers can interleave or fail, and failures are silently dropped.
    /// </summary>
    internal class QsConcretLog : IQsLog
    {
        private bool _puttimestamp = false;
        public bool PutTimeStamp { get { return _puttimestamp; } set { _puttimestamp = value; } }

        private bool _putmessagetype = false;
        public bool PutMessageType { get { return _putmessagetype; } set { _putmessagetype = value; } }

        private bool _putappdomainname = false;
        public bool PutAppDomainName { get { return _putappdomainname; } set { _putappdomainname = value; } }

        private bool _putcategory = false;
        public bool PutCategory { get { return _putcategory; } set { _putcategory = value; } }

        /// <summary>
        /// Set only after CreateDirectory succeeds with a non-null folder. If the folder is later
        /// deleted, appends fail silently until a new instance is made.
        /// </summary>
        private bool _directoryAlreadyChecked = false;

        /// <summary>
        /// Public fields so that the QsLog factories can reset them in the object initializer. They
        /// count only entries whose append succeeded.
        /// </summary>
        public int InformationCount = 0;
        public int WarningCount = 0;
        public int ErrorCount = 0;

        /// <summary>
        /// Percorso completo del file di log
        /// </summary>
        public string FullLogFileName { get; internal set; }

        public LogFileTypeEnum LogType { get; internal set; }

        public string Name { get; internal set; }

        private string _wornigmessage = "Sono stati registrati degli errori.\nSi desidera visualizzare il file di registrazione con informazioni aggiuntive?";
        public string WornigMessageText
        {
            get { return _wornigmessage; }
            set { _wornigmessage = value; }
        }

        public bool BackupModeEnabled
        {
            get { return this.DeleteOnExit; }
            set { this.DeleteOnExit = value; }
        }

        public bool DeleteOnExit { get; set; }




        public void Write(string message)
        {
            this.Write(message, "");
        }

        public void Write(string message, LogMessageTypeEnum logMessageType)
        {
            this.Write(message, "", logMessageType);
        }

        public void Write(string message, string category)
        {
            this.Write(message, category, LogMessageTypeEnum.Information);
        }

        /// <summary>
        /// Aggiunge un messaggio di log
        /// </summary>
        /// <param name="message">Messaggio da scrivere nel log</param>
        /// <param name="category">Categoria che verrà inserita tra parentesi quadre nel log</param>
        /// <param name="logMessageType">Tipo del messaggio di log: Informazioni, Avvertenza o Errore</param>
        public void Write(string message, string category, LogMessageTypeEnum logMessageType)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                ScriviMessaggio(sb, logMessageType, message, category);
                // The directory is created at most once per instance. If FullLogFileName has no
                // directory part, the check repeats on every call and AppendAllText resolves the
                // path relative to the current directory.
                if (!this._directoryAlreadyChecked)
                {
                    string folder = Path.GetDirectoryName(this.FullLogFileName);
                    if (!string.IsNullOrEmpty(folder))
                    {
                        Directory.CreateDirectory(folder);
                        this._directoryAlreadyChecked = true;
                    }
                }
                File.AppendAllText(this.FullLogFileName, sb.ToString());
                // Counted only after a successful append, so a failed write does not raise the
                // count returned by GetEntriesCount.
                this.IncrementaContatore(logMessageType);
            }
            catch
            {
                //nothing
            }
        }

        /// <summary>
        /// Types other than Information, Warning and Error return 0, because IncrementaContatore
        /// ignores them as well.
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

        /// <summary>
        /// Mostra un dialog di avvertenza dove l'utente puo' scegliere se visualizzare il file di log o meno.
        /// Testo del messaggio impostabile tramite WornigMessageText. Il titolo del dialog è "Northwind Software"
        /// </summary>
        /// <returns>true se l'utente preme Sì, false se preme No</returns>
        public bool ShowMessageWarning()
        {
            return (MessageBox.Show(this._wornigmessage, "Northwind Software", MessageBoxButtons.YesNo) == DialogResult.Yes);
        }

        /// <summary>
        /// Mostra un dialog di avvertenza dove l'utente puo' scegliere se visualizzare il file di log o meno.
        /// Testo del messaggio impostabile tramite WornigMessageText. Il titolo del dialog è "Northwind Software"
        /// </summary>
        /// <param name="owner"></param>
        /// <returns>true se l'utente preme Sì, false se preme No</returns>
        public bool ShowMessageWarning(IWin32Window owner)
        {
            return (MessageBox.Show(owner, this._wornigmessage, "Northwind Software", MessageBoxButtons.YesNo) == DialogResult.Yes);
        }

        /// <summary>
        /// Mostra un dialog di avvertenza dove l'utente puo' scegliere se visualizzare il file di log o meno.
        /// Testo del messaggio impostabile tramite WornigMessageText. Il titolo del dialog è "Northwind Software"
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="icon"></param>
        /// <returns>true se l'utente preme Sì, false se preme No</returns>
        public bool ShowMessageWarning(IWin32Window owner, MessageBoxIcon icon)
        {
            return (MessageBox.Show(owner, this._wornigmessage, "Northwind Software", MessageBoxButtons.YesNo, icon) == DialogResult.Yes);
        }

        /// <summary>
        /// Mostra un dialog di avvertenza dove l'utente puo' scegliere se visualizzare il file di log o meno.
        /// Testo del messaggio impostabile tramite WornigMessageText
        /// </summary>
        /// <param name="title"></param>
        /// <returns>true se l'utente preme Sì, false se preme No</returns>
        public bool ShowMessageWarning(string title)
        {
            return (MessageBox.Show(this._wornigmessage, title, MessageBoxButtons.YesNo) == DialogResult.Yes);
        }

        /// <summary>
        /// Mostra un dialog di avvertenza dove l'utente puo' scegliere se visualizzare il file di log o meno.
        /// Testo del messaggio impostabile tramite WornigMessageText
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="title"></param>
        /// <returns>true se l'utente preme Sì, false se preme No</returns>
        public bool ShowMessageWarning(IWin32Window owner, string title)
        {
            return (MessageBox.Show(owner, this._wornigmessage, title, MessageBoxButtons.YesNo) == DialogResult.Yes);
        }

        /// <summary>
        /// Mostra un dialog di avvertenza dove l'utente puo' scegliere se visualizzare il file di log o meno.
        /// Testo del messaggio impostabile tramite WornigMessageText
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="title"></param>
        /// <param name="icon"></param>
        /// <returns>true se l'utente preme Sì, false se preme No</returns>
        public bool ShowMessageWarning(IWin32Window owner, string title, MessageBoxIcon icon)
        {
            return (MessageBox.Show(owner, this._wornigmessage, title, MessageBoxButtons.YesNo, icon) == DialogResult.Yes);
        }

        /// <summary>
        /// Mostra un dialog di avvertenza dove l'utente puo' scegliere se visualizzare il file di log o meno.
        /// Testo del messaggio impostabile tramite WornigMessageText
        /// </summary>
        /// <param name="title"></param>
        /// <param name="icon"></param>
        /// <returns>true se l'utente preme Sì, false se preme No</returns>
        public bool ShowMessageWarning(string title, MessageBoxIcon icon)
        {
            return (MessageBox.Show(this._wornigmessage, title, MessageBoxButtons.YesNo, icon) == DialogResult.Yes);
        }

        /// <summary>
        /// Mostra una finestra contenente il file di log. Da la possibilità all'utente anche di inviare il log via mail
        /// </summary>
        public void ShowLogDialog()
        {
            this.ShowLogDialog(null, "Northwind Software", "", null, null, null);
        }

        /// <summary>
        /// Mostra una finestra contenente il file di log. Da la possibilità all'utente anche di inviare il log via mail
        /// </summary>
        /// <param name="owner"></param>
        public void ShowLogDialog(IWin32Window owner)
        {
            this.ShowLogDialog(owner, "Northwind Software", null, null, null, null);
        }

        /// <summary>
        /// Mostra una finestra contenente il file di log. Abilita la possibilità di inviare il log via mail facendo comparire un bottone "Invia via Mail"
        /// </summary>
        /// <param name="mailAddress">Indirizzo mail al quale verrà creata la nuova mail</param>
        /// <param name="mailName">Nome al quale inviare la mail</param>
        public void ShowLogDialog(string mailAddress, string mailName)
        {
            this.ShowLogDialog(null, "Northwind Software", mailAddress, mailName, null, null);
        }

        /// <summary>
        /// Mostra una finestra contenente il file di log. Abilita la possibilità di inviare il log via mail facendo comparire un bottone "Invia via Mail"
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="mailAddress">Indirizzo mail al quale verrà creata la nuova mail</param>
        /// <param name="mailName">Nome al quale inviare la mail</param>
        public void ShowLogDialog(IWin32Window owner, string mailAddress, string mailName)
        {
            this.ShowLogDialog(owner, "Northwind Software", mailAddress, mailName, null, null);
        }

        /// <summary>
        /// Mostra una finestra contenente il log. Abilita la possibilità di inviare il log via mail facendo comparire un bottone "Invia via Mail"
        /// </summary>
        /// <param name="title"></param>
        /// <param name="mailAddress">Indirizzo mail al quale verrà creata la nuova mail</param>
        /// <param name="mailName">Nome al quale inviare la mail</param>
        public void ShowLogDialog(string title, string mailAddress, string mailName)
        {
            this.ShowLogDialog(null, title, mailAddress, mailName, null, null);
        }

        /// <summary>
        /// Mostra una finestra contenente il log. Abilita la possibilità di inviare il log via mail facendo comparire un bottone "Invia via Mail"
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="title"></param>
        /// <param name="mailAddress">Indirizzo mail al quale verrà creata la nuova mail</param>
        /// <param name="mailName">Nome al quale inviare la mail</param>
        public void ShowLogDialog(IWin32Window owner, string title, string mailAddress, string mailName)
        {
            this.ShowLogDialog(owner, title, mailAddress, mailName, null, null);
        }

        /// <summary>
        /// Mostra una finestra contenente il file di log. Abilita la possibilità di inviare il log via mail facendo comparire un bottone "Invia via Mail"
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="title"></param>
        /// <param name="mailAddress">Indirizzo mail al quale verrà creata la nuova mail</param>
        /// <param name="mailName">Nome al quale inviare la mail</param>
        public void ShowLogDialog(IWin32Window owner, string title, string mailAddress, string mailName, string subject, string body)
        {
            // The form receives only the file path and opens it itself. Close is a no-op, so the
            // file stays in place and writing may continue while the form is shown.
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
            // Process.Start opens the .log file with whatever program the shell associates with
            // that extension. Nothing happens when the file has not been written yet.
            if (File.Exists(this.FullLogFileName))
            {

                this.Close();

                Process.Start(this.FullLogFileName);
            }
        }

        /// <summary>
        /// Non fà niente. Esiste solo per compatibilità con la vecchia versione
        /// </summary>
        /// <returns>true</returns>
        public bool Close()
        {
            return true;
        }


        /// <summary>
        /// Chiude e cancella (se gia' non stato chiuso) il file di log
        /// </summary>
        /// <param name="delete"></param>
        /// <returns></returns>
        public bool Close(bool delete)
        {
            try
            {
                if (this.Close())
                {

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
        /// sb is always a fresh builder here, so sb.Length is exactly the prefix width. For
        /// example, with all four fields and an empty category, "- " + 19 + " (" + 12 + " " + 24 +
        /// " []: " gives 62. Continuation lines are indented by 62 spaces.
        /// </summary>
        private void ScriviMessaggio(StringBuilder sb, LogMessageTypeEnum messageType, string message, string category)
        {
            sb.Append("-");
            
            if (this._puttimestamp)
            {
                sb.Append(' ');
                sb.Append(String.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now));
            }
            
            if (this._putmessagetype)
            {
                sb.Append(' ');
                sb.Append('(');
                // The closing parenthesis is included in the 12-character padding, so short and
                // long type names end at the same column.
                sb.Append(String.Format("{0,-12}", messageType.ToString() + ")"));
            }

            if (this._putappdomainname)
            {
                sb.Append(' ');
                sb.Append(String.Format("{0,-24}", QsLog.GetCurrentProcessName()));
            }

            if (this._putcategory)
            {
                sb.Append(" [");
                if (!string.IsNullOrEmpty(category))
                    sb.Append(category);

                sb.Append("]: ");
                
            }
            else
                sb.Append(": ");

            
            // "\r\n" must be handled before the single characters. Otherwise each CRLF would
            // become two placeholders and leave an empty indented line.
            string messageToAdd = message.Replace("\r\n", "§" + new string(' ', sb.Length));
            messageToAdd = messageToAdd.Replace("\n", "§" + new string(' ', sb.Length));
            messageToAdd = messageToAdd.Replace("\r", "§" + new string(' ', sb.Length));
            messageToAdd = messageToAdd.Replace("§", "\r\n");
            sb.Append(messageToAdd);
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
    }
}
