/*
 * Defines an editor command, registered under group MESSAGE with global name custom, which shows a
 * message box with the text given to SetMessage and the file name of the command's current
 * database.
 */
using Teigha.Core;
using Teigha.TD;
using System.Windows.Forms;

namespace WelveDex
{
    public class CustomCommand : OdEdCommand
    {
        string _message;

        public void SetMessage(string msg)
        {
            _message = msg;
        }

        public override string groupName() { return "MESSAGE"; }

        public override string globalName() { return "custom"; }

        public override void execute(OdEdCommandContext pCommandContext)
        {
            OdDbDatabase db = OdDbDatabase.cast(pCommandContext.baseDatabase());

            MessageBox.Show("Custom message: " + _message + ", db: "
                + db.getFilename());
        }
    }
}
