/*
 * Turns raw command-line tokens into an Arguments object for one command. Tokens that do not start
 * with '/' or '-' are kept in order as free arguments. Option tokens are split at the first colon
 * into an alias and a value part, resolved to an ID and value style through Options.GetIDAndStyle,
 * checked against the IDs this parser allows, rejected if repeated, and their values split
 * according to the style. The constructor fixes the allowed set, and each Parse call replaces
 * Arguments with a fresh result; every lexical or syntactic problem is reported as an
 * ArgumentListException with a formatted resource message.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace VideoOS.Tools.DBUpdateCmd
{
    internal class ArgumentParser
    {
        private Options.ID[] _optionIDs;
        private Arguments _arguments;

        public Arguments Arguments
        {
            get
            {
                return _arguments;
            }
        }

        /// <summary>
        /// Joins the global and command-specific IDs into one array; order does not matter because
        /// Parse only tests membership.
        /// </summary>
        internal ArgumentParser(Options.ID[] globalOptionIDs, Options.ID[] commandOptionIDs)
        {
            _optionIDs = new Options.ID[globalOptionIDs.Length + commandOptionIDs.Length];
            globalOptionIDs.CopyTo(_optionIDs, 0);
            commandOptionIDs.CopyTo(_optionIDs, globalOptionIDs.Length);
        }

        internal void Parse(string commandName, string[] rawArguments)
        {
            _arguments = new Arguments(commandName);

            foreach (string rawArgument in rawArguments)
            {
                if (rawArgument[0] != '/' && rawArgument[0] != '-')
                {
                    _arguments.FreeArguments.Add(rawArgument);
                    continue;
                }

                // The colon must come after the prefix character: "/server:host" gives colonIndex
                // 7 and alias "server", while "-noprompt" has no colon and the whole rest is the
                // alias.
                int colonIndex = rawArgument.IndexOf(":", StringComparison.Ordinal);
                string argumentAlias = colonIndex > 0 ? rawArgument.Substring(1, colonIndex - 1) : rawArgument.Substring(1);
                // Catches a bare "/" and "/:value", where the alias comes out empty.
                if (string.IsNullOrEmpty(argumentAlias))
                {
                    throw new ArgumentListException(string.Format(CultureInfo.InvariantCulture, Properties.Resources.UnrecognizedOption, rawArgument));
                }

                Options.ID argumentID;
                Options.Style argumentStyle;
                Options.GetIDAndStyle(argumentAlias, out argumentID, out argumentStyle);
                if (argumentID == Options.ID.UnknownOption)
                {
                    throw new ArgumentListException(string.Format(CultureInfo.InvariantCulture, Properties.Resources.UnrecognizedOption, argumentAlias));
                }

                // An option known to Options but not in this command's allowed list is reported
                // the same way as an unknown one.
                if(this._optionIDs != null)
                {
                    bool isValid = false;
                    foreach (var optionId in _optionIDs)
                    {
                        if (optionId == argumentID) isValid = true;
                    }

                    if (!isValid)
                    {
                        throw new ArgumentListException(string.Format(CultureInfo.InvariantCulture, Properties.Resources.UnrecognizedOption, argumentAlias));
                    }
                }
                
                // Duplicates are detected by option ID, not by the alias text.
                if (_arguments.Contains(argumentID))
                {
                    throw new ArgumentListException(string.Format(CultureInfo.InvariantCulture, Properties.Resources.DuplicateOption, argumentAlias));
                }

                Option option = new Option(argumentID, argumentAlias);
                // With a colon the value text is parsed (and "/x:" with nothing after it still
                // fails inside ParseValues); without one, only NoValue options are accepted.
                if (colonIndex > 0)
                {
                    ParseValues(argumentStyle, argumentAlias, option, rawArgument, colonIndex + 1);
                }
                else if (argumentStyle != Options.Style.NoValue)
                {
                    throw new ArgumentListException(string.Format(CultureInfo.InvariantCulture, Properties.Resources.MissingOptionValue, argumentAlias));
                }

                _arguments.AppendOption(option);
            }
        }

        /// <summary>
        /// Adds the value or values found from startIndex, the position just after the colon, to
        /// option.Values, according to the option's style.
        /// </summary>
        private static void ParseValues(Options.Style argumentStyle, string argumentAlias, Option option, string argument, int startIndex)
        {
            if (argumentStyle == Options.Style.NoValue)
            {
                throw new ArgumentListException(string.Format(CultureInfo.InvariantCulture, Properties.Resources.DoesNotAcceptAValue, argumentAlias));
            }

            if (startIndex >= argument.Length)
            {
                throw new ArgumentListException(string.Format(CultureInfo.InvariantCulture, Properties.Resources.MissingOptionValue, argumentAlias));
            }

            switch (argumentStyle)
            {
                case Options.Style.OneValue:
                    option.Values.Add(argument.Substring(startIndex));
                    break;

                case Options.Style.TwoValues:
                    // Only the first comma splits: "/login:user,pass" gives "user" and "pass",
                    // "a,b,c" gives "a" and "b,c", and with no comma at all a single value is
                    // stored.
                    int commaIndex = argument.IndexOf(',');
                    if (commaIndex != -1)
                    {
                        // A comma right after the colon, as in "/login:,pass", leaves the first
                        // value empty.
                        if ((commaIndex - startIndex) == 0)
                        {
                            throw new ArgumentListException(string.Format(CultureInfo.InvariantCulture, Properties.Resources.ExtraCommaInOption, argumentAlias));
                        }

                        option.Values.Add(argument.Substring(startIndex, commaIndex - startIndex));
                        startIndex = commaIndex + 1;
                    }

                    // Rejects a trailing comma such as "/login:user,", which leaves the second
                    // value empty.
                    if(argument.Substring(startIndex).Length == 0)
                    {
                        throw new ArgumentListException(string.Format(CultureInfo.InvariantCulture, Properties.Resources.ExtraCommaInOption, argumentAlias));
                    }

                    option.Values.Add(argument.Substring(startIndex));
                    break;

                // The whole remainder is kept verbatim, commas included.
                case Options.Style.String:
                    option.Values.Add(argument.Substring(startIndex));
                    break;

                // NoValue was rejected above, so any other style adds no value here.
                default:
                    break;
            }
        }
    }
}
