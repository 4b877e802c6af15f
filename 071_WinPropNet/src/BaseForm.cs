/*
 * Declares the kinds of dialog as an enum and two contracts with no behavior of their own. One
 * covers showing, hiding, titling and state flags of a window; the other covers a dialog's
 * position, size, column widths and functions saved and called by name.
 */
using System;

namespace WinPropNet
{
    public enum DlgType
    {
        KWinForm,
        KXtraFormDE,
        KXtraFormDEUc,
        KPalette,
        KPaletteUpd,
        KXtraUsrCtr,
    }
    public interface IWinPropDE
    {
        void setTitle(string title);
        void hide();
        void show();
        void visible(bool vis);
        bool IsShown { get; }
        bool IsClosedByUser { get; }
        /// <summary>
        /// Read-only here, while IWinPropDlg exposes a settable Type of the same enum.
        /// </summary>
        DlgType DlgType { get; }
        bool AcadKeepFocus { get; set; }
        bool IsAcadKeepFocus { get; }
        bool DisableStateEvent { get; set; }
        void ShowHidePalette(bool vis);
        void ApplyButton(object sender, EventArgs e);
        bool ShowMsgBoxCloseDwg { get; set; }
    }
    public interface IWinPropDlg
    {
        DlgType Type { get; set; }
        System.Drawing.Point DefaultPosition { get; set; }
        System.Drawing.Size FormSize { get; }
        /// <summary>
        /// CallLuaMethod takes only a name, so implementers look up what SaveMethod stored.
        /// </summary>
        void SaveMethod(string mName, GalriZa.LuaFunction method);

        void CallLuaMethod(string methodName);
        void setTitle(string title);
        void setUpperizePostEdit(int up);
        void clear();
        void ColWidth(int col, int width);
        int GetColWidth(int col);
        void FormWidth(int w);
        void FormHeight(int h);
    }
}
