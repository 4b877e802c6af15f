/*
 * Assembles an elements GUID hashing provider from install parameters. It first builds the
 * category hashing chain only to pick the first built-in door category, which drives door
 * formatting. It then nests the system manager, element and hashing providers, reading
 * configuration both locally and through SQL helpers built from the same parameters.
 */
using System.Collections.Generic;
using System.Linq;
using EventServerDbUpdate;
using EventServerDbUpdate.SqlHelpers;
using EventServerTaskPlugin.AccessControlCategories;
using VideoOS.Platform.AccessControl.Internal.AccessControlSystem;

namespace EventServerTaskPlugin.AccessControlSources
{
    internal class AccessControlElementsGuidHashingProviderFactory : IAccessControlElementsGuidHashingProviderFactory
    {
        public IAccessControlElementsGuidHashingProvider CreateAccessControlElementsGuidHashingProvider(Dictionary<string, string> installParameters)
        {
            var acPlugins = new AccessControlDrarivelPluginsProvider();
            var accessControlCategoriesProvider = new AccessControlCategoriesProvider(acPlugins);
            var md5 = new Md5GuidHashingCreator();
            var sha1 = new Sha1GuidHashingCreator();
            var accessControlCategoriesHashingProvider = new AccessControlCategoriesGuidHashingProvider(accessControlCategoriesProvider, md5, sha1);
            // FirstOrDefault gives a default pair with null key and value when no built-in door
            // category exists, and that pair still goes to the door format factory.
            var providedDoorCategory = accessControlCategoriesHashingProvider.GetBuiltInDoorCategories().FirstOrDefault();

            // The returned provider caches its results in static fields, so once any instance has
            // computed them, later providers from this factory return the same data.
            var elementsGuidProvider = new AccessControlElementsGuidHashingProvider(
                new AccessControlElementsProvider(
                    new AccessControlSystemManagerProvider(
                        acPlugins,
                        new AccessControlSystemsProvider(
                            new LocalConfigurationDocumentRepository(),
                            new DatabaseConfigurationDocumentRepository(new SqlExecuteHelper(installParameters)),
                            new XPconfigFileFileReader()),
                        new LocalConfigurationDataRepository(),
                        new DatabaseConfigurationDataRepository(new SqlExecuteHelper(installParameters)))),
                    new Md5GuidHashingCreator(),
                    new Sha1GuidHashingCreator(),
                    new DoorGuidFormatProviderFactory(providedDoorCategory));

            return elementsGuidProvider;
        }
    }
}
