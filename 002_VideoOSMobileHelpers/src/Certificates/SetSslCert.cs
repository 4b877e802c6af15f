/*
 * Binds, unbinds and looks up the certificate that the Windows HTTP Server API (httpapi.dll) ties
 * to an IP address and port. Each public call runs its own session: HttpInitialize, build the
 * native structures in pinned or unmanaged memory, make one configuration call, free that memory,
 * then HttpTerminate. Binding and unbinding share one routine that takes either the native set or
 * the native delete function, and it throws a Win32Exception on a non-zero status. The hash lookup
 * returns null instead of throwing. The nested structs and enums mirror native layouts, so their
 * member order and types must not change.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;

namespace VideoOS.Mobile.Helpers.Certificates
{
    /// <summary>
    /// Class that contains the firewall dll import functions to be able to bind certificates
    /// </summary>
    public class SetSslCert
    {
        /// <summary>
        /// Called with HTTP_INITIALIZE_CONFIG to open the API for configuration work; each
        /// successful call below is paired with HttpTerminate using the same flag.
        /// </summary>
        [DllImport("httpapi.dll", SetLastError = true)]
        public static extern uint HttpInitialize(HTTPAPI_VERSION Version, uint Flags, IntPtr pReserved);

        /// <summary>
        /// GetCertHashByPort calls this twice: first with an output length of 0 so that
        /// pReturnLength reports the buffer size needed, then again with a buffer of that size.
        /// </summary>
        [DllImport("httpapi.dll", SetLastError = true)]
        private static extern uint HttpQueryServiceConfiguration(
        IntPtr ServiceIntPtr,
        HTTP_SERVICE_CONFIG_ID ConfigId,
        IntPtr pInputConfigInfo,
        int InputConfigInfoLength,
        IntPtr pOutputConfigInfo,
        int OutputConfigInfoLength,
        [Optional] out int pReturnLength,
        IntPtr pOverlapped
        );

        /// <summary>
        /// Its parameter list matches Func&lt;IntPtr, HTTP_SERVICE_CONFIG_ID, IntPtr, int, IntPtr,
        /// uint&gt;, which is what lets BindCertificate pass it by method group to
        /// BindUnbindCertificate.
        /// </summary>
        [DllImport("httpapi.dll", SetLastError = true)]
        private static extern uint HttpSetServiceConfiguration(
        IntPtr ServiceIntPtr,
        HTTP_SERVICE_CONFIG_ID ConfigId,
        IntPtr pConfigInformation,
        int ConfigInformationLength,
        IntPtr pOverlapped
        );

        /// <summary>
        /// Has the same shape as HttpSetServiceConfiguration, so UnBindCertificate can pass it into
        /// the same routine; the key inside the structure picks the binding to delete.
        /// </summary>
        [DllImport("httpapi.dll", SetLastError = true)]
        private static extern uint HttpDeleteServiceConfiguration(
        IntPtr ServiceIntPtr,
        HTTP_SERVICE_CONFIG_ID ConfigId,
        IntPtr pConfigInformation,
        int ConfigInformationLength,
        IntPtr pOverlapped
        );

        [DllImport("httpapi.dll", SetLastError = true)]
        public static extern uint HttpTerminate(uint Flags, IntPtr pReserved);

        /// <summary>
        /// Win32 status codes that are compared with the uint results of the httpapi calls; NOERROR
        /// is cast to uint where it seeds a return value.
        /// </summary>
        public static int NOERROR = 0;
        /// <summary>
        /// Status for an endpoint with no binding; GetCertHashByPort turns it into a null result.
        /// </summary>
        public static int ERROR_CANNOT_FIND_SPECIFIED_FILE = 0x2;
        public static int ERROR_ALREADY_EXISTS = 183;

        /// <summary>
        /// Expected from the first query, which declares a zero-length output buffer; it triggers
        /// the resize and retry.
        /// </summary>
        public static int ERROR_INSUFFICIENT_BUFFER = 122;

        /// <summary>
        /// HTTP_INITIALIZE_CONFIG goes to both HttpInitialize and HttpTerminate, and NO_RAW_FILTER
        /// becomes DefaultFlags on every binding made here.
        /// </summary>
        public const uint
        HTTP_INITIALIZE_CONFIG = 0x00000002,
        HTTP_SERVICE_CONFIG_SSL_FLAG_USE_DS_MAPPER = 0x00000001,
        HTTP_SERVICE_CONFIG_SSL_FLAG_NEGOTIATE_CLIENT_CERT = 0x00000002,
        HTTP_SERVICE_CONFIG_SSL_FLAG_NO_RAW_FILTER = 0x00000004;

        /// <summary>
        /// Candidate values for DefaultCertCheckMode; BindUnbindCertificate assigns
        /// CertCheckMode_Disabled.
        /// </summary>
        private const int
        CertCheckMode_EnabledClientCertRevocationCheck = 0x0000,
        CertCheckMode_ClientCertNotVerifiedForRevocation = 0x0001,
        CertCheckMode_OnlyCachedCertRevocationUsed = 0x0002,
        CertCheckMode_DefaultRevocationFreshnessTimeEnabled = 0x0004,
        CertCheckMode_Disabled = 0x10000;

        /// <summary>
        /// The native side reads the integer position: Exact is 0, Next is 1 and Max is 2, so
        /// inserting or reordering members changes the meaning of a query.
        /// </summary>
        public enum HTTP_SERVICE_CONFIG_QUERY_TYPE
        {
            HttpServiceConfigQueryExact,
            HttpServiceConfigQueryNext,
            HttpServiceConfigQueryMax
        }

        /// <summary>
        /// Positions match the native configuration IDs, making HttpServiceConfigSSLCertInfo equal
        /// to 1; every call in this class passes that member.
        /// </summary>
        private enum HTTP_SERVICE_CONFIG_ID
        {
            HttpServiceConfigIPListenList,
            HttpServiceConfigSSLCertInfo,
            HttpServiceConfigUrlAclInfo,
            HttpServiceConfigMax
        }

        /// <summary>
        /// Two 16-bit fields, and Pack = 2 keeps the struct at four bytes without padding, as
        /// HttpInitialize expects when it takes the version by value.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 2)]
        [ExcludeFromCodeCoverage]
        public struct HTTPAPI_VERSION
        {
            public ushort HttpApiMajorVersion;
            public ushort HttpApiMinorVersion;

            public HTTPAPI_VERSION(ushort majorVersion, ushort minorVersion)
            {
                this.HttpApiMajorVersion = majorVersion;
                this.HttpApiMinorVersion = minorVersion;
            }
        }

        public struct HTTP_SERVICE_CONFIG_IP_LISTEN_PARAM
        {
            public ushort AddrLength;
            public IntPtr pAddress;
        }

        /// <summary>
        /// Holds only a pointer to serialized socket-address bytes, and those bytes must stay
        /// pinned until the native call that reads them returns.
        /// </summary>
        public struct HTTP_SERVICE_CONFIG_SSL_KEY
        {
            public IntPtr pIpPort;
        }

        /// <summary>
        /// Field order follows the native SSL parameter record; the LPWStr strings are marshalled
        /// as pointers to UTF-16 text, and pSslHash with SslHashLength describes the certificate
        /// hash bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct HTTP_SERVICE_CONFIG_SSL_PARAM
        {
            public Int32 SslHashLength;
            public IntPtr pSslHash;
            public Guid AppId;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string pSslCertStoreName;
            public uint DefaultCertCheckMode;
            public Int32 DefaultRevocationFreshnessTime;
            public Int32 DefaultRevocationUrlRetrievalTimeout;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string pDefaultSslCtlIdentifier;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string pDefaultSslCtlStoreName;
            public uint DefaultFlags;
        }

        /// <summary>
        /// Key first, then parameters, marshalled as one block; its Marshal.SizeOf is the length
        /// given to the set and delete calls.
        /// </summary>
        public struct HTTP_SERVICE_CONFIG_SSL_SET
        {
            public HTTP_SERVICE_CONFIG_SSL_KEY KeyDesc;
            public HTTP_SERVICE_CONFIG_SSL_PARAM ParamDesc;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        [ExcludeFromCodeCoverage]
        public struct HTTP_SERVICE_CONFIG_URLACL_KEY
        {
            [MarshalAs(UnmanagedType.LPWStr)]
            public string pUrlPrefix;

            public HTTP_SERVICE_CONFIG_URLACL_KEY(string urlPrefix)
            {
                this.pUrlPrefix = urlPrefix;
            }
        }

        /// <summary>
        /// Input to an exact query: the query type, the endpoint key, and a token set to 0.
        /// </summary>
        private struct HTTP_SERVICE_CONFIG_SSL_QUERY
        {
            public HTTP_SERVICE_CONFIG_QUERY_TYPE QueryDesc;
            public HTTP_SERVICE_CONFIG_SSL_KEY KeyDesc;
            public UInt32 dwToken;
        }

        /// <summary>
        /// Unbindings a certificate from the given ip and port.
        /// </summary>
        /// <param name="ipAddress">Ipaddress to remove certificate from</param>
        /// <param name="port">Port to remove certificate from</param>
        /// <param name="hash">The hash of the certificate to remove</param>
        /// <param name="appId">The appId of the certificate to remove</param>
        public static void UnBindCertificate(string ipAddress, int port, byte[] hash, string appId)
        {
            // HttpApiDll's unbind path converts an empty hex string into an empty array, so the
            // hash length sent here is 0.
            BindUnbindCertificate(ipAddress, port, hash, appId, HttpDeleteServiceConfiguration);
        }

        /// <summary>
        /// Binds a certificate to the given ip and port.
        /// </summary>
        /// <param name="ipAddress">Ipaddress to bind certificate to</param>
        /// <param name="port">Port to bind certificate to</param>
        /// <param name="hash">The hash of the certificate to be binded</param>
        /// <param name="appId">The appId of the certificate to bind</param>
        public static void BindCertificate(string ipAddress, int port, byte[] hash, string appId)
        {
            // The hash is the raw bytes of a certificate hash; for example, HttpApiDll turns the
            // hex text "0a1b" into the bytes 0x0A, 0x1B before calling this.
            BindUnbindCertificate(ipAddress, port, hash, appId, HttpSetServiceConfiguration);
        }

        /// <summary>
        /// Binds or unbinds the certificate from the given ip and port.
        /// </summary>
        /// <param name="ipAddress">The ip address to bind or unbind from</param>
        /// <param name="port">The port to bind or unbind from</param>
        /// <param name="hash">The hash of the certificate to bind, if function is binding</param>
        /// <param name="appId">The app id of the certificate to bind or unbind</param>
        /// <param name="function">The function to be run whether the function is binding or unbinding</param>
        private static void BindUnbindCertificate(string ipAddress, int port, byte[] hash, string appId, Func<IntPtr, HTTP_SERVICE_CONFIG_ID, IntPtr, int, IntPtr, uint> function)
        {
            HTTPAPI_VERSION HttpApiVersion = new HTTPAPI_VERSION(1, 0);
            uint retVal = (uint)NOERROR;

            //
            // Initialize HTTP APIs.
            //
            retVal = HttpInitialize(HttpApiVersion, HTTP_INITIALIZE_CONFIG, IntPtr.Zero);

            // If initialization fails, nothing is allocated, and that status reaches the throw at
            // the end unchanged.
            if (NOERROR == retVal)
            {
                HTTP_SERVICE_CONFIG_SSL_SET configInfo = new HTTP_SERVICE_CONFIG_SSL_SET();
                HTTP_SERVICE_CONFIG_SSL_KEY sslKey = new HTTP_SERVICE_CONFIG_SSL_KEY();
                HTTP_SERVICE_CONFIG_SSL_PARAM sslParam = new HTTP_SERVICE_CONFIG_SSL_PARAM();
                // IPAddress.Parse throws on text that is not an address; Serialize produces the
                // native sockaddr bytes, which are 16 bytes for an IPv4 endpoint.
                IPEndPoint ipEndpoint = new IPEndPoint(IPAddress.Parse(ipAddress), port);
                SocketAddress sockAddr = ipEndpoint.Serialize();
                byte[] sockArray = new byte[sockAddr.Size];

                // Pinning stops the garbage collector from moving the array while native code
                // reads it through pIpPort; the handle is freed only after the configuration call.
                var pinArray = GCHandle.Alloc(sockArray, GCHandleType.Pinned);

                for (int i = 0; i < sockAddr.Size; ++i)
                    sockArray[i] = sockAddr[i];

                sslKey.pIpPort = pinArray.AddrOfPinnedObject();

                GCHandle pinnedArray2 = GCHandle.Alloc(hash, GCHandleType.Pinned);

                // new Guid(string) throws a FormatException when appId is not in GUID format.
                sslParam.AppId = new Guid(appId);
                // Turns off client certificate revocation checking for the binding, and leaves the
                // freshness and URL-retrieval timeouts at 0.
                sslParam.DefaultCertCheckMode = CertCheckMode_Disabled;
                sslParam.DefaultFlags = HTTP_SERVICE_CONFIG_SSL_FLAG_NO_RAW_FILTER;
                sslParam.DefaultRevocationFreshnessTime = 0;
                sslParam.DefaultRevocationUrlRetrievalTimeout = 0;
                // StoreName.My.ToString() gives "My", the store name the native side uses to look
                // up the hash.
                sslParam.pSslCertStoreName = StoreName.My.ToString();
                sslParam.pSslHash = pinnedArray2.AddrOfPinnedObject();

                // A null hash leaves SslHashLength at its default of 0.
                if (hash != null)
                {
                    sslParam.SslHashLength = hash.Length;
                }

                configInfo.ParamDesc = sslParam;
                configInfo.KeyDesc = sslKey;

                IntPtr configInfoPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(HTTP_SERVICE_CONFIG_SSL_SET)));
                // fDeleteOld is false because the block was just allocated and holds no earlier
                // structure to release.
                Marshal.StructureToPtr(configInfo, configInfoPtr, false);

                // The same key and parameter block goes to either the set or the delete function,
                // depending on which one the caller passed in.
                retVal = function(IntPtr.Zero, // Must be NULL
                                 HTTP_SERVICE_CONFIG_ID.HttpServiceConfigSSLCertInfo,
                                 configInfoPtr,
                                 Marshal.SizeOf(configInfo), //Size of the HTTP_SERVICE_CONFIG_SSL_SET structure.
                                 IntPtr.Zero // Must be NULL  
                );

                // Free memory allocated for the HTTP_SERVICE_CONFIG_SSL_SET structure
                Marshal.FreeCoTaskMem(configInfoPtr);
                pinArray.Free();
                pinnedArray2.Free();

                // Call HttpTerminate.
                HttpTerminate(HTTP_INITIALIZE_CONFIG, IntPtr.Zero);
            }

            // Any non-zero status from initialization or the configuration call becomes a
            // Win32Exception carrying that code; for example, a status of 183 matches
            // ERROR_ALREADY_EXISTS.
            if (NOERROR != retVal)
            {
                throw new Win32Exception(Convert.ToInt32(retVal));
            }
        }

        /// <summary>
        /// Gets the certificate hash by the given ip and port.
        /// </summary>
        /// <param name="ipAddress">The ip to find certificate from</param>
        /// <param name="port">The port to find certificate from</param>
        /// <returns>The certificate bound to the given ip and port</returns>
        public static byte[] GetCertHashByPort(string ipAddress, int port)
        {
            HTTPAPI_VERSION HttpApiVersion = new HTTPAPI_VERSION(1, 0);
            uint retVal = (uint)NOERROR;
            // Starts zeroed, so if initialization fails the final check sees a zero hash length.
            HTTP_SERVICE_CONFIG_SSL_SET pConfigInfo = new HTTP_SERVICE_CONFIG_SSL_SET();
            byte[] hashCopy = null;

            //
            // Initialize HTTP APIs.
            //
            retVal = HttpInitialize(HttpApiVersion, HTTP_INITIALIZE_CONFIG, IntPtr.Zero);

            if (NOERROR == retVal)
            {
                HTTP_SERVICE_CONFIG_SSL_KEY pInputConfigInfo = new HTTP_SERVICE_CONFIG_SSL_KEY();
                IPEndPoint ipEndpoint = new IPEndPoint(IPAddress.Parse(ipAddress), port);
                SocketAddress sockAddr = ipEndpoint.Serialize();
                byte[] sockArray = new byte[sockAddr.Size];

                var pinArray = GCHandle.Alloc(sockArray, GCHandleType.Pinned);
                for (int i = 0; i < sockAddr.Size; ++i)
                {
                    sockArray[i] = sockAddr[i];
                }
                pInputConfigInfo.pIpPort = pinArray.AddrOfPinnedObject();

                // Build the exact query for HttpQueryServiceConfiguration.
                HTTP_SERVICE_CONFIG_SSL_QUERY pInputConfigInfoQuery = new HTTP_SERVICE_CONFIG_SSL_QUERY();
                // An exact query looks up the one record for this endpoint.
                pInputConfigInfoQuery.QueryDesc = HTTP_SERVICE_CONFIG_QUERY_TYPE.HttpServiceConfigQueryExact;
                pInputConfigInfoQuery.KeyDesc = pInputConfigInfo;
                pInputConfigInfoQuery.dwToken = 0;

                int SizeOfSslConfigQuery = Marshal.SizeOf(typeof(HTTP_SERVICE_CONFIG_SSL_QUERY));
                IntPtr pString = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(HTTP_SERVICE_CONFIG_SSL_QUERY)));
                Marshal.StructureToPtr(pInputConfigInfoQuery, pString, true);
                // Although 500 bytes are allocated, the first query passes pReturnLength, which is
                // still 0, as the buffer length. The native side therefore reports the size it
                // needs instead of writing data.
                IntPtr pOutputConfigInfo = Marshal.AllocCoTaskMem(500);
                int pReturnLength = 0;
                Marshal.SizeOf(pInputConfigInfoQuery);

                retVal = HttpQueryServiceConfiguration(IntPtr.Zero,
                                                       HTTP_SERVICE_CONFIG_ID.HttpServiceConfigSSLCertInfo,
                                                       pString,
                                                       Marshal.SizeOf(pInputConfigInfoQuery),
                                                       pOutputConfigInfo,
                                                       pReturnLength,
                                                       out pReturnLength,
                                                       IntPtr.Zero); // Must be NULL

                // The placeholder buffer is freed and replaced by one of exactly the reported
                // size, and the query is retried with that size.
                if (ERROR_INSUFFICIENT_BUFFER == retVal)
                {
                    Marshal.FreeCoTaskMem(pOutputConfigInfo);
                    pOutputConfigInfo = Marshal.AllocCoTaskMem(Convert.ToInt32(pReturnLength));
                    retVal = HttpQueryServiceConfiguration(IntPtr.Zero,
                                                           HTTP_SERVICE_CONFIG_ID.HttpServiceConfigSSLCertInfo,
                                                           pString,
                                                           Marshal.SizeOf(pInputConfigInfoQuery),
                                                           pOutputConfigInfo,
                                                           pReturnLength,
                                                           out pReturnLength,
                                                           IntPtr.Zero); // Must be NULL
                }
                if (NOERROR == retVal)
                {
                    // The returned record's pSslHash points into memory inside pOutputConfigInfo,
                    // not into managed memory.
                    pConfigInfo = (HTTP_SERVICE_CONFIG_SSL_SET)Marshal.PtrToStructure(pOutputConfigInfo, typeof(HTTP_SERVICE_CONFIG_SSL_SET));
                    if (pConfigInfo.ParamDesc.SslHashLength > 0 &&
                        pConfigInfo.ParamDesc.pSslHash != IntPtr.Zero)
                    {
                        // Copy the memory from the unmanaged memory block into the managed memory block
                        hashCopy = new byte[pConfigInfo.ParamDesc.SslHashLength];
                        // The copy has to happen here, because once pOutputConfigInfo is freed a
                        // few lines down, pSslHash no longer points at valid memory.
                        Marshal.Copy(pConfigInfo.ParamDesc.pSslHash, hashCopy, 0, pConfigInfo.ParamDesc.SslHashLength);
                    }
                }
                // Free the allocated memory.
                Marshal.FreeCoTaskMem(pOutputConfigInfo);
                Marshal.FreeCoTaskMem(pString);
                pinArray.Free();

                // Call HttpTerminate.
                HttpTerminate(HTTP_INITIALIZE_CONFIG, IntPtr.Zero);
            }

            byte[] certHash = null;
            // On success, the copied hash is returned if the record had one.
            // ERROR_CANNOT_FIND_SPECIFIED_FILE returns null, and any other failure falls through
            // with certHash still null, so no failure throws from this point; HttpApiDll turns a
            // null result into an empty string.
            if (NOERROR == retVal)
            {
                if (pConfigInfo.ParamDesc.SslHashLength > 0 &&
                    pConfigInfo.ParamDesc.pSslHash != IntPtr.Zero)
                {
                    // The hash was copied into managed memory before the output buffer was freed
                    certHash = hashCopy;
                }
            }
            else if (ERROR_CANNOT_FIND_SPECIFIED_FILE == retVal)
            {
                // No certificate on the given port returned
                return null;
            }

            return certHash;
        }
    }
}
