// Stand-in for the PiaNO plot-settings library (PiaNO.Plot), which no package feed here serves. Only what
// part 049 calls: a plotter configuration (.pc3) file read and dumped as the text of its settings.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace PiaNO.Plot
{
    /// <summary>
    /// A plotter configuration file. The file is a 48-byte text header ("PIAFILEVERSION_...,PC3VER1,compress"),
    /// a checksum and the two sizes (4 bytes each), then the settings text compressed with zlib.
    /// </summary>
    public class PlotterConfiguration
    {
        private const int DataOffset = 60;

        public PlotterConfiguration(string fileName)
        {
            var bytes = File.ReadAllBytes(fileName);
            Header = Encoding.ASCII.GetString(bytes, 0, Math.Min(48, bytes.Length)).TrimEnd('\0', '\r', '\n');
            if (bytes.Length <= DataOffset + 2 || !Header.StartsWith("PIAFILEVERSION", StringComparison.Ordinal))
                throw new InvalidDataException("Not a plot configuration file: " + fileName);
            var size = BitConverter.ToInt32(bytes, 52);
            // The zlib stream starts with a 2-byte header that DeflateStream does not read.
            using (var inflater = new DeflateStream(new MemoryStream(bytes, DataOffset + 2, bytes.Length - DataOffset - 2), CompressionMode.Decompress))
            using (var reader = new StreamReader(inflater, Encoding.Default))
                Text = reader.ReadToEnd();
            if (size > 0 && Text.Length > size) Text = Text.Substring(0, size);
        }

        public string Header { get; }

        public string Text { get; }

        /// <summary>The header line followed by the settings text.</summary>
        public string Dump()
        {
            return Header + Environment.NewLine + Text;
        }
    }
}
