/*
 * Declares an empty subclass of RepoDynamicalDataTypesAndOptions whose constructor adds nothing to
 * what the base class sets up.
 */
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.DynamicalDataTypesAndOptions;

namespace VideoOS.IM.Server.Repository.EntityFramework.DALImplementation.DynamicalDataTypesAndOptions
{
    public class PseudoRepoDynamicalDataTypesAndOptionsView : RepoDynamicalDataTypesAndOptions
    {
        public PseudoRepoDynamicalDataTypesAndOptionsView()
        {
            
        }
    }
}
