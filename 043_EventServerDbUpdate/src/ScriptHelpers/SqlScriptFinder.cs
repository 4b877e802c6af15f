/*
 * Lists the .sql files under a folder and its subfolders as paths relative to that folder. Each
 * path is paired with a version parsed from the file name, and the list is sorted ascending by
 * that version.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace EventServerDbUpdate.ScriptHelpers
{
    public interface ISqlScriptFinder
    {
        IEnumerable<Tuple<string, Version>> FindSQLResources(string dir);
        bool TryParseVersion(string x, out Version version);
    }

    public class SqlScriptFinder : ISqlScriptFinder
    {
        static readonly Regex _versionExpression = new Regex(@"^(\d*)\.(\d*)\.(\d*)\.(.*)");

        /// <summary>
        /// The query is deferred, so files are enumerated and sorted only when the caller iterates
        /// it. Example: folder C:\s and file C:\s\Sub\1.2.3.X.sql give the pair Sub\1.2.3.X.sql and
        /// 1.2.3. Files with equal versions keep their enumeration order, because OrderBy is
        /// stable.
        /// </summary>
        public IEnumerable<Tuple<string, Version>> FindSQLResources(string dir)
        {
            var searchDirectory = new DirectoryInfo(dir);
            return Directory.EnumerateFiles(dir, "*.sql", SearchOption.AllDirectories).Select(fn =>
            {
                Version version;
                TryParseVersion(Path.GetFileName(fn), out version);
                return new Tuple<string, Version>(fn.Remove(0, searchDirectory.ToString().Length + 1), version);
            }).OrderBy(fn => fn.Item2);
        }

        /// <summary>
        /// Takes the first three dot-separated digit runs of the name. "1.2.3.4.Tables.sql" gives
        /// 1.2.3, while "Common.sql" does not match and gives 0.0.1 with a false result.
        /// </summary>
        public bool TryParseVersion(string x, out Version version)
        {
            var versionMatch = _versionExpression.Match(x);
            if (versionMatch.Success)
            {
                return Version.TryParse(string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}", versionMatch.Groups[1].Value, versionMatch.Groups[2].Value, versionMatch.Groups[3].Value), out version);
            }
            version = new Version(0, 0, 1);
            return false;
        }
    }
}
