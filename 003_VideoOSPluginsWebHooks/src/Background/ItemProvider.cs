/*
 * Wraps an ItemManager so the action manager can look up the webhook item for an endpoint FQID.
 */
using VideoOS.Platform;
using VideoOS.Platform.Admin;

namespace VideoOS.Plugins.WebHooks.Background
{
    internal sealed class ItemProvider : IItemProvider
    {
        private readonly ItemManager _itemManager;

        public ItemProvider(ItemManager itemManager)
        {
            _itemManager = itemManager;
        }
        
        public Item GetItem(FQID endpoint)
        {
            return _itemManager.GetItem(endpoint);
        }
    }
}
