/*
 * Declares a lookup from an application pool name to its identity string, both marked NotNull.
 */
namespace VideoOS.IM.Server.Registrars.Identities {
    using VideoOS.IM.Server.Registrars.Properties;

    public interface IAppPoolIdentityProvider {
        [NotNull]
        string GetAppPoolIdentity([NotNull] string appPoolName);
    }
}
