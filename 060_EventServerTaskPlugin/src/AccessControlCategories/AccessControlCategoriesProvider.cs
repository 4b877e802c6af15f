/*
 * Supplies the raw category name strings that the hashing provider turns into GUID pairs. These
 * are a fixed list of built-in event, state, command and unit type categories plus one state
 * property, a single door unit category, and, for each plugin from the injected plugins provider,
 * its Id with the Ids of its categories. Only the built-in list is stored, once per instance.
 */
using System.Collections.Generic;
using VideoOS.Platform.AccessControl.TypeCategories;
using System;
using System.Linq;
using VideoOS.Platform.AccessControl.Internal.PluginWrappers;
using VideoOS.Platform.AccessControl.Plugin;

namespace EventServerTaskPlugin.AccessControlCategories
{
    internal sealed class AccessControlCategoriesProvider : IAccessControlCategoriesProvider
    {
        private readonly IAccessControlDrarivelPluginsProvider _accessControlDrarivelPluginsProvider;

        private readonly List<string> _builtInCategories;

        public AccessControlCategoriesProvider(IAccessControlDrarivelPluginsProvider accessControlDrarivelPluginsProvider)
        {
            _accessControlDrarivelPluginsProvider = accessControlDrarivelPluginsProvider;
            // Holds 21 entries: 7 event, 9 state, 2 command and 2 unit type categories plus 1
            // state property. Order is preserved through hashing, and if two constants from
            // different classes share a string, both entries are hashed and duplicate pairs
            // result.
            _builtInCategories = new List<string>
            {
                ACBuiltInEventTypeCategories.AccessRequest,
                ACBuiltInEventTypeCategories.Alarm,
                ACBuiltInEventTypeCategories.CredentialHolderAccessDenied,
                ACBuiltInEventTypeCategories.CredentialHolderAccessGranted,
                ACBuiltInEventTypeCategories.Error,
                ACBuiltInEventTypeCategories.Ignore,
                ACBuiltInEventTypeCategories.Warning,
                ACBuiltInStateTypeCategories.Warning,
                ACBuiltInStateTypeCategories.Disabled,
                ACBuiltInStateTypeCategories.DoorStateClosed,
                ACBuiltInStateTypeCategories.DoorStateLocked,
                ACBuiltInStateTypeCategories.DoorStateOpen,
                ACBuiltInStateTypeCategories.DoorStateUnlocked,
                ACBuiltInStateTypeCategories.Error,
                ACBuiltInStateTypeCategories.ServerStatusConnectionConnected,
                ACBuiltInStateTypeCategories.ServerStatusConnectionNotConnected,
                ACBuiltInCommandTypeCategories.AccessRequest,
                ACBuiltInCommandTypeCategories.GrantAccess,
                ACBuiltInUnitTypeCategories.AccessPoint,
                ACBuiltInUnitTypeCategories.Door,
                ACBuiltInStateProperties.ServerStatusConnectionMessage
            };
        }

        public IEnumerable<string> GetBuiltInCategories()
        {
            // Returns the instance's own list rather than a copy.
            return _builtInCategories;
        }

        public IEnumerable<string> GetBuiltInDoorCategories()
        {
            // Yields only the door unit type category, which is also in the built-in list, so it
            // appears in both outputs of the hashing provider.
            yield return ACBuiltInUnitTypeCategories.Door;
        }

        public IEnumerable<KeyValuePair<Guid, List<string>>> GetDrarivelPluginsCategories()
        {
            // The method is an iterator, so this call and the snapshot happen only when
            // enumeration starts, not when the method is called.
            var drarivelPlugins = _accessControlDrarivelPluginsProvider.GetDrarivelPlugins().ToList();

            foreach (var acPluginWrapper in drarivelPlugins)
            {
                // GetCategories is called for each plugin during enumeration, and only the Id of
                // each category is kept.
                yield return new KeyValuePair<Guid, List<string>>(acPluginWrapper.Id, acPluginWrapper.GetCategories().Select(x=>x.Id).ToList());
            }
        }
    }
}
