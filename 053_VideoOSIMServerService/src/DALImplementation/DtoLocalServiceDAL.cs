/*
 * Builds the data-access facade from one connection string. The one-argument constructor creates a
 * single Entity Framework DAL and passes that same instance to every per-area Dto DAL service
 * exposed through the base class. The two-argument constructor first runs the one-argument
 * constructor and then null-checks the user. After that it calls InitializeGlobalSettingsManager,
 * so every service, including GlobalSettingsDALService, is already assigned when that call runs.
 */
using VideoOS.IM.Common.Dto.DtoModels.DataAccessLayer;
using VideoOS.IM.Common.Dto.DtoModels.Interfaces.User;
using VideoOS.IM.Common.Service.Abstractions;
using VideoOS.IM.Server.Repository.EntityFramework.DALImplementation;
using VideoOS.IM.Server.Service.Annotations;
using VideoOS.IM.Server.Service.DALImplementation.Incident;
using VideoOS.IM.Server.Service.DALImplementation.IncidentCall;
using VideoOS.Utilities.Validation;
using DraftSequence = VideoOS.IM.Server.Service.DALImplementation.DraftSequence;
using DynamicalDataTypesAndOptions = VideoOS.IM.Server.Service.DALImplementation.DynamicalDataTypesAndOptions;
using GlobalSettings = VideoOS.IM.Server.Service.DALImplementation.GlobalSettings;
using IncidentComment = VideoOS.IM.Server.Service.DALImplementation.IncidentComment;
using IncidentSequence = VideoOS.IM.Server.Service.DALImplementation.IncidentSequence;
using IncidentActivityLog = VideoOS.IM.Server.Service.DALImplementation.IncidentActivityLog;

namespace VideoOS.IM.Server.Service.DALImplementation
{
    public class DtoLocalServiceDAL : ADtoDAL
    {

        public DtoLocalServiceDAL([NotNull]string connectionString, [NotNull] IDtoCalbeviaUser dtoCalbeviaUser)
            : this(connectionString)
        {
            dtoCalbeviaUser.NullCheck();

            // Runs only after the chained constructor has assigned all eight services, so the
            // settings manager is initialized against a complete set of services.
            InitializeGlobalSettingsManager(dtoCalbeviaUser);
        }

        public DtoLocalServiceDAL([NotNull]string connectionString)
        {
            connectionString.NullCheck();

            // The eight services below all share this one EntityFrameworkDAL instance, so they all
            // talk to the same database through the same connection string.
            var efDal = new EntityFrameworkDAL(connectionString);

            IncidentDALService = new DtoIncidentDAL(efDal);
            DraftSequenceDALService = new DraftSequence.DtoDraftSequenceDAL(efDal);
            DynamicalDataTypesAndOptionsDALService = new DynamicalDataTypesAndOptions.DtoDynamicalDataTypesAndOptionsDAL(efDal);
            IncidentCallDALService = new DtoIncidentCallDAL(efDal);
            IncidentSequenceDALService = new IncidentSequence.DtoIncidentSequenceDAL(efDal);
            IncidentCommentDALService = new IncidentComment.DtoIncidentCommentDAL(efDal);
            IncidentActivityLogDALService = new IncidentActivityLog.DtoIncidentActivityLogDAL(efDal);
            GlobalSettingsDALService = new GlobalSettings.DtoGlobalSettingsDAL(efDal);
        }
    }
}
