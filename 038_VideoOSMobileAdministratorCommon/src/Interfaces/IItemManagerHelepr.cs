using System.Collections.Generic;
using static VideoOS.Platform.Configuration;

namespace VideoOS.Mobile.Administrator.Common.Interfaces
{
    /// <summary>
    /// Per-server-type factory and helper used by the generic item manager.
    /// </summary>
    public interface IItemManagerHelepr<T> where T : System.Windows.Forms.UserControl, IMainUserControl
    {
        /// <summary>
        /// Key for server name in settings
        /// </summary>
        string ServerNameKey { get; }
        
        /// <summary>
        /// Contact with default plugin name, like Archiver or Media stream, to augment auto name
        /// </summary>
        string ServerDefaultName { get; }

        /// <summary>
        /// Error message in case name already exists
        /// </summary>
        string ItemAlreadyExistsErrorMessage { get; }

        /// <summary>
        /// VideoOS.Platform plugin object containing plugin id, server kind and service type
        /// </summary>
        IPluginDefinition ServerDefinitions { get; }

        /// <summary>
        /// Creation of control for adding or editing
        /// </summary>
        /// <param name="mode">Mode can be Add or Edit, there can also be an AutomatedAdd which is the same as add, but fills all possible fields automatically for faster addition.</param>
        /// <param name="servers">List of all video servers on the system</param>
        /// <returns>T parameter, which is actualy the implelemnted IUserControl</returns>
        T Create(Mode mode, List<ServiceURIInfo> servers);

        /// <summary>
        /// When excludePersonalData is true, sensitive values are left out of the report.
        /// </summary>
        Dictionary<string, string> GetConfigurationReportProperties(Dictionary<string, string> properties, string name, bool excludePersonalData);

        /// <summary>
        /// Records the difference between the old and new settings for the named item.
        /// </summary>
        void AuditLog(Dictionary<string, string> oldSettings, Dictionary<string, string> newSettings, string name);
    }
}
