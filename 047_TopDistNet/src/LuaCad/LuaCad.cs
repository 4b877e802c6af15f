/*
 * Defines a parameterless delegate type that returns an int, in the LuaCad namespace.
 */
using System.Windows.Forms;
using TopDistNet.Interface;

namespace LuaCad
{
	public delegate int TipoFunzioneLua();
}
