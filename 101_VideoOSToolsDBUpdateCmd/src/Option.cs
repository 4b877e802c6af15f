/*
 * Records one option as parsed: its ID, the spelling used on the command line, and a value list
 * that starts empty.
 */
using System.Collections.Generic;

namespace VideoOS.Tools.DBUpdateCmd
{
    class Option
    {
        private Options.ID _id;
        private string _invokedAs;
        private List<string> _values;

        public Options.ID ID
        {
            get { return _id; }
        }

        public string InvokedAs
        {
            get { return _invokedAs; }
        }

        public List<string> Values
        {
            get { return _values; }
        }

        internal Option(Options.ID id,
                        string invokedAs)
        {
            _id = id;
            _invokedAs = invokedAs;
            // Values returns this list itself rather than a copy, so values are added to the
            // option through that property.
            _values = new List<string>();
        }
    }
}
