/*
 * Collects into a set the keys of a plugin's property definitions whose value type is
 * "PasswordStringType", so repeated keys appear once and a plugin without such definitions gives
 * an empty set.
 */
using System.Collections.Generic;
using System.Linq;
using EventServerTaskPlugin.Annotations;
using VideoOS.Platform.AccessControl.Internal.PluginWrappers;
using VideoOS.Utilities.Validation;

namespace EventServerTaskPlugin.AccessControlSources
{
    internal sealed class AccessControlPluginPropertyProvider : IAccessControlPluginPropertyProvider
    {
        [NotNull]
        public HashSet<string> GetPasswordPropertiesName([NotNull] ACPluginWrapper acPluginWrapper)
        {
            _ = acPluginWrapper.NullCheck(nameof(acPluginWrapper));

            var propertyDefinitions = acPluginWrapper.GetPropertyDefinitions();
            var passwordPropertyDefinitions = propertyDefinitions.Where(pd => pd.ValueType == "PasswordStringType");
            return new HashSet<string>(passwordPropertyDefinitions.Select(pd => pd.Key));
        }
    }
}
