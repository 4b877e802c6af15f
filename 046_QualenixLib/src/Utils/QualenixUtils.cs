using System;
using System.Linq;
using System.Drawing;
using System.Runtime.InteropServices;

namespace QualenixLib.Utils
{
    public class QualenixUtils
    {
        // Structure used by GetPixelInfo
        [StructLayout(LayoutKind.Sequential, Pack = 2)]
        private class BITMAPINFOHEADER
        {
            public int biSize;
            public int biWidth;
            public int biHeight;
            public short biPlanes;
            public short biBitCount;
            public int biCompression;
            public int biSizeImage;
            public int biXPelsPerMeter;
            public int biYPelsPerMeter;
            public int biClrUsed;
            public int biClrImportant;
        }

        /// <summary>
        /// SetDIBitsToDevice Gdi Function.
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint = "SetDIBitsToDevice", ExactSpelling = true)]
        internal static extern int SetDIBitsToDevice(IntPtr hdc,
                                                     int xdst,
                                                     int ydst,
                                                     int width,
                                                     int height,
                                                     int xsrc,
                                                     int ysrc,
                                                     int start,
                                                     int lines,
                                                     IntPtr bitsptr,
                                                     IntPtr bmiptr,
                                                     Int32 color);

        /// <summary>
        /// Converts DIB (device independent bitmap) to a .NET Bitmap.
        /// </summary>
        /// <param name="dibPtrArg">Address of a DIB image</param>
        /// <returns>A .NET Bitmap image</returns>
        public static Bitmap Convert(System.IntPtr dibPtrArg)
        {
            // Get pointers to bitmap data and to bitmap info
            IntPtr prgbquad;
            // The header is a class, so it is marshalled by reference; Pack = 2 keeps the short
            // fields from shifting later fields off the native layout.
            BITMAPINFOHEADER bmi;
            GetPixelInfo(dibPtrArg, out prgbquad, out bmi);

            // Create an image and a graphic associated with it
            Bitmap retImg = new Bitmap(bmi.biWidth, bmi.biHeight);
            // The Graphics object is never disposed here, and the device context must be released
            // before the bitmap is used or returned.
            Graphics gGr = Graphics.FromImage(retImg);
            // Points on the image to the graphic
            IntPtr dc = gGr.GetHdc();
            // The DIB pointer is passed as the BITMAPINFO argument because the header and palette
            // sit at its start; all biHeight scan lines are copied from line 0.
            SetDIBitsToDevice(dc,
                              0,  //xdest
                              0,  //ydest
                              bmi.biWidth, // width
                              bmi.biHeight, // height
                              0, // xsrc
                              0, // ysrc
                              0,
                              bmi.biHeight,
                              prgbquad,
                              dibPtrArg,
                              0);
            gGr.ReleaseHdc(dc);

            return retImg;
        }

        /// <summary>
        /// Fills the values of starting address of image data and the BITMAPINFOHEADER
        /// structure from the buffer in memory.
        /// </summary>
        /// <param name="bmpptr">Address of the bitmap to be converted.</param>
        /// <param name="pix">Address to image data.</param>
        /// <param name="bmi">BITMAPINFOHEADER structure.</param>
        private static void GetPixelInfo(System.IntPtr bmpptr, out IntPtr pix,
                                               out BITMAPINFOHEADER bmi)
        {
            bmi = new BITMAPINFOHEADER();
            // The structure is filled in place from native memory, so the pointer must address a
            // DIB that begins with a BITMAPINFOHEADER.
            Marshal.PtrToStructure(bmpptr, bmi);

            // The thumbnails created by Teigha do not have defined biSizeImage field
            // We must define it by the next expression, if we want to display the thumbnail
            // with .NET functions
            if (bmi.biSizeImage == 0)
            {
                // DIB rows are padded to a 4-byte boundary, so the row size is the bit count
                // rounded up to a multiple of 32 bits, then turned into bytes. Example: width 10
                // at 24 bpp gives 240 bits, rounded to 256, which is 32 bytes per row, or 3200
                // bytes for 100 rows.
                bmi.biSizeImage = (((bmi.biWidth * bmi.biBitCount + 31) & ~31) >> 3)
                                  * bmi.biHeight;
            }

            int clrUsed = bmi.biClrUsed;
            // A zero biClrUsed with 8 or fewer bits per pixel means a full palette of 2^bitCount
            // entries, for example 256 for 8 bpp. Deeper images carry no palette here.
            if (clrUsed == 0 && bmi.biBitCount <= 8)
            {
                // clrUsed is not defined, we calculate it.
                // For these bitCounts must calculate palette
                clrUsed = 1 << (bmi.biBitCount);
            }
            // Pixel data follows the header and the palette, and each palette entry is a 4-byte
            // RGBQUAD. Example: an 8 bpp image with a 40-byte header starts its pixels 40 + 256*4
            // = 1064 bytes past the DIB address.
            pix = new System.IntPtr(clrUsed * 4 + bmi.biSize + bmpptr.ToInt64());
        }

        /// <summary>
        /// Returns null when the file has neither a PNG nor a BMP preview. Any failure is rethrown
        /// with the path, and the native stream and thumbnail are always disposed.
        /// </summary>
        public static Bitmap GetThumbNail(string dwgFullPath)
        {
            uint size = 0;
            Teigha.Core.OdStreamBuf pStreamBuf = null;
            Teigha.Core.OdThumbnailImage pThumbnail = null;
            Bitmap retVal = null;
            try
            {
                pStreamBuf = Teigha.TD.TD_Db.odSystemServices().createFile(dwgFullPath);
                pThumbnail = new Teigha.Core.OdThumbnailImage();

                Teigha.TD.TD_Db.odDbGetPreviewBitmap(pStreamBuf, pThumbnail);

                bool hasBMP = false;
                if (pThumbnail.hasPng())
                {
                    // A PNG preview is converted to BMP in place so that the DIB path below can
                    // handle it.
                    hasBMP = pThumbnail.convPngToBmp();
                }

                if (hasBMP || pThumbnail.hasBmp())
                {
                    // The image data is read as a DIB, so it has to be in BMP form by this point.
                    retVal = Convert(pThumbnail.getImageData(ref size));
                }
            }
            catch (Exception e)
            {
                throw new Exception(string.Format("Unable to extract the thumbnail from drawing: {0}.", dwgFullPath), e);
            }
            finally
            {
                if (pStreamBuf != null)
                {
                    pStreamBuf.Dispose();
                    pStreamBuf = null;
                }
                if (pThumbnail != null)
                {
                    pThumbnail.Dispose();
                    pThumbnail = null;
                }
            }

            return retVal;
        }
    }
}
