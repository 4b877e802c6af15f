using VideoOS.Reporting.Web.Plugin.Live;

namespace VideoOS.Reporting.Web.Plugin.Business.Model
{
    /// <summary>
    /// Disk counter
    /// </summary>
    public class DiskCounter
    {
        /// <summary>
        /// The formatted value
        /// </summary>
        public float Value
        {
            get; set;
        }

        /// <summary>
        /// The unit
        /// </summary>
        public Unit Unit
        {
            get; set;
        }

        /// <summary>
        /// The instance id
        /// </summary>
        public int InstanceId
        {
            get; set;
        }

        /// <summary>
        /// Raw
        /// </summary>
        public long Raw
        {
            // The unscaled figure behind Value, which is shown in Unit.
            get; set;
        }
    }
}
