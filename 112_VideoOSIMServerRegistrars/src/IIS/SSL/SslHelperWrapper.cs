/*
 * Forwards requests to switch SSL on or off for a virtual directory of an IIS website to the
 * static SslHelper, after rejecting null arguments, so callers can depend on ISslHelperWrapper
 * instead of the static class.
 */
using VideoOS.IM.Server.Registrars.Properties;
using VideoOS.Utilities.Validation;

namespace VideoOS.IM.Server.Registrars.IIS.SSL
{
    /// <inheritdoc/>
    public class SslHelperWrapper : ISslHelperWrapper
    {
        /// <inheritdoc/>
        public void DisableSsl([NotNull] string websiteId, [NotNull] string virtualDirectoryName)
        {
            // Both arguments are checked before any IIS change is attempted.
            websiteId.NullCheck(nameof(websiteId));
            virtualDirectoryName.NullCheck(nameof(virtualDirectoryName));
            VideoOS.Server.Admin.Utilities.SslHelper.DisableSsl(websiteId, virtualDirectoryName);
        }

        /// <inheritdoc/>
        public void EnableSsl([NotNull] string websiteId, [NotNull] string virtualDirectoryName)
        {
            websiteId.NullCheck(nameof(websiteId));
            virtualDirectoryName.NullCheck(nameof(virtualDirectoryName));
            VideoOS.Server.Admin.Utilities.SslHelper.EnableSsl(websiteId, virtualDirectoryName);
        }
    }
}
