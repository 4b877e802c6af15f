using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;

namespace UpdateHotfixService
{
    /// <summary>
    /// One published hotfix of an application version, as the hotfix history lists it.
    /// </summary>
    public class Hotfix
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public DateTime PublishDate { get; set; }
        public List<string> ChangedFiles { get; set; } = new List<string>();
        public List<string> MantisIssues { get; set; } = new List<string>();

        [JsonIgnore]
        public string ChangedFilesAsString => string.Join(Environment.NewLine, ChangedFiles);

        [JsonIgnore]
        public string MantisIssuesAsString => string.Join(", ", MantisIssues);

        /// <summary>report.json: an array of hotfixes with the properties above.</summary>
        public static List<Hotfix> DeserializeJSON(string json)
        {
            return JsonConvert.DeserializeObject<List<Hotfix>>(json) ?? throw new FormatException("Empty hotfix report.");
        }

        /// <summary>
        /// report.txt: one hotfix a line, tab-separated: number, publish date (yyyy-MM-dd),
        /// description, then optionally the changed files and the issues, each comma-separated.
        /// The name is the application version and the number, e.g. "24.1.0.012". Empty lines are
        /// skipped; a line without number, date and description throws FormatException.
        /// </summary>
        public static List<Hotfix> DeserializeFileLines(string[] lines, string appVer)
        {
            var result = new List<Hotfix>();
            foreach (string line in lines.Where(l => !string.IsNullOrWhiteSpace(l)))
            {
                string[] parts = line.Split('\t');
                if (parts.Length < 3)
                    throw new FormatException("Invalid hotfix line: " + line);
                result.Add(new Hotfix
                {
                    Name = appVer + "." + parts[0].Trim(),
                    PublishDate = DateTime.ParseExact(parts[1].Trim(), "yyyy-MM-dd", CultureInfo.InvariantCulture),
                    Description = parts[2].Trim(),
                    ChangedFiles = parts.Length > 3 ? Split(parts[3]) : new List<string>(),
                    MantisIssues = parts.Length > 4 ? Split(parts[4]) : new List<string>(),
                });
            }
            return result;
        }

        private static List<string> Split(string list) => list.Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).ToList();
    }

    /// <summary>The installed application version and hotfix number of one application.</summary>
    public class HotFixInfo
    {
        public HotFixInfo(string appVer, string hotfixVer)
        {
            AppVer = appVer;
            HotfixVer = hotfixVer;
        }

        public string AppVer { get; }
        public string HotfixVer { get; }
    }

    /// <summary>
    /// A hotfix row of the updater: the application and its install folder, the installed
    /// version and hotfix, the hotfix available (Hvd), and the download/install state.
    /// </summary>
    public class HtfToDwnl
    {
        public HtfToDwnl(string appName, string appPath, string appVer, string hotfixVer, string hvd, bool installed)
        {
            AppName = appName;
            AppPath = appPath;
            AppVer = appVer;
            HotfixVer = hotfixVer;
            Hvd = hvd;
            Installed = installed;
        }

        public string AppName { get; set; }
        public string AppPath { get; set; }
        public string AppVer { get; set; }
        public string HotfixVer { get; set; }
        public string Hvd { get; set; }
        public bool Installed { get; set; }
        public bool Installing { get; set; }
        public bool Downloaded { get; set; }
        public bool Downloading { get; set; }
        public string Error { get; set; }
        public string FileToInstall { get; set; }
    }
}
