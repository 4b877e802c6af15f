/*
 * Rules with no registered overwrite paths that report 999.999 as their configuration file
 * version.
 */
using System;

namespace VideoOS.Installer.Common.Utilities
{
    public class EmptyRules : Rules
    {
        public override Version ConfigurationFileVersion
        {
            get { return new Version(999, 999); }
        }
    }
}
