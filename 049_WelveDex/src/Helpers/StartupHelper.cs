using System;
using System.IO;

namespace WelveDex.Helpers
{
	/// <summary>
	/// Provides members that are useful during the application's startup.
	/// </summary>
	public static class StartupHelper
	{
		private static bool _isProfileRootSet;

		/// <summary>
		/// Activates the JIT profiling
		/// </summary>
		public static void ActivateMultiCoreJit(string profileName)
		{
			// The profile root is set only on the first call; later calls start another named
			// profile in the same AppCache folder.
			if (!_isProfileRootSet)
			{
				_isProfileRootSet = true;
				string profileDir = SystemHelper.GetApplicationDataPath("AppCache");
				if (!Directory.Exists(profileDir))
				{
					Directory.CreateDirectory(profileDir);
				}
				System.Runtime.ProfileOptimization.SetProfileRoot(profileDir);
			}
			// Profile file name is the host name without extension plus the given name, e.g.
			// "Viewer.exe" and "Startup" give "Viewer.Startup".
			System.Runtime.ProfileOptimization.StartProfile(string.Format("{0}.{1}",Path.GetFileNameWithoutExtension(AppDomain.CurrentDomain.FriendlyName), profileName));
		}
	}
}
