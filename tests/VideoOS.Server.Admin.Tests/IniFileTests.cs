/*
 * Tests IniFile on temporary .url shortcut files. Reads match section and key names without regard
 * to case, trim spaces around '=', and look only inside the named section. Writes either replace a
 * value in place, keeping every other line, or add the key to its section and the section to the
 * file.
 */
using System.IO;
using VideoOS.Server.Admin.Utilities;
using Xunit;

namespace VideoOS.Server.Admin.Tests
{
    public class IniFileTests
    {
        /// <summary>
        /// Writes the text to a new randomly named .url file in the temp folder and returns its
        /// path; the file is not deleted afterwards.
        /// </summary>
        private static string Shortcut(string text)
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".url");
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void ReadsTheKeyOfTheNamedSectionOnly()
        {
            // The same key appears earlier under [Other], so the expected value proves the reader
            // skips keys outside the requested section.
            string path = Shortcut("[Other]\nURL=http://other/\n[InternetShortcut]\nurl = http://host:80/installation/\n");
            var ini = new IniFile(path);
            Assert.Equal("http://host:80/installation/", ini.ReadValue("internetshortcut", "URL"));
            // A key missing from its section reads as an empty string, not null.
            Assert.Equal(string.Empty, ini.ReadValue("InternetShortcut", "IconFile"));
        }

        [Fact]
        public void WriteReplacesTheValueAndKeepsTheOtherLines()
        {
            string path = Shortcut("[InternetShortcut]\nURL=http://old/\nIconIndex=0\n[Other]\nURL=http://other/\n");
            new IniFile(path).WriteValue("InternetShortcut", "URL", "https://new:443/");
            Assert.Equal(new[] { "[InternetShortcut]", "URL=https://new:443/", "IconIndex=0", "[Other]", "URL=http://other/" }, File.ReadAllLines(path));
        }

        [Fact]
        public void WriteAddsAMissingKeyToItsSectionAndAMissingSection()
        {
            string path = Shortcut("[InternetShortcut]\nIconIndex=0\n\n[Other]\nA=1\n");
            var ini = new IniFile(path);
            ini.WriteValue("InternetShortcut", "URL", "http://a/");
            ini.WriteValue("New", "B", "2");
            // The new key goes right after the section's last key, before the blank line that
            // separates sections. The unknown section [New] is added at the end of the file with
            // its key.
            Assert.Equal(new[] { "[InternetShortcut]", "IconIndex=0", "URL=http://a/", "", "[Other]", "A=1", "[New]", "B=2" }, File.ReadAllLines(path));
        }
    }
}
