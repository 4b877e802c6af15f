/*
 * Reads a Lua table entry by key as a bool; a null entry gives false.
 */
using System;
using GalriZa;

namespace WelveDex.Helpers
{
	internal static class LuaTableHelper
	{
		internal static bool TryGetBool(this LuaTable t, string key)
		{
			var obj = t[key];
			return Convert.ToBoolean(obj);
		}
	}
}
