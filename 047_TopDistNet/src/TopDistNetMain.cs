/*
 * Both entry points run Initialization.Initialize before building a TopDistNetDlg, which the
 * constructor keeps in a field and the factory returns.
 */
using TopDistNet.Form;

namespace TopDistNet
{
    public class TopDistNetMain
    {
        TopDistNetDlg _distNetDlg;

        public TopDistNetMain(bool is3D)
        {
            Initialization.Initialize();
            _distNetDlg = new TopDistNetDlg(is3D);
        }

        public static TopDistNetDlg CreateTopDistNet(bool is3D)
        {
            Initialization.Initialize();
            return new TopDistNetDlg(is3D);
        }
    }
}
