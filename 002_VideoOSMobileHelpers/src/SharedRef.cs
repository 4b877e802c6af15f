/*
 * Lets several owners share one disposable object, disposing it only when the last owner lets go.
 * A SharedRef made from a reference starts a new RefCounter; clones share the source's counter and
 * increment it with Interlocked. Dispose or the finalizer decrements once per wrapper, and
 * whichever reaches zero disposes the object: an original plus one Clone count 2, the first
 * Dispose leaves 1 with the object alive, the second reaches 0 and disposes it.
 */
using System;
using System.Threading;

namespace VideoOS.Mobile.Helpers
{
    /// <summary>
    /// A simple reference counter class for reference counting.
    /// </summary>
    public class RefCounter
    {
        private int _refCount = 0;
        public int RefCount
        {
            get { return _refCount; }
        }

        public void AddRef()
        {
            Interlocked.Increment(ref _refCount);
        }

        public void RemoveRef()
        {
            Interlocked.Decrement(ref _refCount);
        }
    }

    /// <summary>
	/// A simple shared reference wrapper class that supports reference counting.
	/// </summary>
	/// <remarks>Implementation is thread-safe.</remarks>
	/// <typeparam name="T">The type of object managed by this SharedRef.</typeparam>
	public class SharedRef<T> : IDisposable where T : class, IDisposable
    {
        private T _reference;
        public T Reference
        {
            get { return _reference; }
        }

        private RefCounter _refCounter;
        private bool _disposed = false;

        public SharedRef(T reference)
        {
            Initialize(reference, new RefCounter());
        }

        public SharedRef(SharedRef<T> sharedRef)
        {
            // Shares the source's counter instead of creating one; a disposed source has null
            // fields, so this throws ArgumentNullException.
            Initialize(sharedRef.Reference, sharedRef._refCounter);
        }

        private void Initialize(T reference, RefCounter refCounter)
        {
            if (reference == null || refCounter == null)
                throw new ArgumentNullException(nameof(reference));
            _reference = reference;
            _refCounter = refCounter;
            _refCounter.AddRef();
        }

        public SharedRef<T> Clone()
        {
            return new SharedRef<T>(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The flag keeps repeated Dispose calls from decrementing more than once per wrapper;
            // afterwards Reference reads null.
            if (!this._disposed)
            {
                _refCounter.RemoveRef();
                if (_refCounter.RefCount == 0)
                {
                    _reference?.Dispose();
                }
                _disposed = true;
                _reference = null;
                _refCounter = null;
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Destructor will be called if Dispose(bool) is not called.
        /// </summary>
        ~SharedRef()
        {
            Dispose(false);
        }
        #endregion
    }
}
