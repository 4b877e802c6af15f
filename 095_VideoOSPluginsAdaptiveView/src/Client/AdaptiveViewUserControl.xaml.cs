/*
 * Shows the configured cameras in one view control and, during playback, reorders and resizes them
 * so that cameras with recorded sequences near the playback time come first. Init builds
 * sequences, creates one view item per configured camera and registers three message receivers.
 * Playback-time messages then drive RefreshView, which takes sequences within four seconds either
 * side of the playback time, sorts the cameras that have them, and calls UpdateView to assign
 * layout rectangles. The view control always holds every configured camera, and cameras outside
 * the sorted subset get an empty rectangle. Close unsubscribes and unregisters what Init set up.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Controls;
using JetBrains.Annotations;
using VideoOS.Plugins.AdaptiveView.Telemetry;
using VideoOS.Platform;
using VideoOS.Platform.Client;
using VideoOS.Platform.Data;
using VideoOS.Platform.Messaging;
using VideoOS.Platform.Util;

namespace VideoOS.Plugins.AdaptiveView.Client
{
    /// <inheritdoc />
    /// <summary>
    /// Interaction logic for AdaptiveViewUserControl.xaml
    /// </summary>
    public partial class AdaptiveViewUserControl
    {

        /// <summary>
        /// Half-width of the look window. For a playback time of 12:00:10, sequences between
        /// 12:00:06 and 12:00:14 count.
        /// </summary>
        private const int LookBufferSeconds = 4;
        /// <summary>
        /// Minimum move of playback time, in seconds and in either direction, before the view is
        /// re-sorted.
        /// </summary>
        private const int RefreshViewRate = 2;
        /// <summary>
        /// Minimum move of playback time, in seconds, between two periodic playing events.
        /// </summary>
        private const int TelemetrySendRate = 15;
        [NotNull] private readonly AdaptiveViewItemManager _viewItemManager;
        [NotNull] private readonly ISequenceManager _sequenceManager;
        [NotNull] private readonly IViewLayoutManager _viewLayoutManager;
        [NotNull] private readonly ICameraSortManager _cameraSortManager;
        [NotNull] private readonly IAdaptiveViewAnalyzer _adaptiveViewAnalyzer;
        private object _workSpaceStateReceiver;
        private object _playbackIndicationReceiver;
        private object _playbackCurrentTimeIndication;
        /// <summary>
        /// Starts as "PlayStop", so the view counts as paused until a playback indication arrives.
        /// </summary>
        [NotNull] private PlaybackCommandData _playbackCommand = new PlaybackCommandData {Command = "PlayStop"};
        /// <summary>
        /// Holds every configured camera in configuration order and is the item list always passed
        /// to the view control; _itemsInDisplay is the subset with sequences, in sorted order.
        /// </summary>
        [NotNull] private readonly List<ViewControlItem> _itemsInMemory = new List<ViewControlItem>();
        [NotNull] private List<ViewControlItem> _itemsInDisplay = new List<ViewControlItem>();
        /// <summary>
        /// Last applied sorting, compared in HasNoUpdates to skip refreshes that would change
        /// nothing.
        /// </summary>
        [NotNull] private List<FQID> _currentCameraSorting = new List<FQID>();
        /// <summary>
        /// Filled in the constructor, so the field is non-null before Init runs.
        /// </summary>
        [NotNull] private ViewControl _viewControl;
        private DateTime _currentPlaybackTime = default(DateTime);
        private DateTime _beginTime = default(DateTime);
        private DateTime _endTime = default(DateTime);
        private DateTime _lastPeriodicDataTime = default(DateTime);
        /// <summary>
        /// Set when no sequence overlaps or when the cameras change, so the next refresh that finds
        /// sequences redraws even if the sorting matches the previous one.
        /// </summary>
        private bool _forceRefresh = false;
        /// <summary>
        /// Makes sure the first sorting seen while playing is recorded once, even when it equals
        /// the current sorting and the refresh is skipped.
        /// </summary>
        private bool _hasPlayedBefore = false;


        /// <summary>
        /// Indicates whether this view item can be maximized.
        /// </summary>
        public override bool Maximizable => true;

        /// <summary>
        /// Indicates whether this class can be selected.
        /// </summary>
        public override bool Selectable => true;

        /// <summary>
        /// Indicates whether this class has a Toolbar
        /// </summary>
        public override bool ShowToolbar => false;

        /// <summary>
        /// Construct the component.
        /// </summary>
        /// <param name="viewItemManager"></param>
        /// <param name="sequenceManager"></param>
        /// <param name="viewLayoutManager"></param>
        /// <param name="cameraSortManager"></param>
        /// <param name="adaptiveViewAnalyzer"></param>
        /// <exception cref="ArgumentNullException"></exception>
        public AdaptiveViewUserControl([NotNull] AdaptiveViewItemManager viewItemManager, [NotNull] ISequenceManager sequenceManager, [NotNull] IViewLayoutManager viewLayoutManager, [NotNull] ICameraSortManager cameraSortManager, [NotNull] IAdaptiveViewAnalyzer adaptiveViewAnalyzer)
        {
           _viewItemManager = viewItemManager ?? throw new ArgumentNullException(nameof(viewItemManager));
            _sequenceManager = sequenceManager ?? throw new ArgumentNullException(nameof(sequenceManager));
            _viewLayoutManager = viewLayoutManager ?? throw new ArgumentNullException(nameof(viewLayoutManager));
            _cameraSortManager = cameraSortManager ?? throw new ArgumentNullException(nameof(cameraSortManager));
            _adaptiveViewAnalyzer = adaptiveViewAnalyzer ?? throw new ArgumentNullException(nameof(adaptiveViewAnalyzer));
            _currentPlaybackTime = GetCurrentPlaybackTimeOrDefault();
            // Both times start from the same value, so the first periodic playing event waits
            // until playback has moved 15 seconds.
            _lastPeriodicDataTime = GetCurrentPlaybackTimeOrDefault();
            UpdateBeginEndTime();

            InitializeComponent();
            _viewControl = GenerateEmptyViewControl();
        }
        private ViewControl GenerateEmptyViewControl()
        {
            return ClientControl.Instance.GenerateViewControl(new List<ViewControlItem>(),
                new List<Rectangle>() { new Rectangle(0, 0, 1000, 1000) }, WindowInformation);
        }

        /// <inheritdoc />
        public override void Init()
        {
                // Sequences are built for the playback time read at construction; RefreshView
                // later only queries them.
                _sequenceManager.BuildSequences(_viewItemManager.ConfigItems, _currentPlaybackTime);
                _itemsInMemory.AddRange(PreloadAllItems(_viewItemManager.ConfigItems));
                // At first every camera is shown in configuration order, so the layout is sized
                // for all of them.
                _itemsInDisplay.AddRange(_itemsInMemory);
                var layoutRectangles = _viewLayoutManager.CreateViewLayout(_itemsInDisplay.Count);
                _viewControl = ClientControl.Instance.GenerateViewControl(_itemsInDisplay,
                    layoutRectangles, WindowInformation);

                AdaptiveViewContainer.Content = _viewControl;
                SetupApplicationEventListeners();

            _adaptiveViewAnalyzer.SendOpenEvent(_itemsInMemory.Count);
            // Subscribed only after the initial lists exist, since the handler clears and rebuilds
            // them.
            _viewItemManager.PropertyChangedEvent += _viewItemManager_PropertyChangedEvent;
        }

        /// <summary>
        /// Rebuilds both lists from the manager's current cameras and shows all of them.
        /// _forceRefresh makes the next refresh apply its sorting even when it equals the old one.
        /// The layout is updated before the sequences are rebuilt.
        /// </summary>
        private void _viewItemManager_PropertyChangedEvent(object sender, EventArgs e)
        {
            // update view items if cameras changed
            _itemsInDisplay.Clear();
            _itemsInMemory.Clear();

            _itemsInMemory.AddRange(PreloadAllItems(_viewItemManager.ConfigItems));
            _itemsInDisplay.AddRange(_itemsInMemory);
            UpdateView();
            _forceRefresh = true;

            //rebuild sequences
            _sequenceManager.BuildSequences(_viewItemManager.ConfigItems, _currentPlaybackTime);
        }

        /// <summary>
        /// Configures and loads all items from the manager, and configures the corresponding view control items
        /// </summary>
        /// <param name="items"></param>
        private IEnumerable<ViewControlItem> PreloadAllItems(List<Item> items)
        {
            // The counter is captured by the lazy Select, so positions 0, 1, 2… are assigned when
            // the result is enumerated. AddRange enumerates it once; a second enumeration would
            // keep counting from where it stopped.
            var position = 0;
            return items.Select(id => new CameraViewControlItem(position++, id.FQID));
        }


        private void SetupApplicationEventListeners()
        {
            _workSpaceStateReceiver = EnvironmentManager.Instance.RegisterReceiver(
                WorkSpaceStateChangedHandler,
                new MessageIdFilter(MessageId.SmartClient.WorkSpaceStateChangedIndication));
            _playbackIndicationReceiver = EnvironmentManager.Instance.RegisterReceiver(PlayBackIndicationHandler, new MessageIdFilter("SmartClient.PlaybackIndication"));
            _playbackCurrentTimeIndication = EnvironmentManager.Instance.RegisterReceiver(PlaybackCurrentTimeHandler, new MessageIdFilter("SmartClient.PlaybackCurrentTimeIndication"));

        }

        private object PlaybackCurrentTimeHandler(Message message, FQID destination, FQID source)
        {
            // Messages from other windows are ignored. The "!= true" test also treats a missing
            // WindowInformation as not this window.
            if (WindowInformation?.IsSentFromMyWindow(source) != true)
                return null;
            if (message.Data == null)
                throw new ArgumentNullException(nameof(message));
            var newPlaybackTime = (DateTime)message.Data;
            // Refreshes only when time has moved at least two seconds from the last refresh time.
            // After a refresh at 12:00:00, a message at 12:00:01 is skipped and one at 12:00:02
            // refreshes. _currentPlaybackTime changes only in that case.
            if (ShouldRefreshView(message))
            {
                _currentPlaybackTime = newPlaybackTime;
                RefreshView();
            }
            // Sends a playing event once playback time has moved 15 seconds from the last one, and
            // only while playing forward or in reverse.
            if (ShouldSendPlaybackTelemetry(message) && IsViewPlaying())
            {
                _lastPeriodicDataTime = newPlaybackTime;
                _adaptiveViewAnalyzer.SendPlayingEvent(newPlaybackTime, _playbackCommand.Command, WindowInformation);
            }

            return null;
        }

        private object WorkSpaceStateChangedHandler(Message message, FQID destination, FQID source)
        {
            // In setup mode, all items get a layout sized for the full camera count, in
            // configuration order, and sorting is ignored. Leaving setup reapplies the sorted
            // subset through UpdateView.
            if ((WorkSpaceState)message.Data == WorkSpaceState.Setup)
            {
                var layoutRectangles = _viewLayoutManager.CreateViewLayout(_itemsInMemory.Count);
                _viewControl.ChangeLayout(_itemsInMemory, layoutRectangles);
            }
            else
            {
                UpdateView();

                FireClickEvent();
            }
            return null;
        }

        private object PlayBackIndicationHandler(Message message, FQID destination, FQID source)
        {
            if (WindowInformation?.IsSentFromMyWindow(source) != true)
                return null;
            // A null payload or an unknown command leaves the previous command in place.
            switch ((message.Data as PlaybackCommandData)?.Command)
            {
                case "PlayForward":
                    _playbackCommand.Command = "PlayForward";
                    break;
                case "PlayReverse":
                    _playbackCommand.Command = "PlayReverse";
                    break;
                case "PlayStop":
                    _playbackCommand.Command = "PlayStop";
                    break;
            }
            // After a forward or reverse command, the view is re-sorted right away instead of
            // waiting for a time message.
            if(!IsViewOnPause())
                RefreshView();
            return null;
        }
        private DateTime GetCurrentPlaybackTimeOrDefault()
        {
            // Asks the playback controller for its time. With no reply, the result is
            // default(DateTime). A reply that is not a DateTime makes the cast below throw.
            var returnObject = EnvironmentManager.Instance
                .SendMessage(new Message("SmartClient.GetCurrentPlaybackTimeRequest"),
                    WindowInformation?.PlaybackControllerFQID, _viewItemManager.FQID)
                .FirstOrDefault() ?? default(DateTime);
            return (DateTime)returnObject;
        }

        private void RemoveApplicationEventListeners()
        {
            EnvironmentManager.Instance.UnRegisterReceiver(_playbackIndicationReceiver);
            // Each field is cleared after unregistering, so it no longer refers to a removed
            // receiver.
            _playbackIndicationReceiver = null;
            EnvironmentManager.Instance.UnRegisterReceiver(_playbackCurrentTimeIndication);
            _playbackCurrentTimeIndication = null;
            EnvironmentManager.Instance.UnRegisterReceiver(_workSpaceStateReceiver);
            _workSpaceStateReceiver = null;
        }

        /// <inheritdoc/>
        public override void Close()
        {
            _itemsInDisplay.Clear();
            _itemsInMemory.Clear();
            _viewItemManager.PropertyChangedEvent -= _viewItemManager_PropertyChangedEvent;
            // The close event reports the last refresh time and the current playback command.
            _adaptiveViewAnalyzer.SendCloseEvent(_currentPlaybackTime, _playbackCommand.Command, WindowInformation);
            _viewControl.Close();
            RemoveApplicationEventListeners();
        }

        /// <summary>
        /// Called when playback time changes. Reorders cameras and recalculates layout when nessecary
        /// </summary>
        private void RefreshView()
        {
            // With no configured cameras there is nothing to sort, and _forceRefresh keeps its
            // value.
            if (!_viewItemManager.ConfigItems.Any())
                return;
            var cameras = _viewItemManager.ConfigItems.Select(id => id.FQID).ToList();

            UpdateBeginEndTime();
            
            // Get all overlapping sequences
            var overlappingSequences = _sequenceManager.GetSourceSequence(new TimeInterval(_beginTime, _endTime), cameras);
            // Without overlapping sequences the displayed cameras stay as they are, but the next
            // refresh that finds sequences must redraw.
            if (overlappingSequences.Count == 0)
            {
                _forceRefresh = true;
            }
            else
            {
                var cameraSorting = _cameraSortManager.Sort(overlappingSequences);

                if (IsViewPlaying() && !_hasPlayedBefore)
                {
                    _adaptiveViewAnalyzer.AddData(cameraSorting.Count, _currentPlaybackTime);
                    _hasPlayedBefore = true;
                }

                // Skips the redraw when the order is unchanged and no redraw was forced. The
                // telemetry recorded just above still stands.
                if (_forceRefresh == false && HasNoUpdates(cameraSorting))
                    return;

                if (IsViewPlaying())
                {
                    // Records data each time the sorting changes while playing.
                    _adaptiveViewAnalyzer.AddData(cameraSorting.Count, _currentPlaybackTime);
                }
                _itemsInDisplay = CreateContent(cameraSorting);

                _currentCameraSorting = cameraSorting;
                UpdateView();
                _forceRefresh = false;
            }
        }

        private bool IsViewPlaying()
        {
            return _playbackCommand.Command == "PlayReverse" || _playbackCommand.Command == "PlayForward";
        }

        private void UpdateView()
        {
            // Get a list of all needed rectangles for the number of items#
            var layoutRectangles = _viewLayoutManager.CreateViewLayout(_itemsInDisplay.Count);

            // create mapping from fqid -> rectangle
            var i = 0;
            // Maps each displayed camera to the rectangle at its display index. With display [C,
            // A] and rectangles [R0, R1], C gets R0 and A gets R1. ToDictionary throws if a camera
            // appears twice.
            var camIdRectMap = _itemsInDisplay.ToDictionary(key => ((CameraViewControlItem)key).CameraId,
                value => layoutRectangles[i++]);

            // Set the view control layout such that the rectangle sorting
            // corresponds to the sorting of the cameras
            var layoutRect = new List<Rectangle>();
            // One rectangle per item in memory order. With memory [A, B, C], the list becomes [R1,
            // empty, R0], since ChangeLayout pairs items and rectangles by index.
            for (var j = 0; j < _itemsInMemory.Count; j++)
            {
                var cameraKey = ((CameraViewControlItem)_itemsInMemory[j]).CameraId;
                if (camIdRectMap.TryGetValue(cameraKey, out var rectLayout))
                    layoutRect.Add(rectLayout);
                else
                {
                    // A zero-size rectangle keeps a camera with no sequence in the control without
                    // showing it.
                    layoutRect.Add(new Rectangle(0, 0, 0, 0));
                }
            }

            // Display cameras that have no active sequence
            if (layoutRectangles.Count - _itemsInDisplay.Count > 0)
            {
                layoutRect.AddRange(layoutRectangles.GetRange(_itemsInDisplay.Count, layoutRectangles.Count - _itemsInDisplay.Count));
            }

            _viewControl.ChangeLayout(_itemsInMemory, layoutRect);
        }

        private bool HasNoUpdates(List<FQID> cameraSorting)
        {
            // The count check fails fast before comparing element by element; order matters, so
            // [A, B] and [B, A] count as an update.
            return _currentCameraSorting.Count == cameraSorting.Count &&
                   _currentCameraSorting.SequenceEqual(cameraSorting);
        }

        /// <summary>
        /// Sorts cameras according to the parameter, and returns them as a list of viewControllItems
        /// </summary>
        /// <param name="sources"></param>
        private List<ViewControlItem> CreateContent([NotNull] List<FQID> sources)
        {
            if (sources == null) throw new ArgumentNullException(nameof(sources));
            var position = 0;
            // Keeps configured cameras found in sources and numbers them in configuration order,
            // then orders them by their index in sources. Positions therefore follow configuration
            // order, not display order. IDs in sources that are not configured are dropped.
            var configItems = _viewItemManager.ConfigItems
                .Where(id => sources.Contains(id.FQID))
                .Select(id => new CameraViewControlItem(position++, id.FQID))
                .OrderBy(x => sources.IndexOf(x.CameraId))
                .ToList();
            return configItems.Cast<ViewControlItem>().ToList();
        }

        private bool ShouldSendPlaybackTelemetry(Message message)
        {
            // Math.Abs makes reverse playback count as well.
            return Math.Abs((_lastPeriodicDataTime - (DateTime)message.Data).TotalSeconds) >= TelemetrySendRate;
        }

        private bool ShouldRefreshView(Message message)
        {
            return Math.Abs((_currentPlaybackTime - (DateTime)message.Data).TotalSeconds) >= RefreshViewRate;
        }

        private bool IsViewOnPause()
        {
            return _playbackCommand.Command == "PlayStop";
        }

        private void UpdateBeginEndTime()
        {
            // Recomputed on each refresh from the last accepted playback time; the window is
            // always eight seconds wide.
            _beginTime = _currentPlaybackTime.AddSeconds(-1 * LookBufferSeconds);
            _endTime = _currentPlaybackTime.AddSeconds(LookBufferSeconds);
        }
    }
}
