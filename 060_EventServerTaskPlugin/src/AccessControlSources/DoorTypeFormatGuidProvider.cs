/*
 * For one access control system manager, recognizes ids of instances whose type has the door unit
 * category. It formats those ids with the door category's MD5 key or its second hash value.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using VideoOS.Platform.AccessControl.Internal.AccessControlElements;
using VideoOS.Platform.AccessControl.Internal.AccessControlSystem;
using VideoOS.Platform.AccessControl.Internal.Util;

namespace EventServerTaskPlugin.AccessControlSources
{
    internal sealed class DoorTypeFormatGuidProvider : ISpecialGuidFormatProvider
    {
        private readonly AccessControlSystemManager _accessControlSystemManager;
        private readonly KeyValuePair<string, string> _doorHashedCategory;

        public DoorTypeFormatGuidProvider(KeyValuePair<string, string> doorHashedCategory, AccessControlSystemManager accessControlSystemManager)
        {
            _accessControlSystemManager = accessControlSystemManager;
            _doorHashedCategory = doorHashedCategory;
        }

        public bool IsSpecialFormat(Guid id)
        {
            // A null manager, an unknown id, or an element that is not an operationable instance
            // all give false.
            var acElement = _accessControlSystemManager?.GetAccessControlElement(id) as AccessControlOperationableInstance;

            if (acElement == null)
            {
                return false;
            }

            return
                acElement.AccessControlType.Categories.Contains(CategoryHandler
                    .CategoryUnitTypeDoor);
        }

        public string GetSpecialMd5Format(Guid id)
        {
            // Example: "<id in default form>:<MD5 key>".
            return id + ":" + _doorHashedCategory.Key;
        }

        public string GetSpecialSha1Format(Guid id)
        {
            // Same format as above, but with the pair's value instead of its key.
            return id + ":" + _doorHashedCategory.Value;
        }
    }
}
