/*
 * Finds plugins in one definition or DLL file, or across a folder's definition files.
 */
namespace VideoOS.IO.Drivers.DriverFrameworkProcess.Utility
{
    using System.Collections.Generic;

    public interface IPluginLoader
    {
        ICollection<DriverPluginInfo> FindPlugins(string fileName);

        ICollection<DriverPluginInfo> LoadFromFolder(string folderPath);
    }
}
