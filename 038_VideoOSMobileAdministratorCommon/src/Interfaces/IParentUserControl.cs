/*
 * Parent control contract: collect or apply data for an Item, plus default initialisation.
 */
using VideoOS.Platform;

namespace VideoOS.Mobile.Administrator.Common.Interfaces
{
    public interface IParentUserControl : IDefaultValues
    {
        void CollectData(Item item);
        void ApplyData(Item item);
    }
}
