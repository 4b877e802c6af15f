/*
 * Mirrors a 16-byte native exception_ptr as an opaque value type. Copying and destruction go
 * through the two static methods, which pass raw pointers cast to void* on to Module1 routines.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace std
{
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct exception_ptr
    {
		private long _data;

		[SpecialName]
		public unsafe static void CopyFrom(exception_ptr* target, exception_ptr* source)
		{
			Module1.__ExceptionPtrCopy((void*)target, (void*)source); 
		}


		[SpecialName]
		public unsafe static void Destroy(exception_ptr* target)
		{
			Module1.__ExceptionPtrDestroy((void*)target);
		}
    }
}
