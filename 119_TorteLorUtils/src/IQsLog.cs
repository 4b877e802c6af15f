using System;
using System.Windows.Forms;

namespace TorteLor.Utils
{
    public interface IQsLog
    {
        #region METODI

        /// <summary>
        /// Scrive un messaggio generico sul log
        /// </summary>
        /// <param name="message">Il messaggio di testo da scrivere</param>
        void Write(String message);

        /// <summary>
        /// Scrive un messaggio di tipo specifico sul log
        /// </summary>
        /// <param name="message">Il messaggio di testo da scrivere</param>
        /// <param name="logMessageType">Il tipo di messaggio da scrivere</param>
        void Write(String message, LogMessageTypeEnum logMessageType);

        /// <summary>
        /// Scrive un messaggio associandogli una categoria specifica
        /// </summary>
        /// <param name="message">Il messaggio di testo da scrivere</param>
        /// <param name="category">La categoria alla quale associare il messaggio</param>
        void Write(String message, String category);

        /// <summary>
        /// Scrive un messaggio di tipo specifico a cui viene associata una categoria
        /// </summary>
        /// <param name="message">Il messaggio di testo da scrivere</param>
        /// <param name="category">La categoria alla quale associare il messaggio</param>
        /// <param name="logMessageType">Il tipo di messaggio da scrivere</param>
        void Write(String message, String category, LogMessageTypeEnum logMessageType);

        /// <summary>
        /// Ritorna il nome completo del file di log
        /// </summary>
        String FullLogFileName { get; }

        /// <summary>
        /// Restituisce il numero totale di record, considerando il filtro in WriteMessageType
        /// </summary>
        int GetEntriesCount(LogMessageTypeEnum logMessageType);

        /// <summary>
        /// Visualizza la finestra di dialogo per la segnalazione di un messaggio di errore
        /// </summary>
        /// <returns>True: l'utente ha premuto Si'
        /// False: l'utente ha premuto No</returns>
        bool ShowMessageWarning();

        /// <summary>
        /// Visualizza la finestra di dialogo per la segnalazione di un messaggio di errore
        /// </summary>
        /// <param name="owner">Uno specifico Win32Window di riferimento</param>
        /// <returns>True: l'utente ha premuto Si'
        /// False: l'utente ha premuto No</returns>
        bool ShowMessageWarning(IWin32Window owner);

        /// <summary>
        /// Visualizza la finestra di dialogo per la segnalazione di un messaggio di errore
        /// </summary>
        /// <param name="owner">Uno specifico Win32Window di riferimento</param>
        /// <param name="icon">Un'icona differente da quella base</param>
        /// <returns>True: l'utente ha premuto Si'
        /// False: l'utente ha premuto No</returns>
        bool ShowMessageWarning(IWin32Window owner, MessageBoxIcon icon);

        /// <summary>
        /// Visualizza la finestra di dialogo per la segnalazione di un messaggio di errore
        /// </summary>
        /// <param name="title">Titolo della finestra di dialogo</param>
        /// <returns>True: l'utente ha premuto Si'
        /// False: l'utente ha premuto No</returns>
        bool ShowMessageWarning(String title);

        /// <summary>
        /// Visualizza la finestra di dialogo per la segnalazione di un messaggio di errore
        /// </summary>
        /// <param name="owner">Uno specifico Win32Window di riferimento</param>
        /// <param name="title">Titolo della finestra di dialogo</param>
        /// <returns>True: l'utente ha premuto Si'
        /// False: l'utente ha premuto No</returns>
        bool ShowMessageWarning(IWin32Window owner, String title);

        /// <summary>
        /// Visualizza la finestra di dialogo per la segnalazione di un messaggio di errore
        /// </summary>
        /// <param name="owner">Uno specifico Win32Window di riferimento</param>
        /// <param name="title">Titolo della finestra di dialogo</param>
        /// <param name="icon">Un'icona differente da quella base</param>
        /// <returns>True: l'utente ha premuto Si'
        /// False: l'utente ha premuto No</returns>
        bool ShowMessageWarning(IWin32Window owner, String title, MessageBoxIcon icon);

        /// <summary>
        /// Visualizza la finestra di dialogo per la segnalazione di un messaggio di errore
        /// </summary>
        /// <param name="title">Titolo della finestra di dialogo</param>
        /// <param name="icon">Un'icona differente da quella base</param>
        /// <returns>True: l'utente ha premuto Si'
        /// False: l'utente ha premuto No</returns>
        bool ShowMessageWarning(String title, MessageBoxIcon icon);

        /// <summary>
        /// Visualizza il dialog di log
        /// </summary>
        void ShowLogDialog();

        /// <summary>
        /// Visualizza il dialog di log
        /// </summary>
        /// <param name="owner"></param>
        void ShowLogDialog(IWin32Window owner);

        /// <summary>
        /// Visualizza il dialog di log
        /// </summary>
        /// <param name="mailAddress">Indirizzo emal al quale inviare il messaggio d'errore</param>
        /// <param name="mailName">Nome del mittente da specificare nell'email</param>
        void ShowLogDialog(String mailAddress, String mailName);

        /// <summary>
        /// Visualizza il dialog di log
        /// </summary>
        /// <param name="mailAddress">Indirizzo email al quale inviare il messaggio d'errore</param>
        /// <param name="mailName">Nome del mittente da specificare nell'email</param>
        /// <param name="owner"></param>
        void ShowLogDialog(IWin32Window owner, String mailAddress, String mailName);

        /// <summary>
        /// Visualizza il dialog di log
        /// </summary>
        /// <param name="title">Titolo della finestra di dialogo</param>
        /// <param name="mailAddress">Indirizzo email al quale inviare il messaggio d'errore</param>
        /// <param name="mailName">Nome del mittente da specificare nell'email</param>
        /// <param name="owner"></param>
        void ShowLogDialog(IWin32Window owner, String title, String mailAddress, String mailName);

        /// <summary>
        /// Visualizza il dialog di log
        /// </summary>
        /// <param name="title">Titolo della finestra di dialogo</param>
        /// <param name="mailAddress">Indirizzo email al quale inviare il messaggio d'errore</param>
        /// <param name="mailName">Nome del mittente da specificare nell'email</param>
        /// <param name="subject">Oggetto</param>
        /// <param name="body">Corpo dell'email</param>
        /// <param name="owner"></param>
        void ShowLogDialog(IWin32Window owner, String title, String mailAddress, String mailName, String subject, String body);

        /// <summary>
        /// Visualizza la libreria di LOG per lo splayer predefinito per il tipo di file impostato per il log (txt, htm, xml)
        /// </summary>
        void ShowLog();

        #region Unload

        /// <summary>
        /// Chiude il logger 
        /// </summary>
        /// <returns>Ritorna true se l'operazione è andata a buon fine</returns>
        bool Close();

        /// <summary>
        /// Chiude il logger ed eventudalmente esegue la cancellazione 
        /// </summary>
        /// <param name="delete">Indica se si desidera cancellare il logger. La cancellazione viene eseguita sul path di origine impostato dal costruttore</param>
        bool Close(Boolean delete);

        #endregion

        #endregion

        #region PROPERTY

        /// <summary>
        /// Restituisce il tipo di log associato al logger (spesso riconducibile alla tipologia di file di log, es: txt, htm)
        /// </summary>
        LogFileTypeEnum LogType { get; }

        /// <summary>
        /// Restituisce il nome del logger
        /// </summary>
        String Name { get; }

        /// <summary>
        /// Indica se scrivere le informazioni relative al Timestamp
        /// </summary>
        bool PutTimeStamp { get; set; }

        /// <summary>
        /// Indica se specificare la tipologia di messaggio
        /// </summary>
        bool PutMessageType { get; set; }

        /// <summary>
        /// Indica se specificare il nome dell'appdomain
        /// </summary>
        bool PutAppDomainName { get; set; }

        /// <summary>
        /// Indica se specificare la category del messaggio
        /// </summary>
        bool PutCategory { get; set; }

        /// <summary>
        /// Definisce il testo da impostare per il dialog ShowMessageWarning
        /// </summary>
        String WornigMessageText { get; set; }

        /// <summary>
        /// Indica se il backup è abilitato o meno (attivato in creazione di istanza)
        /// </summary>
        Boolean BackupModeEnabled { get; set; }

        /// <summary>
        /// Indica se il file di log deve essere eliminato alla chiusura del logger
        /// </summary>
        Boolean DeleteOnExit { get; set; }

        #endregion
    }
}
