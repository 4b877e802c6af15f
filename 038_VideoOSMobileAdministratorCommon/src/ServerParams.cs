/*
 * Exposes a server id that is supplied by a delegate.
 */
using System;
using VideoOS.Mobile.Administrator.Common.Interfaces;

namespace VideoOS.Mobile.Administrator.Common
{
    /// <summary>
    /// <see cref="IServerParams"/>
    /// </summary>
    public class ServerParams : IServerParams
    {
        private readonly Func<Guid> _serverIdProvider;
        public ServerParams(Func<Guid> serverIdProvider)
        {
            this._serverIdProvider = serverIdProvider;
        }
        /// <summary>
        /// Invokes the provider on every read, so the id is never cached.
        /// </summary>
        public Guid ServerId => _serverIdProvider.Invoke();
    }
}
