using GalriZa;
using Teigha.Core;

namespace WelveDex.Commands
{
    /// <summary>
    /// An editor command registered from Lua (AcadRegisterCommand): running it calls the Lua function.
    /// </summary>
    public class LuaCommand : OdEdCommand
    {
        private readonly string _name;
        private readonly LuaFunction _function;

        public LuaCommand(string name, LuaFunction function)
        {
            _name = name;
            _function = function;
        }

        public override string groupName() { return "LUA"; }

        public override string globalName() { return _name; }

        public override void execute(OdEdCommandContext pCommandContext)
        {
            _function.Call();
        }
    }
}
