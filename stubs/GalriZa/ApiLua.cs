// Stand-in for the ApiLua entry points that live in the native half of the GalriZa C++/CLI
// image (globals, chunks, strings, registered functions, errors), handed on to the interpreter
// of Module1 (MoonSharp): chunks run, globals hold what they are given.
using System;
using System.IO;
using MoonSharp.Interpreter;

namespace GalriZa
{
	public partial class ApiLua
	{
		public static void lua_defun(string name, TipoFunzioneLua function)
		{
			Module1.Lua.Globals.Set(name, Module1.Callback(function));
		}

		/// <summary>Runs a chunk: 0, or a Lua 4 error code (1 run-time, 3 syntax) after printing the error.</summary>
		public static int lua_dostring(string code) => Run(() => Module1.Lua.DoString(code ?? ""));

		/// <summary>Runs a script file: 0, 2 when it cannot be read, or the chunk's error code.</summary>
		public static int lua_dofile(string fileName)
		{
			if (!File.Exists(fileName))
			{
				lua_printerror("cannot read " + fileName);
				return 2;
			}
			return Run(() => Module1.Lua.DoString(File.ReadAllText(fileName), null, Path.GetFileName(fileName)));
		}

		private static int Run(Func<DynValue> chunk)
		{
			try
			{
				chunk();
				return 0;
			}
			catch (SyntaxErrorException e)
			{
				lua_printerror(e.DecoratedMessage ?? e.Message);
				return 3;
			}
			catch (InterpreterException e)
			{
				lua_printerror(e.DecoratedMessage ?? e.Message);
				return 1;
			}
		}

		/// <summary>Pushes the global's value; true when it is not nil.</summary>
		public static bool lua_getglobal(string name)
		{
			var v = Module1.Lua.Globals.Get(name);
			Module1.Push(v);
			return !v.IsNil();
		}

		/// <summary>Pushes a dotted global such as "TOPDIST.onActivate"; true when it is not nil.</summary>
		public static bool lua_getglobalmulti(string name)
		{
			DynValue v = DynValue.NewTable(Module1.Lua.Globals);
			foreach (var part in (name ?? "").Split('.'))
				v = v.Type == DataType.Table ? v.Table.Get(part) : DynValue.Nil;
			Module1.Push(v);
			return !v.IsNil();
		}

		/// <summary>Pushes the method of the value at idx (a table's field); true when it exists.</summary>
		public static bool lua_getmethod(int idx, string methodName)
		{
			var o = Module1.At(idx);
			var v = o.Type == DataType.Table ? o.Table.Get(methodName) : DynValue.Nil;
			Module1.Push(v);
			return !v.IsNil();
		}

		public static void lua_setglobal(string name)
		{
			Module1.Lua.Globals.Set(name, Module1.Pop());
		}

		public static int lua_pushstring(string value)
		{
			Module1.Push(value == null ? DynValue.Nil : DynValue.NewString(value));
			return 1;
		}

		public static void lua_error(string message)
		{
			throw new ScriptRuntimeException(message);
		}

		/// <summary>The interpreter's error output.</summary>
		public static void lua_printerror(string message)
		{
			Console.Error.WriteLine(message);
		}
	}
}
