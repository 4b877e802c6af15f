namespace QsControlPanel.Forms
{
    /// <summary>
    /// One installed suite product in FormInfo's grid: its name in the registry list, its install
    /// folder, and its kind (left null by CompileGrid).
    /// </summary>
    public class QsApplication
    {
        public QsApplication(string appName, string appPath, string tipologia)
        {
            AppName = appName;
            AppPath = appPath;
            Tipologia = tipologia;
        }

        public string AppName { get; }
        public string AppPath { get; }
        public string Tipologia { get; set; }
    }
}
