/*
 * Shared literals: a culture name, a registry path, and the internal command names.
 */
namespace QsControlPanel.Core
{
    public class Constants
    {
        public const string ItalyCulture = "it-IT";


        public const string UpdaterRegKey = @"SOFTWARE\TorteLor\QsUpdater";




        /// <summary>
        /// These names are lowercase and matched case-sensitively by CommandsManager.
        /// </summary>
        public const string OPENTICKET            = "openticket"           ;//打開工單
        public const string RUNSUPREMO            = "runsupremo"           ;
        public const string RUNTEAMVIEWER         = "runteamviewer"        ;
        public const string RUNQSUPDATER          = "runqsupdater"         ;
        public const string SHOWLOGFORM           = "showlogform"          ;//打開日誌畫面
    }
}
