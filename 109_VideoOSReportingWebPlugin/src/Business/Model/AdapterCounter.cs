/*
 * Holds one adapter counter reading: a value with its Unit, a raw number, and the counter instance
 * id it belongs to, all freely settable.
 */
using VideoOS.Reporting.Web.Plugin.Live;

namespace VideoOS.Reporting.Web.Plugin.Business.Model
{
    /// <summary>
    /// Adapter counter
    /// </summary>
    public class AdapterCounter
    {
        public AdapterCounter()
        {
        }
        public double Value
        {
            get; set;
        }

        public Unit Unit
        {
            get; set;
        }

        public int InstanceId
        {
            get; set;
        }
        public double Raw
        {
            get; set;
        }
    }
}
