#pragma warning disable 1591
using GalriZa;

/// <summary>
/// Global function wrapper
/// </summary>
/// <remarks>
/// LuaGlobalFunctions class is the container class for LuaInterface registration of the wrapper functions.
/// </remarks>

[LuaClassWrapper("Alex Sample", version = 1.1)]
public static class LuaGlobalFunctions
{
    /// <summary>
    /// Initialize method for module registration.
    /// </summary>
    /// <returns>
    /// Returns 0.
    /// </returns>


	public static int Initialize()
	{
		// Registration entry point; always returns 0.
		Module1.anq();
		return 0;
	}
}
