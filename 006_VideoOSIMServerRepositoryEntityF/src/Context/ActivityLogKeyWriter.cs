/*
 * Turns one incident activity log record into a JSON description that a client can localize. The
 * constructor classifies the record twice: first its EntityType string becomes an entity kind,
 * then its tracked entity state becomes an action, and that second step depends on the first. An
 * action of Unknown is rejected. GetDescription then builds a key from the prefix, kind and
 * action, and adds parameters taken from the matching change-tracker entry. For an edited incident
 * it also adds child entries that compare the current incident with one rebuilt from the entry's
 * original values, and the result is serialized with Json.NET.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Linq;
using Newtonsoft.Json;
using VideoOS.IM.Common.GlobalDefinitions.Configuration;
using VideoOS.IM.Common.GlobalDefinitions.Localization;
using VideoOS.IM.Common.GlobalDefinitions.Utilities;
using VideoOS.IM.Server.RepositoryModel.Annotations;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.Incident;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.IncidentActivityLog;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.IncidentCall;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.IncidentComment;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.IncidentSequence;
using VideoOS.IM.Server.RepositoryModel.Model.Interfaces.Common;
using VideoOS.Utilities.Validation;

namespace VideoOS.IM.Server.Repository.EntityFramework.Context
{
    internal sealed class ActivityLogKeyWriter
    {
        /// <summary>
        /// Shared first part of every key built by GetKey, formed by appending "ActivityLog" to the
        /// common translation prefix.
        /// </summary>
        private static readonly string LogEntryToLocalizePrefix = string.Concat(Constants.Translations.TranslationPrefix, "ActivityLog");
        
        /// <summary>
        /// Source of EntityType, tmpNoDbTracker_entityState and FlagNoDb_UserOpenedIncident, which
        /// together decide the kind and the action.
        /// </summary>
        private readonly RepoIncidentActivityLog _activityLog;
        /// <summary>
        /// Change-tracker entries searched by runtime type to find the entity object behind the log
        /// record; the first match in enumeration order is used.
        /// </summary>
        private readonly IEnumerable<DbEntityEntry> _entities;

        /// <summary>
        /// Computed once in the constructor, and the field is readonly, so each writer describes
        /// exactly one kind and action pair.
        /// </summary>
        private readonly EntityLogTypeEnum _entityLogType;
        private readonly EntityLogActionEnum _entityLogAction;

        /// <summary>
        /// Assigned to both the current and the rebuilt incident before they are compared for an
        /// edited incident.
        /// </summary>
        private readonly IncidentProperties _incidentProperties;


        /// <summary>
        /// Member names appear as text in the key, so renaming a member changes the key that gets
        /// localized.
        /// </summary>
        internal enum EntityLogTypeEnum
        {
            Unknown,
            Call,
            Comment,
            Incident,
            Sequence,
        }

        /// <summary>
        /// Member names are also part of the key text, so a rename alters the key.
        /// </summary>
        internal enum EntityLogActionEnum
        {
            Unknown,
            Created,
            Edited,
            Deleted,
            NewLine,
            Opened,
            Printed,
            SentToExport,
            Added,
            Removed
        }

        public ActivityLogKeyWriter([NotNull] RepoIncidentActivityLog repoIncidentActivityLog, [NotNull] List<DbEntityEntry> entities, [NotNull] IncidentProperties incidentProperties)
        {
            repoIncidentActivityLog.NullCheck(nameof(repoIncidentActivityLog));
            entities.NullCheck(nameof(entities));
            incidentProperties.NullCheck(nameof(incidentProperties));
            
            _activityLog = repoIncidentActivityLog;
            _entities = entities;
            _incidentProperties = incidentProperties;

            // Must run before GetEntityActionEnum, which reads _entityLogType to choose between
            // Added and Created, Opened and Edited, Removed and Deleted.
            _entityLogType = GetEntityLogTypeEnum();
            _entityLogAction = GetEntityActionEnum();

            // An Unknown kind alone does not throw: a record of an unmatched type in the Added
            // state still yields a key ending in "_Unknown_Created".
            if (_entityLogAction == EntityLogActionEnum.Unknown)
            {
                throw new ArgumentException($@"Entity action cannot be logged: {_entityLogType}: {_entityLogAction}", _activityLog.tmpNoDbTracker_entityState.ToString());
            }
        }

        public string GetDescription()
        {
            return JsonConvert.SerializeObject(GetDescriptionWrapper());
        }

        private LocalizableDescriptionWrapper GetDescriptionWrapper()
        {
            return new LocalizableDescriptionWrapper(GetKey(), GetParameters(), GetMultilineWrapperCollection());
        }

        /// <summary>
        /// For example, a deleted sequence gives the prefix followed by "_Sequence_Removed".
        /// </summary>
        private string GetKey()
        {
            return $@"{LogEntryToLocalizePrefix}_{_entityLogType}_{_entityLogAction}";
        }

        private EntityLogTypeEnum GetEntityLogTypeEnum()
        {
            // GetObjectType maps a proxy type to its entity type, and Type.ToString gives the full
            // type name, so EntityType must hold that full name to match.
            var incidentTypeName = ObjectContext.GetObjectType(typeof(RepoIncident)).ToString();
            var callTypeName = ObjectContext.GetObjectType(typeof(RepoIncidentCall)).ToString();
            var sequenceTypeName = ObjectContext.GetObjectType(typeof(RepoIncidentSequence)).ToString();
            var commentTypeName = ObjectContext.GetObjectType(typeof(RepoIncidentComment)).ToString();

            // Checks run in a fixed order and the first match wins; a string that matches none
            // gives Unknown.
            if (_activityLog.EntityType == incidentTypeName)
            {
                return EntityLogTypeEnum.Incident;
            }
            if (_activityLog.EntityType == callTypeName)
            {
                return EntityLogTypeEnum.Call;
            }
            if (_activityLog.EntityType == sequenceTypeName)
            {
                return EntityLogTypeEnum.Sequence;
            }
            if (_activityLog.EntityType == commentTypeName)
            {
                return EntityLogTypeEnum.Comment;
            }
            return EntityLogTypeEnum.Unknown;
        }

        private EntityLogActionEnum GetEntityActionEnum()
        {
            // States are compared by their string forms, so any state other than the four tested,
            // such as Detached, falls through to Unknown.
            var entityState = _activityLog.tmpNoDbTracker_entityState.ToString();

            if (entityState == EntityState.Added.ToString())
            {
                if (_entityLogType == EntityLogTypeEnum.Sequence)
                {
                    return EntityLogActionEnum.Added;
                }
                return EntityLogActionEnum.Created;
            }
            if (entityState == EntityState.Modified.ToString())
            {
                // Only an explicit true flag turns an incident modification into Opened; otherwise
                // it is Edited.
                if (_entityLogType == EntityLogTypeEnum.Incident && _activityLog.FlagNoDb_UserOpenedIncident == true)
                {
                    return EntityLogActionEnum.Opened;
                }
                if (_entityLogType == EntityLogTypeEnum.Sequence)
                {
                    // A modified sequence whose IncidentId differs from its original value is
                    // reported as Added, because it has been attached to another incident; static
                    // Equals compares the boxed values and accepts nulls.
                    var sequence = GetDbEntryEntityByBaseType<RepoIncidentSequence>();
                    if (!Equals(sequence.CurrentValues["IncidentId"], sequence.OriginalValues["IncidentId"]))
                    {
                        return EntityLogActionEnum.Added;
                    }
                }
                return EntityLogActionEnum.Edited;
            }
            if (entityState == EntityState.Deleted.ToString())
            {
                if (_entityLogType == EntityLogTypeEnum.Sequence)
                {
                    return EntityLogActionEnum.Removed;
                }
                return EntityLogActionEnum.Deleted;
            }
            // An unchanged incident is logged only when the user opened it; other unchanged
            // records end as Unknown and make the constructor throw.
            if (entityState == EntityState.Unchanged.ToString() && _entityLogType == EntityLogTypeEnum.Incident && _activityLog.FlagNoDb_UserOpenedIncident == true)
            {
                return EntityLogActionEnum.Opened;
            }

            return EntityLogActionEnum.Unknown;
        }

        /// <summary>
        /// Incident and Unknown kinds get no parameters; changes to an incident are carried by the
        /// multiline entries instead.
        /// </summary>
        private IEnumerable<LocalizableDescriptionParameter> GetParameters()
        {
            switch (_entityLogType)
            {
                case EntityLogTypeEnum.Call:
                    return GetCallParameters();
                case EntityLogTypeEnum.Comment:
                    return GetCommentParameters();
                case EntityLogTypeEnum.Sequence:
                    return GetSequenceParameters();
                default:
                    return new List<LocalizableDescriptionParameter>();
            }
        }

        private IEnumerable<LocalizableDescriptionParameter> GetCallParameters()
        {
            var call = GetEntity<RepoIncidentCall>();
            // When no tracked entry matches, an empty list is returned instead of null, so the
            // wrapper always receives a collection.
            return call != null ? call.GetLoggingParameters() : new List<LocalizableDescriptionParameter>();
        }

        private IEnumerable<LocalizableDescriptionParameter> GetCommentParameters()
        {
            var comment = GetEntity<RepoIncidentComment>();
            return comment != null ? comment.GetLoggingParameters() : new List<LocalizableDescriptionParameter>();
        }

        private IEnumerable<LocalizableDescriptionParameter> GetSequenceParameters()
        {
            var sequence = GetEntity<RepoIncidentSequence>();
            return sequence != null ? sequence.GetLoggingParameters() : new List<LocalizableDescriptionParameter>();
        }
        
        private DbEntityEntry GetDbEntryEntityByBaseType<T>()
        {
            // Accepts an entry whose runtime type directly derives from T, as an Entity Framework
            // proxy does, or whose full name contains T's full name, which covers T itself;
            // returns null when nothing matches.
            return _entities.Where(e => e.Entity.GetType().BaseType == typeof(T) || e.Entity.GetType().FullName.Contains(typeof(T).FullName)).FirstOrDefault();
        }

        private T GetEntity<T>()
        {
            // The null-conditional access means a missing entry yields null for reference types
            // rather than throwing.
            return (T)GetDbEntryEntityByBaseType<T>()?.Entity;
        }

        private IEnumerable<LocalizableDescriptionWrapper> GetMultilineWrapperCollection()
        {
            // Only an edited incident produces child entries; every other kind and action pair
            // gets an empty sequence.
            if (_entityLogType == EntityLogTypeEnum.Incident && _entityLogAction == EntityLogActionEnum.Edited)
            {
                var newIncident = GetEntity<RepoIncident>();
                // The original values come from the same tracker entry that GetEntity returns, so
                // old and new describe one incident before and after the edit.
                var oldIncident = GetOldIncident(GetDbEntryEntityByBaseType<RepoIncident>().OriginalValues);
                // Both incidents share one properties object, so the comparison reads the same
                // definitions on each side.
                newIncident.IncidentProperties = oldIncident.IncidentProperties = _incidentProperties;

                // The current incident compares itself against the rebuilt original, and the
                // result becomes the nested descriptions of the edit.
                return newIncident.GetChildEntries(oldIncident);
            }
            
            return Enumerable.Empty<LocalizableDescriptionWrapper>();
        }

        private RepoIncident GetOldIncident(DbPropertyValues originalValues)
        {
            // Only the columns listed here are copied into a new, untracked incident, and every
            // other property keeps its default. Columns cast to long, bool or decimal must hold a
            // value, because unboxing a null into those types throws.
            var oldIncident = new RepoIncident
            {
                Description = (string)originalValues["Description"],
                TypeId = (long?)originalValues["TypeId"],
                StatusId = (long?)originalValues["StatusId"],
                ExtPropLong1 = (long)originalValues["ExtPropLong1"],
                ExtPropLong2 = (long)originalValues["ExtPropLong2"],
                ExtPropLong3 = (long)originalValues["ExtPropLong3"],
                ExtPropString1 = (string)originalValues["ExtPropString1"],
                ExtPropString2 = (string)originalValues["ExtPropString2"],
                ExtPropString3 = (string)originalValues["ExtPropString3"],
                ExtPropBool1 = (bool)originalValues["ExtPropBool1"],
                ExtPropBool2 = (bool)originalValues["ExtPropBool2"],
                ExtPropBool3 = (bool)originalValues["ExtPropBool3"],
                ExtPropDecimal1 = (decimal)originalValues["ExtPropDecimal1"],
                ExtPropDecimal2 = (decimal)originalValues["ExtPropDecimal2"],
                ExtPropDecimal3 = (decimal)originalValues["ExtPropDecimal3"],
                ExtPropDateTime1 = (DateTime?)originalValues["ExtPropDateTime1"],
                ExtPropDateTime1_Configuration = (string)originalValues["ExtPropDateTime1_Configuration"],
                ExtPropDateTime2 = (DateTime?)originalValues["ExtPropDateTime2"],
                ExtPropDateTime2_Configuration = (string)originalValues["ExtPropDateTime2_Configuration"],
                ExtPropDateTime3 = (DateTime?)originalValues["ExtPropDateTime3"],
                ExtPropDateTime3_Configuration = (string)originalValues["ExtPropDateTime3_Configuration"],
                ExtPropJSon1 = (string)originalValues["ExtPropJSon1"],
                ExtPropJSon1_Configuration = (string)originalValues["ExtPropJSon1_Configuration"],
                ExtPropJSon2 = (string)originalValues["ExtPropJSon2"],
                ExtPropJSon2_Configuration = (string)originalValues["ExtPropJSon2_Configuration"],
                ExtPropJSon3 = (string)originalValues["ExtPropJSon3"],
                ExtPropJSon3_Configuration = (string)originalValues["ExtPropJSon3_Configuration"],
                ExtendedPropsGroup1_JSonConfiguration = (string)originalValues["ExtendedPropsGroup1_JSonConfiguration"],
                ExtendedPropsGroup2_JSonConfiguration = (string)originalValues["ExtendedPropsGroup2_JSonConfiguration"],
                Category1Id = (long?)originalValues["Category1Id"],
                Category2Id = (long?)originalValues["Category2Id"],
                Category3Id = (long?)originalValues["Category3Id"],
                Category4Id = (long?)originalValues["Category4Id"],
                Category5Id = (long?)originalValues["Category5Id"],
            };

            return oldIncident;
        }
    }
}
