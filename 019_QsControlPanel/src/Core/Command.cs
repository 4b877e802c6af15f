/*
 * Base for named, described actions: a subclass supplies ExecuteCommand, and callers start it only
 * through Run, so commands can be listed and looked up by name.
 */
namespace QsControlPanel.Core
{
    public abstract class Command
    {
        private string _name;

        private string _description;

        public Command(string internalName, string description)
        {
            _name = internalName;
            _description = description;
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }


        /// <summary>
        /// Public entry point that only forwards to the subclass's action.
        /// </summary>
        public void Run()
        {
            ExecuteCommand();
        }

        protected abstract void ExecuteCommand();

    }
}
