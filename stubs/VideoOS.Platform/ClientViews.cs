// Stands in for the host SDK (VideoOS.Platform.Client and .Data): the window a view item sits in, the
// view control a plug-in fills with cameras, and the recording sequences the host reads from its recorders.
// Kept in memory; nothing is rendered and no recorder is asked.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace VideoOS.Platform.Client
{
    /// <summary>The window (and its playback controller) that holds a view item.</summary>
    public class WindowInformation
    {
        public FQID PlaybackControllerFQID { get; set; }
        public bool IsSentFromMyWindow(FQID sender) => sender != null && sender.Equals(PlaybackControllerFQID);
    }

    public partial class ViewItemWpfUserControl
    {
        public WindowInformation WindowInformation { get; set; }
        public event EventHandler ClickEvent;
        public void FireClickEvent() => ClickEvent?.Invoke(this, EventArgs.Empty);
    }

    public partial class ViewControl
    {
        /// <summary>The rectangle of each item, in the host's 1000 x 1000 view coordinates.</summary>
        public List<Rectangle> Layout { get; private set; } = new List<Rectangle>();
        public bool Closed { get; private set; }
        public void ChangeLayout(List<ViewControlItem> items, List<Rectangle> layout) { Items = items; Layout = layout; }
        public void Close() => Closed = true;
    }

    public abstract partial class ViewItemManager
    {
        protected ViewItemManager() { }
        protected ViewItemManager(string name) { Name = name; }
        public string Name { get; }
        public FQID FQID { get; set; } = new FQID();
        /// <summary>Raised when the item's properties are saved.</summary>
        public event EventHandler PropertyChangedEvent;
    }
}

namespace VideoOS.Platform.Data
{
    /// <summary>One recording sequence of a device.</summary>
    public class SequenceData
    {
        public DateTime StartDateTime { get; set; }
        public DateTime EndDateTime { get; set; }
    }

    /// <summary>The recording sequences of one device; the host (or a test) adds what its recorder holds.</summary>
    public class SequenceDataSource
    {
        private static readonly Dictionary<FQID, List<SequenceData>> Recordings = new Dictionary<FQID, List<SequenceData>>();
        private readonly Item _item;
        public SequenceDataSource(Item item) { _item = item; }

        public static void AddRecording(FQID device, SequenceData sequence)
        {
            lock (Recordings) { if (!Recordings.TryGetValue(device, out var list)) Recordings[device] = list = new List<SequenceData>(); list.Add(sequence); }
        }

        /// <summary>The sequences that overlap from..to, in time order.</summary>
        public List<SequenceData> GetData(DateTime from, DateTime to)
        {
            lock (Recordings)
                return Recordings.TryGetValue(_item.FQID, out var list)
                    ? list.Where(s => s.EndDateTime >= from && s.StartDateTime <= to).OrderBy(s => s.StartDateTime).ToList()
                    : new List<SequenceData>();
        }
    }
}
