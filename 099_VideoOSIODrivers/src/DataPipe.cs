using System;
using System.Threading;
using VideoOS.Platform.Primitives;

namespace VideoOS.IO.Drivers
{
    /// <summary>
    /// This class are supporting a data pipe to emulate a push data, through a blocking pull call.
    /// It gives a receiver to block on a data, put by a different thread. A timeout can be given.
    /// This is 1:1 sender and receiver.
    /// </summary>
    public sealed class DataPipe : IDisposable
    {

        /// <inheritdoc />
        public string PropertyName { get; private set; }

        /// <summary>
        /// One lock guards the buffer, exception and sequence number; the two events carry the
        /// hand-off between sender and receiver.
        /// </summary>
        private object _access = new object();
        /// <summary>
        /// Wraps from 65535 back to 0, since it is incremented without a check.
        /// </summary>
        private ushort _seqNumber;
        private AutoResetEvent _dataAvailable = new AutoResetEvent(false);
        private AutoResetEvent _dataTaken = new AutoResetEvent(false);
        private ReadOnlySharedBuffer _data;
        private Exception _exception;
        private volatile bool _isStopping;

        /// <summary>
        /// Overload of the constructor
        /// </summary>
        /// <param name="propertyName"></param>
        public DataPipe(string propertyName)
        {
            PropertyName = propertyName;
        }

        /// <inheritdoc />
        public void Dispose()
        {
            _dataAvailable.Dispose();
            _dataTaken.Dispose();
        }

        /// <summary>
        /// Property to get the sequence number for the messages
        /// </summary>
        public ushort SequenceNumber
        {
            get
            {
                lock (_access)
                {
                    return _seqNumber;
                }
            }
        }
        /// <summary>
        /// Method to put a ReadOnlySharedBuffer to be used by receiver
        /// </summary>
        /// <param name="data"></param>
        public void PutData(ReadOnlySharedBuffer data)
        {
            // A buffer the receiver has not taken yet is disposed and replaced, so the receiver
            // only ever sees the newest frame.
            lock (_access)
            {
                if (_data != null)
                {
                    _data.Dispose();
                    _data = null;
                }
                _data = data;
                _seqNumber++;
                _dataAvailable.Set();
            }

            // The sender waits at most 100 ms for the receiver to take the data and then continues
            // either way, so a stalled receiver slows the sender but never blocks it for good.
            if (!_isStopping)
            {
                _dataTaken.WaitOne(100);
            }
        }

        /// <summary>
        /// Method to put an Exception to be used by receiver
        /// </summary>
        /// <param name="exception"></param>
        public void PutException(Exception exception)
        {
            // PutData is called while this lock is held; the lock is re-entrant, so the exception
            // and the null buffer are published together.
            lock (_access)
            {
                _exception = exception;
                PutData(null);
            }
        }

        internal void UnblockTakeData()
        {
            lock (_access)
            {
                _exception = null;
                // The flag is set before PutData so the wake-up of a blocked TakeData does not
                // then wait 100 ms for the hand-off.
                _isStopping = true;
                PutData(null);
            }
        }

        internal void ResetStoppingStatus()
        {
            _isStopping = false;
        }

        /// <summary>
        /// Method to take a data
        /// </summary>
        /// <param name="timeout"></param>
        /// <returns>returns null, if the time has passed</returns>
        public ReadOnlySharedBuffer TakeData(TimeSpan timeout)
        {
            // A timeout returns null without taking the lock, leaving anything queued after the
            // wait for the next call.
            if (!_dataAvailable.WaitOne(timeout))
            {
                return null; // no data becoming available
            }
            lock (_access)
            {
                var data = _data;
                _data = null;
                var exception = _exception;
                _exception = null;
                _dataTaken.Set();

                // When an exception was queued, any buffer that arrived with it is disposed, so it
                // is thrown instead of being returned.
                if (exception != null)
                {
                    if (data != null)
                    {
                        data.Dispose();
                        data = null;
                    }
                    throw exception;
                }
                return data;
            }
        }
    }
}
