/*
 * Holds the door category chosen at construction and pairs it with a system manager in each new
 * door format provider. A null manager is passed through unchanged, as GetAll does for its
 * Guid.Empty entry.
 */
using System.Collections.Generic;
using VideoOS.Platform.AccessControl.Internal.AccessControlSystem;

namespace EventServerTaskPlugin.AccessControlSources
{
    internal class DoorGuidFormatProviderFactory : IDoorGuidFormatProviderFactory
    {
        private readonly KeyValuePair<string,string> _doorHashedCategory;

        public DoorGuidFormatProviderFactory(KeyValuePair<string,string> doorHashedCategory)
        {
            _doorHashedCategory = doorHashedCategory;
        }

        public ISpecialGuidFormatProvider CreateDoorTypeFormatGuidProvider(
            AccessControlSystemManager accessControlSystemManager)
        {
            return new DoorTypeFormatGuidProvider(_doorHashedCategory, accessControlSystemManager);
        }
    }
}
