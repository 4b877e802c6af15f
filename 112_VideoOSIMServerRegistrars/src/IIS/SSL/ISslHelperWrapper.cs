/*
 * Declares calls to enable or disable SSL for a virtual directory within a website id.
 */
namespace VideoOS.IM.Server.Registrars.IIS.SSL {
    using VideoOS.IM.Server.Registrars.Properties;

    public interface ISslHelperWrapper {
        void EnableSsl([NotNull] string websiteId, [NotNull] string virtualDirectoryName);
        void DisableSsl([NotNull] string websiteId, [NotNull] string virtualDirectoryName);
    }
}
