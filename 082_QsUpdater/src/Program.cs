using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace QsUpdater
{
    static class Program
    {
        /// <summary>
        /// QsUpdater.exe [major] [-Silent] [-Server] [-OnlyCheck] [-Test]: the major version
        /// defaults to this program's own. -OnlyCheck checks inside the constructor and notifies
        /// the control panel, with no window; -Silent checks and installs from the form's Load.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            bool Has(string name) => args.Any(a => a.Equals(name, StringComparison.OrdinalIgnoreCase));
            string major = args.FirstOrDefault(a => !a.StartsWith("-")) ?? Assembly.GetEntryAssembly().GetName().Version.Major.ToString();
            var form = new QsUpdaterForm(major, Has("-Silent"), Has("-Server"), Has("-OnlyCheck"), Has("-Test"));
            if (!form.OnlyCheck)
                Application.Run(form);
        }
    }
}
