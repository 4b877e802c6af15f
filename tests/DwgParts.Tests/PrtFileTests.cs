/*
 * Builds a three-level part tree with the native part library and saves it as a .prt file sharing
 * the drawing's base name. It then checks that the part manager reads that tree when told not to
 * read parts from the drawing, including names, layers, attributes, base point and parent links.
 * The drawing itself holds only a short text header.
 */
using System;
using System.IO;
using PrtMgd;
using TopNet;
using Xunit;

namespace DwgParts.Tests
{
    public class PrtFileTests
    {
        [Fact]
        public void ReadingTakesThePartTreeFromThePrtFileBesideTheDrawing()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string dwg = Path.Combine(dir, "frame.dwg");
            File.WriteAllText(dwg, "AC1032");
            try
            {
                // Handles are native pointers; the whole tree is saved and then released through
                // the top handle only.
                IntPtr top = PrtLib.PrtCreate("Frame");
                PrtLib.PrtSetLayer(top, "0");
                PrtLib.PrtSetAttr(top, "CODE", "F-100");
                IntPtr leg = PrtLib.PrtCreateChild(top, "Leg");
                PrtLib.PrtSetLayer(leg, "LEG");
                PrtLib.PrtSetAttr(leg, "QTY", "4");
                PrtLib.PrtSetBasePoint(leg, 10, 20.5, 0);
                PrtLib.PrtCreateChild(leg, ".Bolt");
                PrtLib.PrtSave(top, Path.ChangeExtension(dwg, ".prt"));
                PrtLib.PrtFree(top);

                using (var manager = new QualenixManager())
                {
                    PartManager parts = manager.PartManager(dwg);
                    parts.ReadPrtFromDwg = false;
                    // Three parts are counted: Frame, Leg and the grandchild .Bolt.
                    Assert.Equal(3, parts.Read());
                    Part frame = parts.TopPrt;
                    Assert.Equal("Frame", frame.GetName());
                    Assert.Equal("F-100", frame.GetAttr("CODE"));
                    Part read = Assert.Single(frame.Children);
                    Assert.Equal("LEG", read.GetLayer());
                    Assert.Equal("4", read.GetAttr("QTY"));
                    Assert.Equal(new[] { 10, 20.5, 0 }, read.GetBasePoint());
                    Assert.Same(frame, read.Parent);
                    Assert.Equal(".Bolt", Assert.Single(read.Children).GetName());
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
