/*
 * Models a failover service's reported state and the recorders it watches, and supports copying so
 * that a cached status can be handed out without being shared. A status is either a sentinel from
 * StatusUnknown or StatusServerUnavailable, or a full status built by the public constructor.
 * Clone copies either kind and fills a new collection with cloned RecorderWatchItem objects.
 * Properties are set only inside the class, though the RecorderWatchItems collection can still be
 * added to.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using VideoOS.Management.Common;

namespace VideoOS.Reporting.Web.Plugin.Business.Model
{
    /// <summary>
    /// This status is returned from the VideoOS.Failover process when queried
    /// </summary>
    public class FailoverStatus
    {
        /// <summary>
        /// These flags are set only by the static sentinels below and copied by Clone, so a status
        /// from the public constructor has both false.
        /// </summary>
        public bool Unknown { get; private set; }
        public bool ServerUnavailable { get; private set; }

        /// <summary>
        /// Status of this service
        /// </summary>
        public ServiceStatus ServiceStatus { get; private set; }

        /// <summary>
        /// Status of the server
        /// </summary>
        public ConnectStatus ConnectStatus { get; private set; }

        /// <summary>
        /// Status of any recorders watched
        /// </summary>
        public WatchingState WatchingState { get; private set; }

        /// <summary>
        /// Recorders watched by this service
        /// </summary>
        public Collection<RecorderWatchItem> RecorderWatchItems { get; }

        /// <summary>
        /// CommunicationErrors of local recorders
        /// </summary>
        public CommunicationErrors LocalRecorderCommunicationErrors { get; private set; }

        /// <summary>
        /// Each read builds a new instance, so callers and caches never share or alter a single
        /// sentinel object. All other properties keep their defaults.
        /// </summary>
        public static FailoverStatus StatusUnknown => new FailoverStatus {Unknown = true};
        public static FailoverStatus StatusServerUnavailable => new FailoverStatus {ServerUnavailable = true};

        /// <summary>
        /// The sentinels and Clone use this constructor. It must create the collection, because
        /// RecorderWatchItems is get-only and can be assigned only in a constructor.
        /// </summary>
        private FailoverStatus()
        {
            RecorderWatchItems = new Collection<RecorderWatchItem>();
        }

        public FailoverStatus(ServiceStatus serviceStatus, ConnectStatus connectStatus, WatchingState watchingState, IEnumerable<RecorderWatchItem> recorderWatchItems, CommunicationErrors localRecorderCommunicationErrors)
        {
            ServiceStatus = serviceStatus;
            ConnectStatus = connectStatus;
            WatchingState = watchingState;
            // ToList copies the incoming sequence so the status does not wrap the caller's
            // collection. A null sequence makes ToList throw ArgumentNullException.
            RecorderWatchItems = new Collection<RecorderWatchItem>(recorderWatchItems.ToList());
            LocalRecorderCommunicationErrors = localRecorderCommunicationErrors;
        }

        public FailoverStatus Clone()
        {
            FailoverStatus res = new FailoverStatus
            {
                Unknown = this.Unknown,
                ServerUnavailable = this.ServerUnavailable,
                ServiceStatus = this.ServiceStatus,
                ConnectStatus = this.ConnectStatus,
                WatchingState = this.WatchingState,
                LocalRecorderCommunicationErrors = this.LocalRecorderCommunicationErrors
            };

            // Each item is cloned into the new instance's own collection, so adding to one
            // status's collection does not affect the other.
            foreach (var item in this.RecorderWatchItems)
            {
                res.RecorderWatchItems.Add(item.Clone());
            }

            return res;
        }
    }

    /// <summary>
    /// This class holds status about a recorder watched by the local recorder.
    /// </summary>
    public class RecorderWatchItem
    {
        public Guid RecorderId { get; }
        public int Position { get; }

        public CommunicationErrors CommunicationErrors { get; }

        /// <summary>
        /// Every property is get-only, so an item's values are fixed once it is constructed.
        /// </summary>
        public RecorderWatchItem(Guid recorderId, int position, CommunicationErrors communicationErrors)
        {
            RecorderId = recorderId;
            Position = position;
            CommunicationErrors = communicationErrors;
        }

        /// <summary>
        /// Clone this item
        /// </summary>
        public RecorderWatchItem Clone()
        {
            return new RecorderWatchItem(RecorderId, Position, CommunicationErrors);
        }
    }
}
