// Stand-in for the management server's shared client library (VideoOS.Management.Common): the communication errors a
// failover server reports for the recorders it watches and for its local recorder (flags; the reporting pages show them).
using System;

namespace VideoOS.Management.Common
{
    [Flags]
    public enum CommunicationErrors
    {
        None = 0,
        MissingSSLCertificate = 1,
        AuthorizationFailed = 2,
        SslError = 4,
        AuthorizationVerificationFailed = 8
    }
}
