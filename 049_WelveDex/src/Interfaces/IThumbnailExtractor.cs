using System;
using System.Drawing;
using System.IO;

namespace WelveDex.Interfaces
{
    public interface IThumbnailExtractor
    {
        Image ExtractThumbnail(string autocadfile);
    }

    /// <summary>
    /// Reads the preview image stored in a DWG file (R2000 and later): the header holds at 0x0D the
    /// address of the image section, which lists its entries (code 2: a BMP without its file header,
    /// code 6: a PNG). Gives null when the file has no preview.
    /// </summary>
    public static class AcadThumbnailReader
    {
        public static Bitmap GetThumbnail(string file)
        {
            using (var br = new BinaryReader(File.OpenRead(file)))
            {
                br.BaseStream.Seek(0x0D, SeekOrigin.Begin);
                var imageSection = br.ReadInt32();
                if (imageSection <= 0 || imageSection + 21 > br.BaseStream.Length) return null;
                br.BaseStream.Seek(imageSection + 16 + 4, SeekOrigin.Begin); // sentinel, overall size
                int count = br.ReadByte();
                for (var i = 0; i < count; i++)
                {
                    var code = br.ReadByte();
                    var start = br.ReadInt32();
                    var size = br.ReadInt32();
                    if (code != 2 && code != 6) continue;
                    var pos = br.BaseStream.Position;
                    br.BaseStream.Seek(start, SeekOrigin.Begin);
                    var data = br.ReadBytes(size);
                    br.BaseStream.Seek(pos, SeekOrigin.Begin);
                    if (code == 6) return new Bitmap(new MemoryStream(data));
                    // DIB: put the 14-byte BITMAPFILEHEADER in front of it.
                    var headerSize = BitConverter.ToInt32(data, 0);
                    var bitCount = BitConverter.ToInt16(data, 14);
                    var colors = bitCount <= 8 ? (1 << bitCount) * 4 : 0;
                    var ms = new MemoryStream();
                    var bw = new BinaryWriter(ms);
                    bw.Write((byte)'B'); bw.Write((byte)'M');
                    bw.Write(14 + data.Length); bw.Write(0);
                    bw.Write(14 + headerSize + colors);
                    bw.Write(data);
                    ms.Position = 0;
                    return new Bitmap(ms);
                }
            }
            return null;
        }
    }
}
