/*
 * Concrete option entity that extends the shared value slots with the type of item it holds and
 * the entity and property it applies to. It also has one navigation list of incidents for each
 * role an option can play on an incident: type, status and five categories.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using VideoOS.IM.Server.RepositoryModel.Annotations;
using VideoOS.IM.Server.RepositoryModel.Model.Abstractions.Common;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.Incident;
using VideoOS.IM.Server.RepositoryModel.Model.Interfaces.DynamicalDataTypesAndOptions;
using VideoOS.IM.Server.RepositoryModel.Model.Interfaces.Common;

namespace VideoOS.IM.Server.RepositoryModel.Model.Implementations.DynamicalDataTypesAndOptions
{
    public class RepoDynamicalDataTypesAndOptions : ARepoDynamicalDataTypesAndOptions
    {
        #region Implementation of IDynamicalDataTypesAndOptions


        /// <summary>
        /// Persisted text form of the item type; the Type below is not stored, and nothing in this
        /// class fills one from the other.
        /// </summary>
        public string TypeOfItemStr { get; set; }

        [NotMapped]
        public Type TypeOfItem { get; set; }

        /// <summary>
        /// Not stored by Entity Framework; null stays distinct from a count of zero.
        /// </summary>
        [NotMapped]
        public int? NumberOfForeignReferences { get; set; }

        /// <summary>
        /// the name of the class or Type, that the option is for  e.g  RepoIncident
        /// </summary>
        public string EntityScopeStr { get; set; }

        /// <summary>
        /// The name of the property, the option is for    e.g. IncidentState
        /// </summary>

        public string PropertyScopeStr { get; set; }




        #endregion Implementation of IDynamicalDataTypesAndOptions

        /// <summary>
        /// Each list is a separate relationship, so one option used as Category1 on one incident
        /// and as Category3 on another appears in both lists.
        /// </summary>
        public virtual List<RepoIncident> UsedInIncident_AsType { get; set; }
        public virtual List<RepoIncident> UsedInIncident_AsStatus { get; set; }
        public virtual List<RepoIncident> UsedInIncident_AsCategory1 { get; set; }
        public virtual List<RepoIncident> UsedInIncident_AsCategory2 { get; set; }
        public virtual List<RepoIncident> UsedInIncident_AsCategory3 { get; set; }
        public virtual List<RepoIncident> UsedInIncident_AsCategory4 { get; set; }
        public virtual List<RepoIncident> UsedInIncident_AsCategory5 { get; set; }

    }
}
