namespace WelveDex.Various {
    /// <summary>
    /// Questa classe rappresenta un insieme di informazioni sui parametri con cui è partita la sessione di editing.
    /// Questi parametri vengono prelevati dall'input di partenza e memorizzati qui per l'eventuale utilizzo in tutta la sessione di lavoro.
    /// </summary>
    public class SessionData {

        public bool GameMode {
            get; set;
        }

        public bool ViewPerspective {
            get; set;
        }

        public bool FullScreen {
            get; set;
        }

        public bool ForceZoomExtentsOnOpen {
            get; set;
        }

        public bool FastMode {
            get; set;
        }

        public bool ShowRibbons {
            get; set;
        }

        public string ProfileName {
            get; set;
        }

        public bool Silent {
            get; set;
        }

        /// <summary>
        /// Stays null until assigned after construction, so readers need a null check.
        /// </summary>
        public Arguments CmdLine {
            get; set;
        }

        public bool UseAttribTxt {
            get; set;
        }

        public bool UseDarkBackground {
            get; set;
        }

        public string TopEnvPath {
            get; set;
        }

        public string LastPrinter {
            get; set;
        }

        public string LastPrinterFormat {
            get; set;
        }

        public string LastStyleSheet {
            get; set;
        }

        public string PosAttr {
            get; set;
        }

        public bool ShowHiddenAttribs {
            get; set;
        }

        /// <summary>
        /// Costruttore
        /// </summary>
        public SessionData() {
            // Defaults: every mode switch is off, while ribbons, attribute text and dark
            // background are on.
            GameMode = false;
            ViewPerspective = false;
            FullScreen = false;
            ShowHiddenAttribs = false;
            ForceZoomExtentsOnOpen = false;
            FastMode = false;
            ShowRibbons = true;
            // ProfileName, TopEnvPath and the printer and style sheet settings start empty rather
            // than null, so they can be used without a null check.
            ProfileName = string.Empty;
            Silent = false;
            CmdLine = null;
            UseAttribTxt = true;
            UseDarkBackground = true;
            TopEnvPath = string.Empty;
            LastPrinter = "";
            LastPrinterFormat = "";
            LastStyleSheet = "";
            // PosAttr is the only string setting with a non-empty default.
            PosAttr = "POS.";
        }

    } //End SessionData()
}
