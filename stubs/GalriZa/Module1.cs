// Stand-in for the native half of the GalriZa C++/CLI image: the embedded Lua 4 interpreter
// (lua_* entry points), the .NET object bridge kept in native memory (manager, push/read of
// objects, delegates) and the module globals. The first commit's src/Module1.cs is the
// decompiled glue of that image and is left out of the build (see README). The interpreter is
// the served MoonSharp: one Script, with the Lua 4 C API's value stack kept here (indices 1.. from
// the base of the running .NET function, negative from the top), registry references, and .NET
// objects as MoonSharp userdata. Lua 4 has no booleans: true reads as the number 1, false as nil.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using GalriZa;
using MoonSharp.Interpreter;
using MoonSharp.Interpreter.Interop;

internal static partial class Module1
{
	internal const int LUA_TNIL = 1;

	/// <summary>The interpreter state handle (opaque); null once VbLuaClose has run.</summary>
	internal static unsafe lua_State* GlobLua = Open();

	private static Script _lua;
	private static readonly List<DynValue> _stack = new List<DynValue>();
	/// <summary>Stack position of index 1 for the .NET function Lua is running (0 outside).</summary>
	private static int _base;
	private static int _callDepth;
	private static readonly Dictionary<int, DynValue> _refs = new Dictionary<int, DynValue>();
	private static int _nextRef = 1;
	private static int _nextTag = 6;
	private static DynValue _index, _newIndex;
	private static readonly IntPtr[] _strings = new IntPtr[64];
	private static int _nextString;
	private static readonly Dictionary<int, IntPtr> _typeNames = new Dictionary<int, IntPtr>();

	/// <summary>Lua 4 library names the callers and scripts use, over the Lua 5 library.</summary>
	private const string Lua4Names =
		"tinsert = table.insert tremove = table.remove " +
		"function getn(t) if type(t.n) == 'number' then return t.n end local n = 0 " +
		"for k in pairs(t) do if type(k) == 'number' and k > n and k == math.floor(k) then n = k end end return n end " +
		"function foreach(t, f) for k, v in pairs(t) do local r = f(k, v) if r ~= nil then return r end end end " +
		"function foreachi(t, f) for i = 1, getn(t) do local r = f(i, t[i]) if r ~= nil then return r end end end " +
		"strlen = string.len strsub = string.sub strupper = string.upper strlower = string.lower " +
		"strfind = string.find strrep = string.rep format = string.format gsub = string.gsub";

	private static unsafe lua_State* Open()
	{
		UserData.RegistrationPolicy = MoonSharp.Interpreter.Interop.InteropRegistrationPolicy.Automatic;
		var conv = Script.GlobalOptions.CustomConverters;
		conv.SetScriptToClrCustomConversion(DataType.Table, typeof(LuaTable), v => ToNet(v));
		conv.SetScriptToClrCustomConversion(DataType.Function, typeof(LuaFunction), v => ToNet(v));
		conv.SetScriptToClrCustomConversion(DataType.ClrFunction, typeof(LuaFunction), v => ToNet(v));
		conv.SetClrToScriptCustomConversion(typeof(LuaTable), (s, o) => ToLua(o));
		conv.SetClrToScriptCustomConversion(typeof(LuaFunction), (s, o) => ToLua(o));
		conv.SetClrToScriptCustomConversion(typeof(LuaUserData), (s, o) => ToLua(o));
		_lua = new Script(CoreModules.Preset_Default);
		_lua.DoString(Lua4Names);
		_index = _lua.LoadString("local t, k = ... return t[k]");
		_newIndex = _lua.LoadString("local t, k, v = ... t[k] = v");
		return (lua_State*)Marshal.AllocHGlobal(IntPtr.Size).ToPointer();
	}

	private static Script Lua
	{
		get
		{
			unsafe
			{
				if (_lua == null) GlobLua = Open();
			}
			return _lua;
		}
	}

	/// <summary>Module registration entry (native): the interpreter is already open.</summary>
	internal static void anq()
	{
		_ = Lua;
	}

	internal static void VbLuaClose()
	{
		unsafe { GlobLua = null; }
		_lua = null;
		_stack.Clear();
		_refs.Clear();
		_base = 0;
	}

	internal static unsafe LuaInterfaceManager* GetOrCreateManager(lua_State* s) => null;

	private static int Pos(int idx) => idx > 0 ? _base + idx - 1 : _stack.Count + idx;

	/// <summary>The value at idx; null when the index is outside the stack (Lua 4's "no value").</summary>
	private static DynValue At(int idx)
	{
		int pos = Pos(idx);
		return pos >= _base && pos < _stack.Count ? _stack[pos] : null;
	}

	private static void Push(DynValue v) => _stack.Add(v == null || v.IsVoid() ? DynValue.Nil : v.ToScalar());

	private static DynValue Pop()
	{
		DynValue v = _stack[_stack.Count - 1];
		_stack.RemoveAt(_stack.Count - 1);
		return v;
	}

	private static void PushResults(DynValue result, int nresults)
	{
		DynValue[] values = result == null || result.IsVoid() ? new DynValue[0]
			: result.Type == DataType.Tuple ? result.Tuple : new[] { result };
		int count = nresults < 0 ? values.Length : nresults;
		for (int i = 0; i < count; i++) Push(i < values.Length ? values[i] : DynValue.Nil);
	}

	/// <summary>t[k] as a script reads it (metatables and .NET members included); nil when it can't be read.</summary>
	private static DynValue Index(DynValue t, DynValue k)
	{
		if (t == null || (t.Type != DataType.Table && t.Type != DataType.UserData) || k.IsNil()) return DynValue.Nil;
		if (t.Type == DataType.Table && t.Table.MetaTable == null) return t.Table.Get(k);
		try { return Lua.Call(_index, t, k); }
		catch (InterpreterException) { return DynValue.Nil; }
	}

	private static void SetIndex(DynValue t, DynValue k, DynValue v)
	{
		if (t == null || (t.Type != DataType.Table && t.Type != DataType.UserData) || k.IsNil()) return;
		if (t.Type == DataType.Table && t.Table.MetaTable == null) t.Table.Set(k, v);
		else Lua.Call(_newIndex, t, k, v);
	}

	internal static unsafe int lua_gettop(lua_State* s) => _stack.Count - _base;

	internal static unsafe void lua_settop(lua_State* s, int idx)
	{
		int count = idx >= 0 ? _base + idx : _stack.Count + idx + 1;
		if (count < _base) count = _base;
		if (count < _stack.Count) _stack.RemoveRange(count, _stack.Count - count);
		while (_stack.Count < count) _stack.Add(DynValue.Nil);
	}

	internal static unsafe void lua_pushvalue(lua_State* s, int idx) => Push(At(idx));
	internal static unsafe void lua_pushnil(lua_State* s) => Push(DynValue.Nil);
	internal static unsafe void lua_pushnumber(lua_State* s, double n) => Push(DynValue.NewNumber(n));
	internal static unsafe void lua_newtable(lua_State* s) => Push(DynValue.NewTable(Lua));
	internal static void lua_pushstring(string value) => Push(value == null ? DynValue.Nil : DynValue.NewString(value));

	internal static unsafe void lua_insert(lua_State* s, int idx)
	{
		int pos = Pos(idx);
		_stack.Insert(pos, Pop());
	}

	internal static unsafe void lua_remove(lua_State* s, int idx) => _stack.RemoveAt(Pos(idx));

	internal static unsafe void lua_gettable(lua_State* s, int idx)
	{
		DynValue t = At(idx);
		Push(Index(t, Pop()));
	}

	internal static unsafe void lua_settable(lua_State* s, int idx)
	{
		DynValue t = At(idx);
		DynValue v = Pop();
		SetIndex(t, Pop(), v);
	}

	internal static unsafe void lua_rawget(lua_State* s, int idx)
	{
		DynValue t = At(idx);
		DynValue k = Pop();
		Push(t != null && t.Type == DataType.Table && !k.IsNil() ? t.Table.RawGet(k) : DynValue.Nil);
	}

	internal static unsafe int lua_type(lua_State* s, int idx)
	{
		DynValue v = At(idx);
		if (v == null) return -1;
		switch (v.Type)
		{
			case DataType.Boolean: return v.Boolean ? 2 : 1;
			case DataType.Number: return 2;
			case DataType.String: return 3;
			case DataType.Table: return 4;
			case DataType.Function:
			case DataType.ClrFunction: return 5;
			case DataType.UserData:
			case DataType.Thread: return 0;
			default: return 1;
		}
	}

	internal static unsafe sbyte* lua_typename(lua_State* s, int type)
	{
		if (!_typeNames.TryGetValue(type, out IntPtr name))
		{
			string[] names = { "userdata", "nil", "number", "string", "table", "function" };
			_typeNames[type] = name = Marshal.StringToHGlobalAnsi(type >= 0 && type < names.Length ? names[type] : "no value");
		}
		return (sbyte*)name.ToPointer();
	}

	/// <summary>Strings and numbers as text (a number as Lua writes it); null for other values.</summary>
	private static string ToText(DynValue v)
	{
		if (v == null) return null;
		if (v.Type == DataType.String) return v.String;
		if (v.Type == DataType.Number) return v.CastToString();
		if (v.Type == DataType.Boolean && v.Boolean) return "1";
		return null;
	}

	internal static unsafe sbyte* lua_tostring(lua_State* s, int idx)
	{
		string text = ToText(At(idx));
		if (text == null) return null;
		// The pointer lives as long as Lua keeps it: here, until 64 more strings were read.
		int slot = _nextString++ % _strings.Length;
		if (_strings[slot] != IntPtr.Zero) Marshal.FreeHGlobal(_strings[slot]);
		_strings[slot] = Marshal.StringToHGlobalAnsi(text);
		return (sbyte*)_strings[slot].ToPointer();
	}

	private static double? ToNumber(DynValue v)
	{
		if (v == null) return null;
		if (v.Type == DataType.Number) return v.Number;
		if (v.Type == DataType.Boolean && v.Boolean) return 1;
		if (v.Type == DataType.String && double.TryParse(v.String.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double d)) return d;
		return null;
	}

	internal static unsafe double lua_tonumber(lua_State* s, int idx) => ToNumber(At(idx)) ?? 0;
	internal static unsafe bool lua_tobool(lua_State* s, int idx) => At(idx)?.CastToBool() ?? false;
	internal static unsafe int lua_isstring(lua_State* s, int idx) => ToText(At(idx)) != null ? 1 : 0;
	internal static unsafe int lua_isnumber(lua_State* s, int idx) => ToNumber(At(idx)) != null ? 1 : 0;
	/// <summary>Every value keeps its type's own tag (no settag is called).</summary>
	internal static unsafe int lua_tag(lua_State* s, int idx) => Math.Max(lua_type(s, idx), 0);
	internal static unsafe int lua_newtag(lua_State* s) => _nextTag++;

	/// <summary>Field "n" when it is a number, else the largest positive integer key.</summary>
	internal static unsafe int lua_getn(lua_State* s, int idx)
	{
		DynValue t = At(idx);
		if (t == null || t.Type != DataType.Table) return 0;
		DynValue n = t.Table.Get("n");
		if (n.Type == DataType.Number) return (int)n.Number;
		int max = 0;
		foreach (DynValue k in t.Table.Keys)
			if (k.Type == DataType.Number && k.Number > max && k.Number == Math.Floor(k.Number)) max = (int)k.Number;
		return max;
	}

	/// <summary>Pops a key, pushes the next key and value and returns 1; 0 at the end.</summary>
	internal static unsafe int lua_next(lua_State* s, int idx)
	{
		DynValue t = At(idx);
		DynValue key = Pop();
		if (t == null || t.Type != DataType.Table) return 0;
		TablePair? pair = t.Table.NextKey(key);
		if (pair == null || pair.Value.Key.IsNil()) return 0;
		Push(pair.Value.Key);
		Push(pair.Value.Value);
		return 1;
	}

	/// <summary>Calls the function under the nargs arguments (protected, as in Lua 4): 0, or 1 on an error, with the stack cut below the function.</summary>
	internal static unsafe int lua_call(lua_State* s, int nargs, int nresults)
	{
		int fn = _stack.Count - nargs - 1;
		DynValue function = _stack[fn];
		DynValue[] args = _stack.GetRange(fn + 1, nargs).ToArray();
		_stack.RemoveRange(fn, nargs + 1);
		try
		{
			PushResults(Lua.Call(function, args), nresults);
			return 0;
		}
		catch (InterpreterException e)
		{
			ApiLua.lua_printerror(e.DecoratedMessage ?? e.Message);
			lua_settop(s, fn - _base);
			return 1;
		}
	}

	/// <summary>Runs a chunk and leaves its results on the stack; Lua 4 codes: 1 run error, 2 file error, 3 syntax error.</summary>
	internal static int DoChunk(Func<DynValue> load)
	{
		DynValue chunk;
		try
		{
			chunk = load();
		}
		catch (SyntaxErrorException e)
		{
			ApiLua.lua_printerror(e.DecoratedMessage ?? e.Message);
			return 3;
		}
		catch (IOException e)
		{
			ApiLua.lua_printerror(e.Message);
			return 2;
		}
		int top = _stack.Count;
		try
		{
			PushResults(Lua.Call(chunk), -1);
			return 0;
		}
		catch (InterpreterException e)
		{
			ApiLua.lua_printerror(e.DecoratedMessage ?? e.Message);
			if (_stack.Count > top) _stack.RemoveRange(top, _stack.Count - top);
			return 1;
		}
	}

	internal static int DoString(string code) => DoChunk(() => Lua.LoadString(code));
	internal static int DoFile(string fileName) => DoChunk(() => File.Exists(fileName) ? Lua.LoadFile(fileName) : throw new FileNotFoundException("cannot open " + fileName));

	internal static void PushGlobal(string name) => Push(Lua.Globals.Get(name));

	/// <summary>Pushes a dotted global ("TOPDIST.onActivate"): each part indexes the value before it.</summary>
	internal static void PushGlobalMulti(string name)
	{
		string[] parts = name.Split('.');
		DynValue v = Lua.Globals.Get(parts[0]);
		for (int i = 1; i < parts.Length; i++) v = Index(v, DynValue.NewString(parts[i]));
		Push(v);
	}

	internal static void SetGlobal(string name) => Lua.Globals.Set(name, Pop());

	/// <summary>Pushes the method of the object at idx and the object after it; false (nothing pushed) when it has none.</summary>
	internal static bool PushMethod(int idx, string methodName)
	{
		DynValue obj = At(idx);
		DynValue method = Index(obj, DynValue.NewString(methodName));
		if (method.IsNil()) return false;
		Push(method);
		Push(obj);
		return true;
	}

	/// <summary>
	/// A .NET function as a Lua function: its arguments are a new stack frame (index 1 first), it
	/// returns how many values it pushed, and those are the results.
	/// </summary>
	internal static void DefineFunction(string name, TipoFunzioneLua function) => Lua.Globals.Set(name, NativeFunction(function, name));

	private static DynValue NativeFunction(TipoFunzioneLua function, string name) => DynValue.NewCallback((ctx, args) =>
	{
		int saved = _base, frame = _stack.Count;
		foreach (DynValue a in args.GetArray()) Push(a);
		_base = frame;
		_callDepth++;
		try
		{
			int n = Math.Min(Math.Max(function(), 0), _stack.Count - frame);
			DynValue[] results = _stack.GetRange(_stack.Count - n, n).ToArray();
			return n == 0 ? DynValue.Void : n == 1 ? results[0] : DynValue.NewTuple(results);
		}
		catch (Exception e) when (!(e is InterpreterException))
		{
			throw new ScriptRuntimeException(BuildErrorMessage(e));
		}
		finally
		{
			_callDepth--;
			if (_stack.Count > frame) _stack.RemoveRange(frame, _stack.Count - frame);
			_base = saved;
		}
	}, name);

	/// <summary>Raises a Lua error in the running .NET function; outside one there is only the message to print.</summary>
	internal static void RaiseError(string message)
	{
		if (_callDepth > 0) throw new ScriptRuntimeException(message);
		ApiLua.lua_printerror(message);
	}

	/// <summary>Pops the top into the registry; Lua 4 LUA_REFNIL (-1) for nil.</summary>
	internal static unsafe int lua_ref(lua_State* s, int @lock)
	{
		DynValue v = Pop();
		return v.IsNil() ? -1 : NewRef(v);
	}

	/// <summary>Pushes the referenced value; 0 (nothing pushed) when the reference holds none.</summary>
	internal static unsafe int lua_getref(lua_State* s, int @ref)
	{
		if (@ref == -1) { Push(DynValue.Nil); return 1; }
		if (!_refs.TryGetValue(@ref, out DynValue v)) return 0;
		Push(v);
		return 1;
	}

	internal static unsafe void lua_unref(lua_State* s, int @ref) => _refs.Remove(@ref);

	private static DynValue RefValue(int reference) => reference != 0 && _refs.TryGetValue(reference, out DynValue v) ? v : DynValue.Nil;

	private static int NewRef(DynValue v)
	{
		_refs[_nextRef] = v;
		return _nextRef++;
	}

	/// <summary>A .NET value as Lua holds it: numbers, strings and Lua handles as themselves, other objects as userdata.</summary>
	private static DynValue ToLua(object obj)
	{
		switch (obj)
		{
			case null: return DynValue.Nil;
			case DynValue v: return v;
			case string str: return DynValue.NewString(str);
			case char c: return DynValue.NewString(c.ToString());
			case bool b: return b ? DynValue.NewNumber(1) : DynValue.Nil;
			case Enum _: return DynValue.NewNumber(Convert.ToDouble(obj, CultureInfo.InvariantCulture));
			case LuaFunction f when f._reference == 0 && f._luanativefunction != null: return NativeFunction(f._luanativefunction, null);
			case LuaRefBase r: return RefValue(r._reference);
			case LuaRefWrapper w: return RefValue(w._reference);
			case TipoFunzioneLua fn: return NativeFunction(fn, null);
		}
		if (obj is IConvertible && obj.GetType().IsPrimitive) return DynValue.NewNumber(Convert.ToDouble(obj, CultureInfo.InvariantCulture));
		if (obj is decimal m) return DynValue.NewNumber((double)m);
		return UserDataOf(obj);
	}

	private static DynValue UserDataOf(object obj)
	{
		if (obj is LuaRefBase || obj is LuaRefWrapper) return ToLua(obj);
		return obj == null ? DynValue.Nil : UserData.Create(obj) is DynValue ud ? ud : DynValue.Nil;
	}

	/// <summary>A Lua value for .NET: number as double, string, table/function/userdata as handles, a .NET object as itself.</summary>
	private static object ToNet(DynValue v)
	{
		if (v == null) return null;
		switch (v.Type)
		{
			case DataType.Boolean: return v.Boolean ? (object)true : null;
			case DataType.Number: return v.Number;
			case DataType.String: return v.String;
			case DataType.Table: return new LuaTable(NewRef(v));
			case DataType.Function:
			case DataType.ClrFunction: return new LuaFunction(null) { _reference = NewRef(v) };
			case DataType.UserData: return v.UserData.Object ?? new LuaUserData { _reference = NewRef(v) };
			default: return null;
		}
	}

	/// <summary>
	/// Pushes a .NET object as userdata (a Lua handle as its value). With a wrapper type the object
	/// also has the wrapper's methods: a static int X_wrap(object) is the method X, called with the
	/// object at stack index 1 and the script's arguments after it.
	/// </summary>
	internal static unsafe int ahh(lua_State* s, object obj, Type wrapperType, bool replace)
	{
		DynValue ud = UserDataOf(obj);
		if (wrapperType != null && ud.Type == DataType.UserData)
		{
			ud = UserData.Create(obj, WrappedDescriptor.For(ud.UserData.Descriptor, wrapperType));
		}
		Push(ud);
		return 1;
	}

	/// <summary>The object's own members, with its wrapper's X_wrap methods found first by their name X.</summary>
	private sealed class WrappedDescriptor : IUserDataDescriptor
	{
		private static readonly Dictionary<Tuple<Type, Type>, WrappedDescriptor> _all = new Dictionary<Tuple<Type, Type>, WrappedDescriptor>();
		private readonly IUserDataDescriptor _own;
		private readonly Dictionary<string, DynValue> _methods = new Dictionary<string, DynValue>();

		internal static WrappedDescriptor For(IUserDataDescriptor own, Type wrapperType)
		{
			var key = Tuple.Create(own.Type, wrapperType);
			if (!_all.TryGetValue(key, out WrappedDescriptor d)) _all[key] = d = new WrappedDescriptor(own, wrapperType);
			return d;
		}

		private WrappedDescriptor(IUserDataDescriptor own, Type wrapperType)
		{
			_own = own;
			foreach (MethodInfo m in wrapperType.GetMethods(BindingFlags.Public | BindingFlags.Static))
			{
				string name = m.Name.EndsWith("_wrap", StringComparison.Ordinal) ? m.Name.Substring(0, m.Name.Length - 5) : null;
				if (name == null || m.ReturnType != typeof(int) || m.GetParameters().Length != 1 || _methods.ContainsKey(name)) continue;
				_methods[name] = NativeFunction(() =>
				{
					try { return (int)m.Invoke(null, new[] { ToNet(At(1)) }); }
					catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
				}, name);
			}
		}

		public string Name => _own.Name;
		public Type Type => _own.Type;

		public DynValue Index(Script script, object obj, DynValue index, bool isDirectIndexing) =>
			index.Type == DataType.String && _methods.TryGetValue(index.String, out DynValue m) ? m : _own.Index(script, obj, index, isDirectIndexing);

		public bool SetIndex(Script script, object obj, DynValue index, DynValue value, bool isDirectIndexing) => _own.SetIndex(script, obj, index, value, isDirectIndexing);
		public string AsString(object obj) => _own.AsString(obj);
		public DynValue MetaIndex(Script script, object obj, string metaname) => _own.MetaIndex(script, obj, metaname);
		public bool IsTypeCompatible(Type type, object obj) => _own.IsTypeCompatible(type, obj);
	}

	internal static unsafe object ahl(lua_State* s, int idx) => ToNet(At(idx));
	internal static unsafe bool ahi(lua_State* s, int idx) => At(idx)?.Type == DataType.UserData && At(idx).UserData.Object != null;
	internal static unsafe object ReadObject(lua_State* s, int idx) => ToNet(At(idx));
	internal static unsafe void PushObject(lua_State* s, object obj, Type wrapperType, bool replace) => Push(ToLua(obj));
	internal static void PushObjectAutoCast(object obj) => Push(ToLua(obj));

	/// <summary>The values above index as .NET values (converted to returnTypes where given); the stack is cut to index.</summary>
	internal static unsafe object[] PopResults(int index, Type[] returnTypes)
	{
		var results = new List<object>();
		for (int i = index + 1; i <= lua_gettop(null); i++)
		{
			object value = ToNet(At(i));
			Type type = returnTypes != null && results.Count < returnTypes.Length ? returnTypes[results.Count] : null;
			if (value is IConvertible && type != null && type != typeof(void) && type != typeof(object) && !type.IsInstanceOfType(value))
				value = Convert.ChangeType(value, Nullable.GetUnderlyingType(type) ?? type, CultureInfo.InvariantCulture);
			results.Add(value);
		}
		lua_settop(null, index);
		return results.ToArray();
	}

	/// <summary>Calls the function on top with the arguments; null when the top is no function.</summary>
	internal static unsafe object[] CallLuaFunction(object[] args, Type[] returnTypes)
	{
		int below = lua_gettop(GlobLua) - 1;
		if (lua_type(GlobLua, -1) != 5)
		{
			return null;
		}
		foreach (object arg in args ?? new object[0])
		{
			PushObjectAutoCast(arg);
		}
		lua_call(GlobLua, args?.Length ?? 0, -1);
		return PopResults(below, returnTypes);
	}

	internal static string EscapeLuaText(string str)
	{
		return str.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("'", "\\'").Replace("\"", "\\\"");
	}

	internal static unsafe bool IsTableEmptyAt(int iTable)
	{
		int top = lua_gettop(GlobLua);
		lua_pushnil(GlobLua);
		int next = lua_next(GlobLua, iTable);
		lua_settop(GlobLua, top);
		return next == 0;
	}

	/// <summary>
	/// Writes the Lua value at idx (an absolute index) as script text: numbers in the invariant "G"
	/// format, strings single-quoted and escaped, tables as "{ [key]=value, ... }" one tab deeper a
	/// level, a .NET object as its quoted ToString text; nil and functions as "nil ".
	/// </summary>
	internal static unsafe void SerializeValue(StreamWriter writer, int idx, int indentLevel)
	{
		int type = lua_type(GlobLua, idx);
		if (type == 2)
		{
			writer.Write(string.Format(CultureInfo.InvariantCulture, "{0:G}", lua_tonumber(GlobLua, idx)));
		}
		else if (type == 3)
		{
			writer.Write(string.Format("'{0}'", EscapeLuaText(ApiLua.lua_tostring(idx))));
		}
		else if (type == 4)
		{
			int top = lua_gettop(GlobLua);
			if (IsTableEmptyAt(idx))
			{
				writer.Write("{}");
				return;
			}
			writer.Write("{\n");
			lua_pushnil(GlobLua);
			while (lua_next(GlobLua, idx) != 0)
			{
				indentLevel++;
				writer.Write(new string('\t', indentLevel));
				writer.Write("[");
				SerializeValue(writer, lua_gettop(GlobLua) - 1, indentLevel);
				writer.Write("]=");
				SerializeValue(writer, lua_gettop(GlobLua), indentLevel);
				writer.Write(",\n");
				indentLevel--;
				lua_settop(GlobLua, -2);
			}
			writer.Write(new string('\t', Math.Max(indentLevel, 0)));
			writer.Write("}");
			lua_settop(GlobLua, top);
		}
		else if (type == 0)
		{
			object val = ahl(GlobLua, idx);
			writer.Write(val == null ? "Cannot serialize this object" : val.GetType().IsCOMObject ? "Cannot serialize COMObject" : string.Format("'{0}'", EscapeLuaText(val.ToString())));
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
