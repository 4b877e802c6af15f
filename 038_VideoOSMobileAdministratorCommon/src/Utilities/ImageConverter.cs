/*
 * Converts platform item icons and System.Drawing images into WPF BitmapImage objects by
 * re-encoding them as PNG in memory. Errors are logged and produce null instead of propagating.
 */
using System;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using VideoOS.Mobile.Portable.Log;
using VideoOS.Platform;
using VideoOS.Platform.UI;

namespace VideoOS.Mobile.Administrator.Common.Utilities
{
    public static class ImageConverter
    {
        public static System.Windows.Media.Imaging.BitmapImage GetImageSourcePerItem(Item item)
        {
            BitmapImage itemImageSource = null;
            try
            {
                if (item != null)
                {
                    // The item's icon with its overlay is tried first. If that conversion yields
                    // null, the entry for the item in the built-in image list is used.
                    itemImageSource = ConvertImageToImageSource(item.IconWithOverlay());
                    if (itemImageSource == null)
                    {
                        var icon = Util.BuiltInItemToImageIndex(item);
                        itemImageSource = ConvertImageToImageSource(Util.ImageList.Images[icon]);
                    }
                }
            }
            catch (Exception ex)
            {
                // A null item, or a failure on both paths, results in null for the caller.
                Log.Exception(ex);
            }

            return itemImageSource;
        }

        public static BitmapImage ConvertImageToImageSource(System.Drawing.Image image)
        {
            BitmapImage bitmapimage = null;
            try
            {
                if (image != null)
                {
                    bitmapimage = new BitmapImage();
                    bitmapimage.BeginInit();
                    var stream = new MemoryStream();
                    // PreservePixelFormat keeps the PNG's pixel format instead of letting WPF
                    // choose one.
                    bitmapimage.CreateOptions = BitmapCreateOptions.PreservePixelFormat;
                    image.Save(stream, ImageFormat.Png);
                    // The stream is rewound after writing the PNG; without it, decoding would
                    // start at the end of the stream and find no data.
                    stream.Seek(0, SeekOrigin.Begin);
                    bitmapimage.StreamSource = stream;
                    bitmapimage.EndInit();
                }
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
            }

            return bitmapimage;
        }
    }
}
