/*
 * Holds the result of parsing one command line: the command name, the free arguments in their
 * original order and the options in the order they were appended. Lookups scan the option list
 * linearly and return the first option with a matching ID, or null when none is found, which the
 * command getters use to fall back to their defaults.
 */
using System.Collections.Generic;

namespace VideoOS.Tools.DBUpdateCmd
{
    internal class Arguments
    {
        private string _commandName;
        private List<string> _freeArguments;
        private List<Option> _options;

        internal string CommandName
        {
            get
            {
                return _commandName;
            }
        }

        internal List<string> FreeArguments
        {
            get
            {
                return _freeArguments;
            }
        }

        internal List<Option> Options
        {
            get
            {
                return _options;
            }
        }

        internal Arguments(string commandName)
        {
            _commandName = commandName;
            _freeArguments = new List<string>();
            _options = new List<Option>();
        }

        internal bool Contains(Options.ID optionID)
        {
            return GetOption(optionID) != null;
        }

        /// <summary>
        /// Returns the first match; ArgumentParser rejects repeated IDs, so there is at most one.
        /// </summary>
        internal Option GetOption(Options.ID optionID)
        {
            foreach (Option option in _options)
            {
                if (option.ID == optionID)
                {
                    return option;
                }
            }

            return null;
        }

        internal void AppendOption(Option option)
        {
            _options.Add(option);
        }
    }
}
