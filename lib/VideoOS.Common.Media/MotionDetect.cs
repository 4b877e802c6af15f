/*
 * Detects motion in a stream of luminance frames: each frame is compared pixel by pixel with the
 * previous one, and a transition is queued whenever the changed share of the picture crosses the
 * threshold. MediaProcessingFactory hands out the detector. A caller configures it with
 * Xml2Config, feeds frames to ProcessFrame, and drains the queued transitions with
 * GetMotionEventsAndClearList. If requested at creation, it also drains per-cell motion level
 * grids with GetMotionLevelDataAndClearList. Between calls the detector keeps the last frame, its
 * size and the current motion state, so the first frame after creation, after disabling or after a
 * size change only primes the comparison.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;
using VideoOS.Common.Integration.Drivers;
using VideoOS.Common.Integration.Media;

namespace VideoOS.Common.Media
{
    /// <summary>Creates the media processors of the recorder.</summary>
    public sealed class MediaProcessingFactory
    {
        /// <summary>
        /// The factory holds no state, so one shared instance serves every caller.
        /// </summary>
        public static MediaProcessingFactory Instance { get; } = new MediaProcessingFactory();

        /// <summary>Creates a motion detector; only the software (not accelerated) detector exists.</summary>
        public IMotionDetect CreateMotionDetect(bool accelerated, bool addMotionLevels = false, IDeviceLog logger = null)
        {
            if (accelerated)
            {
                throw new NotSupportedException("Hardware accelerated motion detection is not available");
            }
            // addMotionLevels decides whether a grid is queued for each compared frame. The logger
            // may be null, since the detector checks it before every log call.
            return new MotionDetect(addMotionLevels, logger);
        }
    }

    public interface IMotionDetect
    {
        /// <summary>Applies a configuration; false when the XML or a value in it is not valid (the old one stays).</summary>
        bool Xml2Config(string xmlConfig);

        /// <summary>
        /// Only set from the configuration: ProcessFrame does not look at it, so it is up to
        /// whoever passes frames in to honour it.
        /// </summary>
        bool KeyframesOnly { get; }

        bool Enabled { get; set; }

        void ProcessFrame(IFrame frame);

        /// <summary>Ends the current run of frames so that all its results can be collected.</summary>
        void EndStream();

        /// <summary>
        /// Each queued transition is returned exactly once, because the queue is emptied on every
        /// call.
        /// </summary>
        IList<MotionTransition> GetMotionEventsAndClearList();

        IList<IMotionLevelGrid> GetMotionLevelDataAndClearList();
    }

    /// <summary>A change between motion and no motion, at the time of the frame that showed it.</summary>
    public class MotionTransition
    {
        public enum TransitionType
        {
            MotionStarted,
            MotionStopped
        }

        public MotionTransition(TransitionType transition, DateTime time)
        {
            Transition = transition;
            Time = time;
        }

        public TransitionType Transition { get; }

        public DateTime Time { get; }
    }

    /// <summary>The motion level (0-100 % changed pixels) of each cell of a frame's grid.</summary>
    public interface IMotionLevelGrid : IDisposable
    {
        DateTime EndTime { get; }

        /// <summary>The levels row by row; with <paramref name="includeSize"/> preceded by the column and row count.</summary>
        byte[] GetData(bool includeSize);
    }

    internal sealed class MotionLevelGrid : IMotionLevelGrid
    {
        /// <summary>
        /// Becomes null on Dispose, after which GetData throws ObjectDisposedException.
        /// </summary>
        private byte[] _levels;
        private readonly int _columns, _rows;

        public MotionLevelGrid(DateTime endTime, int columns, int rows, byte[] levels)
        {
            EndTime = endTime;
            _columns = columns;
            _rows = rows;
            _levels = levels;
        }

        public DateTime EndTime { get; }

        public byte[] GetData(bool includeSize)
        {
            if (_levels == null) throw new ObjectDisposedException(nameof(MotionLevelGrid));
            // Returns a copy, so a caller cannot alter the levels the grid holds.
            if (!includeSize) return (byte[])_levels.Clone();
            // Adds a two-byte header of column and row counts; an 8x8 grid gives 66 bytes.
            // Xml2Config caps both counts at 64, so the byte casts keep their values.
            var data = new byte[_levels.Length + 2];
            data[0] = (byte)_columns;
            data[1] = (byte)_rows;
            Array.Copy(_levels, 0, data, 2, _levels.Length);
            return data;
        }

        /// <summary>
        /// Only drops the array, so calling Dispose again has no further effect.
        /// </summary>
        public void Dispose() => _levels = null;
    }

    /// <summary>
    /// Software motion detection: a pixel has changed when its luminance differs from the previous
    /// processed frame by more than the sensitivity; there is motion while the changed share of the
    /// picture is at or above the threshold (percent).
    /// Configuration: &lt;motion sensitivity="20" threshold="1.5" keyframesonly="false" columns="8" rows="8"/&gt;.
    /// </summary>
    internal sealed class MotionDetect : IMotionDetect
    {
        private readonly bool _addMotionLevels;
        private readonly IDeviceLog _logger;
        private readonly List<MotionTransition> _events = new List<MotionTransition>();
        private readonly List<IMotionLevelGrid> _grids = new List<IMotionLevelGrid>();
        /// <summary>
        /// These defaults match the example configuration and stay in force until Xml2Config
        /// accepts a new value.
        /// </summary>
        private int _sensitivity = 20, _columns = 8, _rows = 8;
        private double _threshold = 1.5;
        /// <summary>
        /// A copy of the last processed frame's pixels. It is null before the first frame and after
        /// disabling, and while it is null the next frame only primes the comparison.
        /// </summary>
        private byte[] _previous;
        private int _width, _height;
        /// <summary>
        /// The state each frame's result is compared with, so a transition is queued only when
        /// motion starts or stops.
        /// </summary>
        private bool _inMotion, _enabled = true;

        public MotionDetect(bool addMotionLevels, IDeviceLog logger)
        {
            _addMotionLevels = addMotionLevels;
            _logger = logger;
        }

        public bool KeyframesOnly { get; private set; }

        public bool Enabled
        {
            get => _enabled;
            set
            {
                // Disabling drops the previous frame and resets the motion state without queuing a
                // MotionStopped, so after re-enabling, the first frame only primes the comparison
                // again.
                _enabled = value;
                if (!value)
                {
                    _previous = null;
                    _inMotion = false;
                }
            }
        }

        public bool Xml2Config(string xmlConfig)
        {
            try
            {
                // Every value is parsed into locals first, so a bad value leaves the whole
                // previous configuration in place. A null string makes Parse throw
                // ArgumentNullException, which the filter below catches.
                var root = XElement.Parse(xmlConfig);
                // A missing attribute keeps its current value, so a partial configuration changes
                // only what it names.
                int sensitivity = Int(root, "sensitivity", _sensitivity), columns = Int(root, "columns", _columns), rows = Int(root, "rows", _rows);
                // The explicit XAttribute casts use XML number and boolean formats, so "1,5"
                // throws FormatException, while "1" and "0" are accepted as booleans.
                var threshold = (double?)root.Attribute("threshold") ?? _threshold;
                var keyframesOnly = (bool?)root.Attribute("keyframesonly") ?? KeyframesOnly;
                // Sensitivity is a luminance difference (0–255), threshold a percentage (0–100),
                // and the grid may have 1 to 64 cells in each direction.
                if (sensitivity < 0 || sensitivity > 255 || threshold < 0 || threshold > 100 || columns < 1 || columns > 64 || rows < 1 || rows > 64)
                {
                    _logger?.LogError("Motion detection configuration out of range: " + xmlConfig);
                    return false;
                }
                _sensitivity = sensitivity;
                _threshold = threshold;
                _columns = columns;
                _rows = rows;
                KeyframesOnly = keyframesOnly;
                return true;
            }
            catch (Exception e) when (e is XmlException || e is FormatException || e is ArgumentNullException)
            {
                _logger?.LogError("Motion detection configuration not valid: " + e.Message);
                return false;
            }
        }

        private static int Int(XElement root, string name, int current)
        {
            var attribute = root.Attribute(name);
            // Parses with the invariant culture, so the result does not depend on the machine's
            // locale.
            return attribute == null ? current : int.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        public void ProcessFrame(IFrame frame)
        {
            // A null frame or null pixel data is skipped without logging and leaves all state
            // untouched.
            if (!_enabled || frame?.Data == null) return;
            // Needs at least one byte per pixel, and at least as many pixels as grid cells in each
            // direction, so every cell covers at least one pixel row and column.
            if (frame.Data.Length < frame.Width * frame.Height || frame.Width < _columns || frame.Height < _rows)
            {
                _logger?.LogError("Frame too small for motion detection: " + frame.Width + "x" + frame.Height);
                return;
            }
            // The old frame is taken before it is replaced. The new data is cloned, so if the
            // caller reuses its buffer, the next comparison is not affected.
            var previous = _previous;
            var sizeChanged = frame.Width != _width || frame.Height != _height;
            _previous = (byte[])frame.Data.Clone();
            _width = frame.Width;
            _height = frame.Height;
            // The first frame, or the first frame at a new size, only becomes the reference for
            // the next one.
            if (previous == null || sizeChanged) return;

            var changedPerCell = new int[_columns * _rows];
            var changed = 0;
            for (var y = 0; y < _height; y++)
            {
                for (var x = 0; x < _width; x++)
                {
                    var i = y * _width + x;
                    if (Math.Abs(frame.Data[i] - previous[i]) > _sensitivity)
                    {
                        changed++;
                        // The cell row is y*_rows/_height and the cell column is
                        // x*_columns/_width. For example, in a 640x480 frame with an 8x8 grid,
                        // pixel (100, 300) falls in row 5 and column 1, so the index is 5*8+1 =
                        // 41.
                        changedPerCell[y * _rows / _height * _columns + x * _columns / _width]++;
                    }
                }
            }

            // The changed share is in percent. For example, 4608 changed pixels out of 640*480 =
            // 307200 gives exactly 1.5, which meets the default threshold and counts as motion.
            var motion = changed * 100.0 / (_width * _height) >= _threshold;
            if (motion != _inMotion)
            {
                _inMotion = motion;
                // The transition carries the timestamp of the frame that first showed the new
                // state.
                _events.Add(new MotionTransition(motion ? MotionTransition.TransitionType.MotionStarted : MotionTransition.TransitionType.MotionStopped, frame.Timestamp));
            }
            if (_addMotionLevels)
            {
                // One level per cell, row by row, which is the order MotionLevelGrid.GetData
                // returns.
                var levels = new byte[changedPerCell.Length];
                for (var c = 0; c < levels.Length; c++)
                {
                    int cellX = c % _columns, cellY = c / _columns;
                    var cellPixels = ((cellX + 1) * _width / _columns - cellX * _width / _columns) * ((cellY + 1) * _height / _rows - cellY * _height / _rows);
                    levels[c] = (byte)(changedPerCell[c] * 100 / cellPixels);
                }
                // When levels are requested, a grid is queued for every compared frame, whether or
                // not there is motion.
                _grids.Add(new MotionLevelGrid(frame.Timestamp, _columns, _rows, levels));
            }
        }

        /// <summary>Results are made frame by frame, so nothing is held back; the next frame is compared with the last one seen.</summary>
        public void EndStream()
        {
        }

        public IList<MotionTransition> GetMotionEventsAndClearList()
        {
            var result = _events.ToArray();
            _events.Clear();
            return result;
        }

        /// <summary>
        /// As with transitions, each queued grid is returned once. After that, the caller owns it
        /// and disposes of it.
        /// </summary>
        public IList<IMotionLevelGrid> GetMotionLevelDataAndClearList()
        {
            var result = _grids.ToArray();
            _grids.Clear();
            return result;
        }
    }
}
