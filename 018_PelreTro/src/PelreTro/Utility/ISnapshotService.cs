/*
 * Contract for image handling: building a bitmap from decoded bytes, darkening it, and saving
 * snapshots and thumbnails, including overview thumbnails taken from live content. Thumbnails are
 * saved by camera folder, view id and home position, and read back with those values plus an
 * overview flag.
 */
using Telvonex.ApplicationTracking;
using System.Net.Mime;
using VideoOS.Platform;
using VideoOS.Platform.Client;
using VideoOS.Platform.Live;
using System.Drawing;
using System.Drawing.Imaging;
using PelreTro.Client.Data;
using System.Timers;
using Timer = System.Timers.Timer;
using System.Threading;

namespace PelreTro.Utility
{
	public interface ISnapshotService
	{
		Bitmap CreateBitmap(byte[] decodedData);
		void DarkenImage(Bitmap bm);
		bool SaveSnapshot(Bitmap decodedData, string path, string filename);
		bool SaveThumbnail(Bitmap decodedData, string cameraFolder, string viewId, string homePosition);
		bool SaveOverviewThumbnail(LiveSourceBitmapContent decodedData, string cameraFolder);
		Bitmap GetBitmap();
		Bitmap GetThumbnail(string cameraFolder, string viewId, bool isOverview, string homePosition);
	}
}
