/*
 * Holds one service entry from the management server's registration: its type and instance ids,
 * name, enabled flag, custom data string and the addresses it answers on, each set once through
 * the constructor.
 */
using System;
using System.Collections.Generic;

namespace VideoOS.Common.Services
{
    /// <summary>One address a registered service answers on.</summary>
    public class ServerAddress
    {
        public ServerAddress(string url)
        {
            URL = url;
        }

        public string URL { get; }
    }

    /// <summary>A service as the management server's service registration lists it.</summary>
    public class RegisteredService
    {
        public RegisteredService(Guid typeId, Guid instanceId, string name, IEnumerable<ServerAddress> addresses, string customData, bool enabled)
        {
            TypeId = typeId;
            InstanceId = instanceId;
            Name = name;
            // The addresses are copied into a new list, so later changes to the caller's sequence
            // don't show here. A null sequence gives an empty list, so Addresses is never null.
            Addresses = new List<ServerAddress>(addresses ?? new ServerAddress[0]);
            CustomData = customData;
            Enabled = enabled;
        }

        public Guid TypeId { get; }

        public Guid InstanceId { get; }

        public string Name { get; }

        public IList<ServerAddress> Addresses { get; }

        public string CustomData { get; }

        public bool Enabled { get; }
    }
}
