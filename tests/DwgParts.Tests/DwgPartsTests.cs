/*
 * Tests the part manager on drawings written as small DXF files. It covers reading a drawing with
 * no stored parts, saving parts into the drawing and reading them back, and filling a part's
 * attribute space. It also covers the errors for unreadable and missing files. Each test creates
 * its own temp file and opens the manager in a using block, so the manager is disposed before the
 * file is deleted in finally.
 */
using System;
using System.IO;
using System.Linq;
using DwgParts;
using TopNet;
using Xunit;

namespace DwgParts.Tests
{
    public class DwgPartsTests
    {
        /// <summary>
        /// Writes each argument on its own line, since DXF alternates group codes and values, so
        /// the array below reads as code/value pairs.
        /// </summary>
        private static string Dxf(params string[] pairs)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".dxf");
            File.WriteAllText(path, string.Join("\n", pairs) + "\n");
            return path;
        }

        /// <summary>
        /// A layer table with layers 0 and WALLS, where WALLS carries flag 70 set to 1, which the
        /// first test expects to read as not thawed. It is followed by one LINE entity on WALLS
        /// from (0,0,0) to (10,0,0).
        /// </summary>
        private static readonly string[] Drawing =
        {
            "0", "SECTION", "2", "TABLES", "0", "TABLE", "2", "LAYER",
            "0", "LAYER", "2", "0", "70", "0", "62", "7",
            "0", "LAYER", "2", "WALLS", "70", "1", "62", "1",
            "0", "ENDTAB", "0", "ENDSEC",
            "0", "SECTION", "2", "ENTITIES",
            "0", "LINE", "8", "WALLS", "10", "0", "20", "0", "30", "0", "11", "10", "21", "0", "31", "0",
            "0", "ENDSEC", "0", "EOF"
        };

        [Fact]
        public void ReadingADrawingWithoutPartsGivesATopPartOnANewLayerBesideTheDrawingsLayers()
        {
            string dxf = Dxf(Drawing);
            try
            {
                using (var manager = new QualenixManager())
                {
                    PartManager parts = manager.PartManager(dxf);
                    // Read returns the number of parts; a drawing without stored parts still
                    // yields one, the generated Top part.
                    Assert.Equal(1, parts.Read());
                    Assert.Equal("Top", parts.TopPrt.GetName());
                    Assert.NotNull(parts.DwgDb());
                    var layers = parts.GetAllLayers();
                    // The drawing's own layers come back in table order, and the Top part's
                    // generated layer is listed after them.
                    Assert.Equal(new[] { "0", "WALLS", parts.TopPrt.GetLayer() }, layers.Select(l => l.Name).ToArray());
                    Assert.False(layers.Single(l => l.Name == "WALLS").Thaw);
                    Assert.StartsWith("P-", parts.TopPrt.GetLayer());
                }
            }
            finally
            {
                File.Delete(dxf);
            }
        }

        [Fact]
        public void PartsSavedInTheDrawingAreReadBack()
        {
            string dxf = Dxf(Drawing), layer;
            try
            {
                using (var manager = new QualenixManager())
                {
                    PartManager parts = manager.PartManager(dxf);
                    parts.Read();
                        // The generated layer name is kept so the second read can show that it was
                        // stored rather than generated again.
                        layer = parts.TopPrt.GetLayer();
                    Assert.True(parts.SaveToDwg(dxf, true, false, false));
                }
                using (var manager = new QualenixManager())
                {
                    PartManager parts = manager.PartManager(dxf);
                    Assert.Equal(1, parts.Read());
                    Assert.Equal("Top", parts.TopPrt.GetName());
                    Assert.Equal(layer, parts.TopPrt.GetLayer());
                }
            }
            finally
            {
                File.Delete(dxf);
            }
        }

        // Attributes that fill the part's 2550-byte attribute space (ten 255-byte chunks) up to its end.
        [Fact]
        public void PartsWithAttributesFillingTheirSpaceAreSavedAndReadBack()
        {
            string dxf = Dxf(Drawing);
            try
            {
                using (var manager = new QualenixManager())
                {
                    PartManager parts = manager.PartManager(dxf);
                    parts.Read();
                    parts.TopPrt.SetAttr("CODE", "F-100");
                    // Each stored attribute takes its key and value, two separators and two padding bytes.
                    int used = parts.TopPrt.GetAllAttr().Where(a => !string.IsNullOrEmpty(a.Value)).Sum(a => a.Name.Length + a.Value.Length + 4);
                    // Only attributes with a value count toward used. For example, if CODE is the
                    // only one, used is 4 + 5 + 4 = 13, and the NOTE value gets 2550 - 13 - 4 - 2
                    // = 2531 characters.
                    parts.TopPrt.SetAttr("NOTE", new string('x', 2550 - used - "NOTE".Length - 2));
                    Assert.True(parts.SaveToDwg(dxf, true, false, false));
                }
                using (var manager = new QualenixManager())
                {
                    PartManager parts = manager.PartManager(dxf);
                    Assert.Equal(1, parts.Read());
                    Assert.Equal("F-100", parts.TopPrt.GetAttr("CODE"));
                }
            }
            finally
            {
                File.Delete(dxf);
            }
        }

        [Fact]
        public void AFileTheEngineCannotReadEndsInItsError()
        {
            string dwg = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".dwg");
            // A .dwg file that holds only a short text header, which the test expects the engine
            // to fail to open.
            File.WriteAllText(dwg, "AC1032");
            try
            {
                using (var manager = new QualenixManager())
                {
                    var ex = Assert.Throws<PartException>(() => manager.PartManager(dwg).Read());
                    Assert.Contains("Unable to open the dwg file", ex.Message);
                }
            }
            finally
            {
                File.Delete(dwg);
            }
        }

        [Fact]
        public void LoadingPartsFromAMissingDrawingThrowsFileNotFound()
        {
            Part top;
            // The static loader is called directly, with no manager and no file on disk at that
            // path.
            Assert.Throws<FileNotFoundException>(() => PartDwgService.LoadPartsFromDwg(Path.Combine(Path.GetTempPath(), "missing-drawing.dwg"), out top));
        }
    }
}
