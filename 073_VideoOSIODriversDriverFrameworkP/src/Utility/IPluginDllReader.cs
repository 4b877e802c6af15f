/*
 * Reads a DLL's plugins, given the definition file that named it or the DLL itself.
 */
namespace VideoOS.IO.Drivers.DriverFrameworkProcess.Utility
{
    using System.Collections.Generic;

    public interface IPluginDllReader
    {
        ICollection<DriverPluginInfo> ReadPlugins(string dllFileName, string definitionFileName);
    }
}
