/*
 * Loads access control plugin definitions and wraps every plugin they contain for the categories
 * provider. The constructor replaces the process-wide EnvironmentManager with the installer
 * environment manager and then initializes PluginManager before any loading. The first
 * GetDrarivelPlugins call loads, initializes and wraps plugins, and caches the result in a static
 * list shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.IO;
using VideoOS.Platform;
using VideoOS.Platform.AccessControl.Internal.PluginWrappers;
using VideoOS.Platform.AccessControl.Plugin;
using VideoOS.Platform.Util;

namespace EventServerTaskPlugin.AccessControlCategories
{
    internal sealed class AccessControlDrarivelPluginsProvider : IAccessControlDrarivelPluginsProvider
    {
        private static List<ACPluginWrapper> _drarivelPlugins;
        private const string PluginDef = "acplugin.def";
        private readonly string _eventServerPath;

        public AccessControlDrarivelPluginsProvider()
        {
            // Sets process-wide state; each new instance replaces it again and reinitializes
            // PluginManager.
            EnvironmentManager.Instance = new EventServerInstallerEnvironmentManager();
            PluginManager.Initialize();

            _eventServerPath = GetEventServerPath();
        }

        public IEnumerable<ACPluginWrapper> GetDrarivelPlugins()
        {
            if (_drarivelPlugins == null)
            {
                // The list is assigned before loading starts, so if loading or Init throws, the
                // partly filled list stays cached and later calls return it without retrying.
                _drarivelPlugins = new List<ACPluginWrapper>();
                // Plugins found through the plugin definition file come first, followed by those
                // in the installed DRARIVELPlugins folder.
                var plugins = PluginManager.LoadCustomPlugins(typeof(ACPluginDefinition), PluginDef);

                // Resolves to the event server install folder plus "DRARIVELPlugins", using the
                // same definition file name as the first search.
                var drarivelPluginsInstallationPath = Path.Combine(_eventServerPath, "DRARIVELPlugins");
                plugins.AddRange(PluginManager.LoadFromFolder(drarivelPluginsInstallationPath, typeof(ACPluginDefinition), PluginDef));

                foreach (ACPluginDefinition acPluginDefinition in plugins)
                {
                    // Each definition is initialized before its ACPlugins are read, and each
                    // plugin is initialized before it is wrapped.
                    acPluginDefinition.Init();

                    foreach (ACPlugin acPlugin in acPluginDefinition.ACPlugins)
                    {
                        acPlugin.Init();
                        _drarivelPlugins.Add(new ACPluginWrapper(acPlugin));
                    }
                }
            }

            return _drarivelPlugins;

        }

        private string GetEventServerPath()
        {
            // Gives ProgramFiles\<short company name>\<short application name>.
            var programFiles = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            var companyName = EventServerOemResources.CompanyNameShort;
            var appName = EventServerOemResources.EventServerApplicationNameShort;
            return Path.Combine(programFiles, companyName, appName);
        }
    }
}
