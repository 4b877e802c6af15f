/*
 * Wraps one cached value with its creation time and its pending-update, empty and error flags, so
 * readers can judge its age and state.
 */
using System;

namespace VideoOS.Reporting.Web.Plugin.Business
{
    /// <summary>
    /// Class used to store live data
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class CacheEntry<T>
    {
        public DateTime Timestamp { get; private set; }
        public T Entry { get; private set; }
        public bool PendingUpdate { get; set;}
        public bool Empty { get; set;}
        public bool Error { get; set;}

        public CacheEntry()
        {
            Timestamp = DateTime.UtcNow;
            Empty = true;
            Error = false;
        }
        public CacheEntry(T entry)
        {
            Timestamp = DateTime.UtcNow;
            Entry = entry;
            Empty = false;
            Error = false;
        }

        public void UpdateTimestamp()
        {
            Timestamp = DateTime.UtcNow;
        }

        /// <summary>
        /// Builds a snapshot for readers. The initializer overwrites the fresh constructor values
        /// with this entry's timestamp and flags, so age checks on the copy still hold.
        /// </summary>
        public CacheEntry<T> Copy(T entry)
        {
            return new CacheEntry<T>(entry) { Timestamp = this.Timestamp, PendingUpdate = this.PendingUpdate, Empty = this.Empty, Error = this.Error };
        }
     }
}
