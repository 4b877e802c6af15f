namespace VideoOS.Reporting.Web.Plugin.Business.Model
{
    /// <summary>
    /// Adapter instance
    /// </summary>
    public class AdapterOverview
    {
        /// <summary>
        /// adapter name
        /// </summary>
        public string AdapterName
        {
            get; set;
        }

        /// <summary>
        /// total (received + sent)
        /// </summary>
        public AdapterCounter AdapterTotal
        {
            get; set;
        }

        /// <summary>
        /// received
        /// </summary>
        public AdapterCounter AdapterReceived
        {
            get; set;
        }

        /// <summary>
        /// Sent traffic counter, alongside the received and total counters.
        /// </summary>
        public AdapterCounter AdapterSent
        {
            get; set;
        }
        public AdapterOverview()
        {
        }
    }
}
