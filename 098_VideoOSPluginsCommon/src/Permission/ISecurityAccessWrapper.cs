using VideoOS.Platform;

namespace VideoOS.Plugins.Common.Permission
{
    /// <summary>
    /// Permission check that signals denial by throwing rather than returning false, so callers
    /// must catch it.
    /// </summary>
    public interface ISecurityAccessWrapper
    {
        /// <summary>
        /// Checks whether the current user has the specified permission for the given VMS item. 
        /// This method throws an Exception if the user doesn't have the necessary permission.
        /// The expected flow is that prior to presenting actions to the operator, the plugin check the 
        /// source item passed in the RequestStartViewAction or alike and determine what the end user can do with it.
        /// </summary>
        /// <param name="item">VMS reference.</param>
        /// <param name="actionId">The action to be checked.</param>
        void CheckPermission(Item item, string actionId);
    }
}
