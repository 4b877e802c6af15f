/*
 * Declares fixed-size opaque value types whose byte size matches native C++ structures. Managed
 * code can hold, copy and pass them by value or by pointer without knowing their members. Each
 * type carries one private long or int field, while the Size in its StructLayout sets the full
 * extent, so the bytes past that field are reachable only through pointers or native code.
 * NativeCppClass marks each type as a native C++ class. UnsafeValueType, which appears only on the
 * long-based blocks and the exception record, tells the runtime that the type holds an unmanaged
 * array that could overflow.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Security.Policy;

/// <summary>
/// Size 27 is not a multiple of the 8-byte long, so the declared size, not the field, sets the
/// footprint. The numbered blocks that follow use the same pattern, with sizes from 35 to 52.
/// </summary>
[NativeCppClass, UnsafeValueType, StructLayout(LayoutKind.Sequential, Size = 27)]
internal struct NativeBlock27
{
	// Fields
	private long _data;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 35), UnsafeValueType]
internal struct NativeBlock35
{
	// Fields
	private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 36), UnsafeValueType, NativeCppClass]
internal struct NativeBlock36
{
	// Fields
	private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 37), NativeCppClass, UnsafeValueType]
internal struct NativeBlock37
{
	// Fields
	private long _data;
}

[UnsafeValueType, StructLayout(LayoutKind.Sequential, Size = 38), NativeCppClass]
internal struct NativeBlock38
{
	// Fields
	private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 39), UnsafeValueType, NativeCppClass]
internal struct NativeBlock39
{
	// Fields
	private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 40), NativeCppClass, UnsafeValueType]
internal struct NativeBlock40
{
	// Fields
	private long _data;
}

[UnsafeValueType, StructLayout(LayoutKind.Sequential, Size = 41), NativeCppClass]
internal struct NativeBlock41
{
	// Fields
	private long _data;
}

[UnsafeValueType, StructLayout(LayoutKind.Sequential, Size = 42), NativeCppClass]
internal struct NativeBlock42
{
	// Fields
	private long _data;
}

[UnsafeValueType, NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 43)]
internal struct NativeBlock43
{
	// Fields
	private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 44), NativeCppClass, UnsafeValueType]
internal struct NativeBlock44
{
	// Fields
	private long _data;
}

[UnsafeValueType, StructLayout(LayoutKind.Sequential, Size = 47), NativeCppClass]
internal struct NativeBlock47
{
	// Fields
	private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 49), UnsafeValueType, NativeCppClass]
internal struct NativeBlock49
{
	// Fields
	private long _data;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 50), UnsafeValueType]
internal struct NativeBlock50
{
	// Fields
	private long _data;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 51), UnsafeValueType]
internal struct NativeBlock51
{
	// Fields
	private long _data;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 52), UnsafeValueType]
internal struct NativeBlock52
{
	// Fields
	private long _data;
}

/// <summary>
/// The int-based blocks carry no UnsafeValueType attribute. NativeIntBlock20 and
/// NativeIntBlock20Alt share one layout, as do the two 44-byte blocks, but they remain distinct
/// types, so one cannot be assigned to the other without a pointer cast.
/// </summary>
[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct NativeIntBlock20
{
	// Fields
	private int _data;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 44)]
internal struct NativeIntBlock44
{
	// Fields
	private int _data;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct NativeIntBlock20Alt
{
	// Fields
	private int _data;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 28)]
internal struct NativeIntBlock28
{
	// Fields
	private int _data;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 36)]
internal struct NativeIntBlock36
{
	// Fields
	private int _data;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 44)]
internal struct NativeIntBlock44Alt
{
	// Fields
	private int _data;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 52)]
internal struct NativeIntBlock52
{
	// Fields
	private int _data;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct NativeIntBlock12
{
	// Fields
	private int _data;
}

/// <summary>
/// Neither the 64-byte record nor its nested 32-byte parameter block exposes any member, so managed
/// code reads their contents only through pointers.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass]
internal struct EHExceptionRecord
{
	[StructLayout(LayoutKind.Sequential, Size = 32), NativeCppClass, CLSCompliant(false)]
	public struct EHParameters
	{
		// Fields
		private long _data;
	}

	// Fields
	private long _data;
}

/// <summary>
/// Each of the three 4-byte types holds exactly one int, and each of the three 8-byte types after
/// them holds exactly one long, so in these types the single field fills the whole declared size.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass]
internal struct HDC__
{
	// Fields
	private int _data;
}

[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass]
internal struct HINSTANCE__
{
	// Fields
	private int _data;
}

[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass]
internal struct HWND__
{
	// Fields
	private int _data;
}

[StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass]
internal struct ICLRRuntimeHost
{
	// Fields
	private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass]
internal struct ICorRuntimeHost
{
	// Fields
	private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass]
internal struct IUnknown
{
	// Fields
	private long _data;
}

/// <summary>
/// At 152 bytes this is the largest block here; with only one long declared, the remaining 144
/// bytes are opaque to managed code.
/// </summary>
[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 152)]
internal struct LuaInterfaceManager
{
	// Fields
	private long _data;
}
