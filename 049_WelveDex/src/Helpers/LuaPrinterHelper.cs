using System;
using GalriZa;

namespace WelveDex.Helpers
{
	/// <summary>
	/// Exposes print to Lua
	/// </summary>
	internal static class LuaPrinterHelper
	{
		private static void PrintInternal(int ip)
		{
			var tyname = ApiLua.lua_gettype(ip);
			switch (tyname)
			{
				case "nil":
					Console.Write("nil");
					break;
				case "string":
					string text = ApiLua.lua_tostring(ip);
					Console.Write(text);
					break;
				case "number":
					double tmp = ApiLua.lua_tonumber(ip);
					Console.Write("{0}", tmp);
					break;
				case "table":
					Console.Write("lua table");
					break;
				case "function":
					Console.Write("#luafunc");
					break;
				case "userdata":
					Console.WriteLine(@"lua userdata");
					break;
				default:
					Console.WriteLine(@"<print: unknown type>");
					break;
			}
		}

		private static void PrintElemSeparator()
		{
			Console.Write(' ');
		}


		private static void PrintMulti(int ipBegin, int ipEnd)
		{
			// Lua arguments are 1-based. A space goes before every value but the first, so
			// print(1, "a") writes "1 a". Of the values, only userdata and unknown types end the line.
			for (int ip = ipBegin; ip <= ipEnd; ++ip)
			{
				if (ip > 1)
					PrintElemSeparator();
				PrintInternal(ip);
			}
		}

		internal static int Print()
		{
			// Top index equals the number of arguments passed to print.
			int ntop = ApiLua.lua_gettop();
			PrintMulti(1, ntop);
			Console.WriteLine();
			// Zero means print returns no values to Lua.
			return 0;
		}


		internal static void RegisterPrintFunction()
		{
			ApiLua.lua_defun("print", Print);
		}
	}
}
