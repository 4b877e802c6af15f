/*
 * Process-wide state: the command registry, created before first use of the class, and the main
 * form.
 */
using QsControlPanel.Forms;

namespace QsControlPanel.Core
{
    static class Application
    {
        static Application()
        {
            Commands = new CommandsManager();
        }

        public static CommandsManager Commands { get;  private set; }

        public static FormMain QsControlPanelMainForm { get; set; }


    }
}
