/*
 * Builds one IncidentManagerContext from a connection string and hands that same context to each
 * per-entity DAL service it creates, so all eight services share one change tracker. Callers work
 * through the services and then call SaveChangesAsync to write pending changes. A failed save
 * comes back as a response with Success false and Value -1 instead of as an exception.
 * UpdateObjectPropertiesFromDbAsync reloads a tracked entity's values from the database, logging
 * any error and swallowing it.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using VideoOS.IM.Server.Logger;
using VideoOS.IM.Server.Repository.Abstractions;
using VideoOS.IM.Server.Repository.EntityFramework.Context;
using VideoOS.IM.Server.Repository.EntityFramework.DALImplementation.DraftSequence;
using VideoOS.IM.Server.Repository.EntityFramework.DALImplementation.GlobalSettings;
using VideoOS.IM.Server.Repository.EntityFramework.DALImplementation.Incident;
using VideoOS.IM.Server.Repository.EntityFramework.DALImplementation.IncidentActivityLog;
using VideoOS.IM.Server.Repository.EntityFramework.DALImplementation.IncidentCall;
using VideoOS.IM.Server.Repository.EntityFramework.DALImplementation.IncidentComment;
using VideoOS.IM.Server.Repository.EntityFramework.DALImplementation.IncidentSequence;
using VideoOS.IM.Server.Repository.Interfaces.Common;
using VideoOS.IM.Server.Repository.Interfaces.GlobalSettings;
using VideoOS.IM.Server.Repository.Interfaces.Incident;
using VideoOS.IM.Server.Repository.Interfaces.IncidentActivityLog;
using VideoOS.IM.Server.Repository.Interfaces.IncidentCall;
using VideoOS.IM.Server.Repository.Interfaces.IncidentComment;
using VideoOS.IM.Server.Repository.Interfaces.IncidentSequence;
using VideoOS.IM.Server.RepositoryModel.Model.Abstractions.Common;
using VideoOS.IM.Server.RepositoryModel.ResponseObjectModels.Common;
using VideoOS.IM.Server.Repository.Interfaces.DraftSequence;
using VideoOS.IM.Server.Repository.Interfaces.DynamicalDataTypesAndOptions;
using VideoOS.IM.Server.Repository.EntityFramework.DALImplementation.DynamicalDataTypesAndOptions;

namespace VideoOS.IM.Server.Repository.EntityFramework.DALImplementation
{
    public class EntityFrameworkDAL : ARepositoryDAL
    {
        /// <summary>
        /// Shared by the services set in the constructor; assigning a new context here later does
        /// not reach them, because they were given the earlier instance.
        /// </summary>
        public IncidentManagerContext db { get; set; }

        public EntityFrameworkDAL(string inConnectionString)
        {
            db = new IncidentManagerContext(inConnectionString);
            
            // Each service receives the same context, so an entity attached through one service is
            // visible to the others and to SaveChangesAsync below.
            IncidentDALService = new RepositoryIncidentDAL(db);
            DraftSequenceDALService = new RepositoryDraftSequenceDAL(db);
            DynamicalDataTypesAndOptionsDALService = new RepositoryDynamicalDataTypesAndOptionsDAL(db);
            IncidentCallDALService = new RepositoryIncidentCallDAL(db);
            IncidentSequenceDALService = new RepositoryIncidentSequenceDAL(db);
            IncidentCommentDALService = new RepositoryIncidentCommentDAL(db);
            IncidentActivityLogDALService = new RepositoryIncidentActivityLogDAL(db);
            GlobalSettingsDALService = new RepositoryGlobalSettingsDAL(db);
            
        }

        public override async Task<RepositoryResponseBase<int>> SaveChangesAsync(CancellationToken cancellationToken)
        {
            RepositoryResponseBase<int> toRet = new RepositoryResponseBase<int>();
            try
            {
                // Entity Framework returns the number of state entries written, and that count
                // becomes Value.
                int retInt = await db.SaveChangesAsync(cancellationToken).ConfigureAwait(false);
                toRet.Success = true;
                toRet.Value = retInt;
            }
            catch (Exception toCatch)
            {
                toRet.Success = false;
                // -1 marks failure, so callers can tell it apart from 0, which is a successful
                // save with nothing pending.
                toRet.Value = -1;
                LoggerProvider.Instance.Logger.LogError(String.Format("Error while saving changes to DB: {0}", toCatch));
            }

            return toRet;
        }

        /// <summary>
        /// Returns nothing and does not rethrow, so a caller cannot tell from the result whether
        /// the reload happened.
        /// </summary>
        public override async Task UpdateObjectPropertiesFromDbAsync(ARepoBaseEntity inObject, CancellationToken cancellationToken)
        {
            try
            {
                // Reload overwrites the object's current values with the database values and
                // discards unsaved edits to it; if the object is not tracked by this context the
                // call fails, and the error is only logged.
                await db.Entry(inObject).ReloadAsync(cancellationToken).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                LoggerProvider.Instance.Logger.LogError(String.Format("Error while reloading object from DB: {0}", ex));
            }
        }
    }
}
