/*
 * Commands the control panel runs by internal name, each doing its work in ExecuteCommand.
 * RunProgramCommand finds a program through ProgramPath and checks that it exists. If it is
 * missing, a message names it; otherwise the program is started with Arguments. Subclasses either
 * give only a file name or override the path and arguments. QsUpdaterCommand takes its folder from
 * the registry under a key ending in the entry assembly's major version, and passes that same
 * number as its argument. The remaining commands open the support mail dialog, the log window, or
 * a box listing the accepted arguments.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using DevExpress.XtraEditors;
using Microsoft.Win32;
using QsControlPanel.Core;
using QsControlPanel.Forms;

namespace QsControlPanel.Commands
{
    /// <summary>
    /// Runs a helper program from the QS common files folder; a missing program is reported.
    /// </summary>
    public abstract class RunProgramCommand : Command
    {
        private readonly string _fileName;

        protected RunProgramCommand(string internalName, string description, string fileName) : base(internalName, description)
        {
            _fileName = fileName;
        }

        /// <summary>
        /// Default location is the QS folder under the common program files folder, e.g. "X.exe"
        /// resolves to &lt;CommonProgramFiles&gt;\QS\X.exe. Overrides may return null to mean no
        /// location was found.
        /// </summary>
        protected virtual string ProgramPath => Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), "QS"), _fileName);

        protected virtual string Arguments => "";

        protected override void ExecuteCommand()
        {
            string path = ProgramPath;
            // A null path comes from an override that found no location, so the message then shows
            // the bare file name instead of a path.
            if (path == null || !File.Exists(path))
            {
                Utility.VisMsg(string.Format("{0} non trovato.", path ?? _fileName));
                return;
            }
            // Arguments is empty unless a subclass overrides it.
            Process.Start(path, Arguments);
        }
    }

    /// <summary>Opens a support request by mail, with the suite version in its text.</summary>
    public class OpenTicketCommand : Command
    {
        public OpenTicketCommand() : base(Constants.OPENTICKET, "Apre una richiesta di assistenza") { }

        protected override void ExecuteCommand()
        {
            // Only the complete version is used; the first out value is discarded.
            QsControlPanelApplication.ReadQsCurrentVersion(out _, out string completeVersion);
            new Utility.MapiMailMessage("Richiesta assistenza", "Versione " + completeVersion).ShowDialog();
        }
    }

    public class SupremoCommand : RunProgramCommand
    {
        public SupremoCommand() : base(Constants.RUNSUPREMO, "Avvia Supremo per l'assistenza remota", "Supremo.exe") { }
    }

    public class TeamViewerCommand : RunProgramCommand
    {
        public TeamViewerCommand() : base(Constants.RUNTEAMVIEWER, "Avvia TeamViewer per l'assistenza remota", "TeamViewerQS.exe") { }
    }

    /// <summary>
    /// Starts QsUpdater.exe from the folder its installer writes under
    /// HKLM\SOFTWARE\TorteLor\QsUpdater&lt;major&gt;, with the major version as its argument.
    /// </summary>
    public class QsUpdaterCommand : RunProgramCommand
    {
        public QsUpdaterCommand() : base(Constants.RUNQSUPDATER, "Avvia QsUpdater", "QsUpdater.exe") { }

        private static string Major => Assembly.GetEntryAssembly().GetName().Version.Major.ToString();

        protected override string ProgramPath
        {
            get
            {
                // OpenSubKey gives null when the key is absent, hence the null-conditional read
                // below; the using block accepts a null key.
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(Constants.UpdaterRegKey + Major))
                {
                    // An absent value yields the "" default and an absent key yields null, and
                    // both end as a null path.
                    string dir = key?.GetValue("InstallDir", "").ToString();
                    // A null return makes ExecuteCommand report QsUpdater.exe as not found instead
                    // of starting anything.
                    return string.IsNullOrEmpty(dir) ? null : Path.Combine(dir, "QsUpdater.exe");
                }
            }
        }

        protected override string Arguments => Major;
    }

    public class ShowLogsFormCommand : Command
    {
        public ShowLogsFormCommand() : base(Constants.SHOWLOGFORM, "Apre la finestra dei log") { }

        protected override void ExecuteCommand()
        {
            new FormLogs().ShowDialog();
        }
    }

    public class ShowQsControlPanelArguments : Command
    {
        public ShowQsControlPanelArguments() : base("help", "Mostra gli argomenti accettati") { }

        protected override void ExecuteCommand()
        {
            // The help text is built from the registered commands, so new commands appear here
            // without changes to this class.
            XtraMessageBox.Show(Core.Application.Commands.GetCommandsHelp(), "QsControlPanel");
        }
    }
}
