using System;

namespace GalriZa
{
/// <summary>
/// Attribute to decorate the Class to wrap for LuaInterface registration.
/// </summary>

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
public class LuaClassWrapper : Attribute
{
	private string _author;
	/// <summary>
	/// Defaults to 1.0 unless set as a named argument on the attribute.
	/// </summary>
	public double version;
	public LuaClassWrapper(string author)
	{
		
		_author = author;
		version = 1.0; // default version
	}

}

}
