// The incident manager's service contracts and the base of its data-access layers, written from 048 and 053.
namespace VideoOS.IM.Common.Service.Interfaces.Incident
{
    using VideoOS.IM.Common.Dto.DtoModels.Implementations.Incident;
    using VideoOS.IM.Common.Dto.DtoResponseObjectModels.Incident;

    /// <summary>
    /// Each of these interfaces fixes the generic data-access contract to one record kind with its
    /// single and list responses, and adds no members of its own.
    /// </summary>
    public interface IDtoIncidentDAL : IDtoObjectDAL<DtoIncident, DtoIncidentResponse, DtoIncidentListResponse> { }
}

namespace VideoOS.IM.Common.Service.Interfaces.DraftSequence
{
    using VideoOS.IM.Common.Dto.DtoModels.Implementations.DraftSequence;
    using VideoOS.IM.Common.Dto.DtoResponseObjectModels.DraftSequence;

    public interface IDtoDraftSequenceDAL : IDtoObjectDAL<DtoDraftSequence, DtoDraftSequenceResponse, DtoDraftSequenceListResponse> { }
}

namespace VideoOS.IM.Common.Service.Interfaces.DynamicalDataTypesAndOptions
{
    using VideoOS.IM.Common.Dto.DtoModels.Implementations.DynamicalDataTypesAndOptions;
    using VideoOS.IM.Common.Dto.DtoResponseObjectModels.DynamicalDataTypesAndOptions;

    public interface IDtoDynamicalDataTypesAndOptionsDAL : IDtoObjectDAL<DtoDynamicalDataTypesAndOptions, DtoDynamicalDataTypesAndOptionsResponse, DtoDynamicalDataTypesAndOptionsListResponse> { }
}

namespace VideoOS.IM.Common.Service.Interfaces.IncidentCall
{
    using VideoOS.IM.Common.Dto.DtoModels.Implementations.IncidentCall;
    using VideoOS.IM.Common.Dto.DtoResponseObjectModels.IncidentCall;

    public interface IDtoIncidentCallDAL : IDtoObjectDAL<DtoIncidentCall, DtoIncidentCallResponse, DtoIncidentCallListResponse> { }
}

namespace VideoOS.IM.Common.Service.Interfaces.IncidentSequence
{
    using VideoOS.IM.Common.Dto.DtoModels.Implementations.IncidentSequence;
    using VideoOS.IM.Common.Dto.DtoResponseObjectModels.IncidentSequence;

    public interface IDtoIncidentSequenceDAL : IDtoObjectDAL<DtoIncidentSequence, DtoIncidentSequenceResponse, DtoIncidentSequenceListResponse> { }
}

namespace VideoOS.IM.Common.Service.Interfaces.IncidentComment
{
    using VideoOS.IM.Common.Dto.DtoModels.Implementations.IncidentComment;
    using VideoOS.IM.Common.Dto.DtoResponseObjectModels.IncidentComment;

    public interface IDtoIncidentCommentDAL : IDtoObjectDAL<DtoIncidentComment, DtoIncidentCommentResponse, DtoIncidentEvidenceListResponse> { }
}

namespace VideoOS.IM.Common.Service.Interfaces.IncidentActivityLog
{
    using VideoOS.IM.Common.Dto.DtoModels.Implementations.IncidentActivityLog;
    using VideoOS.IM.Common.Dto.DtoResponseObjectModels.IncidentActivityLog;

    public interface IDtoIncidentActivityLogDAL : IDtoObjectDAL<DtoIncidentActivityLog, DtoIncidentActivityLogResponse, DtoIncidentActivityLogListResponse> { }
}

namespace VideoOS.IM.Common.Service.Interfaces.GlobalSettings
{
    using VideoOS.IM.Common.Dto.DtoModels.Implementations.GlobalSettings;
    using VideoOS.IM.Common.Dto.DtoResponseObjectModels.GlobalSettings;

    /// <summary>
    /// The global settings manager works through this kind: GetList to find the configuration row,
    /// then Create or Update to write it.
    /// </summary>
    public interface IDtoGlobalSettingsDAL : IDtoObjectDAL<DtoGlobalSettings, DtoGlobalSettingsResponse, DtoGlobalSettingsListResponse> { }
}

namespace VideoOS.IM.Common.Service.Interfaces
{
    using VideoOS.IM.Common.Service.Interfaces.Incident;
    using VideoOS.IM.Common.Service.Interfaces.DraftSequence;
    using VideoOS.IM.Common.Service.Interfaces.DynamicalDataTypesAndOptions;
    using VideoOS.IM.Common.Service.Interfaces.IncidentCall;
    using VideoOS.IM.Common.Service.Interfaces.IncidentSequence;
    using VideoOS.IM.Common.Service.Interfaces.IncidentComment;
    using VideoOS.IM.Common.Service.Interfaces.IncidentActivityLog;
    using VideoOS.IM.Common.Service.Interfaces.GlobalSettings;

    /// <summary>Hands out one data-access service per record kind.</summary>
    public interface IDtoDAL
    {
        /// <summary>
        /// Each getter hands out the service for one record kind; in ADtoDAL it returns whatever
        /// was assigned to the matching property, which is null if nothing was set.
        /// </summary>
        IDtoIncidentDAL GetIncidentDAL();
        IDtoDraftSequenceDAL GetDraftSequenceDAL();
        IDtoDynamicalDataTypesAndOptionsDAL GetDynamicalDataTypesAndOptionsDAL();
        IDtoIncidentCallDAL GetIncidentCallDAL();
        IDtoIncidentSequenceDAL GetIncidentSequenceDAL();
        IDtoIncidentCommentDAL GetIncidentCommentDAL();
        IDtoIncidentActivityLogDAL GetIncidentActivityLogDAL();
        IDtoGlobalSettingsDAL GetGlobalSettingsDAL();
    }
}

namespace VideoOS.IM.Common.Service.Abstractions
{
    using VideoOS.IM.Common.Service.Interfaces.Incident;
    using VideoOS.IM.Common.Service.Interfaces.DraftSequence;
    using VideoOS.IM.Common.Service.Interfaces.DynamicalDataTypesAndOptions;
    using VideoOS.IM.Common.Service.Interfaces.IncidentCall;
    using VideoOS.IM.Common.Service.Interfaces.IncidentSequence;
    using VideoOS.IM.Common.Service.Interfaces.IncidentComment;
    using VideoOS.IM.Common.Service.Interfaces.IncidentActivityLog;
    using VideoOS.IM.Common.Service.Interfaces.GlobalSettings;
    using VideoOS.IM.Common.Dto.DtoModels.Interfaces.User;
    using VideoOS.IM.Common.Service.Common;
    using VideoOS.IM.Common.Service.Dal;
    using VideoOS.IM.Common.Service.Interfaces;

    /// <summary>Holds the per-kind services and the global settings manager of one data-access layer.</summary>
    public abstract class ADtoDAL : IDtoDAL
    {
        /// <summary>
        /// Public setters: a derived layer or its creator assigns the services, and nothing here
        /// checks that they are set.
        /// </summary>
        public IDtoIncidentDAL IncidentDALService { get; set; }
        public IDtoDraftSequenceDAL DraftSequenceDALService { get; set; }
        public IDtoDynamicalDataTypesAndOptionsDAL DynamicalDataTypesAndOptionsDALService { get; set; }
        public IDtoIncidentCallDAL IncidentCallDALService { get; set; }
        public IDtoIncidentSequenceDAL IncidentSequenceDALService { get; set; }
        public IDtoIncidentCommentDAL IncidentCommentDALService { get; set; }
        public IDtoIncidentActivityLogDAL IncidentActivityLogDALService { get; set; }
        public IDtoGlobalSettingsDAL GlobalSettingsDALService { get; set; }

        /// <summary>
        /// Virtual so a derived layer can supply a service another way; the settings manager is
        /// built from GetGlobalSettingsDAL, so overriding that getter changes which service the
        /// manager uses.
        /// </summary>
        public virtual IDtoIncidentDAL GetIncidentDAL() => IncidentDALService;
        public virtual IDtoDraftSequenceDAL GetDraftSequenceDAL() => DraftSequenceDALService;
        public virtual IDtoDynamicalDataTypesAndOptionsDAL GetDynamicalDataTypesAndOptionsDAL() => DynamicalDataTypesAndOptionsDALService;
        public virtual IDtoIncidentCallDAL GetIncidentCallDAL() => IncidentCallDALService;
        public virtual IDtoIncidentSequenceDAL GetIncidentSequenceDAL() => IncidentSequenceDALService;
        public virtual IDtoIncidentCommentDAL GetIncidentCommentDAL() => IncidentCommentDALService;
        public virtual IDtoIncidentActivityLogDAL GetIncidentActivityLogDAL() => IncidentActivityLogDALService;
        public virtual IDtoGlobalSettingsDAL GetGlobalSettingsDAL() => GlobalSettingsDALService;

        /// <summary>
        /// Null until InitializeGlobalSettingsManager, RefreshGlobalSettingsManager or
        /// SaveChangedGlobalSettingsToDb creates it.
        /// </summary>
        public IDtoGlobalSettingsManager GlobalSettingsManager { get; private set; }

        /// <summary>Creates the settings manager for this user over this layer's global settings service and loads the settings.</summary>
        protected void InitializeGlobalSettingsManager(IDtoCalbeviaUser user)
        {
            // Building the manager reads the settings at once, so the global settings service must
            // be assigned before this call, or the constructor throws ArgumentNullException.
            GlobalSettingsManager = new DtoGlobalSettingsManager(GetGlobalSettingsDAL(), user);
        }

        /// <summary>Reads the settings from the database again (a manager without a user is made on first use).</summary>
        public void RefreshGlobalSettingsManager()
        {
            // The first call only creates the manager, whose constructor already loads the
            // settings, so Refresh is not run a second time.
            if (GlobalSettingsManager == null)
            {
                // A manager made here has no user, so a later Save writes null modified-user
                // fields.
                GlobalSettingsManager = new DtoGlobalSettingsManager(GetGlobalSettingsDAL(), null);
                return;
            }
            GlobalSettingsManager.Refresh();
        }

        /// <summary>
        /// Persists the options through the manager; a DtoGlobalSettingsException from Save reaches
        /// the caller, and a null options does nothing.
        /// </summary>
        public void SaveChangedGlobalSettingsToDb(DtoGlobalSettingsManagerOptions options)
        {
            if (GlobalSettingsManager == null)
            {
                // Creating the manager here loads the settings first; Save then looks up the row
                // again before writing.
                GlobalSettingsManager = new DtoGlobalSettingsManager(GetGlobalSettingsDAL(), null);
            }
            GlobalSettingsManager.Save(options);
        }
    }
}
