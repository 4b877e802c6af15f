/*
 * Covers the viewer's non-drawing jobs: ribbon profiles, console and Lua commands, batch export
 * options, translated texts, plot data, the options dialog and property grid, the spotlight
 * drop-down and Lua selection sets. Most tests make MainViewerForm with GetUninitializedObject,
 * skipping its constructor, then set by reflection only the fields that the private method under
 * test reads, and call that method by reflection too. Lua runs in the one shared interpreter
 * behind the static ApiLua calls, so tests pop what they push or reset the stack top. Process-wide
 * state they change (Console.Out, the thread culture, the resource manager, saved settings) is put
 * back in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.Serialization;
using GalriZa;
using Teigha.TD;
using WelveDex.CustomProperties;
using WelveDex.Forms;
using WelveDex.Properties;
using WelveDex.Services;
using WelveDex.Services.Configs;
using WelveDex.Various;
using WelveDex.Wrappers;
using Xunit;

namespace WelveDex.Tests
{
    /// <summary>
    /// Sharing the collection with the drawing tests keeps these from running at the same time as
    /// another test that uses the interpreter.
    /// </summary>
    [Collection("Lua interpreter")]
    public class ViewerJobsTests
    {
        // Ribbon profiles: an empty name falls back to Default; only a loaded profile can become current.
        [Fact]
        public void ProfileServiceLoadsDefaultAndSwitchesOnlyToLoadedProfiles()
        {
            var form = (MainViewerForm)FormatterServices.GetUninitializedObject(typeof(MainViewerForm));
            // Only Default is loaded on construction, which is why switching to the Ded profile
            // fails until LoadProfile has run.
            var profiles = new ProfileService(string.Empty, form);

            Assert.Equal(ProfileService.DefaultProfile, profiles.CurrentProfileName);
            Assert.True(profiles.CurrentProfile.IsDefaultProfile);
            Assert.True(profiles.CurrentProfile.ShowConsolePanel);
            // A profile not yet loaded makes SetCurrentProfile answer false rather than throw.
            Assert.False(profiles.SetCurrentProfile(ProfileService.DedProfile));

            profiles.LoadProfile(ProfileService.DedProfile);
            Assert.True(profiles.SetCurrentProfile(ProfileService.DedProfile));
            Assert.True(profiles.CurrentProfile.IsDedProfile);
        }

        // Console "Command>" prompt: a name the engine's command stack does not hold is reported, not run.
        [Fact]
        public void ConsoleCommandUnknownToTheEngineIsReported()
        {
            // The report is written to Console.Out, so output is captured in a StringWriter and
            // the previous writer is restored even if the call throws.
            var output = new StringWriter();
            var previous = Console.Out;
            Console.SetOut(output);
            try
            {
                // The name is chosen so that the engine's command stack holds no such command.
                new LuaService().ExecuteNativeCommand("FROBNICATE");
            }
            finally
            {
                Console.SetOut(previous);
            }
            Assert.Contains("Undefined command FROBNICATE", output.ToString());
        }

        // Batch line: the pdf_/dwg keys become the export options; booleans accept 1/true, other words are false.
        [Fact]
        public void BatchArgumentsBecomeExportOptions()
        {
            // Words without a leading dash stay sequential, while a bare switch such as -close
            // gets the value "true".
            var cmdLine = new Arguments(new[] { "welvedex.exe", "part.dwg", "-pdf_file=part.pdf", "-paper_format=A3",
                "-pdf_dpi_geom=300", "-pdf_use_hlr=T", "-pdf_enable_layers=yes", "-purge=true", "-close" }, true);
            var pdf = new PdfConfig();
            // Each config reads its own keys from the same parsed arguments, so one command line
            // feeds both.
            pdf.ParsePdfParameters(cmdLine);
            var dwg = new DwgConfig();
            dwg.ParseDwgParameters(cmdLine);

            Assert.Equal(new[] { "welvedex.exe", "part.dwg" }, cmdLine.SequentialParameters);
            Assert.Equal("A3", pdf.PaperFormat);
            Assert.Equal(300, pdf.DpiGeom);
            // T gives true for use_hlr, but yes is not one of the accepted true words, so
            // EnableLayers stays false.
            Assert.True(pdf.UseHiddenLinesRemoval);
            Assert.False(pdf.EnableLayers);
            Assert.True(dwg.Purge);
            Assert.Equal("true", cmdLine.Parameters["close"]);
        }

        // Lua methods of an object pushed with its wrapper: pt:setY(7) runs setY_wrap with pt at index 1 and 7 at 2.
        [Fact]
        public void PushedObjectAnswersItsWrappersMethods()
        {
            // Registers Point and the point wrapper's methods; the stack top is noted so the
            // returned value can be dropped afterwards.
            CadPointWrapper.Initialize();
            int top = ApiLua.lua_gettop();
            // The point starts at (3, 4, 0) and setY changes only Y, so the chunk returns 7, which
            // is left on the stack at -1.
            Assert.Equal(0, ApiLua.lua_dostring("local pt = Point(3, 4, 0) pt:setY(7) return pt:getY()"));
            Assert.Equal(7, ApiLua.lua_tonumber(-1));
            // Resetting the top drops the result and leaves the shared stack as before.
            ApiLua.lua_settop(top);
        }

        // Lua print: each call ends its own line, as Lua's print does.
        [Fact]
        public void LuaPrintEndsEachCallsLine()
        {
            var form = (MainViewerForm)FormatterServices.GetUninitializedObject(typeof(MainViewerForm));
            // Initialize on the bare form registers the viewer's Lua functions, print among them.
            new LuaService().Initialize(form);
            var output = new StringWriter();
            var previous = Console.Out;
            Console.SetOut(output);
            try
            {
                LuaService.ExecuteLua("print(\"first\") print(2, \"second\")");
            }
            finally
            {
                Console.SetOut(previous);
            }
            // Two arguments come out joined by one space, as "2 second" shows, and each call ends
            // with Environment.NewLine.
            Assert.Contains("first" + Environment.NewLine + "2 second" + Environment.NewLine, output.ToString());
        }

        // A translated text that holds quotes and a line break still defines the Lua table ViewerTraduzTab,
        // with the text as it is.
        [Fact]
        public void TranslationWithQuotesAndLineBreakIsKeptInViewerTraduzTab()
        {
            // The Resources class keeps its ResourceManager in the private static field
            // resourceMan; swapping in TranslatedResources routes every later lookup through it
            // until the finally puts the saved one back.
            var field = typeof(WelveDex.Properties.Resources).GetField("resourceMan", BindingFlags.NonPublic | BindingFlags.Static);
            var saved = field.GetValue(null);
            field.SetValue(null, new TranslatedResources());
            try
            {
                // Clears any table left by an earlier Initialize, so the check below sees only the
                // one built from the substituted text.
                ApiLua.lua_dostring("ViewerTraduzTab = nil");
                var form = (MainViewerForm)FormatterServices.GetUninitializedObject(typeof(MainViewerForm));
                new LuaService().Initialize(form);

                int top = ApiLua.lua_gettop();
                Assert.Equal(0, ApiLua.lua_dostring("return ViewerTraduzTab.Frame_update_completed"));
                // The value has to come back with its quotes and CR LF unchanged, so any quoting
                // used to build the Lua table must round-trip the text.
                Assert.Equal("Frame \"update\" completed\r\n", ApiLua.lua_tostring(-1));
                ApiLua.lua_settop(top);
            }
            finally
            {
                field.SetValue(null, saved);
            }
        }

        /// <summary>
        /// Overrides only the one string the test needs; every other name is looked up as usual in
        /// the assembly's resources.
        /// </summary>
        private class TranslatedResources : ResourceManager
        {
            public TranslatedResources() : base("WelveDex.Properties.Resources", typeof(WelveDex.Properties.Resources).Assembly) { }

            public override string GetString(string name, CultureInfo culture) =>
                name == "LuaService_RegisterStdCommandsTranslations_Frame_update_completed__r_n"
                    ? "Frame \"update\" completed\r\n"
                    : base.GetString(name, culture);
        }

        // Lua Plot({plotoffset = "10.5,20.25"}) on a machine whose numbers use a decimal comma: the offset is 10.5, 20.25.
        [Fact]
        public void PlotOffsetIsReadWithADecimalPointUnderACommaCulture()
        {
            // The table is built by Lua and taken out as an object before the culture changes, so
            // only PrintInfoToPrintData runs under it.
            Assert.Equal(0, ApiLua.lua_dostring("return {plotoffset = '10.5,20.25'}"));
            var printinfo = (LuaTable)ApiLua.lua_tonetobj(-1);
            ApiLua.lua_pop(1);
            var previous = System.Threading.Thread.CurrentThread.CurrentCulture;
            // it-IT uses a comma as decimal separator, so a culture-dependent parse of "10.5"
            // would not give 10.5; the comma in the string separates X from Y.
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("it-IT");
            try
            {
                var data = (Dictionary<string, object>)typeof(LuaService).GetMethod("PrintInfoToPrintData", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(new LuaService(), new object[] { printinfo });

                // The offset comes back as a List<double> holding X then Y.
                Assert.Equal(new List<double> { 10.5, 20.25 }, data["plotoffset"]);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = previous;
            }
        }

        // Options dialog, Reset: the defaults it puts back are typed values, as the OK button reads them.
        [Fact]
        public void OptionDefaultsAreTypedValues()
        {
            var form = (MainViewerForm)FormatterServices.GetUninitializedObject(typeof(MainViewerForm));
            // Every current value differs from its default, so each assertion below shows that the
            // default replaced it.
            var current = new Dictionary<string, object>
            {
                { "ZoomExtentsOnOpen", false }, { "Aperture", 3 }, { "MouseWheelScaleFactor", 0.1 },
                { "AutoSnapColor", Color.Blue }
            };
            var defaults = (Dictionary<string, object>)typeof(MainViewerForm)
                .GetMethod("DefaultPropertiesValues", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { current });

            // Assert.Equal on object compares with Equals, so only a boxed bool true, an int 10, a
            // double 0.5 and a Color match; a string such as "10" would fail.
            Assert.Equal(true, defaults["ZoomExtentsOnOpen"]);
            Assert.Equal(10, defaults["Aperture"]);
            Assert.Equal(0.5, defaults["MouseWheelScaleFactor"]);
            Assert.Equal(Color.Yellow, defaults["AutoSnapColor"]);
        }

        // Options grid: a property whose control type is the combo box editor drops down the list of its choices.
        [Fact]
        public void ComboBoxPropertyDropsDownItsChoices()
        {
            // ControlType names the editor, and the ListValues custom property holds the choices
            // the drop-down offers.
            var attributes = new CustomProperties.PropertyAttributes("Unit") { ControlType = "ComboBoxEditor" };
            attributes.SetCustomProperty("ListValues", new List<string> { "mm", "inch" });
            var editor = new DynamicPropertyDescriptor(null, "Unit", typeof(string), new Attribute[0], attributes)
                .GetEditor(typeof(System.Drawing.Design.UITypeEditor));

            var list = Assert.IsType<CustomProperties.Editors.UIGenericListEditor>(editor);
            Assert.Equal(new[] { "mm", "inch" }, list.ListValues);
        }

        // The viewer with the spotlight drop-down (Off, two spotlight items, three fading items) and no drawing.
        private static MainViewerForm SpotlightMenuForm()
        {
            var form = (MainViewerForm)FormatterServices.GetUninitializedObject(typeof(MainViewerForm));
            var menu = new DevExpress.XtraBars.PopupMenu();
            // Each item is stored in the form's private field of the same name and added to one
            // popup menu, in the order Off, spotlight, fading.
            foreach (var name in new[] { "bciOff", "bciSpOn", "bciSpOnChild", "bciFadeMin", "bciFadeMid", "bciFadeMax" })
            {
                var item = new DevExpress.XtraBars.BarCheckItem();
                typeof(MainViewerForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, item);
                menu.ItemLinks.Add(item);
            }
            typeof(MainViewerForm).GetField("bbiSpotL", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(form, new DevExpress.XtraBars.BarButtonItem { DropDownControl = menu });
            // cbLinLum gets an empty edit item and CadService has no database, matching a viewer
            // with no drawing open.
            typeof(MainViewerForm).GetField("cbLinLum", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, new DevExpress.XtraBars.BarEditItem());
            form.CadService = new CadService(null, null, null, null);
            return form;
        }

        private static object Member(MainViewerForm form, string name) =>
            typeof(MainViewerForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        // Spotlight drop-down: checking the middle fading item saves the Medium fading level.
        [Fact]
        public void MiddleFadingItemSavesMediumLevel()
        {
            // Settings.Default holds persisted user settings, so both values are kept here and
            // written back with Save in the finally.
            var saved = Settings.Default.OverrulesFadingLevel;
            var savedMode = Settings.Default.OverrulesMode;
            try
            {
                var form = SpotlightMenuForm();
                // The sender is the middle fading item and the event arguments are passed as null.
                typeof(MainViewerForm).GetMethod("Spot_CheckedChanged", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new[] { Member(form, "bciFadeMid"), null });

                Assert.Equal(Constants.OverrulesModes.Fading, Settings.Default.OverrulesMode);
                Assert.Equal(Constants.OverrulesFadingLevel.Medium, Settings.Default.OverrulesFadingLevel);
            }
            finally
            {
                Settings.Default.OverrulesFadingLevel = saved;
                Settings.Default.OverrulesMode = savedMode;
                Settings.Default.Save();
            }
        }

        // Spotlight drop-down shown for a saved Maximum fading level: only the maximum item is checked.
        [Fact]
        public void SavedMaximumFadingLevelChecksOnlyTheMaximumItem()
        {
            var form = SpotlightMenuForm();
            // Arguments are the overrule mode, the colour mode and the fading level, as the saved
            // settings would supply them.
            typeof(MainViewerForm).GetMethod("UpdatePopLinLum", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form,
                new object[] { Constants.OverrulesModes.Fading, Constants.SpotlightColorMode.Mono, Constants.OverrulesFadingLevel.Maximum });

            Assert.True(((DevExpress.XtraBars.BarCheckItem)Member(form, "bciFadeMax")).Checked);
            Assert.False(((DevExpress.XtraBars.BarCheckItem)Member(form, "bciFadeMin")).Checked);
        }

        // Lua selset.ssget filter {{0, "LINE"}, {8, "WALLS"}, {62, 1}}: the chain handed on starts at the first entry
        // and holds all three, the colour as a short.
        [Fact]
        public void SsgetFilterChainKeepsEveryEntryInOrder()
        {
            Assert.Equal(0, ApiLua.lua_dostring("return {{0, 'LINE'}, {8, 'WALLS'}, {62, 1}}"));
            var filter = (LuaTable)ApiLua.lua_tonetobj(-1);
            ApiLua.lua_pop(1);
            // LuaList2ResbufChain turns the table of {code, value} pairs into a linked
            // result-buffer chain, walked below with next().
            var rb = (OdResBuf)typeof(LuaService).GetMethod("LuaList2ResbufChain", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(new LuaService(), new object[] { filter });

            Assert.Equal(0, rb.restype());
            Assert.Equal("LINE", rb.getString());
            Assert.Equal(8, rb.next().restype());
            Assert.Equal("WALLS", rb.next().getString());
            Assert.Equal(62, rb.next().next().restype());
            // Group 62 is read as a 16-bit integer, so Lua's number 1 has to be stored as a short,
            // not as a double.
            Assert.Equal(1, rb.next().next().getInt16());
            // The chain ends after the third link.
            Assert.Null(rb.next().next().next());
        }

        // Lua ss:getBox() on an empty selection set: both corners are the origin.
        [Fact]
        public void EmptySelectionSetGivesABoxAtTheOrigin()
        {
            // With no entities there is nothing to bound, so both out points stay at the origin,
            // printed in the Point(x, y, z) form.
            new CadSelset(true).GetBox(out var ptMin, out var ptMax);

            Assert.Equal("Point(0, 0, 0)", ptMin.ToString());
            Assert.Equal("Point(0, 0, 0)", ptMax.ToString());
        }
    }
}
