namespace PelreTro.Properties
{
	using System.Drawing;
	using System.Globalization;
	using System.Resources;

	/// <summary>The plug-in's labels and arrow images (Resources.resx).</summary>
	internal class Resources
	{
		private static ResourceManager resourceMan;

		internal static ResourceManager ResourceManager => resourceMan ?? (resourceMan = new ResourceManager("PelreTro.Properties.Resources", typeof(Resources).Assembly));

		internal static CultureInfo Culture { get; set; }

		internal static string MountCeiling => ResourceManager.GetString("MountCeiling", Culture);

		internal static string MountWall => ResourceManager.GetString("MountWall", Culture);

		internal static string MountDesk => ResourceManager.GetString("MountDesk", Culture);

		internal static string ViewNormal => ResourceManager.GetString("ViewNormal", Culture);

		internal static string ViewOverview => ResourceManager.GetString("ViewOverview", Culture);

		internal static string ViewPanorama => ResourceManager.GetString("ViewPanorama", Culture);

		internal static string ViewQuad => ResourceManager.GetString("ViewQuad", Culture);

		internal static Bitmap baseline_arrow_downward_black_18dp => (Bitmap)ResourceManager.GetObject("baseline_arrow_downward_black_18dp", Culture);

		internal static Bitmap baseline_arrow_downward_white_18dp => (Bitmap)ResourceManager.GetObject("baseline_arrow_downward_white_18dp", Culture);

		internal static Bitmap baseline_arrow_upward_black_18dp => (Bitmap)ResourceManager.GetObject("baseline_arrow_upward_black_18dp", Culture);

		internal static Bitmap baseline_arrow_upward_white_18dp => (Bitmap)ResourceManager.GetObject("baseline_arrow_upward_white_18dp", Culture);

		internal static Bitmap baseline_arrow_back_black_18dp => (Bitmap)ResourceManager.GetObject("baseline_arrow_back_black_18dp", Culture);

		internal static Bitmap baseline_arrow_back_white_18dp => (Bitmap)ResourceManager.GetObject("baseline_arrow_back_white_18dp", Culture);

		internal static Bitmap baseline_arrow_forward_black_18dp => (Bitmap)ResourceManager.GetObject("baseline_arrow_forward_black_18dp", Culture);

		internal static Bitmap baseline_arrow_forward_white_18dp => (Bitmap)ResourceManager.GetObject("baseline_arrow_forward_white_18dp", Culture);
	}
}
