/*
 * Declares a disposable table distribution built up one server at a time.
 */
using System;

namespace VideoOS.Database
{
    public interface ITableDistribution : IDisposable
    {
        void AddServer(IConnectionAttributes attrs, string uniqueServerId);
    }
}
