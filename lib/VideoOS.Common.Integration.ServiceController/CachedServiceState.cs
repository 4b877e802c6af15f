using System;
using System.Collections.Generic;
using System.Linq;

namespace VideoOS.Common.Integration.ServiceController
{
    /// <summary>
    /// The last state objects read from one service, by type. Readers lock <see cref="SyncRoot"/>.
    /// The Basic...State properties never return null: before the first read and after the
    /// service is lost they report Unknown and Initial.
    /// </summary>
    public class CachedServiceState
    {
        private readonly Dictionary<Type, object> _states = new Dictionary<Type, object>();

        public object SyncRoot { get; } = new object();

        public RecorderServiceState BasicRecorderServiceState => GetOrDefault<RecorderServiceState>();
        public RecorderFailoverServiceState BasicRecorderFailoverServiceState => GetOrDefault<RecorderFailoverServiceState>();
        public ServerServiceState BasicServerServiceState => GetOrDefault<ServerServiceState>();
        public StatusMessageState StatusMessageState => GetOrDefault<StatusMessageState>();

        public T GetOrDefault<T>() where T : class, new()
        {
            lock (SyncRoot)
            {
                object state;
                return _states.TryGetValue(typeof(T), out state) ? (T)state : new T();
            }
        }

        /// <summary>Stores a state read from the service; false when it equals the one stored (nothing changed).</summary>
        public bool Update(Type type, object state)
        {
            lock (SyncRoot)
            {
                object old;
                if (_states.TryGetValue(type, out old) && SameState(old, state))
                    return false;
                if (state == null)
                    _states.Remove(type);
                else
                    _states[type] = state;
                return true;
            }
        }

        /// <summary>Forgets every state (the service is not reachable); false when nothing was stored.</summary>
        public bool Invalidate()
        {
            lock (SyncRoot)
            {
                bool had = _states.Count > 0;
                _states.Clear();
                return had;
            }
        }

        private static bool SameState(object a, object b)
        {
            if (a == null || b == null)
                return a == b;
            // States are plain serializable objects: compare their serialized form.
            return Serialize(a).SequenceEqual(Serialize(b));
        }

        private static byte[] Serialize(object o)
        {
            using (var stream = new System.IO.MemoryStream())
            {
                new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(stream, o);
                return stream.ToArray();
            }
        }
    }
}
