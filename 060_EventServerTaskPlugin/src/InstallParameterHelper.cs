/*
 * Builds a Target-to-Value dictionary from only the parameters whose Target is in the filter list;
 * a repeated Target makes ToDictionary throw.
 */
using System.Collections.Generic;
using System.Linq;
using VideoOS.Installer.Interfaces;

namespace EventServerTaskPlugin
{
	public static class InstallParameterHelper
	{
		public static Dictionary<string, string> FilterParameters(List<IPackageParameter> installParameters,
		                                                          List<string> filter)
		{
			return installParameters.Where(p => filter.Contains(p.Target)).ToDictionary(p => p.Target, p => p.Value);
		}
	}
}
