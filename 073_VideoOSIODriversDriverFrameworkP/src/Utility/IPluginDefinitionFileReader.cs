/*
 * Lists and recognises definition files and reads the names they hold, which PluginLoader uses as
 * DLL names.
 */
namespace VideoOS.IO.Drivers.DriverFrameworkProcess.Utility
{
    using System.Collections.Generic;

    public interface IPluginDefinitionFileReader
    {
        IEnumerable<string> ReadPluginNames(string fileName);

        string[] GetDefFiles(string folderPath);

        bool IsDefFile(string fileName);
    }
}
