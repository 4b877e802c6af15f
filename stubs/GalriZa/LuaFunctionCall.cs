// Stand-in for the variadic form of LuaFunction.Call in the GalriZa C++/CLI image (a `...`
// parameter array there); the decompiled managed half shows only the plain array form, so the
// callers' Call(a, b) is handed on to it here.
namespace GalriZa
{
	public static class LuaFunctionCall
	{
		public static object[] Call(this LuaFunction function, params object[] args) => function.Call(args);
	}
}
