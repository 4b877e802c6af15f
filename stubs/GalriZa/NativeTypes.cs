// Stand-in for the native half of the GalriZa C++/CLI image (the embedded Lua 4 interpreter and
// its C++ glue), which is not part of this source. Plain managed types under the names the
// managed half uses; no Lua engine is rebuilt here.
namespace GalriZa
{
    /// <summary>Lua 4 type codes as returned by lua_type (userdata 0, nil 1, number 2, string 3, table 4, function 5).</summary>
    public enum LuaNetType
    {
        Userdata = 0,
        Nil = 1,
        Number = 2,
        String = 3,
        Table = 4,
        Function = 5
    }
}

/// <summary>Opaque native interpreter state; only pointers to it are handled.</summary>
internal struct lua_State
{
}
