// Stands in for the host SDK: the admin client's tab behaviour, its differentiated administration rights, the
// item picker's visibility arguments and the culture guard, as the transaction admin plug-in (part 041) calls them.
using System;
using System.Globalization;
using System.Threading;

namespace VideoOS.Platform.Admin
{
    /// <summary>Whether an item manager's detail tabs get a page of their own or follow another manager's.</summary>
    public enum AdminTabBehaviour { CreateTabPage, DetermineFromOtherManager }

    public static partial class SecurityAccess
    {
        /// <summary>The logged-in user's create and delete rights on a node's items: held unless the host revoked them.</summary>
        public static class DifferentiatedAdministrationRights
        {
            public static bool IsCreateAllowed(ItemNode itemNode) => Allowed(itemNode, "CREATE");
            public static bool IsDeleteAllowed(ItemNode itemNode) => Allowed(itemNode, "DELETE");

            private static bool Allowed(ItemNode itemNode, string right)
            {
                if (itemNode == null) return true;
                lock (_revoked) return !_revoked.Contains(itemNode.Kind + "/" + right);
            }
        }
    }
}

namespace VideoOS.Platform.UI
{
    public partial class ItemPickerForm
    {
        /// <summary>Asks whether the picker shows an item.</summary>
        public class IsItemVisibleEventArgs : UI.IsItemVisibleEventArgs
        {
            public IsItemVisibleEventArgs(Item item) : base(item) { }
        }
    }
}

namespace VideoOS.Platform.Util
{
    /// <summary>Restores the thread's cultures when disposed.</summary>
    public sealed class ThreadCulturePreserver : IDisposable
    {
        private readonly CultureInfo _culture = Thread.CurrentThread.CurrentCulture;
        private readonly CultureInfo _uiCulture = Thread.CurrentThread.CurrentUICulture;

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = _culture;
            Thread.CurrentThread.CurrentUICulture = _uiCulture;
        }
    }
}
