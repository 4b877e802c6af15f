/*
 * Editor contract: copy its fields into an item, and focus a field by name.
 */
using VideoOS.Platform;

namespace VideoOS.Plugins.WebHooks.Utilities
{
    interface IUserControl
    {
        bool UpdateItem(Item item);
        void FocusField(string filedName);
    }
}
