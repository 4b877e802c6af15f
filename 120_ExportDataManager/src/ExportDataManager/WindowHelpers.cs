using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace ExportDataManager
{
	/// <summary>Turns the resource bitmaps into images the WPF tree can show.</summary>
	public static class ImageBitmapHelper
	{
		public static BitmapImage ConvertToBitmapImage(Bitmap bitmap)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				bitmap.Save(stream, ImageFormat.Png);
				stream.Position = 0;
				BitmapImage image = new BitmapImage();
				image.BeginInit();
				image.CacheOption = BitmapCacheOption.OnLoad;
				image.StreamSource = stream;
				image.EndInit();
				image.Freeze();
				return image;
			}
		}
	}

	/// <summary>Lets a WPF window own a WinForms dialog such as the folder browser.</summary>
	public static class WindowExtensions
	{
		public static System.Windows.Forms.IWin32Window GetIWin32Window(this Window window)
		{
			return new Win32Window(new WindowInteropHelper(window).Handle);
		}

		private class Win32Window : System.Windows.Forms.IWin32Window
		{
			public Win32Window(IntPtr handle) { Handle = handle; }
			public IntPtr Handle { get; }
		}
	}
}
