using VideoOS.Platform;
using VideoOS.Platform.Admin;

namespace VideoOS.Plugins.Common.Permission
{
    /// <summary>
    /// Asks the host whether the current user may do an action on an item; the host throws when not.
    /// </summary>
    public sealed class SecurityAccessWrapper : ISecurityAccessWrapper
    {
        public void CheckPermission(Item item, string actionId)
        {
            SecurityAccess.CheckPermission(item, actionId);
        }
    }
}
