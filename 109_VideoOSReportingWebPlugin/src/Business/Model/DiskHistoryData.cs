using System;

namespace VideoOS.Reporting.Web.Plugin.Business.Model
{
    /// <summary>
    /// A single point in time in a disk usage history. The three byte values split the disk into
    /// media, other data and free space.
    /// </summary>
    public class DiskHistoryData
    {
        public DiskHistoryData()
        {
        }
        /// <summary>
        /// Gets or sets the media data in bytes
        /// </summary>
        public double MediaBytes { get; set; }
        /// <summary>
        /// Gets or sets the other data in bytes
        /// </summary>
        public double OtherBytes { get; set; }
        /// <summary>
        /// Gets or sets the free data in bytes
        /// </summary>
        public double FreeBytes { get; set; }
        /// <summary>
        /// Gets or sets the time
        /// </summary>
        public DateTime Time { get; set; }
    }
}
