/*
 * Turns option names into option IDs and tells how many values each ID takes. Single-letter names
 * go through a fixed letter table, and longer names are matched case-insensitively against the ID
 * member names, so "s" and "server" both give Server. Any name that matches neither gives
 * UnknownOption, whose style is NoValue. GetIDAndStyle combines the two lookups for a parser.
 */
using System;

namespace VideoOS.Tools.DBUpdateCmd
{
    static class Options
    {
        /// <summary>
        /// UnknownOption is first, so it is the value 0 and the default for an unset ID; RunTests,
        /// TestClass and Verbose have no letter and are reached only by their full name.
        /// </summary>
        internal enum ID
        {
            UnknownOption,
            Database,      // d
            DatabaseLog,   // g
            Login,         // l
            Login64,       // b
            NoPrompt,      // n
            Replace,       // r
            ScriptFolder,  // f
            Server,        // s
            Version,       // v
            AllowOverwrite,// o
            DbOwner,       // w
            DatabaseType,  // t
            RunTests,
            TestClass,
            Verbose,
            MasterEncryptionKey, // k
            EncryptedMasterEncryptionKey, // c
            CollectUsageData, // u
        }

        /// <summary>
        /// NoValue, OneValue and TwoValues state how many values follow an option; String is the
        /// style of Replace alone.
        /// </summary>
        internal enum Style
        {
            NoValue,
            OneValue,
            TwoValues,
            String,
        }

        internal static void GetIDAndStyle(string alias,
                                           out ID id,
                                           out Style style)
        {
            id = GetIDFromAlias(alias);
            // An unknown ID gets NoValue directly, which also matches what the default branch of
            // GetStyleFromID would return.
            style = id == ID.UnknownOption ? Style.NoValue : GetStyleFromID(id);
        }

        internal static ID GetIDFromAlias(string alias)
        {
            if (String.IsNullOrEmpty(alias))
            {
                return ID.UnknownOption;
            }

            // Upper-casing first makes single letters case-insensitive, so "d" and "D" both reach
            // 'D', and the invariant culture keeps this from depending on the machine's locale.
            alias = alias.ToUpperInvariant();
            // A one-letter name missing from the table returns UnknownOption here and never
            // reaches Enum.Parse, so "x" stays unknown.
            if (1 == alias.Length)
            {
                switch (alias[0])
                {
                    case 'D':
                        return ID.Database;
                    case 'G':
                        return ID.DatabaseLog;
                    case 'L':
                        return ID.Login;
                    case 'B':
                        return ID.Login64;
                    case 'N':
                        return ID.NoPrompt;
                    case 'F':
                        return ID.ScriptFolder;
                    case 'R':
                        return ID.Replace;
                    case 'S':
                        return ID.Server;
                    case 'T':
                        return ID.DatabaseType;
                    case 'V':
                        return ID.Version;
                    case 'O':
                        return ID.AllowOverwrite;
                    case 'W':
                        return ID.DbOwner;
                    case 'K':
                        return ID.MasterEncryptionKey;
                    case 'C':
                        return ID.EncryptedMasterEncryptionKey;
                    case 'U':
                        return ID.CollectUsageData;
                    default:
                        return ID.UnknownOption;
                }
            }

            // Enum.Parse with ignoreCase set matches "DATABASELOG" to DatabaseLog; a name that
            // matches no member throws ArgumentException, which is swallowed so the method returns
            // UnknownOption.
            try
            {
                return (ID)Enum.Parse(typeof(ID), alias, true);
            }
            catch (ArgumentException) { }

            return ID.UnknownOption;
        }

        /// <summary>
        /// Maps each ID to its value count, e.g. Login and Login64 take two values and Server takes
        /// one; any ID not listed, including UnknownOption, takes none.
        /// </summary>
        internal static Style GetStyleFromID(ID id)
        {
            switch (id)
            {
                case ID.NoPrompt:
                case ID.AllowOverwrite:
                case ID.RunTests:
                case ID.Verbose:
                    return Style.NoValue;
                case ID.Database:
                case ID.DatabaseLog:
                case ID.ScriptFolder:
                case ID.Server:
                case ID.Version:
                case ID.DbOwner:
                case ID.DatabaseType:
                case ID.TestClass:
                case ID.MasterEncryptionKey:
                case ID.EncryptedMasterEncryptionKey:
                case ID.CollectUsageData:
                    return Style.OneValue;
                case ID.Login:
                case ID.Login64:
                    return Style.TwoValues;
                case ID.Replace:
                    return Style.String;
                default:
                    return Style.NoValue;
            }
        }
    }
}
