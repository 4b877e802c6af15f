/*
 * Bridges a Lua interpreter and the CLR. It reads values from the Lua stack of the shared state
 * GlobLua, converts them into .NET arguments, and picks method, indexer, constructor and COM
 * overloads by whether those conversions succeed. Functions in the lua_CFunction shape (a
 * lua_State* in, the count of pushed values out) expose boxing, casting, bit operations,
 * serialization, member invocation and object creation to scripts. Most helpers act on GlobLua
 * even when handed another state, and call GetOrCreateManager before CheckUserData or PushUserData
 * so the interface manager exists. Lua type codes appear as bare numbers: 2 is read with
 * lua_tonumber, 3 with lua_tostring, 4 is walked as a table with lua_getn and lua_next, 5 is the
 * callable kind CallLuaFunction requires, 1 is written as nil, 0 is the userdata kind and -1 marks
 * an absent argument; the rest of the class keeps GCHandle slots inside native structs, thin C++
 * runtime helpers, and the module's load, unload and at-exit bookkeeping.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Reflection.Emit;
using System.Globalization;
using System.Runtime.ConstrainedExecution;
using System.Security;
using ComExplorer;
using CppRuntime;
using GalriZa;
using ComTypes = System.Runtime.InteropServices.ComTypes;

internal partial class Module1
{
	/// <summary>
	/// [FixedAddressValueType] keeps each of these static value-type fields at one address for the
	/// life of the domain, so code holding their addresses stays valid. exitGuard goes from 0 to 1
	/// through Interlocked.Exchange in OnUnloadEvent, which lets the unload work run once until
	/// ResetExitGuard sets it back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int exitGuard;

	/// <summary>
	/// Set back to Progress.NotStarted by ResetStartupProgress; each Progress field below has a
	/// matching reset method.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress startupProgress;

	[FixedAddressValueType]
	internal static Progress unloadProgress;

	/// <summary>
	/// OnUnloadEvent does nothing while this is 0; ResetCallbackArmed clears it.
	/// </summary>
	[FixedAddressValueType]
	internal static int callbackArmed;

	[FixedAddressValueType]
	internal static bool shutdownStarted;

	[FixedAddressValueType]
	internal static Progress initProgress;

	[FixedAddressValueType]
	internal static Progress cleanupProgress;

	/// <summary>
	/// __onexitbegin_app_domain, __onexitend_app_domain and __exit_list_size_app_domain describe
	/// one list set up by _initatexit_app_domain: begin and end start equal, meaning an empty list,
	/// and both hold an encoded pointer, so DecodePointer must be applied before following them.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// Holds a GCHandle's IntPtr; GetFiberValue turns it back into a GCHandle and returns null
	/// while this is null.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe void* fiberHandle;

	/// <summary>
	/// Nesting count kept by EnterFiberScope and ExitFiberScope; the fiber value is cleared when it
	/// returns to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int lockDepth;

	[FixedAddressValueType]
	internal static ulong __exit_list_size_app_domain;

	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// DecodePointer reverses EncodePointer; _initatexit_m and _initatexit_app_domain store their
	/// list pointers only in encoded form, so a raw read of those fields is not a usable address.
	/// </summary>
	[DllImport("KERNEL32.dll", ExactSpelling = true, EntryPoint = "DecodePointer")]
	[SuppressUnmanagedCodeSecurity]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	public static extern unsafe void* DecodePointer(void* _Ptr);

	[DllImport("KERNEL32.dll", ExactSpelling = true, EntryPoint = "EncodePointer")]
	[SecurityCritical]
	[SuppressUnmanagedCodeSecurity]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public static extern unsafe void* EncodePointer(void* _Ptr);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void VbLuaClose();

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int lua_pushnetdelegateAsClosure(lua_State* p0, int p1);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void lua_pushnil(lua_State* p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void lua_pushvalue(lua_State* p0, int p1);

	/// <summary>
	/// A negative top counts from the current top: lua_settop(L, -2) drops one value and
	/// lua_settop(L, -1 - n) drops n, which is how the PopStack helpers and the serializers pop.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void lua_settop(lua_State* p0, int p1);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe sbyte* lua_tostring(lua_State* p0, int p1);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void lua_newtable(lua_State* p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void lua_insert(lua_State* p0, int p1);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe sbyte* lua_typename(lua_State* p0, int p1);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int lua_tag(lua_State* p0, int p1);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void lua_gettagmethod(lua_State* p0, int p1, sbyte* p2);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void lua_rawget(lua_State* p0, int p1);

	/// <summary>
	/// Releases a reference handed out by lua_ref; EnumerateObject pairs the two calls.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void lua_unref(lua_State* p0, int p1);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int lua_gettop(lua_State* p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void lua_pushnumber(lua_State* p0, double p1);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void lua_error(lua_State* p0, sbyte* p1);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void lua_remove(lua_State* p0, int p1);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void lua_pushstring(lua_State* p0, sbyte* p1);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe RefTable* RefTableRegister(RefTable* p0, lua_State* p1, int p2);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void lua_settypetag(lua_State* p0, sbyte* p1, int p2);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* lua_touserdata(lua_State* p0, int p1);

	/// <summary>
	/// CallLuaFunction passes -1 as the third argument to keep every result the callee returns.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int lua_call(lua_State* p0, int p1, int p2);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void lua_getglobal(lua_State* p0, sbyte* p1);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int lua_isstring(lua_State* p0, int p1);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __ExceptionPtrDestroy(void* p0);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void delete(void* p0, ulong p1);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void delete(void* p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void lua_settagmethod(lua_State* p0, int p1, sbyte* p2);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe double lua_tonumber(lua_State* p0, int p1);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void lua_setglobal(lua_State* p0, sbyte* p1);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __std_exception_copy(__std_exception_data* p0, __std_exception_data* p1);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool lua_tobool(lua_State* p0, int p1);

	/// <summary>
	/// lua_ref pops the value it references, which is why each caller first copies the value with
	/// lua_pushvalue; the second argument 1 asks for a locked reference that later lua_getref calls
	/// can push again.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int lua_ref(lua_State* p0, int p1);

	/// <summary>
	/// Given a key on top, replaces it with the next key and its value and returns non-zero, or
	/// pops the key and returns 0 once the table is exhausted; callers start with lua_pushnil and
	/// keep the key on the stack between calls.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int lua_next(lua_State* p0, int p1);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __ExceptionPtrCopy(void* p0, void* p1);

	/// <summary>
	/// Returns the table's element count; the loops that read entries 1..n call it again on every
	/// pass.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int lua_getn(lua_State* p0, int p1);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int lua_dostring(lua_State* p0, sbyte* p1);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* Allocate(ulong p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int lua_newtag(lua_State* p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void lua_gettable(lua_State* p0, int p1);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int lua_type(lua_State* p0, int p1);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void lua_settable(lua_State* p0, int p1);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int galriza_dofile(lua_State* p0, sbyte* p1);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int lua_getref(lua_State* p0, int p1);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int lua_setglobalmulti(lua_State* p0, sbyte* p1);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int lua_getglobalmulti(lua_State* p0, sbyte* p1);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int lua_getmethod(lua_State* p0, int p1, sbyte* p2);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int lua_isnumber(lua_State* p0, int p1);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void lua_pushusertag(lua_State* p0, void* p1, int p2);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ReleaseSized(void* p0, ulong p1);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __std_exception_destroy(__std_exception_data* p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void VariantInit(tagVARIANT* p0);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* AllocateRaw(ulong p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int VariantClear(tagVARIANT* p0);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ReleaseBlock(void* p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _invalid_parameter_noinfo_noreturn();

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int __CxxQueryExceptionSize();

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxDetectRethrow(void* p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe XmxFile* OpenXmxFile(XmxFile* p0, sbyte* p1);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void CloseXmxFile(XmxFile* p0);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe sbyte* ReadXmxEntry(XmxFile* p0, sbyte* p1);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int CountXmxEntries(XmxFile* p0);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe sbyte* QsTranslateShared(sbyte* p0, sbyte* p1);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ReleaseString(sbyte* p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ReleaseStringBuffer(sbyte* p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void ReleaseAll();

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* memmove(void* p0, void* p1, ulong p2);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ReleaseRefTable(RefTable* p0);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ReleaseStringArray(stringa* p0);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe sbyte* GetStringArrayText(stringa* p0);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* _getFiberPtrId();

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _cexit();

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void Sleep(uint p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void abort();

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void __security_init_cookie();

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void terminate();

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool _Init_thread_wait(uint p0);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _Init_thread_notify();

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _Init_thread_unlock();

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _Init_thread_lock();

	internal static unsafe void DestroyExceptionPtr(std.exception_ptr* a)
	{
		__ExceptionPtrDestroy((void*)a);
	}

	/// <summary>
	/// Copies the exception_ptr in _Rhs into a and returns a, so the call can be chained like an
	/// assignment.
	/// </summary>
	[SpecialName]
	internal static unsafe std.exception_ptr* CopyExceptionPtr(std.exception_ptr* a, std.exception_ptr* _Rhs)
	{
		__ExceptionPtrCopy((void*)a, (void*)_Rhs);
		return a;
	}

	/// <summary>
	/// Zeroes the first 8 bytes of the container base so it starts with no attached proxy; A_0 is
	/// not read.
	/// </summary>
	[SpecialName]
	internal static unsafe std._Container_base12* InitContainerBase(std._Container_base12* a, std._Container_base12* A_0)
	{
		*(long*)a = 0L;
		return a;
	}

	/// <summary>
	/// Copies the first 8 bytes of the parent container into the iterator; with a null parent the
	/// iterator is left untouched.
	/// </summary>
	internal static unsafe void AdoptContainer(std._Iterator_base12* a, std._Container_base12* _Parent)
	{
		if (_Parent != null)
		{
			*(long*)a = *(long*)_Parent;
		}
	}

	/// <summary>
	/// Copies nothing and returns a, since the allocator carries no state here.
	/// </summary>
	[SpecialName]
	internal static unsafe std.av* CopyAllocator(std.av* a, std.av* A_0)
	{
		return a;
	}

	/// <summary>
	/// Copies str into ANSI memory from Marshal.StringToHGlobalAnsi and stores that address in the
	/// first 8 bytes of a, overwriting any earlier address without freeing it; FreeStringWrap is
	/// the matching release.
	/// </summary>
	internal static unsafe StringWrap* AssignStringWrap(StringWrap* a, string str)
	{
		IntPtr intPtr = Marshal.StringToHGlobalAnsi(str);
		*(long*)a = (long)(void*)intPtr;
		return a;
	}

	/// <summary>
	/// Frees the HGlobal block whose address sits in the first 8 bytes of a, and leaves that
	/// address in the slot.
	/// </summary>
	internal static unsafe void FreeStringWrap(StringWrap* a)
	{
		Marshal.FreeHGlobal((IntPtr)(void*)(*(long*)a));
	}

	/// <summary>
	/// Looks obj up in the object-to-item dictionary held by the GCHandle at offset 0 of the
	/// manager. On a hit it writes the item pointer through outIdx and returns true; otherwise
	/// outIdx is untouched and the result is false. GetObjectFromItem does the reverse lookup.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool TryGetObjectIndex(LuaInterfaceManager* a, object obj, [In][Out] LuaNetObjItem** outIdx)
	{
		Dictionary<object, nint> dictionary = GetObjectItemMap((bh*)a);
		if (dictionary.ContainsKey(obj))
		{
			IntPtr value = dictionary[obj];
			*(long*)outIdx = (long)value.ToPointer();
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the interface manager already attached to s, or builds one: 152 bytes from Allocate,
	/// set up by InitManager. If Allocate returns null the result is null. If InitManager throws,
	/// the block is released with the same 152-byte size before the exception is rethrown, so no
	/// half-built manager is left behind.
	/// </summary>
	internal static unsafe LuaInterfaceManager* GetOrCreateManager(lua_State* s)
	{
		LuaInterfaceManager* manager = GetLuaNetManager(s);
		if (manager == null)
		{
			LuaInterfaceManager* result = (LuaInterfaceManager*)Allocate(152uL);
			try
			{
				manager = (result != null) ? InitManager(result, s) : null;
			}
			catch
			{
				delete((void*)result, 152uL);
				throw;
			}
		}
		return manager;
	}

	/// <summary>
	/// True when the number has no fractional part: 3.0 gives 3.0 - 3.0 = 0 and true, while 3.5
	/// leaves 0.5 and gives false. NaN and the infinities subtract to NaN, which is not 0, so they
	/// give false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsIntegralNumber(lua_State* s, int idx)
	{
		double value = lua_tonumber(s, idx);
		return value - Math.Truncate(value) == 0.0;
	}

	/// <summary>
	/// True for type code 5 only.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsLuaTableArg(lua_State* s, int idx)
	{
		return lua_type(s, idx) == 5;
	}

	/// <summary>
	/// True for type code 0 only.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsLuaNil(lua_State* s, int idx)
	{
		return lua_type(s, idx) == 0;
	}

	/// <summary>
	/// Drops n values with a negative lua_settop, always on GlobLua whatever state s is; the A to E
	/// variants further down do the same.
	/// </summary>
	internal static unsafe void PopStack(lua_State* s, int n)
	{
		lua_settop(GlobLua, -1 - n);
	}

	/// <summary>
	/// Three-way result. Type code 1 gives false. A number that Convert.ToInt32 rounds to 1 gives
	/// true: 1.4 qualifies, but 1.5 rounds to 2 and does not. Anything else, including 0, strings
	/// and userdata, gives null, which GetValueAsClrType reports as tpNotMatching.
	/// </summary>
	internal static unsafe ValueType GetValueAsBoolean(int idx)
	{
		lua_State* globLua = GlobLua;
		ValueType result = null;
		int num = lua_type(globLua, idx);
		if (num != 1)
		{
			if (num == 2)
			{
				double value = lua_tonumber(GlobLua, idx);
				if (Convert.ToInt32(value) == 1)
				{
					result = true;
				}
			}
		}
		else
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Returns the text only when ApiLua.lua_gettype names the value "string"; any other type name
	/// gives null, which the matchers treat as no match.
	/// </summary>
	internal static string GetValueAsString(int idx)
	{
		string result = null;
		if (ApiLua.lua_gettype(idx) == "string")
		{
			result = ApiLua.lua_tostring(idx);
		}
		return result;
	}

	/// <summary>
	/// Tries number, then string, then table. A number goes through Convert.ToInt32, which rounds
	/// half to even (2.5 gives 2, 3.5 gives 4) and throws OverflowException outside the Int32
	/// range. A string must parse with int.TryParse in the current culture. A table (code 4) is
	/// accepted only when isLuaTable is set, and then the result is a Lua reference number rather
	/// than a value. Anything else gives null.
	/// </summary>
	internal static unsafe ValueType GetValueAsInt32(int idx, [MarshalAs(UnmanagedType.U1)] bool isLuaTable)
	{
		ValueType result = null;
		int result2;
		if (lua_isnumber(GlobLua, idx) != 0)
		{
			double value = lua_tonumber(GlobLua, idx);
			result = Convert.ToInt32(value);
		}
		else if (lua_isstring(GlobLua, idx) != 0)
		{
			if (int.TryParse(ApiLua.lua_tostring(idx), out result2))
			{
				result = result2;
			}
		}
		else if (lua_type(GlobLua, idx) == 4 && isLuaTable)
		{
			// lua_pushvalue copies the table first because lua_ref pops what it references; the
			// stack ends as it began and the caller receives the reference number.
			lua_pushvalue(GlobLua, idx);
			result = lua_ref(GlobLua, 1);
		}
		return result;
	}

	/// <summary>
	/// Same order as GetValueAsInt32 without the table case; numbers round half to even through
	/// Convert.ToInt64 and strings parse with long.TryParse in the current culture.
	/// </summary>
	internal static unsafe ValueType GetValueAsInt64(int idx)
	{
		ValueType result = null;
		long result2;
		if (lua_isnumber(GlobLua, idx) != 0)
		{
			double value = lua_tonumber(GlobLua, idx);
			result = Convert.ToInt64(value);
		}
		else if (lua_isstring(GlobLua, idx) != 0 && long.TryParse(ApiLua.lua_tostring(idx), out result2))
		{
			result = result2;
		}
		return result;
	}

	/// <summary>
	/// Numbers pass through unchanged; strings parse with NumberStyles.Float and the invariant
	/// culture, so "1.5" and "1e3" read the same under every locale.
	/// </summary>
	internal static unsafe ValueType GetValueAsDouble(int idx)
	{
		ValueType result = null;
		double result2;
		if (lua_isnumber(GlobLua, idx) != 0)
		{
			double value = lua_tonumber(GlobLua, idx);
			result = value;
		}
		else if (lua_isstring(GlobLua, idx) != 0 && double.TryParse(ApiLua.lua_tostring(idx), NumberStyles.Float, CultureInfo.InvariantCulture, out result2))
		{
			result = result2;
		}
		return result;
	}

	/// <summary>
	/// A number is cast to decimal, which throws OverflowException for NaN, the infinities or
	/// values beyond the decimal range; strings parse with the invariant culture as in
	/// GetValueAsDouble.
	/// </summary>
	internal static unsafe ValueType GetValueAsDecimal(int idx)
	{
		ValueType result = null;
		if (lua_isnumber(GlobLua, idx) != 0)
		{
			result = (decimal)lua_tonumber(GlobLua, idx);
		}
		else if (lua_isstring(GlobLua, idx) != 0)
		{
			decimal result2 = default(decimal);
			if (decimal.TryParse(ApiLua.lua_tostring(idx), NumberStyles.Float, CultureInfo.InvariantCulture, out result2))
			{
				result = result2;
			}
		}
		return result;
	}

	/// <summary>
	/// Numbers are truncated to uint and only the low 8 bits are kept, so 300 gives 300 &amp; 0xFF
	/// = 44 rather than an error. A string must parse with byte.TryParse, so the text "300" gives
	/// null.
	/// </summary>
	internal static unsafe ValueType GetValueAsByte(int idx)
	{
		ValueType result = null;
		byte result2;
		if (lua_isnumber(GlobLua, idx) != 0)
		{
			double value = lua_tonumber(GlobLua, idx);
			result = (byte)((uint)value & 0xFFu);
		}
		else if (lua_isstring(GlobLua, idx) != 0 && byte.TryParse(ApiLua.lua_tostring(idx), out result2))
		{
			result = result2;
		}
		return result;
	}

	/// <summary>
	/// Only a code-5 value qualifies. It is copied and referenced with lua_ref, so the returned
	/// LuaFunction holds the reference number and the stack is left as it was.
	/// </summary>
	internal static unsafe object GetValueAsLuaFunction(int idx)
	{
		LuaFunction result = null;
		if (lua_type(GlobLua, idx) == 5)
		{
			lua_pushvalue(GlobLua, idx);
			result = new LuaFunction(lua_ref(GlobLua, 1));
		}
		return result;
	}

	/// <summary>
	/// Same pattern as GetValueAsLuaFunction for type code 0, returning a LuaUserData.
	/// </summary>
	internal static unsafe object GetValueAsLuaUserdata(int idx)
	{
		LuaUserData result = null;
		if (lua_type(GlobLua, idx) == 0)
		{
			lua_pushvalue(GlobLua, idx);
			result = new LuaUserData(lua_ref(GlobLua, 1));
		}
		return result;
	}

	/// <summary>
	/// Same pattern for type code 4, returning a LuaTable.
	/// </summary>
	internal static unsafe object GetValueAsLuaTable(int idx)
	{
		LuaTable result = null;
		if (lua_type(GlobLua, idx) == 4)
		{
			lua_pushvalue(GlobLua, idx);
			result = new LuaTable(lua_ref(GlobLua, 1));
		}
		return result;
	}

	/// <summary>
	/// A callable value becomes a referenced LuaFunction that GetDelegate wraps as a delegate of
	/// pType. Otherwise only a parameter typed exactly as Delegate can take a managed object
	/// already on the stack, read through CheckUserData and cast. Every other case returns null.
	/// </summary>
	internal static unsafe Delegate GetValueAsDelegate(int idx, Type pType)
	{
		Delegate result = null;
		if (lua_type(GlobLua, idx) == 5)
		{
			lua_pushvalue(GlobLua, idx);
			LuaFunction luaFunction = new LuaFunction(lua_ref(GlobLua, 1));
			result = GetDelegate(GlobLua, pType, luaFunction);
		}
		else if (pType == typeof(Delegate))
		{
			// GetOrCreateManager is called so the manager exists before GetManagedObject and
			// CheckUserData use it; its return value is not needed. The same call precedes every
			// CheckUserData and PushUserData in this class.
			GetOrCreateManager(GlobLua);
			if (GetManagedObject(GlobLua, idx))
			{
				lua_State* globLua = GlobLua;
				GetOrCreateManager(globLua);
				result = (Delegate)CheckUserData(globLua, idx);
			}
		}
		return result;
	}

	/// <summary>
	/// Numbers convert with Convert.ToInt32 and then Enum.ToObject; values that are neither number
	/// nor string are read as managed objects and passed to Enum.ToObject. A value that is a string
	/// but not a number yields null. Any exception, such as Enum.ToObject rejecting a non-integral
	/// object, is swallowed and also yields null.
	/// </summary>
	internal static unsafe object GetValueAsEnum(int idx, Type pType)
	{
		object result = null;
		try
		{
			if (ApiLua.lua_isnumber(idx))
			{
				int value = Convert.ToInt32(ApiLua.lua_tonumber(idx));
				result = Enum.ToObject(pType, value);
			}
			else if (!ApiLua.lua_isstring(idx))
			{
				lua_State* globLua = GlobLua;
				GetOrCreateManager(globLua);
				object value = CheckUserData(globLua, idx);
				result = Enum.ToObject(pType, value);
			}
		}
		catch (Exception)
		{
		}
		return result;
	}

	/// <summary>
	/// Picks a conversion by testing paramtype in a fixed order: generic parameter, string, Int64,
	/// the 16- and 32-bit integers, double, decimal, byte, bool, the Lua wrapper types, then
	/// non-delegate types (char pointer, IEnumerable from a table, enums, other managed objects)
	/// and last delegates. Each branch writes the converted value into obj and returns tpMatching
	/// when it is non-null. The first branch that claims the type decides, so a new type must be
	/// placed before any broader test.
	/// </summary>
	internal static unsafe MatchResult GetValueAsClrType(int idx, Type paramtype, [In][Out] ref object obj, Type objecttype)
	{
		// An open generic parameter accepts whatever managed object is at idx, with no type check.
		if (paramtype.IsGenericParameter)
		{
			lua_State* globLua = GlobLua;
			GetOrCreateManager(globLua);
			object value = CheckUserData(globLua, idx);
			obj = value;
			return (value != null) ? MatchResult.tpMatching : MatchResult.tpNotMatching;
		}
		if (paramtype == typeof(string))
		{
			string valueAsString = GetValueAsString(idx);
			obj = valueAsString;
			return (valueAsString != null) ? MatchResult.tpMatching : MatchResult.tpNotMatching;
		}
		if (paramtype == typeof(long))
		{
			ValueType valueAsInt = GetValueAsInt64(idx);
			obj = valueAsInt;
			return (valueAsInt != null) ? MatchResult.tpMatching : MatchResult.tpNotMatching;
		}
		// Int16, UInt16 and UInt32 all come back as a boxed Int32 from GetValueAsInt32; objecttype
		// being LuaTable is what lets a table argument become a reference number here.
		if (paramtype == typeof(short) || paramtype == typeof(int) || paramtype == typeof(ushort) || paramtype == typeof(uint))
		{
			bool isLuaTable = objecttype == typeof(LuaTable);
			ValueType valueAsInt2 = GetValueAsInt32(idx, isLuaTable);
			obj = valueAsInt2;
			return (valueAsInt2 != null) ? MatchResult.tpMatching : MatchResult.tpNotMatching;
		}
		if (paramtype == typeof(double))
		{
			ValueType valueAsDouble = GetValueAsDouble(idx);
			obj = valueAsDouble;
			return (valueAsDouble != null) ? MatchResult.tpMatching : MatchResult.tpNotMatching;
		}
		if (paramtype == typeof(decimal))
		{
			ValueType valueAsDecimal = GetValueAsDecimal(idx);
			obj = valueAsDecimal;
			return (valueAsDecimal != null) ? MatchResult.tpMatching : MatchResult.tpNotMatching;
		}
		if (paramtype == typeof(byte))
		{
			ValueType valueAsByte = GetValueAsByte(idx);
			obj = valueAsByte;
			return (valueAsByte != null) ? MatchResult.tpMatching : MatchResult.tpNotMatching;
		}
		if (paramtype == typeof(bool))
		{
			ValueType valueAsBoolean = GetValueAsBoolean(idx);
			obj = valueAsBoolean;
			return (valueAsBoolean != null) ? MatchResult.tpMatching : MatchResult.tpNotMatching;
		}
		if (paramtype == typeof(LuaFunction))
		{
			object valueAsLuaFunction = GetValueAsLuaFunction(idx);
			obj = valueAsLuaFunction;
			return (valueAsLuaFunction != null) ? MatchResult.tpMatching : MatchResult.tpNotMatching;
		}
		if (paramtype == typeof(LuaUserData))
		{
			object valueAsLuaUserdata = GetValueAsLuaUserdata(idx);
			obj = valueAsLuaUserdata;
			return (valueAsLuaUserdata != null) ? MatchResult.tpMatching : MatchResult.tpNotMatching;
		}
		if (paramtype == typeof(LuaTable))
		{
			// A type-code-1 value matches without writing obj, so obj keeps whatever the caller
			// put in it.
			if (lua_type(GlobLua, idx) == 1)
			{
				return MatchResult.tpMatching;
			}
			lua_State* globLua2 = GlobLua;
			GetOrCreateManager(globLua2);
			LuaTable luaTable = (LuaTable)CheckUserData(globLua2, idx);
			obj = luaTable;
			return (luaTable != null) ? MatchResult.tpMatching : MatchResult.tpNotMatching;
		}
		// Every type that is neither MulticastDelegate nor Delegate is handled in this block;
		// delegates fall through to GetValueAsDelegate.
		if (!typeof(MulticastDelegate).IsAssignableFrom(paramtype) && !typeof(Delegate).IsAssignableFrom(paramtype))
		{
			// A System.Char* parameter takes a string as a char array; with no string it matches
			// only if obj already holds a value assignable to paramtype.
			if (paramtype.FullName == "System.Char*")
			{
				string valueAsString2 = GetValueAsString(idx);
				if (valueAsString2 != null)
				{
					char[] array = valueAsString2.ToCharArray();
					obj = array;
					return (array != null) ? MatchResult.tpMatching : MatchResult.tpNotMatching;
				}
				object objA = obj;
				return (objA != null && paramtype.IsAssignableFrom(objA.GetType())) ? MatchResult.tpMatching : MatchResult.tpNotMatching;
			}
			// A table argument for an IEnumerable parameter is rebuilt as a new objecttype
			// instance: its first generic argument gives the element type and its Add method
			// receives the elements. objecttype must be a constructed generic type with a public
			// parameterless constructor and an Add method.
			if (typeof(IEnumerable).IsAssignableFrom(paramtype) && lua_type(GlobLua, idx) == 4)
			{
				Type type = objecttype.GetGenericArguments()[0];
				obj = Activator.CreateInstance(objecttype);
				MethodInfo method = objecttype.GetMethod("Add");
				// The table is read at the current stack top, not at idx, so this branch relies on
				// the table being the topmost value.
				int num = (GlobLua != null) ? lua_gettop(GlobLua) : 0;
				int num2 = 1;
				if (1 <= lua_getn(GlobLua, num))
				{
					do
					{
						lua_pushnumber(GlobLua, num2);
						lua_gettable(GlobLua, num);
						lua_type(GlobLua, -1);
						object item = null;
						// Each element is converted with a recursive call. Elements that do not
						// match are skipped without an error, so the table {1, 'x', 3} for a
						// List<int> yields [1, 3].
						if (GetValueAsClrType(-1, type, ref item, null) == MatchResult.tpMatching)
						{
							object[] array2 = new object[1] { item };
							method.Invoke(obj, array2);
						}
						if (GlobLua != null)
						{
							// Pops the element pushed by lua_gettable before the next index is
							// read.
							lua_settop(GlobLua, -2);
						}
						num2++;
					}
					while (num2 <= lua_getn(GlobLua, num));
				}
				if (GlobLua != null)
				{
					// Restores the top to the table's position so no element is left behind.
					lua_settop(GlobLua, num);
				}
				return (obj != null) ? MatchResult.tpMatching : MatchResult.tpNotMatching;
			}
			if (paramtype.IsEnum)
			{
				object valueAsEnum = GetValueAsEnum(idx, paramtype);
				obj = valueAsEnum;
				return (valueAsEnum != null) ? MatchResult.tpMatching : MatchResult.tpNotMatching;
			}
			// Fallback for every other type: the value at idx is read as a managed object. Code 1
			// matches with that result as it is, a COM object matches without a type check, and
			// anything else must be assignable to paramtype.
			lua_State* globLua3 = GlobLua;
			GetOrCreateManager(globLua3);
			obj = CheckUserData(globLua3, idx);
			if (lua_type(GlobLua, idx) == 1)
			{
				return MatchResult.tpMatching;
			}
			if (obj.GetType().IsCOMObject)
			{
				return MatchResult.tpMatching;
			}
			lua_State* globLua4 = GlobLua;
			GetOrCreateManager(globLua4);
			object objA2 = CheckUserData(globLua4, idx);
			obj = objA2;
			return (objA2 != null && paramtype.IsAssignableFrom(objA2.GetType())) ? MatchResult.tpMatching : MatchResult.tpNotMatching;
		}
		// Delegate types go through GetValueAsDelegate, which accepts a callable Lua value or, for
		// the exact Delegate type, a managed delegate.
		Delegate valueAsDelegate = GetValueAsDelegate(idx, paramtype);
		obj = valueAsDelegate;
		return (valueAsDelegate != null) ? MatchResult.tpMatching : MatchResult.tpNotMatching;
	}

	/// <summary>
	/// Converts the Lua value at idx for one reflected parameter. By-ref parameters use their
	/// element type and Nullable&lt;T&gt; uses T, so int? and ref int both convert as int. Optional
	/// parameters accept an absent value (code -1), giving pInfo.DefaultValue, and code 1, giving
	/// null, before a real conversion is tried; an optional int x = 5 with nothing at idx yields 5.
	/// </summary>
	internal static unsafe MatchResult GetParameterValue(int idx, ParameterInfo pInfo, [In][Out] ref object obj, Type objecttype)
	{
		object value = null;
		MatchResult result;
		Type declaredType = pInfo.ParameterType.IsByRef ? pInfo.ParameterType.GetElementType() : pInfo.ParameterType;
		Type targetType = declaredType;
		Type underlyingType = Nullable.GetUnderlyingType(declaredType);
		if (underlyingType != null)
		{
			targetType = underlyingType;
		}
		if (pInfo.IsOptional)
		{
			if (lua_type(GlobLua, idx) == -1)
			{
				value = pInfo.DefaultValue;
				result = MatchResult.tpMatching;
			}
			else if (lua_type(GlobLua, idx) == 1)
			{
				value = null;
				result = MatchResult.tpMatching;
			}
			else
			{
				result = GetValueAsClrType(idx, targetType, ref value, objecttype);
			}
			obj = value;
			return result;
		}
		return GetValueAsClrType(idx, targetType, ref obj, objecttype);
	}

	/// <summary>
	/// COM counterpart of GetValueAsClrType, chosen by VARIANT type. An absent argument becomes
	/// Missing.Value so the COM call can use its own default, but the result stays tpTypeNotFound.
	/// The handled scalar and object kinds return tpMatching or tpNotMatching; every kind that only
	/// prints a message, VT_EMPTY and unknown kinds return tpTypeNotFound.
	/// </summary>
	internal static unsafe MatchResult GetValueAsComType(int idx, VarEnum vt, [In][Out] ref object obj)
	{
		MatchResult result = MatchResult.tpTypeNotFound;
		if (lua_type(GlobLua, idx) == -1)
		{
			obj = Missing.Value;
			return result;
		}
		switch (vt)
		{
		case VarEnum.VT_LPSTR:
		case VarEnum.VT_BSTR:
		case VarEnum.VT_LPWSTR:
		{
			string valueAsString = GetValueAsString(idx);
			obj = valueAsString;
			return (valueAsString != null) ? MatchResult.tpMatching : MatchResult.tpNotMatching;
		}
		// Every integer kind, VT_I8 and VT_UI8 included, is read as Int32, so values outside the
		// Int32 range throw from Convert.ToInt32.
		case VarEnum.VT_I2:
		case VarEnum.VT_UI2:
		case VarEnum.VT_I4:
		case VarEnum.VT_INT:
		case VarEnum.VT_I8:
		case VarEnum.VT_UI4:
		case VarEnum.VT_UINT:
		case VarEnum.VT_I1:
		case VarEnum.VT_UI1:
		case VarEnum.VT_UI8:
		{
			ValueType valueAsInt = GetValueAsInt32(idx, isLuaTable: false);
			obj = valueAsInt;
			return (valueAsInt != null) ? MatchResult.tpMatching : MatchResult.tpNotMatching;
		}
		// Both floating-point kinds are read as double.
		case VarEnum.VT_R4:
		case VarEnum.VT_R8:
		{
			ValueType valueAsDouble = GetValueAsDouble(idx);
			obj = valueAsDouble;
			return (valueAsDouble != null) ? MatchResult.tpMatching : MatchResult.tpNotMatching;
		}
		case VarEnum.VT_DECIMAL:
		{
			ValueType valueAsDecimal = GetValueAsDecimal(idx);
			obj = valueAsDecimal;
			return (valueAsDecimal != null) ? MatchResult.tpMatching : MatchResult.tpNotMatching;
		}
		case VarEnum.VT_BOOL:
		{
			ValueType valueAsBoolean = GetValueAsBoolean(idx);
			obj = valueAsBoolean;
			return (valueAsBoolean != null) ? MatchResult.tpMatching : MatchResult.tpNotMatching;
		}
		case VarEnum.VT_EMPTY:
		{
			lua_State* globLua = GlobLua;
			GetOrCreateManager(globLua);
			// obj receives the managed object, but after the message the result stays
			// tpTypeNotFound.
			obj = CheckUserData(globLua, idx);
			Console.WriteLine("VT_EMPTY Com parameter type. NOT SUPPORTED YET.");
			break;
		}
		case VarEnum.VT_NULL:
			Console.WriteLine("VT_NULL Com parameter type. NOT SUPPORTED YET.");
			break;
		case VarEnum.VT_CY:
			Console.WriteLine("VT_CY Com parameter type. NOT SUPPORTED YET.");
			break;
		case VarEnum.VT_DATE:
			Console.WriteLine("VT_DATE Com parameter type. NOT SUPPORTED YET.");
			break;
		case VarEnum.VT_DISPATCH:
		{
			lua_State* globLua2 = GlobLua;
			GetOrCreateManager(globLua2);
			object obj2 = CheckUserData(globLua2, idx);
			obj = obj2;
			return (obj2 != null) ? MatchResult.tpMatching : MatchResult.tpNotMatching;
		}
		case VarEnum.VT_ERROR:
			Console.WriteLine("VT_ERROR Com parameter type. NOT SUPPORTED YET.");
			break;
		case VarEnum.VT_VARIANT:
		{
			lua_State* globLua3 = GlobLua;
			GetOrCreateManager(globLua3);
			object obj3 = CheckUserData(globLua3, idx);
			obj = obj3;
			return (obj3 != null) ? MatchResult.tpMatching : MatchResult.tpNotMatching;
		}
		case VarEnum.VT_UNKNOWN:
			Console.WriteLine("VT_UNKNOWN Com parameter type. NOT SUPPORTED YET.");
			break;
		case VarEnum.VT_VOID:
			Console.WriteLine("VT_VOID Com parameter type. NOT SUPPORTED YET.");
			break;
		case VarEnum.VT_HRESULT:
			Console.WriteLine("VT_HRESULT Com parameter type. NOT SUPPORTED YET.");
			break;
		case VarEnum.VT_PTR:
		{
			lua_State* globLua4 = GlobLua;
			GetOrCreateManager(globLua4);
			object obj4 = CheckUserData(globLua4, idx);
			obj = obj4;
			return (obj4 != null) ? MatchResult.tpMatching : MatchResult.tpNotMatching;
		}
		case VarEnum.VT_SAFEARRAY:
			Console.WriteLine("VT_SAFEARRAY Com parameter type. NOT SUPPORTED YET.");
			break;
		case VarEnum.VT_CARRAY:
			Console.WriteLine("VT_CARRAY Com parameter type. NOT SUPPORTED YET.");
			break;
		case VarEnum.VT_USERDEFINED:
		{
			lua_State* globLua5 = GlobLua;
			GetOrCreateManager(globLua5);
			object obj5 = CheckUserData(globLua5, idx);
			obj = obj5;
			return (obj5 != null) ? MatchResult.tpMatching : MatchResult.tpNotMatching;
		}
		case VarEnum.VT_RECORD:
			Console.WriteLine("VT_RECORD Com parameter type. NOT SUPPORTED YET.");
			break;
		case VarEnum.VT_FILETIME:
			Console.WriteLine("VT_FILETIME Com parameter type. NOT SUPPORTED YET.");
			break;
		case VarEnum.VT_BLOB:
			Console.WriteLine("VT_BLOB Com parameter type. NOT SUPPORTED YET.");
			break;
		case VarEnum.VT_STREAM:
			Console.WriteLine("VT_STREAM Com parameter type. NOT SUPPORTED YET.");
			break;
		case VarEnum.VT_STORAGE:
			Console.WriteLine("VT_STORAGE Com parameter type. NOT SUPPORTED YET.");
			break;
		case VarEnum.VT_STREAMED_OBJECT:
			Console.WriteLine("VT_STREAMED_OBJECT Com parameter type. NOT SUPPORTED YET.");
			break;
		case VarEnum.VT_STORED_OBJECT:
			Console.WriteLine("VT_STORED_OBJECT Com parameter type. NOT SUPPORTED YET.");
			break;
		case VarEnum.VT_BLOB_OBJECT:
			Console.WriteLine("VT_BLOB_OBJECT Com parameter type. NOT SUPPORTED YET.");
			break;
		case VarEnum.VT_CF:
			Console.WriteLine("VT_CF Com parameter type. NOT SUPPORTED YET.");
			break;
		case VarEnum.VT_CLSID:
			Console.WriteLine("VT_CLSID Com parameter type. NOT SUPPORTED YET.");
			break;
		case VarEnum.VT_VECTOR:
			Console.WriteLine("VT_VECTOR Com parameter type. NOT SUPPORTED YET.");
			break;
		case VarEnum.VT_ARRAY:
			Console.WriteLine("VT_ARRAY Com parameter type. NOT SUPPORTED YET.");
			break;
		case VarEnum.VT_BYREF:
			Console.WriteLine("VT_BYREF Com parameter type. NOT SUPPORTED YET.");
			break;
		default:
		{
			lua_State* globLua6 = GlobLua;
			GetOrCreateManager(globLua6);
			// Unknown kinds still place the managed object in obj and print the numeric kind, yet
			// return tpTypeNotFound.
			obj = CheckUserData(globLua6, idx);
			Console.WriteLine("Unknown Com parameter type {0}. Passed as .NET object", (int)vt);
			break;
		}
		}
		return result;
	}

	/// <summary>
	/// Reverse of TryGetObjectIndex: the item's own address is the key, and the dictionary is found
	/// through the address in the item's first 8 bytes plus 8. A key that is not present is handed
	/// to GetMissingObject rather than yielding null.
	/// </summary>
	internal static unsafe object GetObjectFromItem(LuaNetObjItem* a)
	{
		long key = (long)a;
		Dictionary<nint, object> dictionary = GetItemObjectMap((bg*)(*(long*)a + 8L));
		object value = null;
		return dictionary.TryGetValue(new IntPtr(key), out value) ? value : GetMissingObject(dictionary, new IntPtr(key));
	}

	/// <summary>
	/// The aw to bi and iv helpers share one scheme: a native struct keeps a GCHandle's IntPtr in
	/// its first 8 bytes. Alloc creates a handle with a null target and stores it, Set replaces the
	/// target, Get casts the target back, and Free releases the handle and zeroes the slot. Alloc
	/// must run before Set or Get; after Free the zero slot cannot be turned back into a handle, so
	/// Get or Set then throws InvalidOperationException.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe aw* SetStringIntTable(aw* a, Dictionary<string, int> t)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)a);
		gCHandle.Target = t;
		return a;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeStringIntTable(aw* a)
	{
		// Zeroing the slot after Free marks the struct as holding no handle.
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)a);
		gCHandle.Free();
		*(long*)a = 0L;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe aw* AllocStringIntTable(aw* a)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(long*)a = (long)value.ToPointer();
		return a;
	}

	/// <summary>
	/// Same slot scheme for a Queue; GetQueue reads it back.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe ax* SetQueue(ax* a, Queue t)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)a);
		gCHandle.Target = t;
		return a;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeQueueHandle(ax* a)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)a);
		gCHandle.Free();
		*(long*)a = 0L;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe ax* AllocQueueHandle(ax* a)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(long*)a = (long)value.ToPointer();
		return a;
	}

	/// <summary>
	/// Same slot scheme for an EventHandlerContainer; GetEventHandlerContainer reads it back.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe ay* SetEventHandlerContainer(ay* a, EventHandlerContainer t)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)a);
		gCHandle.Target = t;
		return a;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeEventHandlerHandle(ay* a)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)a);
		gCHandle.Free();
		*(long*)a = 0L;
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe ay* AllocEventHandlerHandle(ay* a)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(long*)a = (long)value.ToPointer();
		return a;
	}

	/// <summary>
	/// Same slot scheme for a ModuleBuilder; GetModuleBuilder reads it back.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe az* SetModuleBuilder(az* a, ModuleBuilder t)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)a);
		gCHandle.Target = t;
		return a;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeModuleBuilderHandle(az* a)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)a);
		gCHandle.Free();
		*(long*)a = 0L;
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe az* AllocModuleBuilderHandle(az* a)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(long*)a = (long)value.ToPointer();
		return a;
	}

	/// <summary>
	/// Casts the slot's target back; a target of another type throws InvalidCastException, and
	/// every Get helper below behaves the same way.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe AssemblyBuilder GetAssemblyBuilder(ba* a)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)a);
		return (AssemblyBuilder)gCHandle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe ba* SetAssemblyBuilder(ba* a, AssemblyBuilder t)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)a);
		gCHandle.Target = t;
		return a;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeAssemblyBuilderHandle(ba* a)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)a);
		gCHandle.Free();
		*(long*)a = 0L;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe ba* AllocAssemblyBuilderHandle(ba* a)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(long*)a = (long)value.ToPointer();
		return a;
	}

	[SecuritySafeCritical]
	internal static unsafe AssemblyName GetAssemblyName(bb* a)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)a);
		return (AssemblyName)gCHandle.Target;
	}

	/// <summary>
	/// Identical to GetAssemblyName.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe AssemblyName GetAssemblyNameAlt(bb* a)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)a);
		return (AssemblyName)gCHandle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe bb* SetAssemblyName(bb* a, AssemblyName t)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)a);
		gCHandle.Target = t;
		return a;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeAssemblyNameHandle(bb* a)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)a);
		gCHandle.Free();
		*(long*)a = 0L;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe bb* AllocAssemblyNameHandle(bb* a)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(long*)a = (long)value.ToPointer();
		return a;
	}

	/// <summary>
	/// Same slot scheme for a name-to-Type dictionary; GetTypeMap reads it back.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe bc* SetTypeMap(bc* a, Dictionary<string, Type> t)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)a);
		gCHandle.Target = t;
		return a;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeTypeMapHandle(bc* a)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)a);
		gCHandle.Free();
		*(long*)a = 0L;
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe bc* AllocTypeMapHandle(bc* a)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(long*)a = (long)value.ToPointer();
		return a;
	}

	[SecuritySafeCritical]
	internal static unsafe Dictionary<Type, Type> GetTypeTypeMap(bd* a)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)a);
		return (Dictionary<Type, Type>)gCHandle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe bd* SetTypeTypeMap(bd* a, Dictionary<Type, Type> t)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)a);
		gCHandle.Target = t;
		return a;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeTypeTypeMapHandle(bd* a)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)a);
		gCHandle.Free();
		*(long*)a = 0L;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe bd* AllocTypeTypeMapHandle(bd* a)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(long*)a = (long)value.ToPointer();
		return a;
	}

	/// <summary>
	/// Same slot scheme for a list of assemblies; GetAssemblyList reads it back.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe be* SetAssemblyList(be* a, List<Assembly> t)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)a);
		gCHandle.Target = t;
		return a;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeAssemblyListHandle(be* a)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)a);
		gCHandle.Free();
		*(long*)a = 0L;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe be* AllocAssemblyListHandle(be* a)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(long*)a = (long)value.ToPointer();
		return a;
	}

	[SecuritySafeCritical]
	internal static unsafe ArrayList GetArrayList(bf* a)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)a);
		return (ArrayList)gCHandle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe bf* SetArrayList(bf* a, ArrayList t)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)a);
		gCHandle.Target = t;
		return a;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeArrayListHandle(bf* a)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)a);
		gCHandle.Free();
		*(long*)a = 0L;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe bf* AllocArrayListHandle(bf* a)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(long*)a = (long)value.ToPointer();
		return a;
	}

	/// <summary>
	/// The item-to-object map read by GetObjectFromItem.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe Dictionary<nint, object> GetItemObjectMap(bg* a)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)a);
		return (Dictionary<nint, object>)gCHandle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe bg* SetItemObjectMap(bg* a, Dictionary<nint, object> t)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)a);
		gCHandle.Target = t;
		return a;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeItemObjectMapHandle(bg* a)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)a);
		gCHandle.Free();
		*(long*)a = 0L;
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe bg* AllocItemObjectMapHandle(bg* a)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(long*)a = (long)value.ToPointer();
		return a;
	}

	/// <summary>
	/// The object-to-item map read by TryGetObjectIndex.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe Dictionary<object, nint> GetObjectItemMap(bh* a)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)a);
		return (Dictionary<object, nint>)gCHandle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe bh* SetObjectItemMap(bh* a, Dictionary<object, nint> t)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)a);
		gCHandle.Target = t;
		return a;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeObjectItemMapHandle(bh* a)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)a);
		gCHandle.Free();
		*(long*)a = 0L;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe bh* AllocObjectItemMapHandle(bh* a)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(long*)a = (long)value.ToPointer();
		return a;
	}

	[SecuritySafeCritical]
	internal static unsafe Type GetTypeHandleTarget(bi* a)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)a);
		return (Type)gCHandle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe bi* SetTypeHandleTarget(bi* a, Type t)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)a);
		gCHandle.Target = t;
		return a;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeTypeHandle(bi* a)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)a);
		gCHandle.Free();
		*(long*)a = 0L;
	}

	/// <summary>
	/// Unlike the other Alloc helpers, this overload fills the handle with t at once, so no Set
	/// call is needed.
	/// </summary>
	internal static unsafe bi* AllocTypeHandle(bi* a, Type t)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(t);
		*(long*)a = (long)value.ToPointer();
		return a;
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe bi* AllocTypeHandle(bi* a)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(long*)a = (long)value.ToPointer();
		return a;
	}

	/// <summary>
	/// The A to E groups of IsLuaFunction, IsLuaUserdata and PopStack repeat the same two type
	/// tests and the same pop; each pop acts on GlobLua whichever state is passed.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsLuaFunctionA(lua_State* s, int idx)
	{
		return lua_type(s, idx) == 5;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsLuaUserdataA(lua_State* s, int idx)
	{
		return lua_type(s, idx) == 0;
	}

	internal static unsafe void PopStackA(lua_State* s, int n)
	{
		lua_settop(GlobLua, -1 - n);
	}

	[SecuritySafeCritical]
	internal static unsafe ModuleBuilder GetModuleBuilder(az* a)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)a);
		return (ModuleBuilder)gCHandle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe Dictionary<string, Type> GetTypeMap(bc* a)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)a);
		return (Dictionary<string, Type>)gCHandle.Target;
	}

	/// <summary>
	/// Identical to GetTypeHandleTarget.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe Type GetTypeHandleValue(bi* a)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)a);
		return (Type)gCHandle.Target;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsLuaFunctionB(lua_State* s, int idx)
	{
		return lua_type(s, idx) == 5;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsLuaUserdataB(lua_State* s, int idx)
	{
		return lua_type(s, idx) == 0;
	}

	internal static unsafe void PopStackB(lua_State* s, int n)
	{
		lua_settop(GlobLua, -1 - n);
	}

	/// <summary>
	/// Sets pointerBlockSize to 24 bytes in 64-bit processes (IntPtr.Size 8) and 16 bytes
	/// otherwise.
	/// </summary>
	internal static void InitPointerSize()
	{
		pointerBlockSize = (IntPtr.Size != 8) ? 16 : 24;
	}

	/// <summary>
	/// Gets the first ITypeInfo of a COM object through IDispatch. com must implement IDispatch or
	/// the cast throws InvalidCastException. An object reporting no type info, or returning a null
	/// pointer for it, raises ArgumentException.
	/// </summary>
	internal static ComTypes.ITypeInfo GetComTypeInfo(object com)
	{
		IDispatch dispatch = (IDispatch)com;
		uint pctinfo = 0u;
		dispatch.GetTypeInfoCount(ref pctinfo);
		if (pctinfo < 1u)
		{
			throw new ArgumentException("No type info", "com");
		}
		IntPtr ppTInfo = IntPtr.Zero;
		dispatch.GetTypeInfo(0u, 0u, ref ppTInfo);
		if (ppTInfo == IntPtr.Zero)
		{
			throw new ArgumentException("No ITypeInfo", "com");
		}
		ComTypes.ITypeInfo result = (ComTypes.ITypeInfo)Marshal.GetTypedObjectForIUnknown(ppTInfo, typeof(ComTypes.ITypeInfo));
		// Releases the reference returned by GetTypeInfo; the wrapper from
		// GetTypedObjectForIUnknown keeps its own.
		Marshal.Release(ppTInfo);
		return result;
	}

	/// <summary>
	/// Breadth-first dump to the console: each dequeued type prints its name, its interfaces, which
	/// are queued in turn, and its public members. GetInterfaces already lists inherited
	/// interfaces, so an interface reachable along several paths is printed once for each path.
	/// </summary>
	internal static void DumpTypeMembers(Type tt)
	{
		Queue queue = new Queue();
		queue.Enqueue(tt);
		if (queue.Count > 0)
		{
			do
			{
				Type type = (Type)queue.Dequeue();
				Console.WriteLine("TYPE {0}", type.ToString());
				Type[] interfaces = type.GetInterfaces();
				int i = 0;
				if (0 < interfaces.Length)
				{
					do
					{
						Type type2 = interfaces[i];
						Console.WriteLine("  inherits {0}", type2.ToString());
						queue.Enqueue(type2);
					}
					while (++i < interfaces.Length);
				}
				MemberInfo[] members = type.GetMembers();
				int j = 0;
				if (0 < members.Length)
				{
					do
					{
						MemberInfo memberInfo = members[j];
						Console.WriteLine("  member {0}", memberInfo.ToString());
					}
					while (++j < members.Length);
				}
			}
			while (queue.Count > 0);
		}
	}

	/// <summary>
	/// True when the FUNCDESC is any kind of property accessor: get, put or put-by-reference.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsPropertyFuncDesc(ValueType funcDesc)
	{
		ComTypes.INVOKEKIND invkind = ((ComTypes.FUNCDESC)funcDesc).invkind;
		return (invkind & ComTypes.INVOKEKIND.INVOKE_PROPERTYGET) != 0 || (invkind & ComTypes.INVOKEKIND.INVOKE_PROPERTYPUT) != 0 || (invkind & ComTypes.INVOKEKIND.INVOKE_PROPERTYPUTREF) != 0;
	}

	/// <summary>
	/// Tests the invkind bit worth 2, which is INVOKE_PROPERTYGET.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsSetterFuncDesc(ValueType funcDesc)
	{
		return (((int)((ComTypes.FUNCDESC)funcDesc).invkind >> 1) & 1) != 0;
	}

	/// <summary>
	/// Tests the invkind bit worth 1, which is INVOKE_FUNC.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsInvokeFuncDesc(ValueType funcDesc)
	{
		return (((int)((ComTypes.FUNCDESC)funcDesc).invkind) & 1) != 0;
	}

	/// <summary>
	/// Ignores both arguments and does nothing.
	/// </summary>
	internal static void NoOpComMember(object com, string mname)
	{
	}

	/// <summary>
	/// Reading (setmode false) accepts property getters and plain functions; writing accepts
	/// property put or put-by-reference.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool MatchesFuncKind(ValueType funcDesc, [MarshalAs(UnmanagedType.U1)] bool setmode)
	{
		if (!setmode)
		{
			if ((((ComTypes.FUNCDESC)funcDesc).invkind & ComTypes.INVOKEKIND.INVOKE_PROPERTYGET) != 0)
			{
				return true;
			}
			if ((((ComTypes.FUNCDESC)funcDesc).invkind & ComTypes.INVOKEKIND.INVOKE_FUNC) != 0)
			{
				return true;
			}
		}
		else
		{
			if ((((ComTypes.FUNCDESC)funcDesc).invkind & ComTypes.INVOKEKIND.INVOKE_PROPERTYPUT) != 0)
			{
				return true;
			}
			return (((ComTypes.FUNCDESC)funcDesc).invkind & ComTypes.INVOKEKIND.INVOKE_PROPERTYPUTREF) != 0;
		}
		return false;
	}

	/// <summary>
	/// Scans the type's functions for one whose first name equals mname and whose kind fits
	/// setmode. The matching FUNCDESC is returned and its raw pointer written to
	/// pFuncDescToRelease, so the caller must release it with ReleaseFuncDesc; each non-matching
	/// one is released here. With no match the result is null and pFuncDescToRelease is left as it
	/// was.
	/// </summary>
	internal static unsafe ValueType FindFuncDesc(ComTypes.ITypeInfo typeInfo, string mname, [MarshalAs(UnmanagedType.U1)] bool setmode, nint* pFuncDescToRelease)
	{
		string strDocString = null;
		string strHelpFile = null;
		int dwHelpContext = 0;
		string strHelpStringDll = null;
		typeInfo.GetDocumentation(-1, out strDocString, out strHelpFile, out dwHelpContext, out strHelpStringDll);
		ValueType valueType = GetTypeAttr(typeInfo);
		ValueType result = null;
		for (int num = 0; num < ((ComTypes.TYPEATTR)valueType).cFuncs; num++)
		{
			IntPtr ppFuncDesc = default(IntPtr);
			ValueType valueType2 = GetFuncDesc(typeInfo, num, ref ppFuncDesc);
			string[] names = new string[1] { "" };
			int nameCount;
			typeInfo.GetNames(((ComTypes.FUNCDESC)valueType2).memid, names, 1, out nameCount);
			if (names[0] == mname && MatchesFuncKind(valueType2, setmode))
			{
				result = valueType2;
				*pFuncDescToRelease = ppFuncDesc;
				break;
			}
			typeInfo.ReleaseFuncDesc(ppFuncDesc);
		}
		return result;
	}

	/// <summary>
	/// Lists the interfaces declared in assType's assembly that the COM object answers to: each
	/// interface type with a non-empty GUID is tried with QueryInterface, and a non-zero result
	/// pointer adds it to the list.
	/// </summary>
	internal static Type[] GetComInterfaceTypes(object obj, Type assType)
	{
		IntPtr ptr = Marshal.GetIUnknownForObject(obj);
		Type[] types = Assembly.GetAssembly(assType).GetTypes();
		ArrayList arrayList = new ArrayList();
		int i = 0;
		if (0 < types.Length)
		{
			do
			{
				Type type = types[i];
				Guid gUID = type.GUID;
				// Types without a GUID cannot be queried and are skipped.
				if (type.IsInterface && gUID != Guid.Empty)
				{
					IntPtr ppv = default(IntPtr);
					Marshal.QueryInterface(ptr, ref gUID, out ppv);
					if (ppv != IntPtr.Zero)
					{
						arrayList.Add(type);
					}
				}
			}
			while (++i < types.Length);
		}
		return (Type[])arrayList.ToArray(typeof(Type));
	}

	[SecuritySafeCritical]
	internal static unsafe Dictionary<string, int> GetStringIntTable(aw* a)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)a);
		return (Dictionary<string, int>)gCHandle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe Queue GetQueue(ax* a)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)a);
		return (Queue)gCHandle.Target;
	}

	/// <summary>
	/// Placement new: the storage at _Where is reused as it is, so the size is ignored.
	/// </summary>
	internal static unsafe void* PlacementNew(ulong _Size, void* _Where)
	{
		return _Where;
	}

	/// <summary>
	/// A zero count returns _First1 without calling memmove; otherwise memmove copies the bytes, so
	/// overlapping ranges are allowed.
	/// </summary>
	internal static unsafe sbyte* CopyChars(sbyte* _First1, sbyte* _First2, ulong _Count)
	{
		if (_Count == 0L)
		{
			return _First1;
		}
		return (sbyte*)memmove(_First1, _First2, _Count);
	}

	internal static unsafe void AssignChar(sbyte* _Left, sbyte* _Right)
	{
		*_Left = *_Right;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsLuaFunctionC(lua_State* s, int idx)
	{
		return lua_type(s, idx) == 5;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsLuaUserdataC(lua_State* s, int idx)
	{
		return lua_type(s, idx) == 0;
	}

	internal static unsafe void PopStackC(lua_State* s, int n)
	{
		lua_settop(GlobLua, -1 - n);
	}

	/// <summary>
	/// Boxes argument 1 into a .NET value and pushes it as userdata, returning 1, or prints an
	/// error and returns 0. With a type name in argument 2 the value is converted to that type.
	/// Without one, a number becomes a boxed Double, a string a String, and anything else is read
	/// and pushed back as the managed object it already is.
	/// </summary>
	internal static unsafe int BoxValue(lua_State* s)
	{
		string typeName;
		if (lua_isstring(GlobLua, 2) != 0)
		{
			typeName = ApiLua.lua_tostring(2);
		}
		else
		{
			typeName = null;
		}
		if (typeName != null)
		{
			object boxed = null;
			bool convertible = true;
			// Names are compared with string.Compare, which is case-sensitive, so "int32" lands in
			// the unsupported branch.
			if (string.Compare(typeName, "Int16") == 0)
			{
				convertible = lua_isnumber(GlobLua, 1) != 0;
				if (convertible)
				{
					// The int cast truncates toward zero and the short cast then wraps: 2.9
					// becomes 2, and 40000 becomes (short)40000 = -25536.
					boxed = (short)(int)lua_tonumber(GlobLua, 1);
				}
			}
			else if (string.Compare(typeName, "Int32") == 0)
			{
				convertible = lua_isnumber(GlobLua, 1) != 0;
				if (convertible)
				{
					boxed = (int)lua_tonumber(GlobLua, 1);
				}
			}
			else if (string.Compare(typeName, "Int64") == 0)
			{
				convertible = lua_isnumber(GlobLua, 1) != 0;
				if (convertible)
				{
					boxed = (long)lua_tonumber(GlobLua, 1);
				}
			}
			else if (string.Compare(typeName, "Double") == 0)
			{
				convertible = lua_isnumber(GlobLua, 1) != 0;
				if (convertible)
				{
					boxed = lua_tonumber(GlobLua, 1);
				}
			}
			else if (string.Compare(typeName, "Decimal") == 0)
			{
				convertible = lua_isnumber(GlobLua, 1) != 0;
				if (convertible)
				{
					boxed = (decimal)lua_tonumber(GlobLua, 1);
				}
			}
			else if (string.Compare(typeName, "Single") == 0)
			{
				convertible = lua_isnumber(GlobLua, 1) != 0;
				if (convertible)
				{
					boxed = (float)lua_tonumber(GlobLua, 1);
				}
			}
			else if (string.Compare(typeName, "String") == 0)
			{
				convertible = lua_isstring(GlobLua, 1) != 0;
				if (convertible)
				{
					boxed = ApiLua.lua_tostring(1);
				}
			}
			else if (string.Compare(typeName, "Boolean") == 0)
			{
				// Anything but type code 1 boxes to true, including the number 0.
				boxed = lua_type(GlobLua, 1) != 1;
			}
			else
			{
				ApiLua.lua_printerror(string.Format("\nBoxing {0} type is currently unsupported", typeName));
				return 0;
			}
			if (!convertible)
			{
				ApiLua.lua_printerror(string.Format("\nUnable to box the value into {0} type", typeName));
				return 0;
			}
			lua_State* globLua = GlobLua;
			GetOrCreateManager(globLua);
			PushUserData(globLua, boxed, null, false);
			return 1;
		}
		// Without a type name, a number is pushed back as a boxed Double.
		if (lua_type(s, 1) == 2)
		{
			ValueType value = lua_tonumber(GlobLua, 1);
			lua_State* globLua2 = GlobLua;
			GetOrCreateManager(globLua2);
			PushUserData(globLua2, value, null, false);
			return 1;
		}
		if (lua_type(s, 1) == 3)
		{
			string text = ApiLua.lua_tostring(1);
			lua_State* globLua3 = GlobLua;
			GetOrCreateManager(globLua3);
			PushUserData(globLua3, text, null, false);
			return 1;
		}
		lua_State* globLua4 = GlobLua;
		GetOrCreateManager(globLua4);
		object obj = CheckUserData(globLua4, 1);
		lua_State* globLua5 = GlobLua;
		GetOrCreateManager(globLua5);
		PushUserData(globLua5, obj, null, false);
		return 1;
	}

	/// <summary>
	/// When argument 1 is a table (code 4), reads the managed object at the stack top and pushes it
	/// again, returning 1; any other argument returns 0 with nothing pushed. ConvertTableEntryAlt
	/// does the same.
	/// </summary>
	internal static unsafe int ConvertTableEntry(lua_State* s)
	{
		int result = 0;
		if (lua_type(s, 1) == 4)
		{
			lua_State* globLua = GlobLua;
			GetOrCreateManager(globLua);
			object obj = CheckUserData(globLua, -1);
			lua_State* globLua2 = GlobLua;
			GetOrCreateManager(globLua2);
			PushUserData(globLua2, obj, null, false);
			return 1;
		}
		return result;
	}

	internal static unsafe int ConvertTableEntryAlt(lua_State* s)
	{
		int result = 0;
		if (lua_type(s, 1) == 4)
		{
			lua_State* globLua = GlobLua;
			GetOrCreateManager(globLua);
			object obj = CheckUserData(globLua, -1);
			lua_State* globLua2 = GlobLua;
			GetOrCreateManager(globLua2);
			PushUserData(globLua2, obj, null, false);
			return 1;
		}
		return result;
	}

	/// <summary>
	/// Widens an integer or enum to ulong by its type code. Signed values are sign-extended, so
	/// (sbyte)-1 becomes 0xFFFFFFFFFFFFFFFF. Other types print an error and give 0.
	/// </summary>
	internal static ulong UpcastToUlong(object val)
	{
		Type type = val.GetType();
		TypeCode typeCode = Type.GetTypeCode(type);
		if (type.IsEnum)
		{
			typeCode = Type.GetTypeCode(Enum.GetUnderlyingType(type));
		}
		ulong result = 0uL;
		switch (typeCode)
		{
		case TypeCode.SByte:
			result = (ulong)(sbyte)val;
			break;
		case TypeCode.Byte:
			result = (byte)val;
			break;
		case TypeCode.Int16:
			result = (ulong)(short)val;
			break;
		case TypeCode.UInt16:
			result = (ushort)val;
			break;
		case TypeCode.Int32:
			result = (ulong)(int)val;
			break;
		case TypeCode.UInt32:
			result = (uint)val;
			break;
		case TypeCode.Int64:
			result = (ulong)(long)val;
			break;
		case TypeCode.UInt64:
			result = (ulong)val;
			break;
		default:
			ApiLua.lua_printerror(string.Format("\nError upcasting: {0}: {1}", typeCode, type.ToString()));
			break;
		}
		return result;
	}

	/// <summary>
	/// Narrows a ulong back to vType by keeping its low bits, so 0x1FF to Byte gives 0xFF and
	/// 0xFFFFFFFFFFFFFFFA to Int32 gives -6. Enums are rebuilt with Enum.ToObject from their
	/// underlying width, an SByte enum going through a byte. Unsupported types print an error and
	/// return the ulong itself, boxed.
	/// </summary>
	internal static object DowncastFromUlong(ulong val, Type vType)
	{
		object result = val;
		TypeCode typeCode = Type.GetTypeCode(vType);
		if (vType.IsEnum)
		{
			typeCode = Type.GetTypeCode(Enum.GetUnderlyingType(vType));
			switch (typeCode)
			{
			case TypeCode.SByte:
			case TypeCode.Byte:
				return Enum.ToObject(vType, (byte)(uint)val);
			case TypeCode.Int16:
				return Enum.ToObject(vType, (short)(uint)val);
			case TypeCode.UInt16:
				return Enum.ToObject(vType, (ushort)(uint)val);
			case TypeCode.Int32:
				return Enum.ToObject(vType, (int)val);
			case TypeCode.UInt32:
				return Enum.ToObject(vType, (uint)val);
			case TypeCode.Int64:
				return Enum.ToObject(vType, (long)val);
			case TypeCode.UInt64:
				return Enum.ToObject(vType, val);
			default:
				ApiLua.lua_printerror(string.Format("\nError upcasting: {0}: {1}", typeCode, vType.ToString()));
				return result;
			}
		}
		switch (typeCode)
		{
		case TypeCode.SByte:
			result = (sbyte)val;
			break;
		case TypeCode.Byte:
			result = (byte)(uint)val;
			break;
		case TypeCode.Int16:
			result = (short)(uint)val;
			break;
		case TypeCode.UInt16:
			result = (ushort)(uint)val;
			break;
		case TypeCode.Int32:
			result = (int)val;
			break;
		case TypeCode.UInt32:
			result = (uint)val;
			break;
		case TypeCode.Int64:
			result = (long)val;
			break;
		case TypeCode.UInt64:
			result = val;
			break;
		default:
			ApiLua.lua_printerror(string.Format("\nError upcasting: {0}: {1}", typeCode, vType.ToString()));
			break;
		}
		return result;
	}

	internal static ulong BitAnd(ulong a, ulong b)
	{
		return a & b;
	}

	internal static ulong BitOr(ulong a, ulong b)
	{
		return a | b;
	}

	internal static ulong ShiftLeft(ulong a, uint b)
	{
		return a << (int)b;
	}

	internal static ulong ShiftRight(ulong a, uint b)
	{
		return a >> (int)b;
	}

	/// <summary>
	/// Bitwise complement of argument 1, which must be a number or a managed integer; with no
	/// argument or another kind it returns 0 and pushes nothing. A managed value is widened with
	/// UpcastToUlong, complemented and narrowed back with DowncastFromUlong, so an Int32 5 comes
	/// back as the Int32 -6.
	/// </summary>
	internal static unsafe int BitwiseNot(lua_State* s)
	{
		if (GlobLua == null || lua_gettop(GlobLua) < 1)
		{
			return 0;
		}
		if (lua_isnumber(GlobLua, 1) == 0)
		{
			GetOrCreateManager(GlobLua);
			if (!GetManagedObject(GlobLua, 1))
			{
				return 0;
			}
		}
		object obj = null;
		ulong num = 0uL;
		if (lua_isnumber(GlobLua, 1) != 0)
		{
			// A Lua number is converted to ulong before the complement, dropping any fraction.
			num = (ulong)lua_tonumber(GlobLua, 1);
		}
		else
		{
			GetOrCreateManager(GlobLua);
			if (GetManagedObject(GlobLua, 1))
			{
				lua_State* globLua = GlobLua;
				GetOrCreateManager(globLua);
				obj = CheckUserData(globLua, 1);
				num = UpcastToUlong(obj);
			}
		}
		ulong a = ~num;
		if (obj != null)
		{
			object obj2 = DowncastFromUlong(a, obj.GetType());
			lua_State* globLua2 = GlobLua;
			GetOrCreateManager(globLua2);
			PushUserData(globLua2, obj2, null, false);
			return 1;
		}
		// The complement of a plain number is pushed as a double: ~5 is 2^64 - 6, which rounds to
		// 2^64 as a double, so the low bits are lost.
		lua_pushnumber(GlobLua, a);
		return 1;
	}

	/// <summary>
	/// Wraps DumpStack and returns 0 results.
	/// </summary>
	internal static unsafe int DumpStackLua(lua_State* s)
	{
		DumpStack(s);
		return 0;
	}

	/// <summary>
	/// Pushes the number of values on GlobLua's stack, or 0 when GlobLua is null, and returns 1.
	/// </summary>
	internal static unsafe int PushTopCount(lua_State* s)
	{
		lua_pushnumber(GlobLua, (GlobLua != null) ? lua_gettop(GlobLua) : 0);
		return 1;
	}

	/// <summary>
	/// Type test. Argument 1 must be a managed object, else nil is pushed. Argument 2 must be a
	/// managed Type, or an object whose runtime type is used. Pushes 1 when argument 1 is itself a
	/// Type, or when argument 3 is not type code 1 and the tested type is assignable from argument
	/// 1's type; otherwise pushes nil.
	/// </summary>
	internal static unsafe int IsInstanceOfType(lua_State* s)
	{
		GetOrCreateManager(GlobLua);
		if (!GetManagedObject(GlobLua, 1))
		{
			lua_pushnil(GlobLua);
			return 1;
		}
		GetOrCreateManager(GlobLua);
		if (!GetManagedObject(GlobLua, 2))
		{
			object[] arg = new object[0];
			ApiLua.lua_printerror(string.Format("\nExpected net Type as second parameter", arg));
			return 0;
		}
		// An absent third argument has code -1, not 1, so leaving it out keeps the assignability
		// check on.
		bool checkAssignable = lua_type(GlobLua, 3) != 1;
		lua_State* globLua = GlobLua;
		GetOrCreateManager(globLua);
		object val = CheckUserData(globLua, 1);
		lua_State* globLua2 = GlobLua;
		GetOrCreateManager(globLua2);
		object val2 = CheckUserData(globLua2, 2);
		Type type = val2 as Type;
		if ((Type)null == type)
		{
			type = val2.GetType();
		}
		Type type2 = val.GetType();
		if (type2 != typeof(Type) && (!checkAssignable || !type.IsAssignableFrom(type2)))
		{
			lua_pushnil(GlobLua);
		}
		else
		{
			lua_pushnumber(GlobLua, 1.0);
		}
		return 1;
	}

	/// <summary>
	/// Pushes Marshal.SizeOf of argument 1, taken as a Type or as an instance, or pushes nil when
	/// it is not a managed object. Marshal.SizeOf throws ArgumentException for a type it cannot
	/// give an unmanaged size for.
	/// </summary>
	internal static unsafe int SizeOfType(lua_State* s)
	{
		GetOrCreateManager(GlobLua);
		if (!GetManagedObject(GlobLua, 1))
		{
			lua_pushnil(GlobLua);
			return 1;
		}
		lua_State* globLua = GlobLua;
		GetOrCreateManager(globLua);
		object val = CheckUserData(globLua, 1);
		int num = (val is Type type) ? Marshal.SizeOf(type) : Marshal.SizeOf(val);
		lua_pushnumber(GlobLua, num);
		return 1;
	}

	/// <summary>
	/// Converts argument 1 to the TypeCode named by argument 2 and pushes the result. Without a
	/// string name it prints the accepted names and returns 0.
	/// </summary>
	internal static unsafe int ChangeTypeCode(lua_State* s)
	{
		if (lua_isstring(GlobLua, 2) == 0)
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append("\nExpected TypeCode string as second parameter. Allowed values:\n");
			stringBuilder.AppendLine("Boolean");
			stringBuilder.AppendLine("Byte");
			stringBuilder.AppendLine("Char");
			stringBuilder.AppendLine("DateTime");
			stringBuilder.AppendLine("DBNull");
			stringBuilder.AppendLine("Decimal");
			stringBuilder.AppendLine("Double");
			stringBuilder.AppendLine("Empty");
			stringBuilder.AppendLine("Int16");
			stringBuilder.AppendLine("Int32");
			stringBuilder.AppendLine("Int64");
			stringBuilder.AppendLine("Object");
			stringBuilder.AppendLine("SByte");
			stringBuilder.AppendLine("Single");
			stringBuilder.AppendLine("String");
			stringBuilder.AppendLine("UInt16");
			stringBuilder.AppendLine("UInt32");
			stringBuilder.AppendLine("UInt64");
			ApiLua.lua_printerror(stringBuilder.ToString());
			return 0;
		}
		string value = ApiLua.lua_tostring(2);
		// Enum.Parse is case-sensitive here and throws ArgumentException for a name that is not a
		// TypeCode member.
		TypeCode typeCode = (TypeCode)Enum.Parse(typeof(TypeCode), value);
		object value2;
		if (typeCode == TypeCode.Boolean)
		{
			// Boolean is decided by type code alone: code 1 gives false and anything else true, so
			// the number 0 also converts to true.
			value2 = ((lua_type(GlobLua, 1) == 1) ? Convert.ChangeType("false", TypeCode.Boolean) : Convert.ChangeType("true", TypeCode.Boolean));
			lua_State* globLua = GlobLua;
			GetOrCreateManager(globLua);
			CheckUserData(globLua, 1);
		}
		else
		{
			lua_State* globLua2 = GlobLua;
			GetOrCreateManager(globLua2);
			object obj2 = CheckUserData(globLua2, 1);
			// Convert.ChangeType needs an IConvertible value and throws InvalidCastException or
			// FormatException when the conversion is impossible.
			value2 = Convert.ChangeType(obj2, typeCode);
		}
		lua_State* globLua3 = GlobLua;
		GetOrCreateManager(globLua3);
		PushUserData(globLua3, value2, null, false);
		return 1;
	}

	/// <summary>
	/// Casts the managed object in argument 1 to the Type in argument 2 through a static method
	/// built by GenerateCastMethod, then pushes the result. A non-managed first argument pushes
	/// nil; a second argument that is not a managed Type prints an error and returns 0.
	/// </summary>
	internal static unsafe int CastObject(lua_State* s)
	{
		GetOrCreateManager(GlobLua);
		if (!GetManagedObject(GlobLua, 1))
		{
			lua_pushnil(GlobLua);
			return 1;
		}
		GetOrCreateManager(GlobLua);
		if (!GetManagedObject(GlobLua, 2))
		{
			object[] arg = new object[0];
			ApiLua.lua_printerror(string.Format("\nExpected net Type as second parameter", arg));
			return 0;
		}
		lua_State* globLua = GlobLua;
		GetOrCreateManager(globLua);
		object val = CheckUserData(globLua, 1);
		lua_State* globLua2 = GlobLua;
		GetOrCreateManager(globLua2);
		object obj = CheckUserData(globLua2, 2);
		Type type = obj as Type;
		if ((Type)null == type)
		{
			object[] arg2 = new object[0];
			ApiLua.lua_printerror(string.Format("\nExpected net Type as second parameter", arg2));
			return 0;
		}
		MethodInfo methodInfo = GenerateCastMethod(s, val.GetType(), type);
		object[] parameters = new object[1] { val };
		object value = methodInfo.Invoke(null, BindingFlags.Static | BindingFlags.Public, null, parameters, null);
		lua_State* globLua3 = GlobLua;
		GetOrCreateManager(globLua3);
		PushUserData(globLua3, value, null, false);
		return 1;
	}

	/// <summary>
	/// Loads an assembly through Lua-side loaders. The global loadassembly2 must be callable, else
	/// an error is printed and null returned. If it does not return exactly two values with a
	/// non-null first one, the global loadassembly is tried with the same name. The first result is
	/// called with "asAssembly" to obtain the Assembly, which is returned only if CacheAssembly
	/// accepts it; every failure prints the assembly name and returns null.
	/// </summary>
	internal static unsafe Assembly LoadAssemblyByName(lua_State* s, string assemblyname)
	{
		string[] args = new string[1] { assemblyname };
		ApiLua.lua_getglobal("loadassembly2");
		if (lua_type(GlobLua, -1) != 5)
		{
			ApiLua.lua_printerror("\nloadassembly2 not defined. Make sure LuaAsmLdr has been loaded.");
			return null;
		}
		Type[] returnTypes = null;
		object[] args2 = CallLuaFunction(args, returnTypes);
		if (args2 == null || args2.Length != 2 || args2[0] == null)
		{
			ApiLua.lua_getglobal("loadassembly");
			args2 = CallLuaFunction(args, returnTypes);
		}
		if (args2 != null && args2.Length == 2 && args2[0] != null)
		{
			LuaUserData luaUserData = (LuaUserData)args2[0];
			// The second result serves as the reason in the error message when asAssembly returns
			// nothing.
			string text = (string)args2[1];
			object[] array = luaUserData.Call("asAssembly", null, null);
			if (array == null)
			{
				ApiLua.lua_printerror(string.Format("\nUnable to load the assembly {0}. \nReason: {1}.", assemblyname, text));
				return null;
			}
			Assembly assembly = (Assembly)array[0];
			if (!CacheAssembly(GetLuaNetManager(s), s, assembly))
			{
				ApiLua.lua_printerror(string.Format("\nUnable to cache the assembly {0}.", assemblyname));
				return null;
			}
			return assembly;
		}
		ApiLua.lua_printerror(string.Format("\nUnable to load the assembly: {0}", assemblyname));
		return null;
	}

	/// <summary>
	/// The top argument is one assembly name or a table of names; each is loaded in order through
	/// LoadAssemblyByName, whose failures are printed but do not stop the rest. Always returns 0.
	/// </summary>
	internal static unsafe int LoadAssemblies(lua_State* s)
	{
		if (GlobLua != null)
		{
			lua_gettop(GlobLua);
		}
		if (lua_isstring(GlobLua, -1) == 0 && lua_type(GlobLua, -1) != 4)
		{
			ApiLua.lua_printerror(string.Format("\nWrong parameter type {0}. String or table of strings expected.", "1"));
			return 0;
		}
		List<string> argsArray = new List<string>();
		if (lua_isstring(GlobLua, -1) != 0)
		{
			argsArray.Add(ApiLua.lua_tostring(-1));
		}
		if (lua_type(GlobLua, -1) == 4)
		{
			// Reads the table at the top from index 1 to lua_getn, popping each entry after it is
			// read and restoring the top at the end.
			int num = (GlobLua != null) ? lua_gettop(GlobLua) : 0;
			int num2 = 1;
			if (1 <= lua_getn(GlobLua, num))
			{
				do
				{
					lua_pushnumber(GlobLua, num2);
					lua_gettable(GlobLua, num);
					lua_type(GlobLua, -1);
					argsArray.Add(ApiLua.lua_tostring(-1));
					if (GlobLua != null)
					{
						lua_settop(GlobLua, -2);
					}
					num2++;
				}
				while (num2 <= lua_getn(GlobLua, num));
			}
			if (GlobLua != null)
			{
				lua_settop(GlobLua, num);
			}
		}
		foreach (string item in argsArray)
		{
			LoadAssemblyByName(s, item);
		}
		return 0;
	}

	/// <summary>
	/// Looks up the type named by the top string through FindTypes and pushes it when exactly one
	/// type matches. No match and several matches each print their own error and return 0.
	/// </summary>
	internal static unsafe int LoadTypeByName(lua_State* s)
	{
		string text;
		if (lua_isstring(GlobLua, -1) != 0)
		{
			text = ApiLua.lua_tostring(-1);
		}
		else
		{
			text = null;
		}
		if (text == null)
		{
			ApiLua.lua_printerror(string.Format("\nWrong parameter type {0}. String expected.", "1"));
			return 0;
		}
		Type[] array = FindTypes(GetLuaNetManager(s), s, text);
		if (array != null)
		{
			int num = array.Length;
			if (num != 0)
			{
				if (num > 1)
				{
					ApiLua.lua_printerror(string.Format("\nMore than one type matching the request: {0}. Please provide a full definition or load from the assembly directly.", text));
					return 0;
				}
				Type value = array[0];
				lua_State* globLua = GlobLua;
				GetOrCreateManager(globLua);
				PushUserData(globLua, value, null, false);
				return 1;
			}
		}
		ApiLua.lua_printerror(string.Format("\nUnable to locate the requested type: {0}. Please load the required assembly.", text));
		return 0;
	}

	/// <summary>
	/// Never returns: throws an Exception carrying the top string, or a fixed fallback message when
	/// the top is not a string.
	/// </summary>
	internal static unsafe int ThrowLuaError(lua_State* s)
	{
		string message;
		if (lua_isstring(GlobLua, -1) != 0)
		{
			message = ApiLua.lua_tostring(-1);
		}
		else
		{
			message = null;
		}
		if (message != null)
		{
			throw new Exception(message);
		}
		throw new Exception("Errore non specificato");
	}

	/// <summary>
	/// Escapes text for a quoted Lua literal. Backslashes are doubled first so the escapes added
	/// afterwards are not doubled again: the text a"b\ becomes a\"b\\. Carriage returns and other
	/// control characters pass through unchanged. EscapeLuaText does the same.
	/// </summary>
	internal static string EscapeLuaString(string str)
	{
		string text = str.Replace("\\", "\\\\");
		text = text.Replace("\t", "\\t");
		text = text.Replace("\n", "\\n");
		text = text.Replace("'", "\\'");
		return text.Replace("\"", "\\\"");
	}

	/// <summary>
	/// Pushes nil and asks lua_next for a first key; a 0 result means the table is empty. iTable
	/// must be an absolute, positive index, since the pushed nil would shift a negative one. The
	/// saved top is restored either way.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsTableEmpty(lua_State* s, int iTable)
	{
		int num = lua_gettop(s);
		lua_pushnil(s);
		int num2 = lua_next(s, iTable);
		lua_settop(s, num);
		return num2 == 0;
	}

	/// <summary>
	/// Writes n tabs; n of 0 or less writes nothing. WriteIndentTabs is the same.
	/// </summary>
	internal static void WriteIndent(StreamWriter writer, int n)
	{
		if (0 < n)
		{
			int num = n;
			do
			{
				writer.Write("\t");
			}
			while ((uint)(--num) > 0u);
		}
	}

	/// <summary>
	/// Writes the value at idx as Lua source. Numbers use the invariant "G" format (0.1 is written
	/// 0.1 under every locale), strings are single-quoted and escaped, type codes 1 and 5 are both
	/// written as nil, other non-table kinds write nothing, and a table gets one [key]=value, line
	/// per entry, indented one tab deeper than indentLevel. {10} at indentLevel 0 gives three
	/// lines: {, a tab followed by [1]=10, and }. idx must be absolute because entries are pushed
	/// while it is in use.
	/// </summary>
	internal static unsafe void SerializeLuaObject(lua_State* s, StreamWriter writer, int idx, int indentLevel)
	{
		int num = lua_type(s, idx);
		if (num == 2)
		{
			object[] args = new object[1] { lua_tonumber(s, idx) };
			writer.Write(string.Format(CultureInfo.InvariantCulture, "{0:G}", args));
			return;
		}
		if (num == 3)
		{
			string str = ApiLua.lua_tostring(idx);
			string value = string.Format("'{0}'", EscapeLuaString(str));
			writer.Write(value);
			return;
		}
		if (num == 1)
		{
			writer.Write("nil ");
			return;
		}
		if (num == 5)
		{
			writer.Write("nil ");
			return;
		}
		if (num != 4)
		{
			return;
		}
		// Saved so the stack returns to this height after the walk.
		int num2 = lua_gettop(s);
		if (IsTableEmpty(s, idx))
		{
			writer.Write("{}");
			return;
		}
		writer.Write("{\n");
		lua_pushnil(s);
		if (lua_next(s, idx) != 0)
		{
			do
			{
				indentLevel++;
				if (0 < indentLevel)
				{
					int num3 = indentLevel;
					do
					{
						writer.Write("\t");
					}
					while ((uint)(--num3) > 0u);
				}
				writer.Write("[");
				// After lua_next the key sits just below the top and the value on top, hence top -
				// 1 then top; nested tables recurse with the raised indentLevel.
				SerializeLuaObject(s, writer, lua_gettop(s) - 1, indentLevel);
				writer.Write("]");
				writer.Write("=");
				SerializeLuaObject(s, writer, lua_gettop(s), indentLevel);
				writer.Write(",\n");
				indentLevel--;
				if (GlobLua != null)
				{
					// Pops only the value so the key stays for the next lua_next; this pop acts on
					// GlobLua, so s must be GlobLua for the walk to stay aligned.
					lua_settop(GlobLua, -2);
				}
			}
			while (lua_next(s, idx) != 0);
		}
		if (0 < indentLevel)
		{
			int num4 = indentLevel;
			do
			{
				writer.Write("\t");
			}
			while ((uint)(--num4) > 0u);
		}
		writer.Write("}");
		lua_settop(s, num2);
	}

	/// <summary>
	/// Argument 1 must be a managed StreamWriter, argument 2 is the value to write, and an optional
	/// number in argument 3 sets the starting indent. Returns 0 results and does not flush the
	/// writer.
	/// </summary>
	internal static unsafe int SerializeToWriter(lua_State* s)
	{
		GetOrCreateManager(GlobLua);
		if (!GetManagedObject(GlobLua, 1))
		{
			object[] arg = new object[0];
			ApiLua.lua_printerror(string.Format("\nExpected net Type as first parameter", arg));
			return 0;
		}
		lua_State* globLua = GlobLua;
		GetOrCreateManager(globLua);
		StreamWriter s2 = (StreamWriter)CheckUserData(globLua, 1);
		int indentLevel = 0;
		if (lua_isnumber(GlobLua, 3) != 0)
		{
			indentLevel = (int)lua_tonumber(GlobLua, 3);
		}
		SerializeLuaObject(s, s2, 2, indentLevel);
		return 0;
	}

	[SecuritySafeCritical]
	internal static unsafe List<Assembly> GetAssemblyList(be* a)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)a);
		return (List<Assembly>)gCHandle.Target;
	}

	/// <summary>
	/// These destructors have nothing to release here and are left empty.
	/// </summary>
	internal static unsafe void DestroyStringVal(std.bn* a)
	{
	}

	internal static unsafe void DestroyStringPair(std.bp* a)
	{
	}

	internal static unsafe void DestroyStringData(std.bo* a)
	{
	}

	internal static unsafe void DestroyStringBuffer(std.bo._Bxty* a)
	{
	}

	/// <summary>
	/// Returns b, the allocator being forwarded; a and the tag argument are not read.
	/// </summary>
	internal static unsafe std.fd* ForwardAllocator(std.fd* a, std.fd* b, std._Nil A_0)
	{
		return b;
	}

	/// <summary>
	/// These accessors reinterpret the string object's address as its allocator, value or buffer
	/// pointer without changing it.
	/// </summary>
	internal static unsafe std.fd* GetAllocFromVal(std.bn* a)
	{
		return (std.fd*)a;
	}

	internal static unsafe std.fd* GetAllocFromValAlt(std.bn* a)
	{
		return (std.fd*)a;
	}

	internal static unsafe std.fd* GetAllocFromPair(std.bp* a)
	{
		return (std.fd*)a;
	}

	internal static unsafe std.fd* GetAllocFromPairAlt(std.bp* a)
	{
		return (std.fd*)a;
	}

	internal static unsafe std.fm* CopyAllocatorFm(std.fm* a, std.fm* _Al)
	{
		return a;
	}

	/// <summary>
	/// Releases _Count one-byte elements through DeallocateBytes with alignment 1.
	/// </summary>
	internal static unsafe void DeallocateChars(std.fd* a, sbyte* _Ptr, ulong _Count)
	{
		DeallocateBytes((void*)_Ptr, _Count, 1uL);
	}

	internal static unsafe std.bo._Bxty* GetBuffer(std.bn* a)
	{
		return (std.bo._Bxty*)a;
	}

	internal static unsafe std.bo* GetStringVal(std.bn* a)
	{
		return (std.bo*)a;
	}

	internal static unsafe std.bo* GetStringValAlt(std.bn* a)
	{
		return (std.bo*)a;
	}

	internal static unsafe std.bo* GetPairVal(std.bp* a)
	{
		return (std.bo*)a;
	}

	internal static unsafe std.bo* GetPairValAlt(std.bp* a)
	{
		return (std.bo*)a;
	}

	/// <summary>
	/// Reports ulong.MaxValue - 1 as the largest size.
	/// </summary>
	internal static unsafe ulong MaxSizeNarrow(std.bj* a)
	{
		return 18446744073709551614uL;
	}

	[SpecialName]
	internal static unsafe std.fo* CopyFo(std.fo* a, std.fo* A_0)
	{
		return a;
	}

	internal static unsafe void DeallocateCharsFm(std.fm* a, sbyte* _Ptr, ulong _Count)
	{
		DeallocateBytes((void*)_Ptr, _Count, 1uL);
	}

	[SpecialName]
	internal static unsafe std.fm* CopyAllocatorFmAlt(std.fm* a, std.fm* A_0)
	{
		return a;
	}

	/// <summary>
	/// Reports ulong.MaxValue as the largest element count.
	/// </summary>
	internal static unsafe ulong MaxSizeFd(std.fd* a, std._Nil A_0)
	{
		return ulong.MaxValue;
	}

	/// <summary>
	/// Allocates _Count one-byte elements through AllocateBytes with alignment 1.
	/// </summary>
	internal static unsafe sbyte* AllocateChars(std.fd* a, ulong _Count)
	{
		return (sbyte*)AllocateBytes(_Count, 1uL, true);
	}

	internal static unsafe ulong MaxSizeFm(std.fm* _Al)
	{
		return ulong.MaxValue;
	}

	internal static unsafe sbyte* AllocateCharsFm(std.fm* a, ulong _Count)
	{
		return (sbyte*)AllocateBytes(_Count, 1uL, true);
	}

	internal static unsafe ulong MaxSizeFmAlt(std.fm* a)
	{
		return ulong.MaxValue;
	}

	internal static unsafe std.fd* IdentityFd(std.fd* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.fd* ConvertAllocator(std.fd* a, std.fm* _Right)
	{
		return a;
	}

	internal static unsafe sbyte** IdentityPtr(sbyte** _Val)
	{
		return _Val;
	}

	internal static unsafe void DestroyPtr(std.fd* a, sbyte** _Ptr)
	{
	}

	internal static unsafe sbyte* UnfancyPtr(sbyte* _Ptr)
	{
		return _Ptr;
	}

	/// <summary>
	/// Copies the pointer value in b into *_Ptr; a null destination is skipped.
	/// </summary>
	internal static unsafe void ConstructPtr(std.fd* a, sbyte** _Ptr, sbyte** b)
	{
		if (_Ptr != null)
		{
			*(long*)_Ptr = *(long*)b;
		}
	}

	internal static unsafe std.bo._Bxty* IdentityBuffer(std.bo._Bxty* a)
	{
		return a;
	}

	internal static unsafe std.fd* IdentityFdAlt(std.fd* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.fm* IdentityFm(std.fm* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void DestroyPtrFm(std.fm* _Al, sbyte** _Ptr)
	{
	}

	internal static unsafe sbyte** IdentityPtrAlt(sbyte** _Arg)
	{
		return _Arg;
	}

	internal static unsafe void ConstructPtrFm(std.fm* _Al, sbyte** _Ptr, sbyte** a)
	{
		if (_Ptr != null)
		{
			*(long*)_Ptr = *(long*)a;
		}
	}

	internal static unsafe std.fd* AssignAllocator(std.fd* a, std.fd* _Right)
	{
		return a;
	}

	internal static unsafe void DestroyPtrFmAlt(std.fm* a, sbyte** _Ptr)
	{
	}

	internal static unsafe void ConstructPtrFmAlt(std.fm* a, sbyte** _Ptr, sbyte** b)
	{
		if (_Ptr != null)
		{
			*(long*)_Ptr = *(long*)b;
		}
	}

	/// <summary>
	/// Records GlobLua's current top in the first int of the saver; RestoreStack sets the top back
	/// to it, discarding anything pushed in between.
	/// </summary>
	internal static unsafe LuaStackSaver* SaveStack(LuaStackSaver* a)
	{
		int* ptr = (int*)a;
		*ptr = lua_gettop(GlobLua);
		return a;
	}

	internal static unsafe void RestoreStack(LuaStackSaver* a)
	{
		lua_settop(GlobLua, *(int*)a);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsLuaFunctionD(lua_State* s, int idx)
	{
		return lua_type(s, idx) == 5;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsLuaUserdataD(lua_State* s, int idx)
	{
		return lua_type(s, idx) == 0;
	}

	internal static unsafe void PopStackD(lua_State* s, int n)
	{
		lua_settop(GlobLua, -1 - n);
	}

	/// <summary>
	/// Calls the function on top of GlobLua's stack. When the top is not callable (code 5) it
	/// returns null and leaves the stack as it is. Otherwise each argument is pushed through
	/// PushObjectAutoCast, the call keeps every result, and CollectResults gathers the results
	/// above the slot below the function. A null args array calls with no arguments.
	/// </summary>
	internal static unsafe object[] CallLuaFunction(object[] args, Type[] returnTypes)
	{
		int num = ((GlobLua != null) ? lua_gettop(GlobLua) : 0);
		// num2 is the index just below the function: with the function at 4 it is 3, so the call's
		// results start at 4.
		int num2 = num - 1;
		if (lua_type(GlobLua, -1) != 5)
		{
			return null;
		}
		int num3 = 0;
		if (args != null)
		{
			int num4 = (num3 = args.Length);
			int num5 = 0;
			if (0 < num4)
			{
				do
				{
					PushObjectAutoCast(args[num5]);
				}
				while (++num5 < args.Length);
			}
		}
		// lua_call consumes the function and its arguments and leaves all results in their place.
		lua_call(GlobLua, num3, -1);
		return CollectResults(num2, returnTypes);
	}

	/// <summary>
	/// Pushes the function saved under fooref with lua_getref and calls it as CallLuaFunction does;
	/// the reference stays valid afterwards.
	/// </summary>
	internal static unsafe object[] CallLuaRef(int fooref, object[] args, Type[] returnTypes)
	{
		lua_getref(GlobLua, fooref);
		return CallLuaFunction(args, returnTypes);
	}

	internal static void WriteIndentTabs(StreamWriter writer, int n)
	{
		if (0 < n)
		{
			int num = n;
			do
			{
				writer.Write("\t");
			}
			while ((uint)(--num) > 0u);
		}
	}

	internal static string EscapeLuaText(string str)
	{
		string text = str.Replace("\\", "\\\\");
		text = text.Replace("\t", "\\t");
		text = text.Replace("\n", "\\n");
		text = text.Replace("'", "\\'");
		return text.Replace("\"", "\\\"");
	}

	/// <summary>
	/// GlobLua version of IsTableEmpty with the same absolute-index rule; a null GlobLua skips the
	/// restore.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsTableEmptyAt(int iTable)
	{
		int num = ((GlobLua != null) ? lua_gettop(GlobLua) : 0);
		lua_pushnil(GlobLua);
		int num2 = lua_next(GlobLua, iTable);
		if (GlobLua != null)
		{
			lua_settop(GlobLua, num);
		}
		return num2 == 0;
	}

	/// <summary>
	/// GlobLua version of SerializeLuaObject with the same output, plus type code 0: a managed
	/// object is written as its quoted, escaped ToString text, a COM object as a fixed notice, and
	/// any other value of that code as another notice.
	/// </summary>
	internal static unsafe void SerializeValue(StreamWriter writer, int idx, int indentLevel)
	{
		int num = lua_type(GlobLua, idx);
		if (num == 2)
		{
			object[] args = new object[1] { lua_tonumber(GlobLua, idx) };
			writer.Write(string.Format(CultureInfo.InvariantCulture, "{0:G}", args));
		}
		else if (num == 3)
		{
			string str = ApiLua.lua_tostring(idx);
			string value = string.Format("'{0}'", EscapeLuaText(str));
			writer.Write(value);
		}
		else if (num == 1)
		{
			writer.Write("nil ");
		}
		else if (num == 5)
		{
			writer.Write("nil ");
		}
		else if (num == 4)
		{
			int num4 = ((GlobLua != null) ? lua_gettop(GlobLua) : 0);
			if (IsTableEmptyAt(idx))
			{
				writer.Write("{}");
				return;
			}
			writer.Write("{\n");
			lua_pushnil(GlobLua);
			while (lua_next(GlobLua, idx) != 0)
			{
				indentLevel++;
				if (0 < indentLevel)
				{
					int num6 = indentLevel;
					do
					{
						writer.Write("\t");
					}
					while ((uint)(--num6) > 0u);
				}
				writer.Write("[");
				int keyTop = ((GlobLua != null) ? lua_gettop(GlobLua) : 0);
				// Key at top - 1 and value at top, as in SerializeLuaObject.
				SerializeValue(writer, keyTop - 1, indentLevel);
				writer.Write("]");
				writer.Write("=");
				int valueTop = ((GlobLua != null) ? lua_gettop(GlobLua) : 0);
				SerializeValue(writer, valueTop, indentLevel);
				writer.Write(",\n");
				indentLevel--;
				if (GlobLua != null)
				{
					lua_settop(GlobLua, -2);
				}
			}
			if (0 < indentLevel)
			{
				int num8 = indentLevel;
				do
				{
					writer.Write("\t");
				}
				while ((uint)(--num8) > 0u);
			}
			writer.Write("}");
			if (GlobLua != null)
			{
				// Restores the top saved before the walk.
				lua_settop(GlobLua, num4);
			}
		}
		else if (num == 0)
		{
			GetOrCreateManager(GlobLua);
			if (GetManagedObject(GlobLua, idx))
			{
				lua_State* globLua = GlobLua;
				GetOrCreateManager(globLua);
				object val = CheckUserData(globLua, idx);
				if (val.GetType().IsCOMObject)
				{
					writer.Write("Cannot serialize COMObject");
				}
				else
				{
					string value2 = string.Format("'{0}'", EscapeLuaText(val.ToString()));
					writer.Write(value2);
				}
			}
			else
			{
				writer.Write("Cannot serialize this object");
			}
		}
	}

	/// <summary>
	/// Allocates a handle that holds t straight away, unlike the overload that starts with null.
	/// </summary>
	internal static unsafe bf* AllocArrayListHandle(bf* a, ArrayList t)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(t);
		*(long*)a = (long)value.ToPointer();
		return a;
	}

	/// <summary>
	/// Reference comparison: == on two object operands never calls a type's Equals, so two equal
	/// boxed ints are still different objects.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsSameObject(object o1, object o2)
	{
		return o1 == o2;
	}

	/// <summary>
	/// Builds a report: the message, then each inner exception on its own line with two dashes per
	/// level before "&gt; ", then the stack trace, then the Data entries as key: value lines. With
	/// two inner exceptions the lines read --&gt; inner1 and ----&gt; inner2.
	/// </summary>
	internal static string BuildErrorMessage(Exception e)
	{
		string text = e.Message;
		checked
		{
			Exception ex = e.InnerException;
			int num = 1;
			if (null != ex)
			{
				do
				{
					text += "\n";
					if (0 < num)
					{
						int num2 = num;
						do
						{
							text += "--";
						}
						while ((uint)(--num2) > 0u);
					}
					text = text + "> " + ex.Message;
					ex = ex.InnerException;
					num++;
				}
				while (null != ex);
			}
			text = text + "\n" + e.StackTrace;
			if (null != e.Data)
			{
				// The header is written whenever Data is non-null, even with no entries.
				text += "\nVbLuaNet details:";
				foreach (DictionaryEntry datum in e.Data)
				{
					text = text + "\n" + string.Format("{0}: {1}", datum.Key, datum.Value);
				}
			}
			return text;
		}
	}

	/// <summary>
	/// Destructor wrapper: always releases the table's contents, and frees the 16-byte block itself
	/// only when bit 0 of A_0 is set; the same pointer is returned either way.
	/// </summary>
	internal static unsafe void* ReleaseRefTableBlock(RefTable* a, uint A_0)
	{
		ReleaseRefTable(a);
		if ((A_0 & 1u) != 0)
		{
			delete(a, 16uL);
		}
		return a;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsLuaFunctionE(lua_State* s, int idx)
	{
		return lua_type(s, idx) == 5;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsLuaUserdataE(lua_State* s, int idx)
	{
		return lua_type(s, idx) == 0;
	}

	internal static unsafe void PopStackE(lua_State* s, int n)
	{
		lua_settop(GlobLua, -1 - n);
	}

	/// <summary>
	/// Runs the invoker chosen for idx and returns its result count. Any exception is recorded with
	/// lua_exception and raised as a Lua error carrying BuildErrorMessage's text; 0 is returned
	/// only if lua_error comes back.
	/// </summary>
	internal static unsafe int InvokeStaticOrInstance(int idx)
	{
		try
		{
			return GetInvoker(GlobLua, idx).Invoke();
		}
		catch (Exception ex)
		{
			ApiLua.lua_exception(ex);
			ApiLua.lua_error(BuildErrorMessage(ex));
		}
		return 0;
	}

	/// <summary>
	/// Argument 1 is the target and the top value a MethodInfo. A static method is invoked with the
	/// target as its only argument; an instance method gets one managed object per parameter from
	/// position 2 onward, with no type conversion. The method's result must be a boxed Int32, which
	/// becomes the count of results returned to Lua.
	/// </summary>
	internal static unsafe int InvokeMethodFromLua(lua_State* s)
	{
		int result = 0;
		lua_gettop(GlobLua);
		lua_State* globLua = GlobLua;
		GetOrCreateManager(globLua);
		object val = CheckUserData(globLua, 1);
		int index = lua_gettop(GlobLua);
		lua_State* globLua2 = GlobLua;
		GetOrCreateManager(globLua2);
		MethodInfo methodInfo = CheckUserData(globLua2, index) as MethodInfo;
		// These three calls together remove the MethodInfo from the top, leaving the parameters at
		// positions 2 and up.
		lua_settop(s, -2);
		lua_pushnil(s);
		lua_settop(s, -2);
		try
		{
			object obj = null;
			if (methodInfo.IsStatic)
			{
				object[] parameters = new object[1] { val };
				obj = methodInfo.Invoke(null, parameters);
			}
			else
			{
				object[] array = null;
				ParameterInfo[] parameters2 = methodInfo.GetParameters();
				int num = parameters2.Length;
				if (num > 0)
				{
					array = new object[num];
					int num2 = 0;
					while (num2 < parameters2.Length)
					{
						lua_State* globLua3 = GlobLua;
						GetOrCreateManager(globLua3);
						object val2 = CheckUserData(globLua3, num2 + 2);
						array[num2] = val2;
						num2++;
					}
				}
				obj = methodInfo.Invoke(val, array);
			}
			// A null or non-Int32 result throws here and is reported through the catch below.
			result = (int)obj;
		}
		catch (Exception ex)
		{
			ApiLua.lua_exception(ex);
			ApiLua.lua_error(BuildErrorMessage(ex));
		}
		return result;
	}

	/// <summary>
	/// When the first stack value is the very object objSelf, by reference, it is removed so the
	/// remaining values are the call arguments whether or not Lua passed self.
	/// </summary>
	internal static unsafe void RemoveSelfArgument(lua_State* s, object objSelf)
	{
		if (lua_gettop(s) > 0)
		{
			GetOrCreateManager(GlobLua);
			if (GetManagedObject(GlobLua, 1))
			{
				lua_State* globLua = GlobLua;
				GetOrCreateManager(globLua);
				if (IsSameObject(CheckUserData(globLua, 1), objSelf))
				{
					lua_remove(GlobLua, 1);
				}
			}
		}
	}

	/// <summary>
	/// Depth-first search of objType's interfaces for members named mname, public or not. The first
	/// interface with any match wins and its members go to retfldinfoLst. Returns false and leaves
	/// retfldinfoLst alone when none match.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool FindInterfaceMembers(Type objType, string mname, ref MemberInfo[] retfldinfoLst)
	{
		bool result = false;
		Type[] interfaces = objType.GetInterfaces();
		int num = 0;
		if (0 < interfaces.Length)
		{
			do
			{
				Type value = interfaces[num];
				MemberInfo[] member = value.GetMember(mname, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (member != null && member.Length > 0)
				{
					retfldinfoLst = member;
					return true;
				}
				result = FindInterfaceMembers(value, mname, ref retfldinfoLst);
				if (result)
				{
					break;
				}
			}
			while (++num < interfaces.Length);
		}
		return result;
	}

	/// <summary>
	/// Always returns false and leaves retfldinfoLst unchanged.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool FindBaseMembers(Type objType, string mname, ref MemberInfo[] retfldinfoLst)
	{
		return false;
	}

	/// <summary>
	/// Finds members named mname in three passes: without FlattenHierarchy, then with it, which
	/// adds static members of base types, then through the interfaces. *isInterface reports whether
	/// objType is an interface. The result is empty or null when nothing is found.
	/// </summary>
	internal static unsafe MemberInfo[] FindMembers(Type objType, string mname, bool* isStatic, bool* isInterface)
	{
		MemberInfo[] array = null;
		*isInterface = objType.IsInterface;
		*(sbyte*)isStatic = 0;
		array = objType.GetMember(mname, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
		if (array == null || array.Length == 0)
		{
			array = objType.GetMember(mname, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
			if (array != null && array.Length > 0)
			{
				*(sbyte*)isStatic = 1;
			}
		}
		if (array == null || array.Length == 0)
		{
			FindInterfaceMembers(objType, mname, ref array);
		}
		return array;
	}

	/// <summary>
	/// Counts parameters without default values; the signature (a, b, c = 0) gives 2.
	/// </summary>
	internal static int CountRequiredParameters(ParameterInfo[] pParams)
	{
		int count = 0;
		for (int i = 0; i < pParams.Length; i++)
		{
			if (!pParams[i].IsOptional)
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Chooses the first method in fldinfoLst whose parameters accept the Lua arguments; for an
	/// extension method the leading this parameter is left out of matching. A candidate qualifies
	/// when nLuaParams lies between its required and total parameter counts (2 Lua values fit (a,
	/// b, c = 0)) and MatchParameters converts them all. The list's order decides between overloads
	/// that both fit. On success mInfo and inArgs are set and true is returned.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool MatchMethodOverload(lua_State* s, object selfObj, MemberInfo[] fldinfoLst, int nLuaParams, [MarshalAs(UnmanagedType.U1)] bool isExtensionMethod, [In][Out] ref MethodInfo mInfo, [In][Out] ref object[] inArgs, [In][Out] ref int[] byRefArgs)
	{
		Type type = selfObj as Type;
		if ((Type)null == type)
		{
			type = selfObj.GetType();
		}
		for (int num = 0; num < fldinfoLst.Length; num++)
		{
			MethodInfo methodInfo = fldinfoLst[num] as MethodInfo;
			ParameterInfo[] parameters = methodInfo.GetParameters();
			int num2 = parameters.Length;
			ParameterInfo[] array = new ParameterInfo[isExtensionMethod ? (num2 - 1) : num2];
			if (!isExtensionMethod)
			{
				for (int num5 = 0; num5 < num2; num5++)
				{
					array[num5] = parameters[num5];
				}
			}
			else
			{
				for (int num5 = 1; num5 < num2; num5++)
				{
					array[num5 - 1] = parameters[num5];
				}
			}
			if (nLuaParams >= CountRequiredParameters(array) && nLuaParams <= array.Length)
			{
				int num7 = array.Length;
				object[] array2 = ((0 == num7) ? null : new object[num7]);
				if (MatchParameters(s, array, array2, 0, ref byRefArgs, type))
				{
					mInfo = methodInfo;
					if (isExtensionMethod)
					{
						// An extension method's argument array is rebuilt with selfObj first,
						// because reflection expects the this argument in slot 0.
						int argCount = (array2 == null) ? 0 : array2.Length;
						object[] array3 = new object[argCount + 1];
						array3[0] = selfObj;
						for (int num5 = 0; num5 < argCount; num5++)
						{
							array3[num5 + 1] = array2[num5];
						}
						inArgs = array3;
					}
					else
					{
						inArgs = array2;
					}
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Chooses the first property that fits. One without index parameters matches at once with
	/// inArgs null, whatever nLuaParams is; an indexer needs exactly nLuaParams index parameters
	/// that MatchParameters accepts.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool MatchIndexer(lua_State* s, object selfObj, MemberInfo[] fldinfoLst, int nLuaParams, [In][Out] ref PropertyInfo pInfo, [In][Out] ref object[] inArgs, [In][Out] ref int[] byRefArgs)
	{
		Type type = selfObj as Type;
		if ((Type)null == type)
		{
			type = selfObj.GetType();
		}
		object[] array = null;
		for (int num = 0; num < fldinfoLst.Length; num++)
		{
			PropertyInfo obj = fldinfoLst[num] as PropertyInfo;
			ParameterInfo[] indexParameters = obj.GetIndexParameters();
			int num2 = indexParameters.Length;
			bool found = num2 <= 0;
			if (!found && num2 == nLuaParams)
			{
				object[] array2 = ((0 == num2) ? null : new object[num2]);
				array = array2;
				found = MatchParameters(s, indexParameters, array2, 0, ref byRefArgs, type);
			}
			if (found)
			{
				pInfo = obj;
				inArgs = array;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Maps the requested BindingFlags onto COM invoke kinds: GetProperty to property-get,
	/// InvokeMethod to function, SetProperty and PutDispProperty to property-put, and
	/// PutRefDispProperty to put-by-reference.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool MatchBindingFlags(ValueType funcDesc, BindingFlags bflag)
	{
		if ((bflag & BindingFlags.GetProperty) != 0 && (((ComTypes.FUNCDESC)funcDesc).invkind & ComTypes.INVOKEKIND.INVOKE_PROPERTYGET) != 0)
		{
			return true;
		}
		if ((bflag & BindingFlags.InvokeMethod) != 0 && (((ComTypes.FUNCDESC)funcDesc).invkind & ComTypes.INVOKEKIND.INVOKE_FUNC) != 0)
		{
			return true;
		}
		if ((bflag & BindingFlags.SetProperty) != 0 && (((ComTypes.FUNCDESC)funcDesc).invkind & ComTypes.INVOKEKIND.INVOKE_PROPERTYPUT) != 0)
		{
			return true;
		}
		if ((bflag & BindingFlags.PutDispProperty) != 0 && (((ComTypes.FUNCDESC)funcDesc).invkind & ComTypes.INVOKEKIND.INVOKE_PROPERTYPUT) != 0)
		{
			return true;
		}
		return (bflag & BindingFlags.PutRefDispProperty) != 0 && (((ComTypes.FUNCDESC)funcDesc).invkind & ComTypes.INVOKEKIND.INVOKE_PROPERTYPUTREF) != 0;
	}

	/// <summary>
	/// COM overload search: walks the functions in the object's type info for one named mname whose
	/// kind fits bflag and whose parameter counts fit the Lua arguments, converting them with
	/// MatchComParameters. On success the FUNCDESC goes to mInfo and the converted arguments to
	/// inArgs; with no fit the result is false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool MatchComMethod(lua_State* s, object selfObj, [In][Out] ref string mname, int nLuaParams, int stackoffset, [In][Out] ref ValueType mInfo, BindingFlags bflag, [In][Out] ref object[] inArgs, [In][Out] ref int[] refArgs, [In][Out] ref int[] outArgs)
	{
		ComTypes.ITypeInfo tobj = GetComTypeInfo(selfObj);
		ValueType valueType = GetTypeAttr(tobj);
		for (int num = 0; num < ((ComTypes.TYPEATTR)valueType).cFuncs; num++)
		{
			IntPtr ppFuncDesc = default(IntPtr);
			ValueType funcDesc = GetFuncDesc(tobj, num, ref ppFuncDesc);
			string[] names = new string[1] { "" };
			int nameCount;
			tobj.GetNames(((ComTypes.FUNCDESC)funcDesc).memid, names, 1, out nameCount);
			if (names[0] != mname)
			{
				tobj.ReleaseFuncDesc(ppFuncDesc);
				continue;
			}
			if (!MatchBindingFlags(funcDesc, bflag))
			{
				continue;
			}
			int cParams = ((ComTypes.FUNCDESC)funcDesc).cParams;
			int cParamsOpt = ((ComTypes.FUNCDESC)funcDesc).cParamsOpt;
			int num2 = CountReturnParams(funcDesc);
			// num3 is the Lua argument count past stackoffset and num4 the parameters left after
			// CountReturnParams. With cParams 3, one returned parameter and one optional, num4 is
			// 2, so 1 to 3 Lua arguments pass these count tests and the argument array has 2
			// slots.
			int num3 = nLuaParams - stackoffset;
			if (cParams >= num3)
			{
				int num4 = cParams - num2;
				if (num3 >= num4 - cParamsOpt)
				{
					object[] retargs = ((0 == num4) ? null : new object[num4]);
					ValueType[] elemDescs = GetParamElemDescs(funcDesc);
					// With num4 0 there is no argument array and the match succeeds on counts
					// alone.
					if (retargs == null || MatchComParameters(s, elemDescs, retargs, stackoffset, selfObj, ref refArgs, ref outArgs))
					{
						tobj.ReleaseFuncDesc(ppFuncDesc);
						mInfo = funcDesc;
						inArgs = retargs;
						return true;
					}
				}
			}
			tobj.ReleaseFuncDesc(ppFuncDesc);
		}
		return false;
	}

	/// <summary>
	/// Invokes a COM member by name with Type.InvokeMember after MatchComMethod has picked it and
	/// converted the arguments. Returns the number of values counted as pushed: the return value
	/// when it is non-null and pushed, plus one per out argument. A failed match prints an error;
	/// exceptions during the call become Lua errors.
	/// </summary>
	internal static unsafe int InvokeMember(lua_State* s, object oTarget, string mname, int stackoffset, BindingFlags bflag)
	{
		// Every value on the stack counts as a Lua argument.
		int num = ((GlobLua != null) ? lua_gettop(GlobLua) : 0);
		int num2 = 0;
		object[] inArgs = null;
		int[] byRefArgs = null;
		int[] outArgs = null;
		ValueType mInfo = null;
		if (MatchComMethod(s, oTarget, ref mname, num, stackoffset, ref mInfo, bflag, ref inArgs, ref byRefArgs, ref outArgs))
		{
			if (inArgs != null)
			{
				// OptionalParamBinding is added whenever there are arguments, letting the binder
				// consider members whose optional parameters are not all supplied.
				bflag |= BindingFlags.OptionalParamBinding;
			}
			try
			{
				ApiLua.lua_exception(null);
				Type type = oTarget.GetType();
				object obj = null;
				if (byRefArgs != null)
				{
					// Marks each by-ref and each out position so those values are passed by
					// reference and written back into inArgs.
					ParameterModifier parameterModifier = new ParameterModifier(inArgs.Length);
					for (int i = 0; i < byRefArgs.Length; i++)
					{
						parameterModifier[byRefArgs[i]] = true;
					}
					if (outArgs != null)
					{
						for (int i = 0; i < outArgs.Length; i++)
						{
							parameterModifier[outArgs[i]] = true;
						}
					}
					ParameterModifier[] modifiers = new ParameterModifier[1] { parameterModifier };
					if (outArgs != null)
					{
						for (int i = 0; i < outArgs.Length; i++)
						{
							int num8 = outArgs[i];
							// An out slot still null is given an UnknownWrapper holding null,
							// which is marshaled as a VT_UNKNOWN variant.
							UnknownWrapper unknownWrapper = new UnknownWrapper(null);
							if (inArgs[num8] == null)
							{
								inArgs[num8] = unknownWrapper;
							}
						}
					}
					obj = type.InvokeMember(mname, bflag, null, oTarget, inArgs, modifiers, null, null);
				}
				else
				{
					try
					{
						obj = type.InvokeMember(mname, bflag, null, oTarget, inArgs);
					}
					catch (TargetInvocationException)
					{
						// When a call fails, property members are retried through
						// InvokeComProperty. For other members the exception is passed on and
						// reported as a Lua error.
						if (IsPropertyFuncDesc(mInfo))
						{
							obj = InvokeComProperty(oTarget, mInfo, inArgs);
						}
						else
						{
							throw;
						}
					}
				}
				// A null return value pushes nothing and is not counted.
				if (null != obj && PushObjectAutoCast(obj))
				{
					num2++;
				}
				if (outArgs != null)
				{
					for (int i = 0; i < outArgs.Length; i++)
					{
						// One value per out argument, read back from inArgs after the call has
						// written it.
						num2++;
						PushObjectAutoCast(inArgs[outArgs[i]]);
					}
				}
			}
			catch (TargetInvocationException ex)
			{
				ApiLua.lua_exception(ex);
				ApiLua.lua_error(BuildErrorMessage(ex));
			}
			catch (ArgumentException ex3)
			{
				ApiLua.lua_exception(ex3);
				ApiLua.lua_error(BuildErrorMessage(ex3));
			}
			catch (MissingMethodException ex5)
			{
				ApiLua.lua_exception(ex5);
				ApiLua.lua_error(BuildErrorMessage(ex5));
			}
			catch (Exception ex7)
			{
				ApiLua.lua_exception(ex7);
				ApiLua.lua_error(BuildErrorMessage(ex7));
			}
		}
		else
		{
			ApiLua.lua_printerror(string.Format("None of the overloads match the call for property/method: {0}", mname));
		}
		return num2;
	}

	/// <summary>
	/// Entry point for InvokeMember. The top three values are the target object, the member name
	/// below it and the BindingFlags as a number below that; they are popped, a leading self copy
	/// of the target is removed, and the rest are the arguments.
	/// </summary>
	internal static unsafe int InvokeMemberFromLua(lua_State* s)
	{
		lua_State* globLua = GlobLua;
		GetOrCreateManager(globLua);
		object val = CheckUserData(globLua, -1);
		string mname = ApiLua.lua_tostring(-2);
		BindingFlags bflag = (BindingFlags)(int)lua_tonumber(GlobLua, -3);
		if (GlobLua != null)
		{
			lua_settop(GlobLua, -4);
		}
		RemoveSelfArgument(s, val);
		return InvokeMember(s, val, mname, 0, bflag);
	}

	/// <summary>
	/// Takes the managed object on top, pops it, drops a leading self copy, and pushes the object
	/// again with PushUserData's last argument set to true, returning 1.
	/// </summary>
	internal static unsafe int BoxObjectFromLua(lua_State* s)
	{
		lua_State* globLua = GlobLua;
		GetOrCreateManager(globLua);
		object val = CheckUserData(globLua, -1);
		if (!(val is Type))
		{
			_ = val.GetType();
		}
		if (GlobLua != null)
		{
			lua_settop(GlobLua, -2);
		}
		RemoveSelfArgument(s, val);
		lua_gettop(s);
		lua_State* globLua2 = GlobLua;
		GetOrCreateManager(globLua2);
		PushUserData(globLua2, val, null, true);
		return 1;
	}

	/// <summary>
	/// The top value is a managed IEnumerable and the value below it a callable; each element is
	/// passed to the callable as its only argument. With no callable below, nothing runs and 0 is
	/// returned. The enumerator is disposed even when a call throws.
	/// </summary>
	internal static unsafe int EnumerateObject(lua_State* s)
	{
		lua_State* globLua = GlobLua;
		GetOrCreateManager(globLua);
		object val = CheckUserData(globLua, -1);
		if (!(val is Type))
		{
			_ = val.GetType();
		}
		int n = 0;
		if (GlobLua != null)
		{
			lua_settop(GlobLua, -2);
			if (GlobLua != null)
			{
				n = lua_gettop(GlobLua);
			}
		}
		if (lua_type(GlobLua, n) != 5)
		{
			return 0;
		}
		// The cast throws InvalidCastException when the object is not IEnumerable.
		IEnumerable enumerable = (IEnumerable)val;
		// lua_ref pops the callable, so it is pushed again for each element with lua_getref; the
		// reference is released after the loop.
		int fooref = lua_ref(s, 1);
		IEnumerator enumerator = enumerable.GetEnumerator();
		try
		{
			while (enumerator.MoveNext())
			{
				object current = enumerator.Current;
				lua_getref(s, fooref);
				object[] args = new object[1] { current };
				Type[] returnTypes = null;
				CallLuaFunction(args, returnTypes);
			}
		}
		finally
		{
			(enumerator as IDisposable)?.Dispose();
		}
		lua_unref(s, fooref);
		return 0;
	}

	/// <summary>
	/// The top value is a Type, or an instance whose type is used, and the values below it are
	/// constructor arguments; a generic type definition also takes a table of Types on top for its
	/// type arguments. Public constructors are tried first, then static non-public ones. The first
	/// whose arity fits and whose arguments MatchParameters converts creates the object, which is
	/// pushed with a return of 1; 0 means nothing was pushed.
	/// </summary>
	internal static unsafe int CreateInstanceFromLua(lua_State* s)
	{
		int result = 0;
		lua_State* globLua = GlobLua;
		GetOrCreateManager(globLua);
		object obj = CheckUserData(globLua, -1);
		Type type = obj as Type;
		if ((Type)null == type)
		{
			type = obj.GetType();
		}
		if (GlobLua != null)
		{
			lua_settop(GlobLua, -2);
		}
		RemoveSelfArgument(s, type);
		List<Type> genericTypes = new List<Type>();
		// Type arguments are read as Types from the table at the top, in order 1..n; the top value
		// is popped after this block whether or not it was a table.
		if (type.IsGenericTypeDefinition)
		{
			int index = ((GlobLua != null) ? lua_gettop(GlobLua) : 0);
			if (lua_type(GlobLua, index) == 4)
			{
				int num = 1;
				int num2 = lua_getn(GlobLua, index);
				if (1 <= num2)
				{
					do
					{
						lua_pushnumber(GlobLua, num);
						lua_gettable(GlobLua, index);
						lua_type(GlobLua, -1);
						lua_State* globLua2 = GlobLua;
						GetOrCreateManager(globLua2);
						Type item = (Type)CheckUserData(globLua2, -1);
						genericTypes.Add(item);
						if (GlobLua != null)
						{
							lua_settop(GlobLua, -2);
						}
						num++;
						num2 = lua_getn(GlobLua, index);
					}
					while (num <= num2);
				}
				if (GlobLua != null)
				{
					lua_settop(GlobLua, index);
				}
			}
			if (GlobLua != null)
			{
				lua_settop(GlobLua, -2);
			}
		}
		// The arguments left after self and the type-argument table were removed.
		int num4 = ((GlobLua != null) ? lua_gettop(GlobLua) : 0);
		ConstructorInfo[] array = type.GetConstructors();
		bool flag = false;
		// With no public constructors the static non-public ones are tried, and flag marks that
		// the chosen constructor is invoked directly with no arguments.
		if (array == null || array.Length == 0)
		{
			array = type.GetConstructors(BindingFlags.Static | BindingFlags.NonPublic);
			flag = true;
			if (array == null || array.Length == 0)
			{
				array = type.GetConstructors(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
			}
		}
		if (type.IsInterface)
		{
			Type[] interfaces = type.GetInterfaces();
			int i = 0;
			if (0 < interfaces.Length)
			{
				do
				{
					Type type2 = interfaces[i];
					array = type2.GetConstructors();
					if (array != null && array.Length != 0)
					{
						break;
					}
					array = type2.GetConstructors(BindingFlags.Static | BindingFlags.NonPublic);
					if (array != null && array.Length != 0)
					{
						break;
					}
					array = type.GetConstructors(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
				}
				while (++i < interfaces.Length);
			}
		}
		bool created = false;
		foreach (ConstructorInfo constructorInfo in array)
		{
			ParameterInfo[] parameters = constructorInfo.GetParameters();
			int num5 = CountRequiredParameters(parameters);
			int num6 = parameters.Length;
			// Arity fits when the argument count lies between the constructor's required and total
			// parameter counts.
			if (num4 >= num5 && num4 <= num6)
			{
				object[] array3 = ((0 == num6) ? null : new object[num6]);
				int[] argsToUpdate = null;
				if (MatchParameters(s, parameters, array3, 0, ref argsToUpdate, type))
				{
					try
					{
						Type type3 = type;
						// The collected type arguments close the generic definition; the
						// parameters were matched against the open definition's constructor.
						if (type.IsGenericTypeDefinition)
						{
							Type genericTypeDefinition = type.GetGenericTypeDefinition();
							Type[] genericArgTypes = genericTypes.ToArray();
							type3 = genericTypeDefinition.MakeGenericType(genericArgTypes);
						}
						object value = null;
						if (flag)
						{
							object[] array4 = new object[0];
							value = constructorInfo.Invoke(array4);
						}
						else
						{
							value = Activator.CreateInstance(type3, array3);
						}
						lua_State* globLua3 = GlobLua;
						GetOrCreateManager(globLua3);
						PushUserData(globLua3, value, null, false);
						created = true;
						result = 1;
						break;
					}
					catch (MissingMethodException ex)
					{
						// A MissingMethodException ends the search after printing; other
						// exceptions become Lua errors.
						ApiLua.lua_printerror(BuildErrorMessage(ex));
						break;
					}
					catch (Exception ex3)
					{
						ApiLua.lua_exception(ex3);
						ApiLua.lua_error(BuildErrorMessage(ex3));
					}
				}
			}
		}
		// Last resort when no constructor matched: a COM type, or a type with exactly one
		// constructor candidate, is created with its parameterless constructor.
		if (!created)
		{
			try
			{
				if (type.IsCOMObject || (array != null && array.Length == 1))
				{
					object instance = Activator.CreateInstance(type);
					lua_State* globLua4 = GlobLua;
					GetOrCreateManager(globLua4);
					PushUserData(globLua4, instance, null, false);
					result = 1;
				}
			}
			catch (MissingMethodException ex5)
			{
				ApiLua.lua_printerror(BuildErrorMessage(ex5));
			}
			catch (Exception ex7)
			{
				ApiLua.lua_exception(ex7);
				ApiLua.lua_error(BuildErrorMessage(ex7));
			}
		}
		return result;
	}

	/// <summary>
	/// Like CreateInstanceFromLua but starts from non-public instance constructors and creates
	/// through the non-public binder; there is no parameterless last resort.
	/// </summary>
	internal static unsafe int CreateInstanceNonPublic(lua_State* s)
	{
		int result = 0;
		lua_State* globLua = GlobLua;
		GetOrCreateManager(globLua);
		object val = CheckUserData(globLua, -1);
		Type type = val as Type;
		if ((Type)null == type)
		{
			type = val.GetType();
		}
		if (GlobLua != null)
		{
			lua_settop(GlobLua, -2);
		}
		RemoveSelfArgument(s, type);
		List<Type> genericTypes = new List<Type>();
		if (type.IsGenericTypeDefinition)
		{
			int index = ((GlobLua != null) ? lua_gettop(GlobLua) : 0);
			if (lua_type(GlobLua, index) == 4)
			{
				int num = 1;
				int num2 = lua_getn(GlobLua, index);
				if (1 <= num2)
				{
					do
					{
						lua_pushnumber(GlobLua, num);
						lua_gettable(GlobLua, index);
						lua_type(GlobLua, -1);
						lua_State* globLua2 = GlobLua;
						GetOrCreateManager(globLua2);
						Type item = (Type)CheckUserData(globLua2, -1);
						genericTypes.Add(item);
						if (GlobLua != null)
						{
							lua_settop(GlobLua, -2);
						}
						num++;
						num2 = lua_getn(GlobLua, index);
					}
					while (num <= num2);
				}
				if (GlobLua != null)
				{
					lua_settop(GlobLua, index);
				}
			}
			if (GlobLua != null)
			{
				lua_settop(GlobLua, -2);
			}
		}
		int num4 = ((GlobLua != null) ? lua_gettop(GlobLua) : 0);
		ConstructorInfo[] array = type.GetConstructors(BindingFlags.Instance | BindingFlags.NonPublic);
		bool flag = false;
		if (array == null || array.Length == 0)
		{
			array = type.GetConstructors(BindingFlags.Static | BindingFlags.NonPublic);
			flag = true;
			if (array == null || array.Length == 0)
			{
				array = type.GetConstructors(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
			}
		}
		if (type.IsInterface)
		{
			Type[] interfaces = type.GetInterfaces();
			int i = 0;
			if (0 < interfaces.Length)
			{
				do
				{
					Type type2 = interfaces[i];
					array = type2.GetConstructors();
					if (array != null && array.Length != 0)
					{
						break;
					}
					array = type2.GetConstructors(BindingFlags.Static | BindingFlags.NonPublic);
					if (array != null && array.Length != 0)
					{
						break;
					}
					array = type.GetConstructors(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
				}
				while (++i < interfaces.Length);
			}
		}
		foreach (ConstructorInfo constructorInfo in array)
		{
			ParameterInfo[] parameters = constructorInfo.GetParameters();
			int num5 = CountRequiredParameters(parameters);
			int num6 = parameters.Length;
			if (num4 >= num5 && num4 <= num6)
			{
				object[] array3 = ((0 == num6) ? null : new object[num6]);
				int[] argsToUpdate = null;
				if (MatchParameters(s, parameters, array3, 0, ref argsToUpdate, type))
				{
					try
					{
						Type type3 = type;
						if (type.IsGenericTypeDefinition)
						{
							Type genericTypeDefinition = type.GetGenericTypeDefinition();
							Type[] genericArgTypes = genericTypes.ToArray();
							type3 = genericTypeDefinition.MakeGenericType(genericArgTypes);
						}
						object value = null;
						if (flag)
						{
							object[] array4 = new object[0];
							value = constructorInfo.Invoke(array4);
						}
						else
						{
							value = Activator.CreateInstance(type3, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.CreateInstance, null, array3, null);
						}
						lua_State* globLua3 = GlobLua;
						GetOrCreateManager(globLua3);
						PushUserData(globLua3, value, null, false);
						result = 1;
						break;
					}
					catch (MissingMethodException ex)
					{
						ApiLua.lua_printerror(BuildErrorMessage(ex));
						break;
					}
					catch (Exception ex3)
					{
						ApiLua.lua_exception(ex3);
						ApiLua.lua_error(BuildErrorMessage(ex3));
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Returns the first default member that is a property with index parameters, such as a C#
	/// indexer, or null when there is none.
	/// </summary>
	internal static PropertyInfo GetDefaultIndexer(Type objType)
	{
		MemberInfo[] defaultMembers = objType.GetDefaultMembers();
		int num = 0;
		PropertyInfo result = null;
		if (0 < defaultMembers.Length)
		{
			do
			{
				MemberInfo memberInfo = defaultMembers[num];
				if (memberInfo.MemberType == MemberTypes.Property)
				{
					PropertyInfo propertyInfo = (PropertyInfo)memberInfo;
					if (propertyInfo.GetIndexParameters().Length > 0)
					{
						result = propertyInfo;
						break;
					}
				}
			}
			while (++num < defaultMembers.Length);
		}
		return result;
	}

	/// <summary>
	/// Argument 1 is userdata holding the manager; it is destroyed and its 152-byte block freed,
	/// the size GetOrCreateManager allocates. Null userdata is ignored.
	/// </summary>
	internal static unsafe int ReleaseManagerFromLua(lua_State* s)
	{
		LuaInterfaceManager* value = (LuaInterfaceManager*)lua_touserdata(s, 1);
		if (value != null)
		{
			DestroyManager(value);
			delete(value, 152uL);
		}
		return 0;
	}

	/// <summary>
	/// Destructor wrapper: destroys the manager and frees its 152 bytes only when bit 0 of A_0 is
	/// set.
	/// </summary>
	internal static unsafe void* ReleaseManager(LuaInterfaceManager* a, uint A_0)
	{
		DestroyManager(a);
		if ((A_0 & 1u) != 0)
		{
			delete(a, 152uL);
		}
		return a;
	}

	[SecuritySafeCritical]
	internal static unsafe EventHandlerContainer GetEventHandlerContainer(ay* a)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)a);
		return (EventHandlerContainer)gCHandle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe ArrayList GetArrayListHandle(bf* a)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)a);
		return (ArrayList)gCHandle.Target;
	}

	/// <summary>
	/// Raised when cleanup after a failed load throws again; both exceptions travel with it.
	/// </summary>
	internal static void ThrowNestedLoadError(Exception innerException, Exception nestedException)
	{
		throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	internal static void ThrowLoadError(string errorMessage)
	{
		throw new ModuleLoadException(errorMessage);
	}

	internal static void ThrowLoadError(string errorMessage, Exception innerException)
	{
		throw new ModuleLoadException(errorMessage, innerException);
	}

	/// <summary>
	/// Registers handler with ModuleUninitializer so it runs when the module is torn down.
	/// </summary>
	internal static void RegisterUnloadHandler(EventHandler handler)
	{
		ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}

	/// <summary>
	/// True only while the recorded native DllMain reason value is above 1.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool __scrt_is_safe_for_managed_code()
	{
		return __scrt_native_dllmain_reason > 1;
	}

	[SecuritySafeCritical]
	internal static unsafe int KeepAliveCookie(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	/// <summary>
	/// True while the default domain is up but startup has not completed, or while the native
	/// loader is active and native startup was never attempted.
	/// </summary>
	[SecuritySafeCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsNativeShutdown()
	{
		return (IsInDefaultDomain() && !IsStartupComplete) || (IsNativeLoaderActive() && !nativeInitialized && __scrt_current_native_startup_state == __scrt_native_startup_state.__scrt_native_startup_not_attempted);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsUnloadPending()
	{
		return unloadPending;
	}

	/// <summary>
	/// Each reset returns one flag or progress field to its starting value so a later load starts
	/// clean.
	/// </summary>
	internal static void ResetCallbackArmed()
	{
		callbackArmed = 0;
	}

	internal static void ResetExitGuard()
	{
		exitGuard = 0;
	}

	internal static void ResetShutdownFlag()
	{
		shutdownStarted = false;
	}

	internal static void ResetInitProgress()
	{
		initProgress = Progress.NotStarted;
	}

	internal static void ResetStartupProgress()
	{
		startupProgress = Progress.NotStarted;
	}

	internal static void ResetCleanupProgress()
	{
		cleanupProgress = Progress.NotStarted;
	}

	internal static void ResetUnloadProgress()
	{
		unloadProgress = Progress.NotStarted;
	}

	/// <summary>
	/// The message is stored before initialization so that, if InitializeDefaultDomain throws,
	/// LoadNativeModule reports this stage through GetHandleMessage.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe void InitializeDefaultDomainSafe(LanguageSupport* a)
	{
		SetHandleMessage((iv*)a, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		InitializeDefaultDomain();
	}

	/// <summary>
	/// Same stage-message pattern around registering OnUnloadEvent.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void RegisterUnloadEvents(LanguageSupport* a)
	{
		SetHandleMessage((iv*)a, "The C++ module failed to load during registration for the unload events.\n");
		RegisterUnloadHandler(new EventHandler(OnUnloadEvent));
	}

	[SecurityCritical]
	internal static void RunAppExitCallback()
	{
		_app_exit_callback();
	}

	/// <summary>
	/// Runs the exit callbacks and clears IsStartupComplete; only a module that owns native startup
	/// calls _cexit and resets the startup state. Always returns 0.
	/// </summary>
	[SecurityCritical]
	internal static unsafe int ShutdownNative(void* cookie)
	{
		_exit_callback();
		IsStartupComplete = false;
		if (nativeStartupOwned)
		{
			_cexit();
			__scrt_current_native_startup_state = __scrt_native_startup_state.__scrt_native_startup_not_attempted;
			nativeStartupOwned = false;
		}
		nativeInitialized = false;
		return 0;
	}

	/// <summary>
	/// Does nothing unless callbackArmed is set, and the Interlocked.Exchange on exitGuard lets
	/// only the first caller through. It drops one module reference, runs the app exit callback,
	/// and finalizes the module only when that was the last reference.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	[PrePrepareMethod]
	internal static void OnUnloadEvent(object A_0, EventArgs A_1)
	{
		if (callbackArmed != 0 && Interlocked.Exchange(ref exitGuard, 1) == 0)
		{
			bool flag = Interlocked.Decrement(ref moduleRefCount) == 0;
			RunAppExitCallback();
			if (flag)
			{
				FinalizeModule();
			}
		}
	}

	/// <summary>
	/// Undoes LoadNativeModule's reference increment after a failed load, running the exit callback
	/// and finalizing on the last reference. An exception during this cleanup is thrown as a nested
	/// load error carrying both the original and the new exception.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void SignalUnloadFailure(LanguageSupport* a, Exception innerException)
	{
		try
		{
			bool flag = Interlocked.Decrement(ref moduleRefCount) == 0;
			RunAppExitCallback();
			if (flag)
			{
				FinalizeModule();
			}
		}
		catch (Exception nestedException)
		{
			ThrowNestedLoadError(innerException, nestedException);
		}
		catch
		{
			ThrowNestedLoadError(innerException, null);
		}
	}

	/// <summary>
	/// Allocates the message handle slot; DestroyLanguageSupport frees it.
	/// </summary>
	[SecurityCritical]
	internal static unsafe LanguageSupport* CreateLanguageSupport(LanguageSupport* a)
	{
		AllocHandle((iv*)a);
		return a;
	}

	[SecurityCritical]
	internal static unsafe void DestroyLanguageSupport(LanguageSupport* a)
	{
		FreeHandle((iv*)a);
	}

	/// <summary>
	/// Increments the module reference count, then runs InitializeModule. If initialization throws
	/// after the increment, SignalUnloadFailure undoes it, and a ModuleLoadException is thrown with
	/// the stage message last stored in the handle.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void LoadNativeModule(LanguageSupport* a)
	{
		bool flag = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			SetHandleMessage((iv*)a, "The C++ module failed to load.\n");
			// The increment sits in the finally block of an empty try inside a constrained region,
			// so the count change and flag = true cannot be separated by a thread abort.
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref moduleRefCount);
				flag = true;
			}
			InitializeModule(a);
		}
		catch (Exception innerException)
		{
			if (flag)
			{
				SignalUnloadFailure(a, innerException);
			}
			// GetHandleMessage returns the message of the stage that failed, since each stage
			// stores its own before running.
			ThrowLoadError(GetHandleMessage((iv*)a), innerException);
		}
		catch
		{
			if (flag)
			{
				SignalUnloadFailure(a, null);
			}
			ThrowLoadError(GetHandleMessage((iv*)a), null);
		}
	}

	/// <summary>
	/// Same slot scheme as the other handles, here holding the current load-stage message.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe string GetHandleMessage(iv* a)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)a);
		return (string)gCHandle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe iv* SetHandleMessage(iv* a, string t)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)a);
		gCHandle.Target = t;
		return a;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeHandle(iv* a)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)a);
		gCHandle.Free();
		*(long*)a = 0L;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe iv* AllocHandle(iv* a)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(long*)a = (long)value.ToPointer();
		return a;
	}

	/// <summary>
	/// Widens count to ulong and forwards to the other __ehvec_dtor overload.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	internal static unsafe void __ehvec_dtor(void* ptr, ulong size, int count, delegate*<void*, void> destructor)
	{
		__ehvec_dtor(ptr, size, (ulong)count, destructor);
	}

	/// <summary>
	/// Returns the stored handle as a boxed GCHandle, or null when none is set.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe ValueType GetFiberValue()
	{
		if (fiberHandle != null)
		{
			IntPtr intPtr = (IntPtr)fiberHandle;
			return GCHandle.FromIntPtr(intPtr);
		}
		return null;
	}

	/// <summary>
	/// Clears the stored handle, then stores value through StoreFiberValue.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void SetFiberValue(object value)
	{
		fiberHandle = null;
		StoreFiberValue(value);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static bool HasFiberValue()
	{
		return LookupFiberValue() != null;
	}

	/// <summary>
	/// The first entry creates a fresh lock object and restarts the depth at 0; each entry adds 1,
	/// so two nested entries give a depth of 2 and two exits clear it again.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void EnterFiberScope()
	{
		if (!HasFiberValue())
		{
			SetFiberValue(new object());
			lockDepth = 0;
		}
		lockDepth++;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void ExitFiberScope()
	{
		lockDepth--;
		if (lockDepth == 0)
		{
			ClearFiberValue();
		}
	}

	/// <summary>
	/// Monitor.Enter on the stored lock object, which must already exist; TryEnterFiberLock checks
	/// for it first.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void EnterFiberLock()
	{
		Monitor.Enter(LookupFiberValue());
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void ExitFiberLock()
	{
		Monitor.Exit(LookupFiberValue());
	}

	/// <summary>
	/// Locks only when a lock object exists and reports whether it did; TryExitFiberLock mirrors it
	/// for the release.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static bool TryEnterFiberLock()
	{
		bool result = false;
		if (HasFiberValue())
		{
			EnterFiberLock();
			result = true;
		}
		return result;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryExitFiberLock()
	{
		bool result = false;
		if (HasFiberValue())
		{
			ExitFiberLock();
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Enters a scope and reports whether the lock object is present afterwards.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static bool EnsureFiberScope()
	{
		EnterFiberScope();
		return HasFiberValue();
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void LeaveFiberScope()
	{
		ExitFiberScope();
	}

	/// <summary>
	/// Sets up the module's at-exit list: 256 bytes from AllocHGlobal, stored encoded as both begin
	/// and end (an empty list), with a capacity of 32 entries, which is 32 × 8 bytes on 64-bit.
	/// Returns 1 when the scope check succeeds, otherwise 0 with nothing allocated.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe int _initatexit_m()
	{
		bool flag = true;
		int result = 0;
		if (EnsureFiberScope() == flag)
		{
			IntPtr intPtr = Marshal.AllocHGlobal(256);
			onExitBegin = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
			onExitEnd = onExitBegin;
			exitListSize = 32uL;
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Same setup for the app-domain list, but returns 1 even when nothing was allocated.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe int _initatexit_app_domain()
	{
		bool flag = true;
		if (EnsureFiberScope() == flag)
		{
			IntPtr intPtr = Marshal.AllocHGlobal(256);
			__onexitbegin_app_domain = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32uL;
		}
		return 1;
	}

	/// <summary>
	/// Handle of the module that defines ThisModule, used to resolve method tokens.
	/// </summary>
	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		return typeof(ThisModule).Module.ModuleHandle;
	}

	/// <summary>
	/// Treats the pointer value as a metadata method token, resolves it in this module and returns
	/// the method's function pointer.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
	{
		ModuleHandle moduleHandle = GetThisModuleHandle();
		RuntimeMethodHandle runtimeMethodHandle = moduleHandle.ResolveMethodHandle((int)(nint)methodToken);
		IntPtr functionPointer = runtimeMethodHandle.GetFunctionPointer();
		return (delegate*<void*>)functionPointer.ToPointer();
	}
}
