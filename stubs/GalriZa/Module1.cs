// Stand-in for the native half of the GalriZa C++/CLI image: the embedded Lua 4 interpreter
// (lua_* entry points), the .NET object bridge kept in native memory (manager, push/read of
// objects, delegates) and the module globals. The first commit's src/Module1.cs is the
// decompiled glue of that image and is left out of the build (see README). No interpreter is
// created: GlobLua stays null, the stack stays empty, every slot reads as nil and every call
// returns an empty handle or a default value, so the managed callers' own code runs.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using GalriZa;

internal static partial class Module1
{
	internal const int LUA_TNIL = 1;

	/// <summary>The interpreter state; null: no interpreter is open.</summary>
	internal static unsafe lua_State* GlobLua;

	/// <summary>Module registration entry (native): nothing to register without an interpreter.</summary>
	internal static void anq()
	{
	}

	internal static void VbLuaClose()
	{
		unsafe { GlobLua = null; }
	}

	internal static unsafe LuaInterfaceManager* GetOrCreateManager(lua_State* s) => null;

	internal static unsafe int lua_gettop(lua_State* s) => 0;
	internal static unsafe void lua_settop(lua_State* s, int idx) { }
	internal static unsafe void lua_pushvalue(lua_State* s, int idx) { }
	internal static unsafe void lua_pushnil(lua_State* s) { }
	internal static unsafe void lua_pushnumber(lua_State* s, double n) { }
	internal static unsafe void lua_newtable(lua_State* s) { }
	internal static unsafe void lua_insert(lua_State* s, int idx) { }
	internal static unsafe void lua_remove(lua_State* s, int idx) { }
	internal static unsafe void lua_gettable(lua_State* s, int idx) { }
	internal static unsafe void lua_settable(lua_State* s, int idx) { }
	internal static unsafe void lua_rawget(lua_State* s, int idx) { }
	internal static unsafe void lua_unref(lua_State* s, int @ref) { }
	internal static unsafe int lua_type(lua_State* s, int idx) => LUA_TNIL;
	internal static unsafe sbyte* lua_typename(lua_State* s, int type) => null;
	internal static unsafe sbyte* lua_tostring(lua_State* s, int idx) => null;
	internal static unsafe double lua_tonumber(lua_State* s, int idx) => 0;
	internal static unsafe bool lua_tobool(lua_State* s, int idx) => false;
	internal static unsafe int lua_isstring(lua_State* s, int idx) => 0;
	internal static unsafe int lua_isnumber(lua_State* s, int idx) => 0;
	internal static unsafe int lua_tag(lua_State* s, int idx) => 0;
	internal static unsafe int lua_newtag(lua_State* s) => 0;
	internal static unsafe int lua_getn(lua_State* s, int idx) => 0;
	internal static unsafe int lua_next(lua_State* s, int idx) => 0;
	internal static unsafe int lua_call(lua_State* s, int nargs, int nresults) => 0;
	/// <summary>Lua 4 LUA_REFNIL: the (empty) top is nil.</summary>
	internal static unsafe int lua_ref(lua_State* s, int @lock) => -1;
	/// <summary>0: the reference holds no value.</summary>
	internal static unsafe int lua_getref(lua_State* s, int @ref) => 0;

	internal static unsafe int ahh(lua_State* s, object obj, Type wrapperType, bool replace) => 0;
	internal static unsafe object ahl(lua_State* s, int idx) => null;
	internal static unsafe bool ahi(lua_State* s, int idx) => false;
	internal static unsafe object ReadObject(lua_State* s, int idx) => null;
	internal static unsafe void PushObject(lua_State* s, object obj, Type wrapperType, bool replace) { }
	internal static void PushObjectAutoCast(object obj) { }
	internal static object[] PopResults(int index, Type[] returnTypes) => null;

	/// <summary>Nothing on the stack is a function, so there is nothing to call.</summary>
	internal static unsafe object[] CallLuaFunction(object[] args, Type[] returnTypes)
	{
		if (lua_type(GlobLua, -1) != 5)
		{
			return null;
		}
		foreach (object arg in args ?? new object[0])
		{
			PushObjectAutoCast(arg);
		}
		lua_call(GlobLua, args?.Length ?? 0, -1);
		return PopResults(0, returnTypes);
	}

	/// <summary>Writes the Lua value at idx as script text: numbers, strings and nil.</summary>
	internal static unsafe void SerializeValue(StreamWriter writer, int idx, int indentLevel)
	{
		int type = lua_type(GlobLua, idx);
		if (type == 2)
		{
			writer.Write(string.Format(CultureInfo.InvariantCulture, "{0:G}", lua_tonumber(GlobLua, idx)));
		}
		else if (type == 3)
		{
			writer.Write(string.Format("'{0}'", ApiLua.lua_tostring(idx).Replace("\\", "\\\\").Replace("'", "\\'")));
		}
		else
		{
			writer.Write("nil ");
		}
	}

	/// <summary>
	/// A delegate of the event's type that forwards its arguments to the Lua function through a
	/// LuaDelegate (ref/out arguments are not bound).
	/// </summary>
	internal static unsafe Delegate GetDelegate(lua_State* s, Type delegateType, LuaFunction function)
	{
		MethodInfo invoke = delegateType.GetMethod("Invoke");
		ParameterExpression[] parameters = invoke.GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
		LuaDelegate luaDelegate = new LuaDelegate();
		luaDelegate.SetFunction(function);
		luaDelegate.SetReturnTypes(new[] { invoke.ReturnType });
		Expression args = Expression.NewArrayInit(typeof(object), parameters.Select(p => Expression.Convert(p, typeof(object))));
		ParameterExpression argArray = Expression.Variable(typeof(object[]), "args");
		Expression call = Expression.Call(Expression.Constant(luaDelegate), typeof(LuaDelegate).GetMethod("callFunction"), argArray, argArray, Expression.Constant(new int[0]));
		Expression body = Expression.Block(new[] { argArray }, Expression.Assign(argArray, args),
			invoke.ReturnType == typeof(void) ? (Expression)Expression.Block(call, Expression.Empty()) : Expression.Convert(call, invoke.ReturnType));
		return Expression.Lambda(delegateType, body, parameters).Compile();
	}

	/// <summary>
	/// The message, each inner exception's message indented by two more dashes, the stack trace
	/// and the Data entries.
	/// </summary>
	internal static string BuildErrorMessage(Exception e)
	{
		string text = e.Message;
		int level = 1;
		for (Exception inner = e.InnerException; inner != null; inner = inner.InnerException, level++)
		{
			text += "\n" + new string('-', 2 * level) + "> " + inner.Message;
		}
		text += "\n" + e.StackTrace;
		if (e.Data != null)
		{
			text += "\nVbLuaNet details:";
			foreach (DictionaryEntry datum in e.Data)
			{
				text += "\n" + string.Format("{0}: {1}", datum.Key, datum.Value);
			}
		}
		return text;
	}

	internal static unsafe void __ExceptionPtrCopy(void* target, void* source) { }
	internal static unsafe void __ExceptionPtrDestroy(void* target) { }
}
