using System.Configuration;

namespace WelveDex.Properties
{
    /// <summary>
    /// The viewer's user settings (options dialog, window position, last plot choices, ribbon
    /// profile data), kept in the user's user.config by the framework's LocalFileSettingsProvider.
    /// </summary>
    internal sealed partial class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());
    }
}
