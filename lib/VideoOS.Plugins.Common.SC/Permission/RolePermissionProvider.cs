/*
 * Asks the host's security check for a role right on the plug-in and stores each answer by action
 * id. A check counts as granted when CheckPermission returns and as refused when it throws. Every
 * live check overwrites the stored answer, and only calls asking for a cached value read it back.
 */
using System;
using System.Collections.Generic;
using VideoOS.Platform;
using VideoOS.Plugins.Common.Platform;

namespace VideoOS.Plugins.Common.Permission
{
    /// <summary>
    /// The current user's role rights on a plug-in: the "View" (GENERIC_READ) and "Manage"
    /// (GENERIC_WRITE) security actions of the plug-in's node, whose kind is the plug-in id.
    /// A refused check means not allowed; each answer is kept for calls that accept a cached value.
    /// </summary>
    public sealed class RolePermissionProvider : IRolePermissionProvider
    {
        public const string ReadActionId = "GENERIC_READ";
        public const string WriteActionId = "GENERIC_WRITE";

        private readonly Guid _pluginId;
        private readonly ISecurityAccessWrapper _securityAccessWrapper;
        private readonly IPlatformProvider _platformProvider;
        /// <summary>
        /// Guarded by locking on itself. The host call runs outside the lock, so two threads can
        /// check the same action at once, and the later answer is the one kept.
        /// </summary>
        private readonly Dictionary<string, bool> _cache = new Dictionary<string, bool>();

        public RolePermissionProvider(Guid pluginId, ISecurityAccessWrapper securityAccessWrapper, IPlatformProvider platformProvider)
        {
            _pluginId = pluginId;
            _securityAccessWrapper = securityAccessWrapper;
            _platformProvider = platformProvider;
        }

        public bool IsAllowedToRead(bool useCachedValue = false) => IsAllowed(ReadActionId, useCachedValue);

        public bool IsAllowedToWrite(bool useCachedValue = false) => IsAllowed(WriteActionId, useCachedValue);

        /// <summary>
        /// Never reads the cache, but still stores its answer.
        /// </summary>
        public bool IsAllowedTo(string actionId) => IsAllowed(actionId, false);

        private bool IsAllowed(string actionId, bool useCachedValue)
        {
            lock (_cache)
            {
                // Only consulted when asked; on a miss the code falls through to a live check.
                if (useCachedValue && _cache.TryGetValue(actionId, out var cached)) return cached;
            }
            // Without a server FQID an empty ServerId is used, so the check still runs.
            var serverId = _platformProvider.Configuration.ServerFQID?.ServerId ?? new ServerId();
            // Both the kind and the object id are the plug-in id, which names the plug-in's node.
            var securityItem = new Item(new FQID(serverId, Guid.Empty, _pluginId, FolderType.No, _pluginId), _pluginId.ToString());
            bool allowed;
            try
            {
                _securityAccessWrapper.CheckPermission(securityItem, actionId);
                allowed = true;
            }
            catch (Exception e)
            {
                _platformProvider.EnvironmentManager.Log(false, nameof(RolePermissionProvider), actionId + " refused: " + e.Message);
                allowed = false;
            }
            lock (_cache) _cache[actionId] = allowed;
            return allowed;
        }
    }
}
