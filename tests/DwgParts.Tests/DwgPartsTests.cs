using System;
using System.IO;
using DwgParts;
using TopNet;
using Xunit;

namespace DwgParts.Tests
{
    public class DwgPartsTests
    {
        [Fact]
        public void ReadingADrawingReachesTheEngineStandInAndGetsNoDatabase()
        {
            string dwg = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".dwg");
            File.WriteAllText(dwg, "AC1032");
            try
            {
                using (var manager = new QualenixManager())
                {
                    PartManager parts = manager.PartManager(dwg);
                    int count = parts.Read();
                    Assert.Equal(-1, count);
                    Assert.Null(parts.TopPrt);
                    Assert.Null(parts.DwgDb());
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
            Assert.Throws<FileNotFoundException>(() => PartDwgService.LoadPartsFromDwg(Path.Combine(Path.GetTempPath(), "missing-drawing.dwg"), out top));
        }
    }
}
