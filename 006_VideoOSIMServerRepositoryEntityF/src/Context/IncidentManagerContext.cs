/*
 * Entity Framework 6 database context for incident data that, on each asynchronous save, stamps
 * audit fields and writes an activity-log row for changes to incidents and to their calls,
 * sequences and comments. SaveChangesAsync first sets created and modified times.
 * AddIncidentActivityLogInfo then reads the change tracker, turns the before and after property
 * values into JSON and queues new RepoIncidentActivityLog entities in the same save. After that
 * save, UpdateIncidentActivityLogInfoForInsertedActivityLogs revisits logs whose source entity was
 * added, because only then is its key known, and a second save stores them. The static
 * EnableGlobalIncidentDbTracker flag, shared by every instance, switches the logging off.
 */
namespace VideoOS.IM.Server.Repository.EntityFramework.Context
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.ModelConfiguration.Conventions;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    using Newtonsoft.Json;

    using VideoOS.IM.Common.GlobalDefinitions.Configuration;
    using VideoOS.IM.Server.Logger;
    using VideoOS.IM.Server.Repository.EntityFramework.Migrations;
    using VideoOS.IM.Server.RepositoryModel.Model.Abstractions.Common;
    using VideoOS.IM.Server.RepositoryModel.Model.Implementations.DraftSequence;
    using VideoOS.IM.Server.RepositoryModel.Model.Implementations.DynamicalDataTypesAndOptions;
    using VideoOS.IM.Server.RepositoryModel.Model.Implementations.GlobalSettings;
    using VideoOS.IM.Server.RepositoryModel.Model.Implementations.Incident;
    using VideoOS.IM.Server.RepositoryModel.Model.Implementations.IncidentActivityLog;
    using VideoOS.IM.Server.RepositoryModel.Model.Implementations.IncidentCall;
    using VideoOS.IM.Server.RepositoryModel.Model.Implementations.IncidentComment;
    using VideoOS.IM.Server.RepositoryModel.Model.Implementations.IncidentSequence;

    /// <summary>
    /// The log builders read this instance's ChangeTracker, so each save logs whatever is pending
    /// in this context at that moment.
    /// </summary>
    public class IncidentManagerContext : DbContext
    {
        /// <summary>
        /// Static, so one value governs every context instance in the process, and changing it from
        /// one thread affects saves already running on others. When false,
        /// AddIncidentActivityLogInfo returns an empty list and saves write no activity logs.
        /// </summary>
        public static bool EnableGlobalIncidentDbTracker { get; set; } = true;

        public DbSet<RepoDraftSequence> DraftSequence { get; set; }

        public DbSet<RepoDynamicalDataTypesAndOptions> DynamicalDataTypesAndOptions { get; set; }

        public DbSet<RepoIncident> Incidents { get; set; }
        
        public DbSet<RepoIncidentCall> IncidentCall { get; set; }

        public DbSet<RepoIncidentSequence> IncidentSequence { get; set; }

        public DbSet<RepoIncidentComment> IncidentComment { get; set; }

        /// <summary>
        /// The activity-log rows built during SaveChangesAsync are queued through this set and
        /// written by the same save.
        /// </summary>
        public DbSet<RepoIncidentActivityLog> IncidentActivityLog { get; set; }

        /// <summary>
        /// GetIncidentProperties reads this set for the extended-information configuration, so each
        /// logged entry issues a query against it.
        /// </summary>
        public DbSet<RepoGlobalSettings> GlobalSettings { get; set; }
        
        /// <summary>
        /// SetInitializer is static per context type, so this registers, for all
        /// IncidentManagerContext instances, an initializer that applies pending migrations from
        /// Configuration. Initialize(true) forces it to run now even if the database was already
        /// initialized in this app domain. useSuppliedContext: true makes the migration use this
        /// instance's connection rather than a default-constructed context.
        /// </summary>
        public void InitializeDatabase()
        {
            // Ref: https://msdn.microsoft.com/en-us/mt238269
            Database.SetInitializer(new MigrateDatabaseToLatestVersion<IncidentManagerContext, Configuration>(useSuppliedContext: true));
            Database.Initialize(true);
        }

        /// <summary>
        /// Without a connection argument the DbContext base falls back to its convention-based
        /// connection lookup for this context type.
        /// </summary>
        public IncidentManagerContext() : base()
        {
        }

        /// <summary>
        /// The DbContext base accepts either a full connection string or the name of one in the
        /// configuration file.
        /// </summary>
        public IncidentManagerContext(string inConnectionString)
            : base(inConnectionString)
        {
        }

        /// <summary>
        /// Table names follow the singular entity class names because the pluralizing convention is
        /// removed. The relationships below settle delete behavior: option rows and draft sequences
        /// never cascade, while deleting an incident cascades to its comments, calls, sequences and
        /// activity logs.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();

            // A sequence may exist without a draft sequence, and deleting a draft sequence is not
            // cascaded to its sequences.
            modelBuilder.Entity<RepoDraftSequence>().HasMany(o => o.SequenceList).WithOptional(o => o.DraftSequence).HasForeignKey(o => o.DraftSequenceId).WillCascadeOnDelete(false);

            // Seven optional foreign keys tie an incident to option rows as its type, status and
            // five categories. None of them cascade, so removing an option row never removes
            // incidents that use it.
            modelBuilder.Entity<RepoDynamicalDataTypesAndOptions>().HasMany(o => o.UsedInIncident_AsType).WithOptional(o => o.Type).HasForeignKey(o => o.TypeId).WillCascadeOnDelete(false);
            modelBuilder.Entity<RepoDynamicalDataTypesAndOptions>().HasMany(o => o.UsedInIncident_AsStatus).WithOptional(o => o.Status).HasForeignKey(o => o.StatusId).WillCascadeOnDelete(false);
            modelBuilder.Entity<RepoDynamicalDataTypesAndOptions>().HasMany(o => o.UsedInIncident_AsCategory1).WithOptional(o => o.Category1).HasForeignKey(o => o.Category1Id).WillCascadeOnDelete(false);
            modelBuilder.Entity<RepoDynamicalDataTypesAndOptions>().HasMany(o => o.UsedInIncident_AsCategory2).WithOptional(o => o.Category2).HasForeignKey(o => o.Category2Id).WillCascadeOnDelete(false);
            modelBuilder.Entity<RepoDynamicalDataTypesAndOptions>().HasMany(o => o.UsedInIncident_AsCategory3).WithOptional(o => o.Category3).HasForeignKey(o => o.Category3Id).WillCascadeOnDelete(false);
            modelBuilder.Entity<RepoDynamicalDataTypesAndOptions>().HasMany(o => o.UsedInIncident_AsCategory4).WithOptional(o => o.Category4).HasForeignKey(o => o.Category4Id).WillCascadeOnDelete(false);
            modelBuilder.Entity<RepoDynamicalDataTypesAndOptions>().HasMany(o => o.UsedInIncident_AsCategory5).WithOptional(o => o.Category5).HasForeignKey(o => o.Category5Id).WillCascadeOnDelete(false);

            // Comments, calls and activity logs require an incident, and all four child
            // collections cascade on delete. This is why AddIncidentActivityLogInfo writes no logs
            // in a save that deletes an incident.
            modelBuilder.Entity<RepoIncident>().HasMany(o => o.IncidentCommentsList).WithRequired(o => o.Incident).HasForeignKey(o => o.IncidentId).WillCascadeOnDelete(true);
            modelBuilder.Entity<RepoIncident>().HasMany(o => o.IncidentCallsList).WithRequired(o => o.Incident).HasForeignKey(o => o.IncidentId).WillCascadeOnDelete(true);
            // Sequences are optional on the incident side but still cascade when their incident is
            // deleted. Sequences with a null IncidentId are unaffected.
            modelBuilder.Entity<RepoIncident>().HasMany(o => o.SequencesList).WithOptional(o => o.Incident).HasForeignKey(o => o.IncidentId).WillCascadeOnDelete(true);
            modelBuilder.Entity<RepoIncident>().HasMany(o => o.ActivityLogsList).WithRequired(o => o.Incident).HasForeignKey(o => o.IncidentId).WillCascadeOnDelete(true);
        }

        /// <summary>
        /// The order of steps matters. Stamps must be set before logs are built so that the logged
        /// values include them, and logs must be queued before the base save so that they are
        /// written by it. The returned count comes from the first save only; rows touched by the
        /// second pass are not counted.
        /// </summary>
        public override async Task<int> SaveChangesAsync(CancellationToken cancellationToken)
        {
            AddCreatedModifiedInfo();
            var addedActivityLogs = AddIncidentActivityLogInfo();
            int toRet = await base.SaveChangesAsync(cancellationToken).ConfigureAwait(false);

            // The second save runs only when at least one log came from an added entity with a
            // retained state entry. If the update step throws internally it returns false, and no
            // second save happens.
            if (addedActivityLogs != null && addedActivityLogs.Any() && UpdateIncidentActivityLogInfoForInsertedActivityLogs(addedActivityLogs))
            {
                // One more pass for the inserted activity logs, the ones added have now the id of the inserted entity and we can update some of the fields like Added entity id, description etc
                await base.SaveChangesAsync(cancellationToken).ConfigureAwait(false);
            }
            
            return toRet;
        }

        /// <summary>
        /// These are cached predicates over change-tracker entries. IsRepoIncident tests
        /// IsAssignableFrom on the entity type and on its base type, so it matches RepoIncident,
        /// its subclasses and proxies derived from them.
        /// </summary>
        private static Func<DbEntityEntry, bool> IsAddedOrUpdated = d => d.State == EntityState.Added || d.State == EntityState.Modified;
        private static Func<DbEntityEntry, bool> IsDeleted = d => d.State == EntityState.Deleted;
        private static Func<DbEntityEntry, bool> IsRepoIncident = d => typeof(RepoIncident).IsAssignableFrom(d.Entity.GetType()) || typeof(RepoIncident).IsAssignableFrom(d.Entity.GetType().BaseType);
        private static Func<DbEntityEntry, bool> IsRepoIncidentDeleted = d => IsDeleted(d) && IsRepoIncident(d);

        /// <summary>
        /// Every added or modified ARepoBaseEntity gets TimeModified. Added ones also get
        /// TimeCreated, and when their creator id or name is blank, the modifier's value is copied
        /// in. For example, an added comment with ModifiedUserId set and CreatedUserId empty is
        /// saved with both ids equal. The two times read UtcNow separately, so they can differ
        /// slightly.
        /// </summary>
        private void AddCreatedModifiedInfo()
        {
            // Add timestamps for all entities that uses the ARepoBaseEntity
            // IE all ARepoBaseEntities
            foreach (var entry in ChangeTracker.Entries().Where(x => x.Entity is ARepoBaseEntity && ( x.State == EntityState.Added || x.State == EntityState.Modified)))
            {
                if (entry.State == EntityState.Added)
                {
                    ((ARepoBaseEntity)entry.Entity).TimeCreated = DateTime.UtcNow;
                    if (string.IsNullOrWhiteSpace(((ARepoBaseEntity)entry.Entity).CreatedUserId))
                    {
                        ((ARepoBaseEntity)entry.Entity).CreatedUserId = ((ARepoBaseEntity)entry.Entity).ModifiedUserId;
                    }

                    if (string.IsNullOrWhiteSpace(((ARepoBaseEntity)entry.Entity).CreatedUserName))
                    {
                        ((ARepoBaseEntity)entry.Entity).CreatedUserName = ((ARepoBaseEntity)entry.Entity).ModifiedUserName;
                    }
                }

                ((ARepoBaseEntity)entry.Entity).TimeModified = DateTime.UtcNow;
            }
        }

        /// <summary>
        /// Builds one RepoIncidentActivityLog per tracked incident, call, sequence or comment whose
        /// incident id is known, adds each to IncidentActivityLog and returns them for the
        /// post-save pass. Entities of other types get no log. Exceptions are logged rather than
        /// thrown, so logging never stops the save itself, but the returned list may be partial.
        /// </summary>
        private List<RepoIncidentActivityLog> AddIncidentActivityLogInfo()
        {
            List <RepoIncidentActivityLog> toRet = new List<RepoIncidentActivityLog>();
            try
            {
                // When the flag is off, the empty list is returned and nothing is queued, so the
                // caller also skips the second save.
                if (EnableGlobalIncidentDbTracker)
                {
                    // First fetch a list before aquiring the ennumerator for the entries
                    List<DbEntityEntry> dbList = ChangeTracker.Entries().ToList();

                    // A deleted incident anywhere in the batch suppresses every log for this save,
                    // including logs for unrelated changes. Logs for its children would otherwise
                    // point at an incident that the cascade removes.
                    if (dbList.Any(IsRepoIncidentDeleted))
                    {
                        return toRet;
                    }

                    // The early return above rules out deleted incidents, so the second clause
                    // holds for each remaining entry. Unchanged entries are therefore kept too and
                    // go on to the type checks.
                    var getAddedModifiedItems = dbList.Where(o => IsAddedOrUpdated(o) || !IsRepoIncidentDeleted(o)).ToList();
                    if (getAddedModifiedItems.Any())
                    {
                        foreach (var item in getAddedModifiedItems)
                        {
                            if (item != null)
                            {
                                long? incidentId = null;
                                RepoIncident incident = null;
                                RepoIncidentCall incidentCall = null;
                                RepoIncidentSequence incidentSeq = null;
                                RepoIncidentComment incidentComment = null;

                                bool validType = false;
                                // Each check accepts the exact type or a direct subclass, such as
                                // a change-tracking proxy. An entity can match only one of the
                                // four checks.
                                if (item?.Entity != null && (typeof(RepoIncident) == item.Entity.GetType() || typeof(RepoIncident) == item.Entity.GetType()?.BaseType))
                                {
                                    incident = item.Entity as RepoIncident;
                                    if (incident != null)
                                    {
                                        incidentId = incident.Id;
                                        validType = true;
                                    }
                                }

                                if (item?.Entity != null && (typeof(RepoIncidentCall) == item.Entity.GetType() || typeof(RepoIncidentCall) == item.Entity.GetType()?.BaseType))
                                {
                                    incidentCall = item.Entity as RepoIncidentCall;
                                    if (incidentCall != null)
                                    {
                                        incidentId = incidentCall.IncidentId;
                                        validType = true;
                                    }
                                }

                                if (item?.Entity != null && (typeof(RepoIncidentSequence) == item.Entity.GetType() || typeof(RepoIncidentSequence) == item.Entity.GetType()?.BaseType))
                                {
                                    incidentSeq = item.Entity as RepoIncidentSequence;
                                    if (incidentSeq != null)
                                    {
                                        // A sequence without an IncidentId borrows the Id of the
                                        // first RepoIncident in the change tracker, whatever that
                                        // incident's state. With no tracked incident, the sequence
                                        // gets no log.
                                        incidentId = incidentSeq.IncidentId ?? GetRelatedIncident()?.Id;
                                        validType = true;
                                    }
                                }

                                if (item?.Entity != null && (typeof(RepoIncidentComment) == item.Entity.GetType() || typeof(RepoIncidentComment) == item.Entity.GetType()?.BaseType))
                                {
                                    incidentComment = item.Entity as RepoIncidentComment;
                                    if (incidentComment != null)
                                    {
                                        incidentId = incidentComment.IncidentId;
                                        validType = true;
                                    }
                                }

                                // Entries of a matching type whose incident id is still null are
                                // skipped without a log.
                                if (validType && incidentId != null)
                                {
                                    // The state entry is kept on the log so that the post-save
                                    // pass can read the key the database assigns to an added
                                    // entity. An exception here ends the whole loop through the
                                    // outer catch, but logs already collected are still queued
                                    // below.
                                    ObjectStateEntry objectStateEntry = ((IObjectContextAdapter)this).ObjectContext.ObjectStateManager.GetObjectStateEntry(item.Entity);

                                    // SystemString starts as the regular operator action and is
                                    // replaced below only for ARepoBaseEntity sources. Description
                                    // stays empty unless the key writer returns text. EntityType
                                    // goes through GetObjectType, so a proxy is recorded under its
                                    // entity type name.
                                    RepoIncidentActivityLog incidentActivityLog = new RepoIncidentActivityLog()
                                    {
                                        Description = "",
                                        EntityId = ConvertEntityKeyToString(objectStateEntry.EntityKey),
                                        EntityType = ObjectContext.GetObjectType(item.Entity.GetType()).ToString(),
                                        TimeCreated = DateTime.UtcNow,
                                        TimeModified = DateTime.UtcNow,
                                        TimeOfActivityLog = DateTime.UtcNow,
                                        IncidentId = incidentId.Value,
                                        SystemString = "{regular-action}, {for-operators}",
                                    };

                                    // The tmpNoDbTracker_ fields carry the source entity, its
                                    // state and its state entry to
                                    // UpdateIncidentActivityLogInfoForInsertedActivityLogs;
                                    // without them that pass skips the log. The log's user ids and
                                    // names all come from the source's modifier fields.
                                    ARepoBaseEntity baseEntity = item.Entity as ARepoBaseEntity;
                                    if (baseEntity != null)
                                    {
                                        incidentActivityLog.tmpNoDbTracker_entityState = item.State;
                                        incidentActivityLog.tmpNoDbTracker_originalBaseObjectStateEntry = objectStateEntry;
                                        incidentActivityLog.tmpNoDbTracker_originalBaseEntity = baseEntity;
                                        incidentActivityLog.CreatedUserId = baseEntity.ModifiedUserId;
                                        incidentActivityLog.ModifiedUserId = baseEntity.ModifiedUserId;
                                        incidentActivityLog.CreatedUserName = baseEntity.ModifiedUserName;
                                        incidentActivityLog.ModifiedUserName = baseEntity.ModifiedUserName;
                                        incidentActivityLog.FlagNoDb_UserOpenedIncident = baseEntity.FlagNoDb_UserOpenedIncident;
                                        incidentActivityLog.FlagNoDb_ResavingUpdateingInSingleActivityLogNoNewOperatorActivityLog = baseEntity.FlagNoDb_ResavingUpdateingInSingleActivityLogNoNewOperatorActivityLog;
                                        // The two flags choose the SystemString. If the re-save
                                        // flag is set, with or without the opened flag, the log is
                                        // for super admins. If only the opened flag is set, it is
                                        // an operator open-view action. If neither is set, the
                                        // default above stays.
                                        if (incidentActivityLog.FlagNoDb_UserOpenedIncident && incidentActivityLog.FlagNoDb_ResavingUpdateingInSingleActivityLogNoNewOperatorActivityLog)
                                        {
                                            // impossible state - testing for a new un-logged "header field" and the user hasn't opened the incident for the changes
                                            incidentActivityLog.SystemString = "{open-view-action}, {for-system-super-admin}";
                                        }
                                        else if(!incidentActivityLog.FlagNoDb_UserOpenedIncident && incidentActivityLog.FlagNoDb_ResavingUpdateingInSingleActivityLogNoNewOperatorActivityLog)
                                        {
                                            // Handles admins and non-users re-saving detail item that is not covered by an activity log -> Incident header, not user opened incident and not saving child entity
                                            incidentActivityLog.SystemString = "{re-save-action}, {for-system-super-admin}";
                                        }
                                        else if (incidentActivityLog.FlagNoDb_UserOpenedIncident && !incidentActivityLog.FlagNoDb_ResavingUpdateingInSingleActivityLogNoNewOperatorActivityLog)
                                        {
                                            // incident notes, calls etc, user normal opened
                                            incidentActivityLog.SystemString = "{open-view-action}, {for-operators}";
                                        }
                                    }

                                    // currentValuesDict receives the values from before the change
                                    // and originalValuesDict the values after it; they end up in
                                    // JsonOldValues and JsonNewValues respectively.
                                    Dictionary<string, object> currentValuesDict = new Dictionary<string, object>();
                                    Dictionary<string, object> originalValuesDict = new Dictionary<string, object>();

                                    // Any other state, such as Unchanged, leaves both dictionaries
                                    // empty, so the log stores "{}" for both old and new values.
                                    switch (item.State)
                                    {
                                        // Only properties whose original and current values differ
                                        // under object.Equals are recorded. For example, an
                                        // incident whose StatusId goes from 3 to 5 yields old
                                        // {"StatusId":3} and new {"StatusId":5}, normally
                                        // alongside TimeModified, which AddCreatedModifiedInfo has
                                        // just changed.
                                        case System.Data.Entity.EntityState.Modified:
                                            var entityModified = item.Entity;
                                            var currentPropertyValuesModified = this.Entry(entityModified).OriginalValues;
                                            var updatedPropertyValuesModified = this.Entry(entityModified).CurrentValues;

                                            foreach (var propertyName in currentPropertyValuesModified.PropertyNames)
                                            {
                                                var originalValueM = currentPropertyValuesModified[propertyName];
                                                var updatedValueM = updatedPropertyValuesModified[propertyName];

                                                if (!object.Equals(originalValueM, updatedValueM))
                                                {
                                                    currentValuesDict.Add(propertyName, originalValueM);
                                                    originalValuesDict.Add(propertyName, updatedValueM);
                                                }
                                            }

                                            break;

                                        // An added entity has no before-state. Every current
                                        // property, including the fresh stamps and the key as it
                                        // stands before the save, goes into the new values only.
                                        case System.Data.Entity.EntityState.Added:
                                            var entityAdded = item.Entity;
                                            var updatedPropertyValuesAdded = this.Entry(entityAdded).CurrentValues;

                                            foreach (var propertyName in updatedPropertyValuesAdded.PropertyNames)
                                            {
                                                var updatedValueM = updatedPropertyValuesAdded[propertyName];
                                                originalValuesDict.Add(propertyName, updatedValueM);
                                            }

                                            break;

                                        // A deleted call, comment or sequence records all its
                                        // original values as old values. Deleted incidents never
                                        // reach this case because of the early return.
                                        case System.Data.Entity.EntityState.Deleted:
                                            var entityDeleted = item.Entity;
                                            var currentPropertyValuesDeleted = this.Entry(entityDeleted).OriginalValues;

                                            foreach (var propertyName in currentPropertyValuesDeleted.PropertyNames)
                                            {
                                                var originalValueM = currentPropertyValuesDeleted[propertyName];
                                                currentValuesDict.Add(propertyName, originalValueM);
                                            }

                                            break;
                                    }

                                    var currentValueJson = JsonConvert.SerializeObject(currentValuesDict);
                                    var originalValueJson = JsonConvert.SerializeObject(originalValuesDict);
                                    string changeTypeString = "";

                                    if (incident != null
                                        && currentValuesDict?.Count > 0
                                        && originalValuesDict?.Count > 0)
                                    {
                                        List<string> mainPropsList = new List<string>() { "Id","User", "Type", "TypeId", "Status", "StatusId", "Start", "End" };
                                        List<string> extendedPropsList = new List<string>() { "Category1", "Action", "Category3", "Category4", "Category5", "Category1Id", "ActionId", "Category3Id", "Category4Id", "Category5Id", "ExtPropLong1", "ExtPropLong2", "ExtPropLong3", "ExtPropString1", "ExtPropString2", "ExtPropString3", "ExtPropBool1", "ExtPropBool2", "ExtPropBool3", "ExtPropDecimal1", "ExtPropDecimal2", "ExtPropDecimal3", "ExtPropDateTime1", "ExtPropDateTime2", "ExtPropDateTime3" };

                                        if (currentValuesDict.Keys.Any(o => mainPropsList.Any(o2 => o.Equals(o2, StringComparison.InvariantCultureIgnoreCase))))
                                        {
                                            changeTypeString += " main details";
                                        }

                                        if (currentValuesDict.Keys.Any(o => extendedPropsList.Any(o2 => o.Equals(o2, StringComparison.InvariantCultureIgnoreCase))))
                                        {
                                            if (string.IsNullOrWhiteSpace(changeTypeString))
                                            {
                                                changeTypeString += " extended information";
                                            }
                                            else
                                            {
                                                changeTypeString += " and extended information";
                                            }
                                        }
                                    }

                                    incidentActivityLog.JsonOldValues = currentValueJson;
                                    incidentActivityLog.JsonNewValues = originalValueJson;
                                    
                                    try
                                    {
                                        // The configuration is read from the database for each
                                        // logged entry. Together with the dbList snapshot, it lets
                                        // ActivityLogKeyWriter compose the description.
                                        IncidentProperties incidentProperties = GetIncidentProperties();

                                        var textIncidentAction = new ActivityLogKeyWriter(incidentActivityLog, dbList, incidentProperties).GetDescription();
                                        if (!string.IsNullOrEmpty(textIncidentAction))
                                        {
                                            incidentActivityLog.Description = textIncidentAction;
                                        }

                                        toRet.Add(incidentActivityLog);
                                    }
                                    catch (ArgumentException ex)
                                    {
                                        LoggerProvider.Instance.Logger.LogError($"Error while logging activity: {ex}", incidentActivityLog);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LoggerProvider.Instance.Logger.LogError($"Error while logging activity: {e}");
            }

            try
            {
                // Adding to the set only queues the logs; the base save that follows in
                // SaveChangesAsync writes them. The list is returned even if an Add throws, so the
                // caller still revisits every log that was built.
                if (toRet.Any())
                {
                    foreach (var item in toRet)
                    {
                        if (item != null)
                        {
                            this.IncidentActivityLog.Add(item);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LoggerProvider.Instance.Logger.LogError($"Error while logging activity: {e}");
            }

            return toRet;
        }

        /// <summary>
        /// For logs whose source entity was added, rebuilds EntityId from the retained state entry,
        /// whose key the first save has made permanent. It also recomputes Description against a
        /// fresh change-tracker snapshot. Returns true when at least one log qualified, and false
        /// for null or empty input or when the outer block throws; the caller saves again only on
        /// true.
        /// </summary>
        private bool UpdateIncidentActivityLogInfoForInsertedActivityLogs(List<RepoIncidentActivityLog> inActivityLogs)
        {
            try
            {
                bool changed = false;
                if (inActivityLogs != null && inActivityLogs.Any())
                {
                    // description - need new object state entry for all loaded items
                    foreach (var item in inActivityLogs)
                    {
                        if (item != null)
                        {
                            try
                            {
                                // Only logs from added ARepoBaseEntity sources carry a state
                                // entry. Logs from modified or deleted sources already had a real
                                // key and stay as first written.
                                if (item.tmpNoDbTracker_entityState == EntityState.Added && item.tmpNoDbTracker_originalBaseObjectStateEntry != null)
                                {
                                    // changed is set before the rebuild, so a failure later for
                                    // this log still triggers the second save with whatever fields
                                    // were updated.
                                    changed = true;

                                    var objectStateEntry = item.tmpNoDbTracker_originalBaseObjectStateEntry;

                                    item.EntityId = ConvertEntityKeyToString(objectStateEntry.EntityKey);

                                    RepoIncidentActivityLog incidentActivityLog = item;
                                    try
                                    {
                                        IncidentProperties incidentProperties = GetIncidentProperties();

                                        // A new snapshot is taken because the first save has
                                        // changed the tracked entries' states since dbList was
                                        // captured.
                                        var textIncidentAction = new ActivityLogKeyWriter(incidentActivityLog, ChangeTracker.Entries().ToList(), incidentProperties).GetDescription();
                                        if (!string.IsNullOrEmpty(textIncidentAction))
                                        {
                                            incidentActivityLog.Description = textIncidentAction;
                                        }
                                    }
                                    catch (ArgumentException ex)
                                    {
                                        LoggerProvider.Instance.Logger.LogError($"Error while logging activity: {ex}", incidentActivityLog);
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                LoggerProvider.Instance.Logger.LogError($"Error while updating log activity: {e}");
                            }
                        }
                    }
                }
                return changed;
            }
            catch (Exception e)
            {
                LoggerProvider.Instance.Logger.LogError($"Error while updating log activity: {e}");
            }

            return false;
        }
        
        /// <summary>
        /// Formats each key member as "name: value", joined by a comma and a space. For example, a
        /// key with Id 42 gives "Id: 42", and a composite key with A 1 and B 2 gives "A: 1, B: 2".
        /// A null key, or one without key values, yields an empty string; this is what an added
        /// entity's temporary key gives before its first save.
        /// </summary>
        private string ConvertEntityKeyToString(System.Data.Entity.Core.EntityKey inEk)
        {
            if (inEk != null && inEk.EntityKeyValues != null && inEk.EntityKeyValues.Length != 0)
            {
                return string.Join(", ", inEk.EntityKeyValues.Where(x => x != null).Select(x => string.Format("{0}: {1}", x.Key, x.Value)));
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns a default IncidentProperties when no GlobalSettings row has the
        /// extended-information identifier. Otherwise it deserializes that row's ValueJSon and
        /// calls ReplacePropsWithObjectsFromList on the result. ValueJSon that deserializes to null
        /// makes this method return null.
        /// </summary>
        private IncidentProperties GetIncidentProperties()
        {
            IncidentProperties incidentProperties = new IncidentProperties();

            var incidentExtendedInfoConfig = GlobalSettings.FirstOrDefault(o => o.GlobalSettingsIndentificator == "{incidentManager-incident-extendedInformationConfiguration}");
            if (incidentExtendedInfoConfig != null)
            {
                incidentProperties = JsonConvert.DeserializeObject<IncidentProperties>(incidentExtendedInfoConfig.ValueJSon);
                if (incidentProperties != null)
                {
                    incidentProperties.ReplacePropsWithObjectsFromList();
                }
            }

            return incidentProperties;
        }

        /// <summary>
        /// Returns the first tracked RepoIncident in any state, or null when none is tracked. With
        /// several tracked incidents, the choice follows change-tracker order.
        /// </summary>
        private RepoIncident GetRelatedIncident()
        {
            return ChangeTracker.Entries().Select(x => x.Entity).OfType<RepoIncident>().FirstOrDefault();
        }
    }
}
