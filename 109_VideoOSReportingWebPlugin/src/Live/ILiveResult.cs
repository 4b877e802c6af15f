namespace VideoOS.Reporting.Web.Plugin.Live
{
    /// <summary>
    /// Reading of a live measurement, with the value in its display unit and as a percentage.
    /// </summary>
    public interface ILiveResult
    {
        VideoOS.Reporting.Web.Plugin.Live.Unit DisplayUnit { get; }

        float DisplayValue { get; }

        float ValueInPercent { get; }

        bool Error { get; }
    }

    // Add new values to the end. Never delete values.
    public enum Unit:int
    {
        Unknown,
        Percent,
        Bytes,
        KB,
        MB,
        GB,
        TB,
        BytesSec,
        KBSec,
        MBSec,
        GBSec,
        bps,
        Kbps,
        Mbps,
        Gbps,
        // Names the pages use for a result without a value:
        NA = Unknown,
        None = Unknown,
        Unavailable = Unknown,
        NotAvaliable = Unknown
    } 
}
