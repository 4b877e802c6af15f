/*
 * Creates the ISpecialGuidFormatProvider used for door types from one AccessControlSystemManager
 * that the caller passes in.
 */
using VideoOS.Platform.AccessControl.Internal.AccessControlSystem;

namespace EventServerTaskPlugin.AccessControlSources
{
    internal interface IDoorGuidFormatProviderFactory
    {
        ISpecialGuidFormatProvider CreateDoorTypeFormatGuidProvider(AccessControlSystemManager accessControlSystemManager);
    }
}
