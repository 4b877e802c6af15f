// Example for part 067 (its host, the management server's configuration backup, is not in the repository): loads the
// configuration's registered servers from a dataset file, runs the event server backup component as the host does
// (validate, back up into the folder, take its configuration data) and stores that data as <folder>/<component>.xml.
// usage: BackupRestoreHost <configuration dataset .xml> <backup folder>
using System;
using System.IO;
using VideoOS.Common.Integration.Configuration;
using VideoOS.Server.BackupRestoreComponent.EventServer.Backup;
using VideoOS.Vms.BackupRestore;

internal static class Program
{
    private sealed class FileDatasetLoader : IConfigurationDataSetLoader
    {
        private readonly string _path;

        public FileDatasetLoader(string path) { _path = path; }

        public ConfigurationDataSet Load()
        {
            var data = new ConfigurationDataSet();
            data.ReadXml(_path);
            return data;
        }
    }

    private static int Main(string[] args)
    {
        if (args.Length < 2)
        {
            Console.Error.WriteLine("usage: BackupRestoreHost <configuration dataset .xml> <backup folder>");
            return 2;
        }
        Console.WriteLine("registered servers: " + new FileDatasetLoader(args[0]).Load().RegisteredServer.Rows.Count);
        IConfigBackup component = new BackupConfigEventServerComponent(new FileDatasetLoader(args[0]));
        ReportComponentStatus report = (name, progress) => Console.WriteLine($"{name}: {progress}%");
        AbortRequested abort = () => false;

        var validation = component.ValidateForBackup(report, abort);
        Console.WriteLine("validate: " + (validation.Success ? "Success" : validation.ErrorMessage));
        if (!validation.Success)
            return 1;
        Directory.CreateDirectory(args[1]);
        var result = component.Backup(args[1], report, abort);
        Console.WriteLine("backup: " + (result.Success ? "Success" : result.ErrorMessage));
        if (!result.Success)
            return 1;
        var file = Path.Combine(args[1], component.ComponentName + ".xml");
        string data = component.ConfigData();
        File.WriteAllText(file, data);
        Console.WriteLine($"config data ({file}): {data}");
        return 0;
    }
}
