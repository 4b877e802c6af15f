/*
 * Outcome of one counter sample: its value, error and empty flags, and the tracked maximum.
 */
namespace VideoOS.Reporting.Web.Plugin.Business
{
    public class LiveDataResult
    {
        public float Value { get; set; }
        public bool Error { get; set; }
        public bool Empty { get; set; }
        public int MaxValue { get; set; }
    }
}
