/*
 * Gives managed code the Windows Firewall COM interface for an authorized application, with its
 * name, executable path, IP version, scope and enabled state as COM properties. ComImport with the
 * Guid ties it to the native interface, and TypeIdentifier lets it serve as an embedded,
 * type-equivalent interop type. Because calls go through vtable slots in declaration order,
 * members must not be reordered or removed.
 */
using System.Diagnostics.CodeAnalysis;

namespace NetFwTypeLib
{
#pragma warning disable IDE1006 // Naming Styles
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("B5E64FFA-C2C5-444E-A301-FB5E00018050")]
    [System.Runtime.InteropServices.TypeIdentifier]
    public interface INetFwAuthorizedApplication
    {
        /// <summary>
        /// The getter and setter each take one vtable slot. InternalCall marks their bodies as
        /// supplied by the runtime's COM interop, and BStr marshals the text as a COM string.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1)]
        string Name { [System.Runtime.InteropServices.DispId(1)][return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get; [System.Runtime.InteropServices.DispId(1)] [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)][param: System.Runtime.InteropServices.In] [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] set; }

        [System.Runtime.InteropServices.DispId(2)]
        string ProcessImageFileName { [System.Runtime.InteropServices.DispId(2)][return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get; [System.Runtime.InteropServices.DispId(2)] [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)][param: System.Runtime.InteropServices.In] [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] set; }

        [System.Runtime.InteropServices.DispId(3)]
        NET_FW_IP_VERSION_ IpVersion { [System.Runtime.InteropServices.DispId(3)] [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get; [System.Runtime.InteropServices.DispId(3)][param: System.Runtime.InteropServices.In] [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] set; }

        [System.Runtime.InteropServices.DispId(4)]
        NET_FW_SCOPE_ Scope { [System.Runtime.InteropServices.DispId(4)] [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get; [System.Runtime.InteropServices.DispId(4)][param: System.Runtime.InteropServices.In] [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// The runtime treats a member with this name as reserving two vtable slots, the getter and
        /// setter of the property with DispId 5, so that Enabled lands in its native slot.
        /// </summary>
        void _VtblGap1_2();

        [System.Runtime.InteropServices.DispId(6)]
        bool Enabled { [System.Runtime.InteropServices.DispId(6)] [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get; [System.Runtime.InteropServices.DispId(6)][param: System.Runtime.InteropServices.In] [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] set; }
    }

#pragma warning restore IDE1006 // Naming Styles
}
