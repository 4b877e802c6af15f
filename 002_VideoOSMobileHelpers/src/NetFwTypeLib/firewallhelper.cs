using System;
using System.Runtime.InteropServices;

namespace NetFwTypeLib
{
    /// <summary> Values that represent NET FW IP version ENUM. </summary>
    [System.Runtime.InteropServices.TypeIdentifier("58fbcf7c-e7a9-467c-80b3-fc65e8fcca08", "NetFwTypeLib.NET_FW_IP_VERSION_")]
    public enum NET_FW_IP_VERSION_
    {
        /// <summary> An enum constant representing the net fw ip version 4 option. </summary>
        NET_FW_IP_VERSION_V4 = 0,
        /// <summary> An enum constant representing the net fw ip version 6 option. </summary>
        NET_FW_IP_VERSION_V6 = 1,
        /// <summary> An enum constant representing the net fw ip version any option. </summary>
        NET_FW_IP_VERSION_ANY = 2,
        /// <summary> An enum constant representing the net fw ip version maximum option. </summary>
        NET_FW_IP_VERSION_MAX = 3
    }

    /// <summary> Values that represent NET FW profile type ENUM. </summary>
    [System.Runtime.InteropServices.TypeIdentifier("58fbcf7c-e7a9-467c-80b3-fc65e8fcca08", "NetFwTypeLib.NET_FW_PROFILE_TYPE_")]
    public enum NET_FW_PROFILE_TYPE_
    {
        /// <summary> An enum constant representing the net fw profile domain option. </summary>
        NET_FW_PROFILE_DOMAIN = 0,
        /// <summary> An enum constant representing the net fw profile Standard option. </summary>
        NET_FW_PROFILE_STANDARD = 1,
        /// <summary> An enum constant representing the net fw profile current option. </summary>
        NET_FW_PROFILE_CURRENT = 2,
        /// <summary> An enum constant representing the net fw profile type maximum option. </summary>
        NET_FW_PROFILE_TYPE_MAX = 3
    }

    /// <summary> Values that represent NET FW scope ENUM. </summary>
    [System.Runtime.InteropServices.TypeIdentifier("58fbcf7c-e7a9-467c-80b3-fc65e8fcca08", "NetFwTypeLib.NET_FW_SCOPE_")]
    public enum NET_FW_SCOPE_
    {
        /// <summary> An enum constant representing the net fw scope all option. </summary>
        NET_FW_SCOPE_ALL = 0,
        /// <summary> An enum constant representing the net fw scope local subnet option. </summary>
        NET_FW_SCOPE_LOCAL_SUBNET = 1,
        /// <summary> An enum constant representing the net fw scope custom option. </summary>
        NET_FW_SCOPE_CUSTOM = 2,
        /// <summary> An enum constant representing the net fw scope maximum option. </summary>
        NET_FW_SCOPE_MAX = 3
    }

    /// <summary> Values that represent NET FW IP protocol ENUM. </summary>
    [System.Runtime.InteropServices.TypeIdentifier("58fbcf7c-e7a9-467c-80b3-fc65e8fcca08", "NetFwTypeLib.NET_FW_IP_PROTOCOL_")]
    public enum NET_FW_IP_PROTOCOL_
    {
        /// <summary> An enum constant representing the net fw IP protocol tcp option. </summary>
        NET_FW_IP_PROTOCOL_TCP = 6,
        /// <summary> An enum constant representing the net fw IP protocol udp option. </summary>
        NET_FW_IP_PROTOCOL_UDP = 17,
        /// <summary> An enum constant representing the net fw IP protocol any option. </summary>
        NET_FW_IP_PROTOCOL_ANY = 256
    }

    /// <summary> Interface for net fw authorized applications. </summary>
    [ComImport]
    [Guid("644efd52-ccf9-486c-97a2-39f352570b30")]
    [System.Runtime.InteropServices.TypeIdentifier]
    public interface INetFwAuthorizedApplications : System.Collections.IEnumerable
    {
        /// <summary> Adds the given application. </summary>
        /// <param name="app">The application.</param>
        [System.Runtime.InteropServices.DispId(2)]
        [System.Runtime.CompilerServices.MethodImpl(
          System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Add([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] INetFwAuthorizedApplication app);
        /// <summary> Removes the given image`s file name. </summary>
        /// <param name="imageFileName">Filename of the image.</param>
        [System.Runtime.InteropServices.DispId(3)]
        [System.Runtime.CompilerServices.MethodImpl(
          System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Remove([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string imageFileName);
    }

    /// <summary> Interface for net fw mgr. </summary>
    [ComImport]
    [System.Runtime.InteropServices.TypeIdentifier]
    [Guid("f7898af5-cac4-4632-a2ec-da06e5111af2")]
    public interface INetFwMgr
    {
        /// <summary> Gets the local policy. </summary>
        ///
        /// <value> The local policy. </value>
        [System.Runtime.InteropServices.DispId(1)]
        INetFwPolicy LocalPolicy
        {
            // The getter repeats the property's DispId so late-bound callers resolve the same
            // member. Declaring a setter here would add a vtable slot that the COM object does not
            // have and shift every later member.
            [System.Runtime.InteropServices.DispId(1)]
            [System.Runtime.CompilerServices.MethodImpl(
              System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
    }

    /// <summary> Interface for net fw open port. </summary>
    [ComImport]
    [System.Runtime.InteropServices.TypeIdentifier]
    [Guid("e0483ba0-47ff-4d9c-a6d6-7741d0b195f7")]
    public interface INetFwOpenPort
    {
        /// <summary> Gets or sets the name. </summary>
        ///
        /// <value> The name. </value>
        [System.Runtime.InteropServices.DispId(1)]
        string Name
        {
            // Members of a ComImport interface map to vtable slots in declaration order, so this
            // getter must stay before the setter. Reordering or inserting members would make calls
            // land on the wrong native method with no compile-time error.
            [System.Runtime.InteropServices.DispId(1)]
            [System.Runtime.CompilerServices.MethodImpl(
              System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // The value crosses to COM as a BSTR. Without the MarshalAs attribute the marshaler's
            // default string conversion for this interface type might not be a BSTR, and the
            // native side would read a mismatched buffer.
            [System.Runtime.InteropServices.DispId(1)]
            [System.Runtime.CompilerServices.MethodImpl(
              System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }

        void _VtblGap1_2();

        /// <summary> Gets or sets the protocol. </summary>
        ///
        /// <value> The protocol. </value>
        [System.Runtime.InteropServices.DispId(3)]
        NET_FW_IP_PROTOCOL_ Protocol
        {
            // The enum travels as its underlying int, so the numeric values in NET_FW_IP_PROTOCOL_
            // (6, 17, 256) must match what the firewall expects. Renumbering them would silently
            // open a different protocol.
            [System.Runtime.InteropServices.DispId(3)]
            [System.Runtime.CompilerServices.MethodImpl(
              System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The setter takes the raw enum value. A value outside the declared constants is still
            // passed through, and rejecting it is left to the native side.
            [System.Runtime.InteropServices.DispId(3)]
            [System.Runtime.CompilerServices.MethodImpl(
              System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }

        /// <summary> Gets or sets the port. </summary>
        ///
        /// <value> The port. </value>
        [System.Runtime.InteropServices.DispId(4)]
        int Port
        {
            // The port is a plain 32-bit int on this interface. Any range check against 0–65535
            // has to happen before the value is assigned.
            [System.Runtime.InteropServices.DispId(4)]
            [System.Runtime.CompilerServices.MethodImpl(
              System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The getter–setter pair occupies two consecutive slots. Removing either one shifts
            // the Scope accessors that follow.
            [System.Runtime.InteropServices.DispId(4)]
            [System.Runtime.CompilerServices.MethodImpl(
              System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }

        /// <summary> Gets or sets the scope. </summary>
        ///
        /// <value> The scope. </value>
        [System.Runtime.InteropServices.DispId(5)]
        NET_FW_SCOPE_ Scope
        {
            // The scope values come from NET_FW_SCOPE_. NET_FW_SCOPE_MAX (3) marks the upper bound
            // of the enum rather than a usable scope.
            [System.Runtime.InteropServices.DispId(5)]
            [System.Runtime.CompilerServices.MethodImpl(
              System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // As with Protocol, the value is passed as an int with no managed validation, so the
            // declared constants must keep the numbers the COM type library uses.
            [System.Runtime.InteropServices.DispId(5)]
            [System.Runtime.CompilerServices.MethodImpl(
              System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
    }

    /// <summary> Interface for net fw open ports. </summary>
    [ComImport]
    [System.Runtime.InteropServices.TypeIdentifier]
    [Guid("c0e9d7fa-e07e-430a-b19a-090ce82d92e2")]
    public interface INetFwOpenPorts : System.Collections.IEnumerable
    {
        /// <summary> Adds the given port. </summary>
        /// <param name="Port">The port.</param>
        [System.Runtime.InteropServices.DispId(2)]
        [System.Runtime.CompilerServices.MethodImpl(
          System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Add([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] INetFwOpenPort Port);
        /// <summary> Removes the given port number. </summary>
        /// <param name="portNumber">The port number.</param>
        /// <param name="ipProtocol">The IP protocol.</param>
        [System.Runtime.InteropServices.DispId(3)]
        [System.Runtime.CompilerServices.MethodImpl(
          System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Remove([System.Runtime.InteropServices.InAttribute()] int portNumber, [System.Runtime.InteropServices.InAttribute()] NET_FW_IP_PROTOCOL_ ipProtocol);
    }

    /// <summary> Interface for net fw policy. </summary>
    [ComImport]
    [System.Runtime.InteropServices.TypeIdentifier]
    [Guid("d46d2478-9ac9-4008-9dc7-5563ce5536cc")]
    public interface INetFwPolicy
    {
        /// <summary> Gets the current profile. </summary>
        ///
        /// <value> The current profile. </value>
        [System.Runtime.InteropServices.DispId(1)]
        INetFwProfile CurrentProfile
        {
            // The profile is returned as a COM interface pointer wrapped in a runtime callable
            // wrapper. The policy and profile objects each come through their own getter calls,
            // and a failure in the native call surfaces as a COMException.
            [System.Runtime.InteropServices.DispId(1)]
            [System.Runtime.CompilerServices.MethodImpl(
              System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        /// <summary> Gets profile by type. </summary>
        /// <param name="profileType">Type of the profile.</param>
        /// <returns> The profile by type. </returns>
        [System.Runtime.InteropServices.DispId(2)]
        [System.Runtime.CompilerServices.MethodImpl(
          System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        INetFwProfile GetProfileByType([System.Runtime.InteropServices.InAttribute()] NET_FW_PROFILE_TYPE_ profileType);
    }

    /// <summary> Interface for net fw profile. </summary>
    [ComImport]
    [System.Runtime.InteropServices.TypeIdentifier]
    [Guid("174a0dda-e9f9-449d-993b-21ab667ca456")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetFwProfile
    {
        /// <summary> Gets the globally open ports. </summary>
        ///
        /// <value> The globally open ports. </value>
        [System.Runtime.InteropServices.DispId(8)]
        INetFwOpenPorts GloballyOpenPorts
        {
            // DispId 8 must match the native INetFwProfile member even though the members
            // between DispIds 1 and 8 are not declared. Calls on this interface go through
            // IDispatch by DispId, so member order here does not select the native method.
            [System.Runtime.InteropServices.DispId(8)]
            [System.Runtime.CompilerServices.MethodImpl(
              System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        /// <summary> Gets the authorized applications. </summary>
        ///
        /// <value> The authorized applications. </value>
        [System.Runtime.InteropServices.DispId(10)]
        INetFwAuthorizedApplications AuthorizedApplications
        {
            // This collection is returned as a separate wrapped interface. Add takes an
            // INetFwAuthorizedApplication, and Remove matches entries by image file name, so the
            // same path string is needed to undo an authorization.
            [System.Runtime.InteropServices.DispId(10)]
            [System.Runtime.CompilerServices.MethodImpl(
              System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
    }
}
