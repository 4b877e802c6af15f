// Stand-in for the product's licensing contracts (VideoOS.Common.Interfaces.Licensing / .ServiceManager) as the
// installer's licence-usage warning uses them: the hardware and devices of a system, the licence calculator that
// weighs them against a licence document, its per-hardware results, the report generator, and the system
// configuration that lists the hardware. Only the members the installer calls.
using System;
using System.Collections.Generic;

namespace VideoOS.Common.Interfaces.Licensing
{
    public interface IDeviceInfo
    {
        Guid Id { get; }
        Guid ObjectId { get; }
        string Kind { get; }
        int Channel { get; }
        bool Enabled { get; }
        IHardwareInfo Hardware { get; }
    }

    public interface IHardwareInfo
    {
        Guid Id { get; }
        Guid RecordingServerId { get; }
        string Name { get; }
        bool Enabled { get; }
        string MacAddress { get; }
        string SerialNumber { get; }
        string DriverName { get; }
        string DriverVersion { get; }
        int DriverNumber { get; }
        string Model { get; }
        string FirmwareVersion { get; }
        bool IsVirtual { get; }
        List<IDeviceInfo> Devices { get; }
    }

    public interface ILicenseCalculationResult
    {
        Guid HardwareId { get; }
        int ChannelLicenses { get; }
    }

    public interface ILicenseCalculator
    {
        void Initialize(ILicenseDocument licenseDocument);

        /// <summary>True when the licence covers the hardware; the results tell what each hardware needs.</summary>
        bool CalculateLicenseRequirements(IEnumerable<IHardwareInfo> hardware, out List<ILicenseCalculationResult> results);
    }

    public enum LicenseReportType
    {
        Warning,
        ExplanationOfTebi
    }

    public interface ILicenseReportGenerator
    {
        /// <summary>The report as an HTML document (empty when none can be made).</summary>
        byte[] GenerateReport(List<ILicenseCalculationResult> results, ILicenseDocument licenseDocument, Dictionary<string, string> parameters);
    }

    public interface IVersionChecker
    {
        /// <summary>The version upgraded from, or null.</summary>
        Version FromVersion();
    }
}

namespace VideoOS.Common.Interfaces.ServiceManager
{
    public interface ISystemConfiguration
    {
        int WebsitePort { get; set; }

        IEnumerable<VideoOS.Common.Interfaces.Licensing.IHardwareInfo> FetchHardware();
    }
}
