namespace VideoOS.Reporting.Web.Plugin.Business.Model
{
    /// <summary>
    /// ServerData class include information about Mobile Server/XProtect Web Client
    /// </summary>
    public class ServerData
    {
        public ServerData()
        {
        }
        /// <summary>
        /// Tells whether this server is included in the report. StateField holds its state as text.
        /// </summary>
        public bool Included { get; set; }

        public string Name { get; set; }

        public string StateField { get; set; }
    }
}
