// Stand-in for the ApiLua entry points that live in the native half of the GalriZa C++/CLI
// image (globals, chunks, strings, registered functions, errors), handed on to the interpreter
// in Module1 (MoonSharp).
using System;

namespace GalriZa
{
	public partial class ApiLua
	{
		/// <summary>Registers the .NET function as the global name.</summary>
		public static void lua_defun(string name, TipoFunzioneLua function) => Module1.DefineFunction(name, function);

		/// <summary>Runs the chunk, leaving its results on the stack; 0, or the Lua 4 error code.</summary>
		public static int lua_dostring(string code) => Module1.DoString(code);

		public static int lua_dofile(string fileName) => Module1.DoFile(fileName);

		/// <summary>Pushes the global's value; true when it is not nil.</summary>
		public static bool lua_getglobal(string name)
		{
			Module1.PushGlobal(name);
			return !lua_isnil(-1);
		}

		/// <summary>Pushes a dotted global such as "TOPDIST.onActivate"; true when it is not nil.</summary>
		public static bool lua_getglobalmulti(string name)
		{
			Module1.PushGlobalMulti(name);
			return !lua_isnil(-1);
		}

		/// <summary>Pushes the method of the userdata at idx; true when it exists.</summary>
		public static bool lua_getmethod(int idx, string methodName) => Module1.PushMethod(idx, methodName);

		/// <summary>Pops the top into the global.</summary>
		public static void lua_setglobal(string name) => Module1.SetGlobal(name);

		public static int lua_pushstring(string value)
		{
			Module1.lua_pushstring(value);
			return 1;
		}

		/// <summary>Raises a Lua error from the .NET function the interpreter is running.</summary>
		public static void lua_error(string message) => Module1.RaiseError(message);

		/// <summary>The interpreter's error output.</summary>
		public static void lua_printerror(string message)
		{
			Console.Error.WriteLine(message);
		}
	}
}
