/*
 * Holds a Lua function and its expected return types, and unpacks the function's results into a
 * return value plus out-arguments. SetFunction and SetReturnTypes must both be called, with at
 * least one return type, before callFunction.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace GalriZa
{
public class LuaDelegate : IDisposable
{
	private Type[] _returnTypes;
	private LuaFunction _luafunction;
	private void DisposeManaged()
	{

	}

	private void DisposeUnmanaged()
	{

	}

	public LuaDelegate()
	{
		_luafunction = null;
		_returnTypes = null;
	}

	public void SetFunction(LuaFunction luafunction)
	{
		_luafunction = luafunction;
	}

	public void SetReturnTypes(Type[] rtypes)
	{
		_returnTypes = rtypes;
	}

	public object callFunction(object[] args, object[] inArgs, int[] outArgs)
	{
		int i;
		object o;
		object[] results = _luafunction.call(inArgs, _returnTypes);
		o = null;
		i = 0;

		// A non-void first return type puts the return value in results[0] and the out values
		// after it. For example, with return types {int, string} and outArgs {2}, results[0] is
		// returned and results[1] goes to args[2].
		if (_returnTypes[0] != typeof(void))
		{
			o = results[0];
			i = 1;
		}

		for (int j = 0; j < outArgs.Length; j++)
		{
			args[outArgs[j]] = results[i];
			i = i + 1;
		}

		return o;
	}

	[HandleProcessCorruptedStateExceptions()]
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (!disposing)
		{
			this.DisposeUnmanaged();
		}
		else
		{
			this.DisposeManaged();
		}
	}

	public void Dispose()
	{
		this.Dispose(true);
		System.GC.SuppressFinalize(this);
	}
}
}
