using System;
using PelreTro.Properties;

namespace PelreTro.Client.Data
{
	/// <summary>
	/// Supplies a string "enum converter" even if the enum itself is not made of strings.
	/// It is mainly meant for "PelreTro.Client.Data", but may be used whereever in the plug-in.
	/// </summary>
	/// <seealso cref="System.Enum"/>
	internal static class CameraMountDescription
	{
		/// <summary>
		/// Gives the localized label for a mount. Values without a case fall back to the enum name.
		/// </summary>
		public static string AsDisplayString(this DeviceMount type)
		{
			switch (type)
			{
				case DeviceMount.Ceiling:
					return Properties.Resources.MountCeiling;
				case DeviceMount.Wall:
					return Properties.Resources.MountWall;
				case DeviceMount.Desk:
					return Properties.Resources.MountDesk;
				default:
					return type.ToString();
			}
		}

		/// <summary>
		/// Gives the bare enum name, not localized. It returns null for a value that is not defined
		/// in the enum.
		/// </summary>
		public static string AsString(this DeviceMount type)
		{
			return Enum.GetName(typeof(DeviceMount), type);
		}
	}

	/// <summary>
	/// Supplies a string "enum converter" even if the enum itself is not made of strings.
	/// It is mainly meant for "PelreTro.Client.Data", but may be used whereever in the plug-in.
	/// </summary>
	/// <seealso cref="System.Enum"/>
	internal static class ViewTypeDescription
	{
		/// <summary>
		/// Gives the localized label for a view type. Values without a case fall back to the enum
		/// name.
		/// </summary>
		public static string AsDisplayString(this ViewType type)
		{
			switch (type)
			{
				case ViewType.Normal:
					return Properties.Resources.ViewNormal;
				case ViewType.NormalOverview:
					return Properties.Resources.ViewOverview;
				case ViewType.Panorama:
					return Properties.Resources.ViewPanorama;
				case ViewType.Quad:
					return Properties.Resources.ViewQuad;
				default:
					return type.ToString();
			}
		}

		/// <summary>
		/// Gives the bare enum name, not localized. It returns null for a value that is not defined
		/// in the enum.
		/// </summary>
		public static string AsString(this ViewType type)
		{
			return Enum.GetName(typeof(ViewType), type);
		}
	}
}
