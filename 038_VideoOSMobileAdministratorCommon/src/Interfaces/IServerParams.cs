/*
 * Minimal server parameter contract that exposes only the server's Guid identifier.
 */
using System;

namespace VideoOS.Mobile.Administrator.Common.Interfaces
{
    public interface IServerParams
    {
        Guid ServerId { get; }
    }
}
