/*
 * Looks up a configuration Item from its FQID.
 */
using VideoOS.Platform;

namespace VideoOS.Plugins.WebHooks.Background
{
	interface IItemProvider
	{
		Item GetItem(FQID endpoint);
	}
}
