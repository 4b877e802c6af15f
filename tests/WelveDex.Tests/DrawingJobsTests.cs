/*
 * Exercises the viewer's drawing jobs against a small DXF drawing written to a temporary folder:
 * Lua block iteration, part search, layer settings, the drawing's file name and the snap
 * grip-point extensions. WithDrawing writes the drawing, opens and reads it through the part
 * manager, and passes the file path and a CadService built on the read database to each test body.
 * It deletes the folder afterwards, even when the body throws. The Lua tests go through static
 * ApiLua calls, so globals and the stack belong to one interpreter for the whole process, and the
 * collection keeps these tests from overlapping other users of it.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using DwgParts;
using GalriZa;
using WelveDex.Forms;
using WelveDex.Services;
using WelveDex.Wrappers;
using Xunit;

namespace WelveDex.Tests
{
    // The Lua interpreter is one per process: its tests run one at a time.
    [Collection("Lua interpreter")]
    public class DrawingJobsTests
    {
        // Three layers, a block BOLT with the attributes CODE and DESC, two inserts of it.
        private static readonly string[] Drawing =
        {
            "0", "SECTION", "2", "TABLES", "0", "TABLE", "2", "LAYER",
            "0", "LAYER", "2", "WALLS", "70", "0", "62", "1", "0", "LAYER", "2", "TAGS", "70", "0", "62", "3",
            "0", "LAYER", "2", "PARTS", "70", "0", "62", "5", "0", "ENDTAB", "0", "ENDSEC",
            "0", "SECTION", "2", "BLOCKS", "0", "BLOCK", "8", "0", "2", "BOLT", "70", "2", "10", "0", "20", "0", "30", "0",
            "0", "CIRCLE", "8", "PARTS", "10", "0", "20", "0", "30", "0", "40", "5",
            "0", "ATTDEF", "8", "TAGS", "10", "0", "20", "0", "30", "0", "40", "2", "1", "", "3", "CODE", "2", "CODE", "70", "0",
            "0", "ATTDEF", "8", "TAGS", "10", "0", "20", "0", "30", "0", "40", "2", "1", "", "3", "DESC", "2", "DESC", "70", "0",
            "0", "ENDBLK", "0", "ENDSEC",
            "0", "SECTION", "2", "ENTITIES",
            "0", "LINE", "8", "WALLS", "10", "0", "20", "0", "30", "0", "11", "100", "21", "0", "31", "0",
            "0", "INSERT", "8", "PARTS", "66", "1", "2", "BOLT", "10", "10", "20", "10", "30", "0",
            "0", "ATTRIB", "8", "TAGS", "10", "10", "20", "10", "30", "0", "40", "2", "1", "B-1", "2", "CODE", "70", "0",
            "0", "ATTRIB", "8", "TAGS", "10", "10", "20", "10", "30", "0", "40", "2", "1", "bolt 1", "2", "DESC", "70", "0",
            "0", "SEQEND", "8", "PARTS",
            "0", "INSERT", "8", "PARTS", "66", "1", "2", "BOLT", "10", "50", "20", "10", "30", "0",
            "0", "ATTRIB", "8", "TAGS", "10", "50", "20", "10", "30", "0", "40", "2", "1", "B-2", "2", "CODE", "70", "0",
            "0", "ATTRIB", "8", "TAGS", "10", "50", "20", "10", "30", "0", "40", "2", "1", "bolt 2", "2", "DESC", "70", "0",
            "0", "SEQEND", "8", "PARTS",
            "0", "ENDSEC", "0", "EOF"
        };

        // Opens the drawing as the viewer does (through the part manager) and hands it to the test.
        private static void WithDrawing(Action<string, CadService> test)
        {
            // A GUID folder keeps runs apart; the "N" format writes the GUID as 32 digits with no
            // hyphens or braces.
            var folder = Path.Combine(Path.GetTempPath(), "welvedex-dwg-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var dxf = Path.Combine(folder, "part.dxf");
            // DXF is a sequence of group-code and value lines, so joining with newlines gives one
            // pair per two lines; the empty strings become empty value lines for the ATTDEF
            // defaults.
            File.WriteAllText(dxf, string.Join("\n", Drawing) + "\n");
            try
            {
                // The manager is disposed only after the test body returns, so the database and
                // parts handed to the test stay usable for its whole run.
                using (var manager = new QualenixManager())
                {
                    var parts = manager.PartManager(dxf);
                    // Read runs before DwgDb is taken, because the tests expect the database to
                    // hold the layers, the block and the two inserts of Drawing.
                    parts.Read();
                    // The two trailing arguments are null for these tests; the path is passed on
                    // so a test can write beside it or compare it with the drawing's name.
                    test(dxf, new CadService(parts.DwgDb(), parts, null, null));
                }
            }
            finally
            {
                // The recursive delete also removes files a test writes beside part.dxf, such as
                // the .out.dxf of the layer test.
                Directory.Delete(folder, true);
            }
        }

        // Start and close: the grip-point extensions are added to and removed from the entity classes.
        [Fact]
        public void SnapGripPointExtensionsAreAddedAndRemoved()
        {
            // Both methods are private and static, so they are found by reflection and invoked
            // with a null target; the test passes when neither call throws.
            var flags = BindingFlags.NonPublic | BindingFlags.Static;
            typeof(MainViewerForm).GetMethod("InitializeSnapX", flags).Invoke(null, null);
            typeof(MainViewerForm).GetMethod("TerminateSnapX", flags).Invoke(null, null);
        }

        // Lua foreach_block('*') calls its function for each insert of the drawing.
        [Fact]
        public void LuaForeachBlockVisitsEveryInsert()
        {
            WithDrawing((dxf, cad) =>
            {
                // GetUninitializedObject makes the form without running its constructor, so no
                // window or controls are built; only CadService is set before Initialize gets the
                // bare form.
                var form = (MainViewerForm)FormatterServices.GetUninitializedObject(typeof(MainViewerForm));
                form.CadService = cad;
                new LuaService().Initialize(form);
                // The drawing holds two INSERTs of BOLT, so the callback runs twice and the global
                // ends at 2.
                LuaService.ExecuteLua("inserts = 0 foreach_block('*', function(e) inserts = inserts + 1 end)");
                // lua_getglobal pushes the value onto the stack top, which index -1 then reads.
                ApiLua.lua_getglobal("inserts");
                Assert.Equal(2, ApiLua.lua_tonumber(-1));
            });
        }

        // Lua parts:findFirst(f) answers the first part for which f answers neither nil nor false.
        [Fact]
        public void LuaFindFirstSkipsPartsThePredicateRejects()
        {
            WithDrawing((dxf, cad) =>
            {
                // The two parts are built here rather than read from the drawing, so their order,
                // A then B, is fixed.
                var parts = new CadPartArray(new[] { new CadPart(new TopNet.Part("A"), cad), new CadPart(new TopNet.Part("B"), cad) }, cad.Database);
                CadPartArrayWrapper.Push(parts);
                ApiLua.lua_setglobal("parts");
                // The predicate returns nothing (nil) on its first call and 1 on its second, so A
                // is skipped and B is found; lua_dostring answers 0 when the chunk runs without
                // error.
                Assert.Equal(0, ApiLua.lua_dostring("tested = 0 found = parts:findFirst(function(p) tested = tested + 1 if tested == 2 then return 1 end end):getName()"));
                ApiLua.lua_getglobal("found");
                Assert.Equal("B", ApiLua.lua_tostring(-1));
                // Pops the pushed global so the shared interpreter's stack is left as it was
                // found.
                ApiLua.lua_pop(1);
            });
        }

        // Lua LayerSetInfo(name, {color = 3, unprintable = 1}): the layer takes the color and is no longer plotted (290 0).
        [Fact]
        public void LuaLayerSetInfoUnprintableStopsThePlotOfTheLayer()
        {
            WithDrawing((dxf, cad) =>
            {
                var form = (MainViewerForm)FormatterServices.GetUninitializedObject(typeof(MainViewerForm));
                form.CadService = cad;
                new LuaService().Initialize(form);
                LuaService.ExecuteLua("LayerSetInfo('WALLS', {color = 3, unprintable = 1})");
                var saved = Path.ChangeExtension(dxf, ".out.dxf");
                // The saved copy is DXF so the layer table can be searched as text; it lands in
                // the temporary folder that WithDrawing deletes.
                cad.Database.writeFile(saved, Teigha.TD.SaveType.kDxf, Teigha.Core.DwgVersion.vAC27, true);

                // Lines are trimmed because DXF writers pad group codes with leading spaces; the
                // slice runs from the WALLS name to the next LAYER entry, so only the WALLS record
                // is searched.
                var lines = File.ReadAllLines(saved).Select(l => l.Trim()).ToList();
                int walls = lines.IndexOf("WALLS");
                int next = lines.IndexOf("LAYER", walls);
                // Joining with bars and wrapping the result in bars makes a code and its value
                // match only as whole adjacent lines, so 62 then 3 is found but not, say, 162 or
                // 30.
                Assert.Contains("|62|3|", string.Join("|", lines.Skip(walls).Take(next - walls)) + "|");
                Assert.Contains("|290|0|", string.Join("|", lines.Skip(walls).Take(next - walls)) + "|");
            });
        }

        // The drawing's name (Lua CurrentDwgName, dwgsave, the PDF dialog) is the file it was read from.
        [Fact]
        public void CurrentFileNameIsTheDrawingRead()
        {
            // The path is compared exactly, so CurrentFileName has to keep the full path given to
            // the part manager.
            WithDrawing((dxf, cad) => Assert.Equal(dxf, cad.CurrentFileName));
        }
    }
}
