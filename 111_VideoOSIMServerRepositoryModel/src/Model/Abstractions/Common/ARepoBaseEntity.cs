using System;

using System.Data.Entity.Infrastructure;
using System.Data.Entity.Core.Objects;
using VideoOS.IM.Server.RepositoryModel.Model.Interfaces.Common;
using System.ComponentModel.DataAnnotations.Schema;
using VideoOS.IM.Common.GlobalDefinitions.Localization;

namespace VideoOS.IM.Server.RepositoryModel.Model.Abstractions.Common
{
    /// <summary>
    /// Base of every stored record: key plus creation and change audit fields. Members marked
    /// NotMapped are never saved and are lost when the record is reloaded.
    /// </summary>
    public abstract class ARepoBaseEntity : IRepoBaseEntity
    {
        public long Id { get; set; } // Id (Primary key)
        public DateTime? TimeCreated { get; set; }
        public string CreatedUserId { get; set; }
        
        // cache of userName, to populate DataGrids by property faster. 
        // Only the CreatedUserId (testet with MsUserId) may be used as filter on incident collection
        public string CreatedUserName { get; set; }

        public DateTime? TimeModified { get; set; }
        public string ModifiedUserId { get; set; }
        
        // cache of userName, to populate DataGrids by property faster. 
        // Only the ModifiedUserId (testet with MsUserId) may be used as filter on incident collection
        public string ModifiedUserName { get; set; }

        public string SystemString { get; set; }



// no-DB - tmp Tracker
        [NotMapped]
        public System.Data.Entity.EntityState tmpNoDbTracker_entityState {get;set;}
        [NotMapped]
        public ObjectStateEntry tmpNoDbTracker_originalBaseObjectStateEntry { get; set; }
        [NotMapped]
        public ARepoBaseEntity tmpNoDbTracker_originalBaseEntity { get; set; }



        [NotMapped]
        public bool FlagNoDb_UserOpenedIncident { get; set; }     // temporary marker to indicate, that the user still has incident open in UI



        [NotMapped]
        public bool FlagNoDb_ResavingUpdateingInSingleActivityLogNoNewOperatorActivityLog { get; set; }     // temporary marker to indicate, not to create activity log when Re-saving after the incident is deleted from blob





        #region REpoBase method overeides

        /// <summary>
        /// Lists Id and the audit fields, one per tab-indented line, with placeholders formatted in
        /// the current culture.
        /// </summary>
        public override string ToString()
        {
            var temp1 = "";
            var temp2 = string.Format("\tId: {0}\n\tTimeCreated: {1}\n\tCreatedUserId: {2}\n\tTimeModified: {3}\n\tModifiedUserId; {4}\n", Id, TimeCreated, CreatedUserId, TimeModified, ModifiedUserId);
            temp1 += temp2;

            return temp1;
        }

        #endregion  REpoBase method overeides


    }
}
