/*
 * Two enums: how a device is mounted, and which view layout shows.
 */
namespace PelreTro.Client.Data
{
	internal enum DeviceMount
	{
		Ceiling = 0,
		Wall = 1,
		Desk = 2
	}

	internal enum ViewType
	{
		Normal = 0,
		NormalOverview = 1,
		Panorama = 2,
		Quad = 3
	}
}
