// Stands in for the host SDK (VideoOS.Platform.Admin.SecurityAccess): the items a plug-in registers so that the
// host can grant roles access to them. Kept in memory.
using System.Collections.Generic;

namespace VideoOS.Platform.Admin
{
    public static partial class SecurityAccess
    {
        private static readonly Dictionary<FQID, Item> _registered = new Dictionary<FQID, Item>();

        public static void RegisterItem(Item item) { lock (_registered) _registered[item.FQID] = item; }
        public static void UnregisterItem(Item item) { lock (_registered) _registered.Remove(item.FQID); }
    }
}
