/*
 * Opaque 8-byte sequential value type, marked as a native C++ class, with no managed members.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CppRuntime
{
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct LanguageSupport
	{
		private long _data;
	}
}
