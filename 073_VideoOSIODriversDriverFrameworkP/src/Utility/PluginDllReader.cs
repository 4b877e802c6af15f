/*
 * Loads one plug-in library, reads its public types and creates an instance of each concrete class
 * deriving from DriverDefinition. Each instance is paired with the definition file's full path and
 * the library path. Load failures of the caught kinds, and failures while constructing a type, go
 * to the injected logger instead of being thrown.
 */
namespace VideoOS.IO.Drivers.DriverFrameworkProcess.Utility
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using VideoOS.Platform.DriverFramework;

    /// <summary>
    /// Loads a plug-in library and creates each public, concrete <see cref="DriverDefinition"/> in it.
    /// A library that cannot be loaded is logged and gives no drivers.
    /// </summary>
    public class PluginDllReader : IPluginDllReader
    {
        private readonly IReflectionExceptionLogger _errorLogger;

        public PluginDllReader(IReflectionExceptionLogger errorLogger)
        {
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
        }

        public ICollection<DriverPluginInfo> ReadPlugins(string dllFileName, string definitionFileName)
        {
            Type[] types;
            try
            {
                // Any exception other than the four caught below, such as an invalid path
                // argument, propagates to the caller.
                types = Assembly.LoadFrom(dllFileName).GetExportedTypes();
            }
            catch (Exception e) when (e is ReflectionTypeLoadException || e is FileNotFoundException || e is FileLoadException || e is BadImageFormatException)
            {
                _errorLogger.Log(e);
                return new DriverPluginInfo[0];
            }

            var result = new List<DriverPluginInfo>();
            foreach (var type in types.Where(t => t.IsClass && !t.IsAbstract && typeof(DriverDefinition).IsAssignableFrom(t)))
            {
                try
                {
                    // A type without a public parameterless constructor, or whose constructor
                    // throws, is logged and left out while the remaining types are still tried.
                    result.Add(new DriverPluginInfo(Path.GetFullPath(definitionFileName), dllFileName, (DriverDefinition)Activator.CreateInstance(type)));
                }
                catch (Exception e)
                {
                    _errorLogger.Log(e);
                }
            }
            return result;
        }
    }
}
