/*
 * Abstract base for configurable option entities: on top of the base entity's id and audit fields
 * it holds one value slot each for int, string, decimal and bool, plus name, title, description,
 * class-of-data and custom-action fields that concrete option classes inherit.
 */
using System.ComponentModel.DataAnnotations.Schema;
using VideoOS.IM.Server.RepositoryModel.Model.Interfaces.Common;
using VideoOS.IM.Server.RepositoryModel.Model.Interfaces.DynamicalDataTypesAndOptions;

namespace VideoOS.IM.Server.RepositoryModel.Model.Abstractions.Common
{
    public abstract class ARepoDynamicalDataTypesAndOptions : ARepoBaseEntity, IRepoDynamicalDataTypesAndOptions
    {
     #region  Implementation of IRepoDynamicalDataTypes


        public int ValueInt { get; set; }
        public string ValueStr { get; set; }
        public decimal ValueDecimal { get; set; }
        public bool ValueBool { get; set; }

        public string Name { get; set; }         // Name - also The string to show for the User   no larger then 50 chars (for comboBox and show) 
        public string Title { get; set; }
        public string Description { get; set; }
        public string ClassOfData { get; set; }

        public int ClassOfDataint { get; set; }

        public string CustomAction { get; set; }


        #endregion  Implementation of IRepoDynamicalDataTypes



    }
}
