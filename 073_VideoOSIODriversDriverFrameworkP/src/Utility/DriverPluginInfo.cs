namespace VideoOS.IO.Drivers.DriverFrameworkProcess.Utility
{
    using VideoOS.Platform.DriverFramework;

    /// <summary>A driver found in a plug-in library, with the definition file that declared it.</summary>
    public class DriverPluginInfo
    {
        public DriverPluginInfo(string fullDefFileName, string dllFileName, DriverDefinition driverDefinition)
        {
            FullDefFileName = fullDefFileName;
            DllFileName = dllFileName;
            DriverDefinition = driverDefinition;
        }

        public string FullDefFileName { get; }

        public string DllFileName { get; }

        public DriverDefinition DriverDefinition { get; }
    }
}
