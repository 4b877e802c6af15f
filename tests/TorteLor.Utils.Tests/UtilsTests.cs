/*
 * Tests TorteLor.Utils: QsLog's file logs, the profile folder from StartupHelper,
 * TopBomIniHelper's INI access and bill-of-materials model, and XMX message tables. TestFolders
 * sends per-user application data to a fresh temp folder, and every file a test writes gets a
 * unique name inside it. The test classes that reach application data touch TestFolders.Root in
 * their constructors. This ensures the environment is set before the code under test runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using TorteLor.Utils;
using TorteLor.Utils.src;
using Xunit;

namespace TorteLor.Utils.Tests
{
    /// <summary>Points the per-user ApplicationData folder (XDG_CONFIG_HOME under Mono) at a temp folder.</summary>
    internal static class TestFolders
    {
        /// <summary>
        /// A GUID in the folder name keeps each run's files apart from other runs.
        /// </summary>
        internal static readonly string Root = Path.Combine(Path.GetTempPath(), "tortelor-tests-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Runs before the first use of Root or NewFile; the environment variable must be in place
        /// before the code under test first resolves the ApplicationData folder.
        /// </summary>
        static TestFolders()
        {
            Directory.CreateDirectory(Root);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Root);
        }

        /// <summary>
        /// The GUID prefix makes each file new while keeping the given suffix, e.g. a name ending
        /// in "cfg.ini".
        /// </summary>
        internal static string NewFile(string name) => Path.Combine(Root, Guid.NewGuid().ToString("N") + name);
    }

    public class QsLogTests
    {
        /// <summary>
        /// Reading Root forces TestFolders' static constructor, so the log folder already points at
        /// the temp root.
        /// </summary>
        public QsLogTests() { _ = TestFolders.Root; }

        [Fact]
        public void CustomLogWritesFormattedEntriesAndCounts()
        {
            IQsLog log = QsLog.GetCustomLog("cust" + Guid.NewGuid().ToString("N"), true);
            log.Write("first", "Bom", LogMessageTypeEnum.Error);
            log.Write("two\nlines");

            string[] lines = File.ReadAllLines(log.FullLogFileName);
            // An entry is "- date time (Type) padding [source]: message". A message with a newline
            // is split, the later line indented to the prefix width. The untyped second Write is
            // counted as Information.
            Assert.Matches(@"^- \d{4}-\d\d-\d\d \d\d:\d\d:\d\d \(Error\)       \[Bom\]: first$", lines[0]);
            Assert.EndsWith("[]: two", lines[1]);
            // the continuation line is indented to the width of the prefix
            Assert.Equal(new string(' ', lines[1].Length - 3) + "lines", lines[2]);
            Assert.Equal(1, log.GetEntriesCount(LogMessageTypeEnum.Error));
            Assert.Equal(1, log.GetEntriesCount(LogMessageTypeEnum.Information));
        }

        [Fact]
        public void EndLogsZipsTheApplicationLogAndKeepsCustomLogs()
        {
            // After EndLogs the application log file is gone and its text, with the closing
            // session line, sits as an entry in a zip of the same name with the .bak extension;
            // the custom log file stays.
            IQsLog app = QsLog.GetApplicationLog();
            IQsLog custom = QsLog.GetCustomLog("keep" + Guid.NewGuid().ToString("N"), false);
            app.Write("application entry", LogMessageTypeEnum.Warning);
            custom.Write("custom entry");

            QsLog.EndLogs();

            Assert.False(File.Exists(app.FullLogFileName));
            using (ZipArchive zip = ZipFile.OpenRead(Path.ChangeExtension(app.FullLogFileName, ".bak")))
            {
                // The test reads the archive's last entry, whose name starts with the log's base
                // name and a dot.
                ZipArchiveEntry entry = zip.Entries.Last();
                Assert.StartsWith(Path.GetFileNameWithoutExtension(app.FullLogFileName) + ".", entry.Name);
                using (StreamReader reader = new StreamReader(entry.Open()))
                {
                    string text = reader.ReadToEnd();
                    Assert.Contains("application entry", text);
                    Assert.Contains("Logger session closed", text);
                }
            }
            Assert.True(File.Exists(custom.FullLogFileName));
        }

        [Fact]
        public void StartupProfileFolderIsCreated()
        {
            // With XDG_CONFIG_HOME pointed at Root, the AppCache folder this creates lands inside
            // the temp folder.
            StartupHelper.ActivateMultiCoreJit("Tests");

            Assert.True(Directory.Exists(StartupHelper.GetApplicationDataPath("AppCache")));
        }
    }

    public class IniTests
    {
        public IniTests() { _ = TestFolders.Root; }

        [Fact]
        public void KeysAreWrittenAndReadBack()
        {
            TopBomIniHelper.ManagementINI ini = new TopBomIniHelper.ManagementINI(TestFolders.NewFile("cfg.ini"));

            // Writing a key twice replaces its value, so Env reads back as D:\Top; WriteFile
            // returns true when it writes.
            Assert.True(ini.WriteFile("Paths", "Env", @"C:\Top"));
            Assert.True(ini.WriteFile("Paths", "Env", @"D:\Top"));
            Assert.True(ini.WriteFile("Other", "Size", "12"));

            // ReadKey matches section and key ignoring case; ReadAllSection lists section names in
            // file order; ReadSection returns "key=value" strings.
            Assert.Equal(@"D:\Top", ini.ReadKey("paths", "ENV"));
            Assert.Equal(new[] { "Paths", "Other" }, ini.ReadAllSection().Cast<string>());
            Assert.Equal(new[] { @"Env=D:\Top" }, ini.ReadSection("Paths").Cast<string>());
        }

        [Fact]
        public void MissingKeySectionOrPathGiveTheErrorValues()
        {
            TopBomIniHelper.ManagementINI ini = new TopBomIniHelper.ManagementINI(TestFolders.NewFile("none.ini"));
            ini.WriteFile("A", "k", "v");

            // A missing key reads as "-Errore" and a missing section as null; with an empty path,
            // ReadKey gives "-Errore" and WriteFile returns false.
            Assert.Equal("-Errore", ini.ReadKey("A", "missing"));
            Assert.Null(ini.ReadSection("B"));
            Assert.Equal("-Errore", new TopBomIniHelper.ManagementINI("").ReadKey("A", "k"));
            Assert.False(new TopBomIniHelper.ManagementINI("").WriteFile("A", "k", "v"));
        }

        /// <summary>
        /// Builds a sample file: bom.idx maps section names to bill names, each bomN section holds
        /// that bill's attributes, and luafilters maps filter names to Lua code.
        /// </summary>
        private static string WriteTopBom()
        {
            string path = TestFolders.NewFile("TopBom.ini");
            File.WriteAllText(path,
                "[bom.idx]\r\nbom1=Distinta base\r\nbom2=Taglio\r\n" +
                "[bom1]\r\ncolumns=pos,$name,qty\r\nattrib=-name pos -prompt \"Posizione\" -width 10\r\nstartfilter=solo_visibili\r\n" +
                "[bom2]\r\ncolumns=len\r\n" +
                "[luafilters]\r\nsolo_visibili=return prt.visible\r\n", Encoding.ASCII);
            return path;
        }

        [Fact]
        public void BomDefinitionsAreLoadedFromTopBomIni()
        {
            TopBomIniHelper.BomQs bom = new TopBomIniHelper.BomQs(new TopBomIniHelper.ManagementINI(WriteTopBom()));

            // One Distinta is read for each bom.idx entry, in file order.
            List<TopBomIniHelper.Distinta> distinte = bom.getAllDistinte();

            Assert.Equal(new[] { "Distinta base", "Taglio" }, distinte.Select(d => d.Name));
            TopBomIniHelper.Distinta first = distinte[0];
            // Attribute names match ignoring case and values split on commas. The attrib line is
            // read as "-option value" pairs with quotes removed. Underscores in startfilter's
            // value come back as spaces, while filter keys stay raw.
            Assert.Equal(new[] { "pos", "$name", "qty" }, first.getAttributeValsByName("COLUMNS"));
            TopBomIniHelper.AttributeQs attrib = first.getAttributeWithName("attrib");
            Assert.Equal("pos", attrib.getAttrVal("name"));
            Assert.Equal("Posizione", attrib.getAttrVal("prompt"));
            Assert.Equal("10", attrib.getAttrVal("width"));
            Assert.Equal(1, first.getIndexOfAttributeWithAttribName("pos"));
            Assert.Equal(new[] { "solo visibili" }, first.getAttributeValsByName("startfilter"));
            Assert.Equal("return prt.visible", bom.getAllFilters()["solo_visibili"]);
        }

        [Fact]
        public void BomFileIsRewrittenAndReadsBackTheSame()
        {
            TopBomIniHelper.ManagementINI ini = new TopBomIniHelper.ManagementINI(WriteTopBom());
            TopBomIniHelper.BomQs bom = new TopBomIniHelper.BomQs(ini);
            // The loaded bills are handed back with setDistinte before writing, as in every
            // writing test here; addFilters takes one "name=code" string.
            bom.setDistinte(bom.getAllDistinte());
            bom.addFilters("tutti_i_pezzi=return 1");

            bom.writeFileINI(bom);

            // Line endings are normalised first. Note the trailing space after the attrib line's
            // last value, and the quoted prompt that survives a reread.
            string text = File.ReadAllText(ini.Path).Replace("\r\n", "\n");
            // values upper-cased except those with '$'; attrib lines written last in their section
            Assert.Contains("[bom1]\ncolumns=POS,$name,QTY\nstartfilter=solo_visibili\nattrib=-name POS -prompt \"Posizione\" -width 10 \n", text);
            Assert.Contains("[luafilters]\ntutti_i_pezzi=return 1\n", text);
            TopBomIniHelper.Distinta reread = new TopBomIniHelper.BomQs(ini).getAllDistinte()[0];
            Assert.Equal("Posizione", reread.getAttributeWithName("attrib").getAttrVal("prompt"));
        }

        [Fact]
        public void AccentedBillNameReadsBackAsSaved()
        {
            TopBomIniHelper.ManagementINI ini = new TopBomIniHelper.ManagementINI(WriteTopBom());
            TopBomIniHelper.BomQs bom = new TopBomIniHelper.BomQs(ini);
            bom.setDistinte(bom.getAllDistinte());
            // A name with non-ASCII letters must come back unchanged after the file is rewritten.
            bom.getDistinte()[1].Name = "Perché città";

            bom.writeFileINI(bom);

            Assert.Equal("Perché città", new TopBomIniHelper.BomQs(ini).getAllDistinte()[1].Name);
        }

        [Fact]
        public void ValuesWithAnEqualsSignSurviveLoadAndSave()
        {
            string path = TestFolders.NewFile("TopBom.ini");
            // Values containing '=' keep everything after the key's first '=', so "filter=$qty=1"
            // gives "$qty=1" and the Lua "==" survives both loading and saving.
            File.WriteAllText(path,
                "[bom.idx]\r\nbom1=Distinta base\r\n" +
                "[bom1]\r\ncolumns=pos,qty\r\nfilter=$qty=1\r\n" +
                "[luafilters]\r\nsolo_uno=return prt.qty==1\r\n", Encoding.ASCII);
            TopBomIniHelper.ManagementINI ini = new TopBomIniHelper.ManagementINI(path);
            TopBomIniHelper.BomQs bom = new TopBomIniHelper.BomQs(ini);

            Assert.Equal(new[] { "$qty=1" }, bom.getAllDistinte()[0].getAttributeValsByName("filter"));
            Assert.Equal("return prt.qty==1", bom.getAllFilters()["solo_uno"]);

            bom.setDistinte(bom.getAllDistinte());
            bom.setFilters(bom.getAllFilters());
            bom.writeFileINI(bom);

            TopBomIniHelper.BomQs reread = new TopBomIniHelper.BomQs(ini);
            Assert.Equal(new[] { "$qty=1" }, reread.getAllDistinte()[0].getAttributeValsByName("filter"));
            Assert.Equal("return prt.qty==1", reread.getAllFilters()["solo_uno"]);
        }

        [Fact]
        public void DuplicateBillNamesAreFoundIgnoringCaseButNotAgainstItself()
        {
            // ExistDistintaName compares with the other bills ignoring case: "TAGLIO" matches the
            // second bill, while the first bill's own name gives false. ExistDistintaBom matches
            // the section name "bom2" as "BOM2".
            TopBomIniHelper.BomQs bom = new TopBomIniHelper.BomQs(new TopBomIniHelper.ManagementINI(WriteTopBom()));
            bom.setDistinte(bom.getAllDistinte());
            TopBomIniHelper.Distinta first = bom.getDistinte()[0];

            Assert.True(bom.ExistDistintaName(first, "TAGLIO"));
            Assert.False(bom.ExistDistintaName(first, "distinta BASE"));
            Assert.True(bom.ExistDistintaBom(first, "BOM2"));
        }
    }

    public class XmxTests
    {
        /// <summary>
        /// Writes the layout the tests feed XMX. First comes an int header. Each entry follows as
        /// the key's checksum as an int, a short byte count, then the Windows-1252 bytes of the
        /// translation with a closing NUL. For example, "Salva disegno" is 13 bytes plus NUL, so
        /// its count is 14.
        /// </summary>
        private static string WriteXmx(int header, params KeyValuePair<string, string>[] entries)
        {
            string path = TestFolders.NewFile("messages.xmx");
            using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
            {
                writer.Write(header);
                foreach (KeyValuePair<string, string> entry in entries)
                {
                    byte[] bytes = Encoding.GetEncoding(1252).GetBytes(entry.Value + "\0");
                    writer.Write((int)XMX.CheckSum(entry.Key));
                    writer.Write((short)bytes.Length);
                    writer.Write(bytes);
                }
            }
            return path;
        }

        [Fact]
        public void MessagesAreTranslatedByChecksum()
        {
            // With header 319 the file loads. IMSG finds a translation by the checksum of the text
            // and returns the text itself when the table has no entry.
            string path = WriteXmx(319, new KeyValuePair<string, string>("Save drawing", "Salva disegno"), new KeyValuePair<string, string>("Città", "Città è"));
            XMX xmx = new XMX(Path.GetDirectoryName(path), Path.GetFileName(path));

            Assert.True(xmx.Load());
            Assert.Equal("Salva disegno", xmx.IMSG("Save drawing"));
            Assert.Equal("Città è", xmx.IMSG("Città"));
            Assert.Equal("Not in table", xmx.IMSG("Not in table"));
        }

        [Fact]
        public void BadFilesAreReported()
        {
            // Header 320 fails as an invalid format and an absent file as not found. Two entries
            // with one key make Load return false. The one-argument constructor throws
            // ArgumentNullException for an empty name.
            string wrongHeader = WriteXmx(320, new KeyValuePair<string, string>("a", "b"));
            XMX xmx = new XMX(Path.GetDirectoryName(wrongHeader), Path.GetFileName(wrongHeader));
            Assert.False(xmx.Load());
            Assert.StartsWith("Invalid file format", xmx.GetLastError());

            XMX missing = new XMX(TestFolders.Root, "absent.xmx");
            Assert.False(missing.Load());
            Assert.StartsWith("File not found", missing.GetLastError());

            string duplicate = WriteXmx(319, new KeyValuePair<string, string>("a", "b"), new KeyValuePair<string, string>("a", "c"));
            XMX dup = new XMX(Path.GetDirectoryName(duplicate), Path.GetFileName(duplicate));
            Assert.False(dup.Load());
            Assert.StartsWith("Unexpected end of file", dup.GetLastError());

            Assert.Throws<ArgumentNullException>(() => new XMX(""));
        }
    }
}
