/*
 * Holds one setting as three strings: a name fixed at construction, plus a value and a type that
 * can be changed later through their properties.
 */
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.UserSkins;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.ViewInfo;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraLayout;
using DevExpress.Utils;
using XDMessaging;

namespace QsControlPanel.src.Forms
{
    public class QsReteSetting
    {
        private readonly string _nome;
        private string _valore;
        private string _tipologia;

        /// <summary>
        /// The appName argument becomes Nome and dir becomes Valore; no argument is checked, so
        /// nulls are stored as given.
        /// </summary>
        public QsReteSetting(string appName, string dir, string tipologia)
        {
            _nome = appName;
            _valore = dir;
            _tipologia = tipologia;
        }

        public string Valore { get => _valore; set => _valore = value; }
        /// <summary>
        /// Read-only, because _nome is readonly and only the constructor sets it.
        /// </summary>
        public string Nome => _nome;
        public string Tipologia { get => _tipologia; set => _tipologia = value; }
    }
}
