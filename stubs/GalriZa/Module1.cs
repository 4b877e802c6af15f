// Stand-in for the native half of the GalriZa C++/CLI image: the embedded Lua interpreter (lua_* entry points),
// the .NET object bridge kept in native memory (manager, push/read of objects, delegates) and the module globals.
// The first commit's src/Module1.cs is the decompiled glue of that image and is left out of the build (see README).
// The interpreter is the served MoonSharp (Lua 5.2, managed): the stand-in keeps the Lua 4 C API's value stack
// (indexes from 1 at the bottom of the current call, negative from the top), its registry references and tags
// over MoonSharp values; a .NET function registered from .NET sees its arguments at 1..n and leaves its results
// on top; a .NET object is a MoonSharp userdata (members reached through MoonSharp's own interop).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using GalriZa;
using MoonSharp.Interpreter;

internal static partial class Module1
{
	internal const int LUA_TNIL = 1;

	/// <summary>The interpreter state; a token pointer while the interpreter is open, null once closed.</summary>
	internal static unsafe lua_State* GlobLua = (lua_State*)Marshal.AllocHGlobal(1);

	internal static readonly Script Lua = CreateScript();
	private static readonly List<DynValue> stack = new List<DynValue>();
	private static int frameBase;
	private static readonly Dictionary<int, DynValue> registry = new Dictionary<int, DynValue>();
	private static int nextRef = 1, lastTag;
	private static readonly Dictionary<Type, int> tags = new Dictionary<Type, int>();
	private static readonly Dictionary<string, IntPtr> cStrings = new Dictionary<string, IntPtr>();

	private static Script CreateScript()
	{
		UserData.RegistrationPolicy = MoonSharp.Interpreter.Interop.InteropRegistrationPolicy.Automatic;
		var script = new Script(CoreModules.Preset_Complete);
		script.Options.DebugPrint = text => Console.WriteLine(text);
		return script;
	}

	/// <summary>Module registration entry (native): the interpreter is made with the module.</summary>
	internal static void anq()
	{
	}

	internal static void VbLuaClose()
	{
		unsafe { GlobLua = null; }
		stack.Clear();
		frameBase = 0;
	}

	internal static unsafe LuaInterfaceManager* GetOrCreateManager(lua_State* s) => null;

	private static int Abs(int idx) => idx > 0 ? frameBase + idx - 1 : stack.Count + idx;
	internal static DynValue At(int idx)
	{
		int i = Abs(idx);
		return i >= frameBase && i < stack.Count ? stack[i] : DynValue.Nil;
	}
	internal static void Push(DynValue v) => stack.Add(v ?? DynValue.Nil);
	internal static DynValue Pop()
	{
		var v = At(-1);
		if (stack.Count > frameBase) stack.RemoveAt(stack.Count - 1);
		return v;
	}

	internal static unsafe int lua_gettop(lua_State* s) => stack.Count - frameBase;
	internal static unsafe void lua_settop(lua_State* s, int idx)
	{
		int count = idx >= 0 ? frameBase + idx : stack.Count + idx + 1;
		while (stack.Count > Math.Max(count, frameBase)) stack.RemoveAt(stack.Count - 1);
		while (stack.Count < count) stack.Add(DynValue.Nil);
	}
	internal static unsafe void lua_pushvalue(lua_State* s, int idx) => Push(At(idx));
	internal static unsafe void lua_pushnil(lua_State* s) => Push(DynValue.Nil);
	internal static unsafe void lua_pushnumber(lua_State* s, double n) => Push(DynValue.NewNumber(n));
	internal static unsafe void lua_newtable(lua_State* s) => Push(DynValue.NewTable(Lua));
	internal static unsafe void lua_insert(lua_State* s, int idx)
	{
		int i = Abs(idx);
		var v = Pop();
		stack.Insert(Math.Min(i, stack.Count), v);
	}
	internal static unsafe void lua_remove(lua_State* s, int idx)
	{
		int i = Abs(idx);
		if (i >= frameBase && i < stack.Count) stack.RemoveAt(i);
	}
	internal static unsafe void lua_gettable(lua_State* s, int idx)
	{
		var t = At(idx);
		var key = Pop();
		Push(t.Type == DataType.Table ? t.Table.Get(key) : DynValue.Nil);
	}
	internal static unsafe void lua_rawget(lua_State* s, int idx) => lua_gettable(s, idx);
	internal static unsafe void lua_settable(lua_State* s, int idx)
	{
		var t = At(idx);
		var value = Pop();
		var key = Pop();
		if (t.Type == DataType.Table && !key.IsNil()) t.Table.Set(key, value);
	}

	/// <summary>Lua 4 type codes: userdata 0, nil 1, number 2, string 3, table 4, function 5 (true counts as a number, false as nil).</summary>
	internal static int TypeOf(DynValue v)
	{
		switch (v.Type)
		{
			case DataType.Number: return 2;
			case DataType.String: return 3;
			case DataType.Table: return 4;
			case DataType.Function:
			case DataType.ClrFunction: return 5;
			case DataType.UserData: return 0;
			case DataType.Boolean: return v.Boolean ? 2 : 1;
			default: return 1;
		}
	}
	internal static unsafe int lua_type(lua_State* s, int idx) => TypeOf(At(idx));
	private static unsafe sbyte* CString(string text)
	{
		if (text == null) return null;
		lock (cStrings)
		{
			if (!cStrings.TryGetValue(text, out var p))
			{
				var bytes = Encoding.UTF8.GetBytes(text + "\0");
				p = Marshal.AllocHGlobal(bytes.Length);
				Marshal.Copy(bytes, 0, p, bytes.Length);
				if (cStrings.Count < 10000) cStrings[text] = p;
			}
			return (sbyte*)p;
		}
	}
	internal static unsafe sbyte* lua_typename(lua_State* s, int type) =>
		CString(type >= 0 && type <= 5 ? new[] { "userdata", "nil", "number", "string", "table", "function" }[type] : null);
	internal static string ToText(DynValue v)
	{
		if (v.Type == DataType.String) return v.String;
		if (v.Type == DataType.Number) return v.Number.ToString("R", CultureInfo.InvariantCulture);
		if (v.Type == DataType.Boolean && v.Boolean) return "1";
		return null;
	}
	internal static unsafe sbyte* lua_tostring(lua_State* s, int idx) => CString(ToText(At(idx)));
	internal static unsafe double lua_tonumber(lua_State* s, int idx)
	{
		var v = At(idx);
		if (v.Type == DataType.Boolean) return v.Boolean ? 1 : 0;
		return v.CastToNumber() ?? 0;
	}
	internal static unsafe bool lua_tobool(lua_State* s, int idx) => At(idx).CastToBool();
	internal static unsafe int lua_isstring(lua_State* s, int idx) => ToText(At(idx)) != null ? 1 : 0;
	internal static unsafe int lua_isnumber(lua_State* s, int idx) => At(idx).CastToNumber() != null || (At(idx).Type == DataType.Boolean && At(idx).Boolean) ? 1 : 0;
	internal static unsafe int lua_tag(lua_State* s, int idx)
	{
		var v = At(idx);
		return v.Type == DataType.UserData && v.UserData.UserValue != null && v.UserData.UserValue.Type == DataType.Number ? (int)v.UserData.UserValue.Number : 0;
	}
	internal static unsafe int lua_newtag(lua_State* s) => ++lastTag;
	internal static unsafe int lua_getn(lua_State* s, int idx)
	{
		var t = At(idx);
		if (t.Type != DataType.Table) return 0;
		var n = t.Table.Get("n");
		return n.Type == DataType.Number ? (int)n.Number : t.Table.Length;
	}
	internal static unsafe int lua_next(lua_State* s, int idx)
	{
		var t = At(idx);
		var key = Pop();
		var pair = t.Type == DataType.Table ? t.Table.NextKey(key) : null;
		if (pair == null || pair.Value.Key.IsNil()) return 0;
		Push(pair.Value.Key);
		Push(pair.Value.Value);
		return 1;
	}

	/// <summary>Calls the function under the nargs arguments on top; leaves nresults results (all for -1). 0, or 1 on a Lua error.</summary>
	internal static unsafe int lua_call(lua_State* s, int nargs, int nresults)
	{
		var args = Enumerable.Range(0, nargs).Select(i => At(-nargs + i)).ToArray();
		lua_settop(s, -nargs - 1);
		var fn = Pop();
		DynValue result;
		try
		{
			result = Lua.Call(fn, args);
		}
		catch (InterpreterException e)
		{
			ApiLua.lua_printerror(e.DecoratedMessage ?? e.Message);
			result = DynValue.Nil;
			for (int i = 0; i < nresults; i++) Push(DynValue.Nil);
			return 1;
		}
		var results = result.Type == DataType.Tuple ? result.Tuple : result.IsVoid() ? new DynValue[0] : new[] { result };
		int count = nresults < 0 ? results.Length : nresults;
		for (int i = 0; i < count; i++) Push(i < results.Length ? results[i] : DynValue.Nil);
		return 0;
	}

	/// <summary>Keeps the top value (popped) in the registry; Lua 4 LUA_REFNIL (-1) for nil.</summary>
	internal static unsafe int lua_ref(lua_State* s, int @lock)
	{
		var v = Pop();
		if (v.IsNil()) return -1;
		registry[nextRef] = v;
		return nextRef++;
	}
	/// <summary>Pushes the referenced value; 0 when the reference holds none.</summary>
	internal static unsafe int lua_getref(lua_State* s, int @ref)
	{
		if (registry.TryGetValue(@ref, out var v)) { Push(v); return 1; }
		Push(DynValue.Nil);
		return 0;
	}
	internal static unsafe void lua_unref(lua_State* s, int @ref) => registry.Remove(@ref);

	/// <summary>A .NET function as a Lua function: its arguments at 1..n of a frame of its own, its results the values it leaves on top.</summary>
	internal static DynValue Callback(TipoFunzioneLua function)
	{
		return DynValue.NewCallback((ctx, args) =>
		{
			int saved = frameBase;
			frameBase = stack.Count;
			try
			{
				for (int i = 0; i < args.Count; i++) Push(args.RawGet(i, false) ?? DynValue.Nil);
				int n = function();
				var results = stack.Skip(Math.Max(stack.Count - n, frameBase)).ToArray();
				return results.Length == 1 ? results[0] : DynValue.NewTuple(results);
			}
			finally
			{
				while (stack.Count > frameBase) stack.RemoveAt(stack.Count - 1);
				frameBase = saved;
			}
		});
	}

	internal static DynValue ToLua(object obj, Type wrapperType)
	{
		switch (obj)
		{
			case null: return DynValue.Nil;
			case DynValue d: return d;
			case string str: return DynValue.NewString(str);
			case bool b: return b ? DynValue.NewNumber(1) : DynValue.Nil;
			case LuaTable t: return registry.TryGetValue(t._reference, out var tv) ? tv : DynValue.Nil;
			case LuaFunction f:
				if (f._reference != 0 && registry.TryGetValue(f._reference, out var fv)) return fv;
				return f._luanativefunction != null ? Callback(f._luanativefunction) : DynValue.Nil;
			case TipoFunzioneLua fn: return Callback(fn);
			case Enum e: return DynValue.NewNumber(Convert.ToDouble(e, CultureInfo.InvariantCulture));
			case IConvertible c when !(obj is char) && !(obj is DateTime):
				return DynValue.NewNumber(c.ToDouble(CultureInfo.InvariantCulture));
		}
		var ud = UserData.Create(obj);
		if (ud == null) return DynValue.NewString(obj.ToString());
		if (wrapperType != null)
		{
			if (!tags.TryGetValue(wrapperType, out int tag)) tags[wrapperType] = tag = ++lastTag;
			ud.UserData.UserValue = DynValue.NewNumber(tag);
		}
		return ud;
	}

	internal static object FromLua(DynValue v)
	{
		switch (v.Type)
		{
			case DataType.Number: return v.Number;
			case DataType.String: return v.String;
			case DataType.Boolean: return v.Boolean ? (object)true : null;
			case DataType.UserData: return v.UserData.Object;
			case DataType.Table:
				registry[nextRef] = v;
				return new LuaTable(nextRef++);
			case DataType.Function:
			case DataType.ClrFunction:
				registry[nextRef] = v;
				return new LuaFunction((TipoFunzioneLua)null) { _reference = nextRef++ };
			default: return null;
		}
	}

	internal static unsafe int ahh(lua_State* s, object obj, Type wrapperType, bool replace) { Push(ToLua(obj, wrapperType)); return 1; }
	internal static unsafe object ahl(lua_State* s, int idx) => FromLua(At(idx));
	internal static unsafe bool ahi(lua_State* s, int idx) => At(idx).Type == DataType.UserData;
	internal static unsafe object ReadObject(lua_State* s, int idx) => FromLua(At(idx));
	internal static unsafe void PushObject(lua_State* s, object obj, Type wrapperType, bool replace) => Push(ToLua(obj, wrapperType));
	internal static void PushObjectAutoCast(object obj) => Push(ToLua(obj, null));

	/// <summary>The values from index+1 of the current frame up to the top, as the return types ask.</summary>
	internal static object[] PopResults(int index, Type[] returnTypes)
	{
		var values = new List<object>();
		for (int i = frameBase + index; i < stack.Count; i++)
		{
			object o = FromLua(stack[i]);
			Type t = returnTypes != null && values.Count < returnTypes.Length ? returnTypes[values.Count] : null;
			if (o != null && t != null && t != typeof(void) && t != typeof(object) && !t.IsInstanceOfType(o) && o is IConvertible)
				o = Convert.ChangeType(o, Nullable.GetUnderlyingType(t) ?? t, CultureInfo.InvariantCulture);
			values.Add(o);
		}
		lua_settopAbs(frameBase + index);
		return values.ToArray();
	}
	private static void lua_settopAbs(int count) { while (stack.Count > Math.Max(count, frameBase)) stack.RemoveAt(stack.Count - 1); }

	/// <summary>Calls the function on top of the stack with the arguments; its results, or null when the top holds no function.</summary>
	internal static unsafe object[] CallLuaFunction(object[] args, Type[] returnTypes)
	{
		if (lua_type(GlobLua, -1) != 5)
		{
			return null;
		}
		int index = lua_gettop(GlobLua) - 1;
		foreach (object arg in args ?? new object[0])
		{
			PushObjectAutoCast(arg);
		}
		lua_call(GlobLua, args?.Length ?? 0, -1);
		return PopResults(index, returnTypes);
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
