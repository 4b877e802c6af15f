/*
 * Wraps Lua C API calls as static methods on the single shared state Module1.GlobLua, so callers
 * pass only stack indices and values. Push methods return 1, the number of values pushed. Type
 * tests compare lua_type against LuaNetType codes, and strings come back as new .NET strings built
 * from the returned byte pointers. Methods that move .NET objects across first call
 * Module1.GetOrCreateManager on the state and then call Module1.ahh, ahl or ahi. Only lua_pop,
 * lua_gettop, lua_settop and the top handling in lua_gettagname check GlobLua for null; the other
 * methods pass it on unchecked.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace GalriZa
{
public partial class ApiLua
{

public static unsafe int lua_pushnumber(double n)
{
     Module1.lua_pushnumber(Module1.GlobLua, n);
    return 1;
}

public static unsafe int lua_call(int nArgsIn, int nArgsOut)
{
    return Module1.lua_call(Module1.GlobLua, nArgsIn, nArgsOut);
}

public static unsafe void lua_pop(int n)
{
				   // Setting the top to -1 - n drops n values: for n = 2 the top becomes index -3,
				   // which discards the two topmost entries. With no state, nothing happens.
				   if (null != Module1.GlobLua)	Module1.lua_settop(Module1.GlobLua, -1 - n);
}

public static  void lua_close()
{
	 Module1.VbLuaClose();
}

public static unsafe int lua_newtag()
{
    return Module1.lua_newtag(Module1.GlobLua);
}

public static unsafe int lua_tag(int i)
{
    return Module1.lua_tag(Module1.GlobLua, i);
}

[return: MarshalAs(UnmanagedType.U1)]
public static unsafe bool lua_gettable(int idx)
{
	bool found;

    int type;

     Module1.lua_gettable(Module1.GlobLua, idx);
    type = Module1.lua_type(Module1.GlobLua, -1);
    // The fetched value stays on the stack whether or not it is nil, so the caller must pop it.
    found = (type != (int)LuaNetType.Nil ? true : false);

    return found;
}

public static unsafe void lua_settable(int idx)
{
	Module1.lua_settable(Module1.GlobLua, idx);
}

public static unsafe void lua_newtable()
{
    Module1.lua_newtable(Module1.GlobLua);
}

public static unsafe int lua_gettop()
{
    // Reports an empty stack when no state exists, so callers can save and restore the top even
    // before a state has been created.
    if (Module1.GlobLua == null)
    {
        return 0;
    }

    return Module1.lua_gettop(Module1.GlobLua);
}

public static unsafe void lua_settop(int n)
{
	if (null != Module1.GlobLua)  Module1.lua_settop(Module1.GlobLua, n);
}

public static unsafe void lua_pushvalue(int n)
{
    Module1.lua_pushvalue(Module1.GlobLua, n);
}

public static unsafe int lua_pushbool([MarshalAs(UnmanagedType.U1)] bool bval)
{
    // True is pushed as the number 1 and false as nil, so Lua code must test the value by its
    // truth rather than by comparing it with a boolean.
    if (bval)
       Module1.lua_pushnumber(Module1.GlobLua, 1);
    else
        Module1.lua_pushnil(Module1.GlobLua);

    return 1;
}

public static unsafe int lua_pushnetobj(object obj, Type wrapperType)
{
	lua_State* luaState;
    luaState = Module1.GlobLua;
    // The manager must exist before the object is pushed. The last argument to ahh is false here
    // and true in lua_pushreplacenetobj, which is the only difference between the two methods.
    Module1.GetOrCreateManager(luaState);
    return Module1.ahh(luaState, obj, wrapperType, false);
}

public static unsafe int lua_pushreplacenetobj(object obj, Type wrapperType)
{
	lua_State* luaState;
    luaState = Module1.GlobLua;
    Module1.GetOrCreateManager(luaState);
    return Module1.ahh(luaState, obj, wrapperType, true);
}

public static unsafe object lua_tonetobj(int idx)
{
	lua_State* luaState;
    luaState = Module1.GlobLua;
    Module1.GetOrCreateManager(luaState);
    return Module1.ahl(luaState, idx);
}

[return: MarshalAs(UnmanagedType.U1)]
public static unsafe bool lua_isnetobj(int idx, int tag)
{
    Module1.GetOrCreateManager(Module1.GlobLua);

    return Module1.ahi(Module1.GlobLua, idx);
}

[return: MarshalAs(UnmanagedType.U1)]
public static unsafe bool lua_isnetobj(int idx)
{
    Module1.GetOrCreateManager(Module1.GlobLua);

    return Module1.ahi(Module1.GlobLua, idx);
}

public static unsafe int lua_pushint(int n)
{
     Module1.lua_pushnumber(Module1.GlobLua, n);

    return 1;
}

public static unsafe int lua_pushnil()
{
    Module1.lua_pushnil(Module1.GlobLua);

    return 1;
}

[return: MarshalAs(UnmanagedType.U1)]
public static unsafe bool lua_isnil(int i)
{
     return (Module1.lua_type(Module1.GlobLua, i) == (int)LuaNetType.Nil ? true : false);
}

public static unsafe int lua_next(int i)
{
	int result = -1;

    // Maps the native result to 0 when the table traversal has ended (~-1 is 0) and to -1
    // otherwise, so callers loop while the result is non-zero.
    if (Module1.lua_next(Module1.GlobLua, i) == 0)
            result = ~result;

    return result;
}

[return: MarshalAs(UnmanagedType.U1)]
public static unsafe bool lua_isnumber(int i)
{
    int isNumber;

    isNumber = Module1.lua_isnumber(Module1.GlobLua, i);
    return isNumber == 0 ? false : true;
}

[return: MarshalAs(UnmanagedType.U1)]
public static unsafe bool lua_isstring(int i)
{
    int isString;

    isString = Module1.lua_isstring(Module1.GlobLua, i);
    return isString == 0 ? false : true;
}

[return: MarshalAs(UnmanagedType.U1)]
public static unsafe bool lua_istable(int i)
{
    return (Module1.lua_type(Module1.GlobLua, i) == (int)LuaNetType.Table ? true : false);
}

[return: MarshalAs(UnmanagedType.U1)]
public static unsafe bool lua_isfunction(int n)
{
    return (Module1.lua_type(Module1.GlobLua, n) == (int)LuaNetType.Function ? true : false);
}

[return: MarshalAs(UnmanagedType.U1)]
public static unsafe bool lua_isuserdata(int n)
{
    return (Module1.lua_type(Module1.GlobLua, n) == (int)LuaNetType.Userdata ? true : false);
}

public static unsafe LuaNetType lua_gettypecode(int n)
{
     return (LuaNetType)Module1.lua_type(Module1.GlobLua, n);
}

public static unsafe string lua_gettype(int n)
{
	string typeName;
	lua_State* luaState;
	sbyte* namePtr;

    typeName = null;
    luaState  = Module1.GlobLua;
    namePtr = Module1.lua_typename(luaState, Module1.lua_type(luaState, n));
    // new string(sbyte*) reads bytes up to the first zero byte and decodes them with the system
    // ANSI code page.
    if (namePtr != null)
    {
        typeName = new string(namePtr);
    }
    
    return typeName;
}

public static unsafe string lua_tostring(int n)
{
    string value;

    sbyte* valuePtr;
    
    value = null;

    valuePtr  = Module1.lua_tostring(Module1.GlobLua, n);

    if (valuePtr != null)
    {
        value = new String(valuePtr);
    }

    return value;
}

public static unsafe string lua_tostring_uni(int n)
{
    string value;

    sbyte* valuePtr;
    
    value = null;

    valuePtr  = Module1.lua_tostring(Module1.GlobLua, n);

    if (valuePtr != null)
    {
        value = lua_unicode_unescape((new String(valuePtr)));
    }

    return value;
}

public static unsafe int lua_tointeger(int n)
{
    // The cast truncates toward zero: 3.9 becomes 3 and -3.9 becomes -3.
    return (int)Module1.lua_tonumber(Module1.GlobLua, n);
}

public static unsafe double lua_tonumber(int n)
{
    return Module1.lua_tonumber(Module1.GlobLua, n);
}

[return: MarshalAs(UnmanagedType.U1)]
public static unsafe bool lua_tobool(int n)
{
    return (bool)Module1.lua_tobool(Module1.GlobLua, n);
}


public static unsafe void lua_remove(int idx)
{
    Module1.lua_remove(Module1.GlobLua, idx);
}

public static unsafe void lua_insert(int idx)
{
    Module1.lua_insert(Module1.GlobLua, idx);
}

public static unsafe int lua_getn(int idx)
{
    return Module1.lua_getn(Module1.GlobLua, idx);
}

public static unsafe void lua_rawget(int idx)
{
    Module1.lua_rawget(Module1.GlobLua, idx);
}

public static unsafe void lua_exception(Exception e)
{
	lua_State* luaState;

    if (null == e)
    {
        Module1.lua_pushnil(Module1.GlobLua);
    }
    else
    {
        luaState = Module1.GlobLua;
        Module1.GetOrCreateManager(luaState);
        // The exception is pushed with no wrapper type. Either it or nil then becomes the global
        // _LASTEXCEPTION, so a null argument clears the last stored exception.
        Module1.ahh(luaState, e, null, false);
    }

    lua_setglobal("_LASTEXCEPTION");
}

public static unsafe int lua_ref(int @lock)
{
	return Module1.lua_ref(Module1.GlobLua, @lock);
}

public static unsafe int lua_getref(int @ref)
{
	return Module1.lua_getref(Module1.GlobLua, @ref);
}

public static unsafe void lua_unref(int @ref)
{
    Module1.lua_unref(Module1.GlobLua, @ref);
}

[return: MarshalAs(UnmanagedType.U1)]
public static unsafe bool lua_isnull(int i)
{
    // Lua reports type code -1 for an index that holds no value at all, which is different from
    // nil, a real value.
    return (Module1.lua_type(Module1.GlobLua, i) == -1 ? true : false);
}

public static unsafe string lua_gettagname(int idx)
{
    string tagName;
    int top;
    int tag;
	sbyte* namePtr;

    // Saves the stack top so that every exit below can restore it, which leaves the stack as it
    // was whatever the lookup finds.
    if (Module1.GlobLua == null)
    {
        top = 0;
    }
    else
    {
        top = Module1.lua_gettop(Module1.GlobLua);
    }

    tag = Module1.lua_tag(Module1.GlobLua, idx);
    // Looks up TAGS[tag]. Null is returned when TAGS is not a table, or when the entry is neither
    // a string nor a number, since lua_isstring also accepts numbers.
    lua_getglobal("TAGS");
    if (Module1.lua_type(Module1.GlobLua, -1) != (int)LuaNetType.Table)
    {
        if (Module1.GlobLua != null)
        {
            Module1.lua_settop(Module1.GlobLua, top);
        }

        return null;
    }

    Module1.lua_pushnumber(Module1.GlobLua, tag);
    Module1.lua_gettable(Module1.GlobLua, -2);
    Module1.lua_type(Module1.GlobLua, -1);
    if (Module1.lua_isstring(Module1.GlobLua, -1) == 0)
    {
        if (Module1.GlobLua != null)
        {
            Module1.lua_settop(Module1.GlobLua, top);
        }

        return null;
    }

    tagName = null;
    namePtr = Module1.lua_tostring(Module1.GlobLua, -1);
    if (namePtr != null)
    {
        tagName = new string (namePtr);
    }

    if (Module1.GlobLua != null)
    {
        Module1.lua_settop(Module1.GlobLua, top);
    }

    return tagName;
}

[return: MarshalAs(UnmanagedType.U1)]
public static  bool lua_iskindof(int idx, string tagName)
{
    string currentTagName = lua_gettagname(idx);
    if (currentTagName == null)
    {
        return false;
    }

    // Compares ordinally while ignoring case, so "Form" matches "FORM"; an object with no tag name
    // never matches.
    return string.Equals(currentTagName, tagName, StringComparison.OrdinalIgnoreCase);
}

public static unsafe int lua_makelockedreference(int idx)
{
     // Pushes a copy so the value at idx stays where it is; lua_ref receives the copy, with lock
     // set to 1.
     Module1.lua_pushvalue(Module1.GlobLua, idx);
     return Module1.lua_ref(Module1.GlobLua, 1);
}

public static string lua_unicode_escape(string str)
{
	int index;
	char current;
	UInt32 code;

	
    StringBuilder sb = new StringBuilder();
    for (index = 0; index < str.Length; ++index)
    {
        current = str[index];
        if (current > 127)
        {
		  code = System.Convert.ToUInt32(current); 
		  string escaped = "\\u{" + code.ToString("x4") + "}";
		  sb.Append(escaped);

        }
        else
        {
            sb.Append(current);
        }
    }

    return sb.ToString();
}

public static  string CharReplacer(System.Text.RegularExpressions.Match m)
{
	char character;

    character = ((char)int.Parse(m.Groups["Value"].Value, System.Globalization.NumberStyles.HexNumber));

    return character.ToString();
}

public static  string lua_unicode_unescape(string str)
{
	System.Text.RegularExpressions.MatchEvaluator evaluator;
    evaluator = new System.Text.RegularExpressions.MatchEvaluator(CharReplacer);
    // The pattern requires exactly four letters or digits inside the braces, which matches what
    // lua_unicode_escape emits for any 16-bit char; CharReplacer parses those four as hex into one
    // char.
    return System.Text.RegularExpressions.Regex.Replace(str, @"\\u{(?<Value>[a-zA-Z0-9]{4})}", evaluator);
}

}
}
