/*
 * Base for the database commands that turns parsed options into the values they need: connection
 * strings, database and IDP names, database type, script folder and script tool, replace table,
 * version, test class, verbosity and master key values. Each getter reads _arguments and falls
 * back to a default when its option is absent, so commands can call them without checking options
 * themselves. GetScriptTool caches its instance, so GetVersion and the later UpdateDatabase call
 * share the same tool.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using VideoOS.Tools.DBUpdate;

namespace VideoOS.Tools.DBUpdateCmd
{
    abstract class DBUpdateCommand : Command
    {
        /// <summary>
        /// Connection-related options: server, the two login forms and NoPrompt.
        /// </summary>
        internal static Options.ID[] GlobalOptionsIDs =
        {
            Options.ID.Login,
            Options.ID.Login64,
            Options.ID.Server,
            Options.ID.NoPrompt,
        };

        /// <summary>
        /// Catalog name used when /database is absent; it also gives the IDP name
        /// "Surveillance_IDP".
        /// </summary>
        internal static string DefaultDatabase = "Surveillance";

        /// <summary>
        /// Filled on the first GetScriptTool call and reused afterwards.
        /// </summary>
        private IScriptTools _scriptTools;

        protected DBUpdateCommand(Arguments arguments)
            : base(arguments)
        {
        }

        /// <summary>
        /// Uses the master catalog for server-level work, where the target database may not exist.
        /// </summary>
        protected string GetConnectionString()
        {
            return GetConnectionString("master");
        }

        /// <summary>
        /// Builds a SqlClient connection string for the given catalog: "." (the local default
        /// instance) unless /server is given, SQL authentication from /login or /login64, and
        /// Windows integrated security when neither is present. The server value is inserted
        /// unquoted; the catalog, user and password are wrapped in single quotes.
        /// </summary>
        protected string GetConnectionString(string databaseName)
        {
            string server = ".";
            Option serverOption = _arguments.GetOption(Options.ID.Server);
            if (serverOption != null)
            {
                server = serverOption.Values[0];
            }

            string authentication;

            Option login = _arguments.GetOption(Options.ID.Login);
            Option login64 = _arguments.GetOption(Options.ID.Login64);
            // /login wins when both login forms are given; its two values come from the
            // user,password split done by the parser.
            if (login != null)
            {
                string user = login.Values[0];
                string password = login.Values[1];
                authentication = string.Format(CultureInfo.InvariantCulture, "User='{0}';Password='{1}'", QuoteConnectionValue(user), QuoteConnectionValue(password));
            }
            else if (login64 != null)
            {
                string user = login64.Values[0];
                // The password is Base64 of UTF-16LE bytes: "YQBiAA==" decodes to 61 00 62 00 and
                // then to "ab"; invalid Base64 throws FormatException.
                byte[] bytes = System.Convert.FromBase64String(login64.Values[1]);
                string password = Encoding.Unicode.GetString(bytes);
                authentication = string.Format(CultureInfo.InvariantCulture, "User='{0}';Password='{1}'", QuoteConnectionValue(user), QuoteConnectionValue(password));
            }
            else
            {
                authentication = "Integrated Security=SSPI";
            }

            return string.Format(CultureInfo.InvariantCulture, "Data source={0};Initial Catalog='{1}';{2};encrypt=true;trustServerCertificate=true", server, QuoteConnectionValue(databaseName), authentication);
        }

        /// <summary>
        /// Doubles single quotes so a value inside '...' cannot close the quote early, e.g. O'Neil
        /// becomes O''Neil; null is returned unchanged.
        /// </summary>
        private static string QuoteConnectionValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        protected string GetDatabaseName()
        {
            Option databaseOption = _arguments.GetOption(Options.ID.Database);
            if (databaseOption != null)
            {
                return databaseOption.Values[0];
            }

            return DefaultDatabase;
        }

        /// <summary>
        /// With no /database option this yields "Surveillance_IDP".
        /// </summary>
        protected string GetIdpDatabaseName()
        {
            var databaseName = GetDatabaseName();
            return $"{databaseName}_IDP";
        }

        /// <summary>
        /// Matching is case-insensitive through ToUpperInvariant, so "xpla" gives XPLA; an unknown
        /// value or a missing option both give XPCO without any error.
        /// </summary>
        protected DatabaseType GetXpDbType()
        {
            Option dbTypeOption = _arguments.GetOption(Options.ID.DatabaseType);
            if (dbTypeOption != null)
            {
                switch(dbTypeOption.Values[0].ToUpperInvariant())
                {
                    case "XPCO":
                        return DatabaseType.XPCO;

                    case "XPET":
                        return DatabaseType.XPET;

                    case "XPLA":
                        return DatabaseType.XPLA;

                    case "XPLL":
                        return DatabaseType.XPLL;

                    case "XPESPLUS":
                        return DatabaseType.XPESPlus;

                    case "XPEXPLUS":
                        return DatabaseType.XPEXPlus;

                    case "XPPPLUS":
                        return DatabaseType.XPPPlus;

                    default:
                        return DatabaseType.XPCO;
                }
            }

            return DatabaseType.XPCO;
        }

        /// <summary>
        /// "embedded" in /scriptfolder, in any letter case, selects the embedded script tool; any
        /// other value or no option selects the file-based ScriptTools.
        /// </summary>
        protected IScriptTools GetScriptTool()
        {
            if (this._scriptTools != null) return this._scriptTools;

            var option = _arguments.GetOption(Options.ID.ScriptFolder);

            if (option != null)
            {
                if (option.Values[0].Equals("embedded", StringComparison.OrdinalIgnoreCase))
                {
                    this._scriptTools = new ScriptToolsEmbedded();
                }                
            }

            if(this._scriptTools == null)
            {
                this._scriptTools = new ScriptTools();
            }
            
            return this._scriptTools;
        }

        /// <summary>
        /// "embedded" is returned as is with no path checks; otherwise the folder is the option
        /// value with double quotes removed, or the directory of the entry assembly, made absolute
        /// by Path.GetFullPath against the current directory, and it must exist.
        /// </summary>
        protected string GetScriptFolder()
        {
            string scriptFolder;

            Option option = _arguments.GetOption(Options.ID.ScriptFolder);
            if (option != null)
            {
                if (option.Values[0].Equals("embedded", StringComparison.OrdinalIgnoreCase))
                {
                    return "embedded";
                }

                // Removes every double quote, so "\"C:\\Scripts\"" becomes C:\Scripts.
                scriptFolder = option.Values[0].Replace("\"", "");
            }
            else
            {
                scriptFolder = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            }

            string fullScriptFolder = Path.GetFullPath(scriptFolder);
            if (!Directory.Exists(fullScriptFolder))
            {
                throw new VideoOS.Tools.DBUpdate.FailedOperationException(string.Format(CultureInfo.InvariantCulture, Properties.Resources.ScriptFolderDoesNotExist, fullScriptFolder));
            }

            return fullScriptFolder;
        }

        protected bool GetAllowOverwrite()
        {
            return (_arguments.GetOption(Options.ID.AllowOverwrite) != null);
        }

        protected string GetDbOwner()
        {
            string dbOwner;
            Option owner = _arguments.GetOption(Options.ID.DbOwner);
            if (owner != null)
            {
                dbOwner = owner.Values[0];
            }
            else
            {
                dbOwner = string.Format(CultureInfo.CurrentCulture, "{0}\\{1}", Environment.UserDomainName, Environment.UserName);
            }

            return dbOwner;
        }

        /// <summary>
        /// Parses the /replace text as name=value pairs separated by ';', e.g. "A=1;B=2" gives {A:
        /// 1, B: 2}; returns null when the option is absent or empty. An empty name or value throws
        /// ArgumentListException, and a repeated name makes Dictionary.Add throw ArgumentException.
        /// </summary>
        protected Dictionary<string, string> GetReplaceTable()
        {
            string remainingStringTable = GetStringStyleOption(Options.ID.Replace, 0);
            if (string.IsNullOrEmpty(remainingStringTable))
            {
                return null;
            }

            Dictionary<string, string> replaceTable = new Dictionary<string, string>();
            do
            {
                string streamName;
                ParseString(remainingStringTable, '=', out streamName, out remainingStringTable);
                if (string.IsNullOrEmpty(streamName))
                {
                    throw new ArgumentListException(Properties.Resources.ReplaceFieldNameEmpty);
                }
                // Newlines are stripped from names only; values are kept as parsed.
                streamName = streamName.Replace(Environment.NewLine, null);

                string streamValue;
                ParseString(remainingStringTable, ';', out streamValue, out remainingStringTable);
                if (string.IsNullOrEmpty(streamValue))
                {
                    throw new ArgumentListException(string.Format(CultureInfo.CurrentCulture, Properties.Resources.ReplaceFieldValueEmpty, streamName));
                }

                replaceTable.Add(streamName, streamValue);
            }
            while (remainingStringTable.Length > 0);
            return replaceTable;
        }

        /// <summary>
        /// Returns an empty string, meaning latest, when /version is absent; a given version that
        /// compares lower than 1.5.2 is rejected.
        /// </summary>
        protected string GetVersion()
        {
            string version = string.Empty;

            Option versions = _arguments.GetOption(Options.ID.Version);
            if (versions != null)
            {
                version = versions.Values[0];

                // Also fills the cached script tool, so the comparison uses the same tool
                // UpdateDatabase will get.
                IScriptTools scriptTools  = GetScriptTool();

                if (scriptTools.CompareVersions(version, "1.5.2") < 0)
                {
                    throw new ArgumentListException(Properties.Resources.InvalidVersion);
                }
            }

            return version;
        }

        protected string GetTestClass()
        {
            var option = _arguments.GetOption(Options.ID.TestClass);
            // An empty string, not null, when /testclass is absent.
            return option != null ? option.Values[0] : string.Empty;
        }

        protected bool GetVerboseMode()
        {
            return (_arguments.GetOption(Options.ID.Verbose) != null);
        }

        protected string GetMasterEncryptionKey()
        {
            var masterKeyOption = _arguments.GetOption(Options.ID.MasterEncryptionKey);
            // Empty string when the option is absent; both key getters pass the value through
            // unchecked.
            return masterKeyOption != null ? masterKeyOption.Values[0] : string.Empty;
        }
        protected string GetEncryptedMasterEncryptionKey()
        {
            var masterKeyOption = _arguments.GetOption(Options.ID.EncryptedMasterEncryptionKey);
            return masterKeyOption != null ? masterKeyOption.Values[0] : string.Empty;
        }

        /// <summary>
        /// Creates the "&lt;database&gt;_IDP" database over the given connection, normally the
        /// master one, and reports its name.
        /// </summary>
        public void CreateIdpDatabase(string connectionString, bool allowOverwrite)
        {
            string databaseName = GetIdpDatabaseName();
            SqlTools.CreateDatabase(connectionString, databaseName, allowOverwrite);
            WriteLine(Properties.Resources.CreatedDatabase, databaseName);
        }
    }
}
