using System;

// In the root namespace: its callers import it from VideoOS.Common.Services, VideoOS.CertificateRegistration.Common and
// others, and all of them sit inside namespace VideoOS, where this one name reaches each without an ambiguity.
namespace VideoOS
{
    /// <summary>The type ids under which the servers register with the management server.</summary>
    public static class ServiceTypes
    {
        public static readonly Guid ServiceType_EventServerService = new Guid("5b3a6d12-d5a8-447c-8a96-c0f1dae84fbd");
        public static readonly Guid ServiceType_ReportService = new Guid("b12a63a0-b642-4068-a03c-0e4c1312fb2a");
        public static readonly Guid ServiceType_MobileService = new Guid("55a230b7-31a9-48a2-bb43-67417633bc8e");
        public static readonly Guid ServiceType_IncidentManagerService = new Guid("14fedc15-cd57-4e95-afc3-0a7ebdc3f611");
    }
}
