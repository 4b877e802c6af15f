/*
 * Builds a string identifier by appending the Guid's default hyphenated text to the given prefix.
 */
using System;

namespace VideoOS.IO.Drivers.DriverFrameworkProcess
{
    public class IpcIdentifier
    {
        private string _identifier;

        public IpcIdentifier(Guid id, string prefix)
        {
            _identifier = prefix + id.ToString();           
        }

        public string Identifier
        {
            get { return this._identifier; }
        }
    }
}
