namespace GalriZa
{
	/// <summary>
	/// .NET function registered in Lua (ApiLua.lua_defun, LuaFunction); it reads its arguments
	/// from the Lua stack and returns the number of results it pushed.
	/// </summary>
	public delegate int TipoFunzioneLua();
}
