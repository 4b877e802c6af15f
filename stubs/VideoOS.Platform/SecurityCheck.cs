// Stands in for the host SDK (VideoOS.Platform.Admin.SecurityAccess.CheckPermission): the host's role check for the
// logged-in user. The stand-in's user holds every security action until the host (or a test) revokes one.
using System;
using System.Collections.Generic;

namespace VideoOS.Platform.Admin
{
    public static partial class SecurityAccess
    {
        private static readonly HashSet<string> _revoked = new HashSet<string>();

        /// <summary>Throws when the user's role lacks the action on items of the item's kind.</summary>
        public static void CheckPermission(Item item, string actionId)
        {
            lock (_revoked)
                if (_revoked.Contains(item.FQID.Kind + "/" + actionId))
                    throw new DRARIVELException("Not authorized: " + actionId + " on " + item.Name);
        }

        /// <summary>Called by the host when a role loses (or regains) an action on a kind.</summary>
        public static void Revoke(Guid kind, string actionId, bool revoked = true)
        {
            lock (_revoked)
                if (revoked) _revoked.Add(kind + "/" + actionId); else _revoked.Remove(kind + "/" + actionId);
        }
    }
}
