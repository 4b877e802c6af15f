/*
 * Defines the rules set for configuration file version 6.1, which registers only the EdgeStorage
 * MaxSimultaneousJobs attribute to overwrite.
 */
using VideoOS.Installer.Common.Utilities;

namespace VideoOS.Installer.RecorderTaskPlugin
{
    class RecorderRules61 : Rules
    {
        public override System.Version ConfigurationFileVersion
        {
            get { return new System.Version("6.1"); }
        }


        /// <summary>
        /// Default constructor
        /// </summary>
        public RecorderRules61()
          : base()
        {
            RegisterNodeToOverwrite("/recorderconfig/EdgeStorage/@MaxSimultaneousJobs");
        }
    }
}
