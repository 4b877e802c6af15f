using VideoOS.IM.Server.Service.Annotations;

namespace VideoOS.IM.Server.Service.OEM
{
    /// <summary>
    /// OEM resources service
    /// </summary>
    public interface IOemResourceService
    {
        /// <summary>
        /// Returns incident manager application name
        /// </summary>
        [NotNull]
        string IncidentManagerApplicationName { get; }

        /// <summary>
        /// Returns company short name
        /// </summary>
        [NotNull]
        string CompanyNameShort { get; }

        /// <summary>
        /// Common application data folder
        /// </summary>
        [NotNull]
        string CommonApplicationDataFolder { get; }

        /// <summary>
        /// Gets incident manager application long name
        /// </summary>
        [NotNull]
        string IncidentManagerApplicationNameLong { get; }
    }
}
