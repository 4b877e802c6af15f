/*
 * Collects DriverPluginInfo entries either from a single file or from all definition files in a
 * folder. Definition files are read for DLL names through IPluginDefinitionFileReader, and each
 * DLL is then read through IPluginDllReader together with the definition file that listed it.
 * Failures while handling definition files are passed to IReflectionExceptionLogger and become
 * empty results instead of propagating.
 */
namespace VideoOS.IO.Drivers.DriverFrameworkProcess.Utility
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class PluginLoader : IPluginLoader
    {
        private readonly IPluginDefinitionFileReader _defReader;
        private readonly IPluginDllReader _dllReader;
        private readonly IReflectionExceptionLogger _errorLogger;
        
        public PluginLoader(IPluginDefinitionFileReader definitionReader, IPluginDllReader dllReader, IReflectionExceptionLogger errorLogger)
        {
            if (definitionReader == null) throw new ArgumentNullException("definitionReader");
            if (dllReader == null) throw new ArgumentNullException("dllReader");
            if (errorLogger == null) throw new ArgumentNullException("errorLogger");

            _defReader = definitionReader;
            _dllReader = dllReader;
            _errorLogger = errorLogger;
        }

        public ICollection<DriverPluginInfo> LoadFromFolder(string folderPath)
        {
            // ToArray forces the lazy SelectMany to run inside this try, so errors raised while
            // enumerating are caught here and not later by the caller.
            try
            {
            // An exception while listing definition files is logged and yields an empty result;
            // an exception while reading one file is logged and only that file is skipped.
            return _defReader.GetDefFiles(folderPath)
                .SelectMany(defFile =>
                {
                    try
                    {
                        return FindPluginsInDefFile(defFile);
                    }
                    catch (Exception e)
                    {
                        _errorLogger.Log(e);
                        return new DriverPluginInfo[0];
                    }
                }).ToArray();
            }
            catch (Exception e)
            {
                _errorLogger.Log(e);
                return new DriverPluginInfo[0];
            }
        }

        public ICollection<DriverPluginInfo> FindPlugins(string fileName)
        {
            // A file that is not a definition file is read directly as a DLL, passed as its own
            // definition file, and exceptions on that path are not caught here.
            if (_defReader.IsDefFile(fileName))
            {
                try
                {
                    return FindPluginsInDefFile(fileName);
                }
                catch (Exception e)
                {
                    _errorLogger.Log(e);
                    return new DriverPluginInfo[0];
                }
            }
            else
            {
                return _dllReader.ReadPlugins(fileName, fileName);
            }
        } 

        /// <summary>
        /// Any DLL that throws aborts the whole definition file: if it lists a.dll and b.dll and
        /// b.dll fails, the caller's catch returns an empty array, so a.dll's plugins are lost too.
        /// </summary>
        private ICollection<DriverPluginInfo> FindPluginsInDefFile(string defFileName)
        {
            return _defReader.ReadPluginNames(defFileName)
                .SelectMany(dllName => _dllReader.ReadPlugins(dllName, defFileName)).ToArray();
        }
    }
}
