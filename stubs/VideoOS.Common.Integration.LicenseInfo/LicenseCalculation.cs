// Stand-in for the product's licence engine (VideoOS.Common.Integration.LicenseInfo): the factories of the hardware
// and device records, of the licence calculator and of the licence report generator. The engine is not rebuilt: its
// calculator finds no licence covering any hardware (CalculateLicenseRequirements answers false, with no results)
// and its report generator makes no report (an empty document). Only a test's own call may set Calculator or
// ReportGenerator to ones of its own.
using System;
using System.Collections.Generic;
using System.Linq;
using VideoOS.Common.Interfaces.Licensing;

namespace VideoOS.Common.Integration.LicenseInfo
{
    public static partial class LicenseFactory
    {
        /// <summary>The calculator handed out; null = the stand-in that finds no licence.</summary>
        public static ILicenseCalculator Calculator { get; set; }

        /// <summary>The report generator handed out; null = the stand-in that makes no report.</summary>
        public static Func<LicenseReportType, ILicenseReportGenerator> ReportGenerator { get; set; }

        public static ILicenseCalculator CreateLicenseCalculator() => Calculator ?? new UnlicensedCalculator();

        public static ILicenseReportGenerator CreateLicenseReportGenerator(LicenseReportType reportType) =>
            ReportGenerator?.Invoke(reportType) ?? new NoReportGenerator();

        public static IHardwareInfo CreateNewHardwareInfo(Guid id, Guid recordingServerId, string name, bool enabled, string macAddress,
            string serialNumber, string driverName, string driverVersion, int driverNumber, string model, string firmwareVersion,
            bool isVirtual, List<IDeviceInfo> devices) =>
            new HardwareInfo
            {
                Id = id, RecordingServerId = recordingServerId, Name = name, Enabled = enabled, MacAddress = macAddress,
                SerialNumber = serialNumber, DriverName = driverName, DriverVersion = driverVersion, DriverNumber = driverNumber,
                Model = model, FirmwareVersion = firmwareVersion, IsVirtual = isVirtual, Devices = devices
            };

        public static IDeviceInfo CreateNewDeviceInfo(Guid id, Guid objectId, string kind, int channel, bool enabled, IHardwareInfo hardware) =>
            new DeviceInfo { Id = id, ObjectId = objectId, Kind = kind, Channel = channel, Enabled = enabled, Hardware = hardware };

        private class HardwareInfo : IHardwareInfo
        {
            public Guid Id { get; set; }
            public Guid RecordingServerId { get; set; }
            public string Name { get; set; }
            public bool Enabled { get; set; }
            public string MacAddress { get; set; }
            public string SerialNumber { get; set; }
            public string DriverName { get; set; }
            public string DriverVersion { get; set; }
            public int DriverNumber { get; set; }
            public string Model { get; set; }
            public string FirmwareVersion { get; set; }
            public bool IsVirtual { get; set; }
            public List<IDeviceInfo> Devices { get; set; }
        }

        private class DeviceInfo : IDeviceInfo
        {
            public Guid Id { get; set; }
            public Guid ObjectId { get; set; }
            public string Kind { get; set; }
            public int Channel { get; set; }
            public bool Enabled { get; set; }
            public IHardwareInfo Hardware { get; set; }
        }

        private class UnlicensedCalculator : ILicenseCalculator
        {
            public void Initialize(ILicenseDocument licenseDocument)
            {
            }

            public bool CalculateLicenseRequirements(IEnumerable<IHardwareInfo> hardware, out List<ILicenseCalculationResult> results)
            {
                results = new List<ILicenseCalculationResult>();
                return !hardware.Any();
            }
        }

        private class NoReportGenerator : ILicenseReportGenerator
        {
            public byte[] GenerateReport(List<ILicenseCalculationResult> results, ILicenseDocument licenseDocument, Dictionary<string, string> parameters) =>
                new byte[0];
        }
    }
}
