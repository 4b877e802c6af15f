/*
 * Hands out IManagementConfiguration as a new ManagementServerConfiguration on each call.
 */
namespace EventServerTaskPlugin
{
	public static class ManagementConfigurationFactory
	{
		public static IManagementConfiguration Create()
		{
			return new ManagementServerConfiguration();
		}
	}
}
