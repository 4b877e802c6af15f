// Stand-in for the ApiLua entry points that live in the native half of the GalriZa C++/CLI
// image (globals, chunks, strings, registered functions, errors). No interpreter runs: reads
// find nothing (false), chunks run nothing (0) and registrations keep nothing.
using System;

namespace GalriZa
{
	public partial class ApiLua
	{
		public static void lua_defun(string name, TipoFunzioneLua function)
		{
		}

		public static int lua_dostring(string code) => 0;

		public static int lua_dofile(string fileName) => 0;

		/// <summary>Pushes the global's value; true when it is not nil.</summary>
		public static bool lua_getglobal(string name) => false;

		/// <summary>Pushes a dotted global such as "TOPDIST.onActivate"; true when it is not nil.</summary>
		public static bool lua_getglobalmulti(string name) => false;

		/// <summary>Pushes the method of the userdata at idx; true when it exists.</summary>
		public static bool lua_getmethod(int idx, string methodName) => false;

		public static void lua_setglobal(string name)
		{
		}

		public static int lua_pushstring(string value) => 0;

		public static void lua_error(string message)
		{
		}

		/// <summary>The interpreter's error output.</summary>
		public static void lua_printerror(string message)
		{
			Console.Error.WriteLine(message);
		}
	}
}
