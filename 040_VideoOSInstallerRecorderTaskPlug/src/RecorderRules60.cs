/*
 * Defines the rules set tied to configuration file version 6.0, which registers one XPath node to
 * overwrite.
 */
using VideoOS.Installer.Common.Utilities;

namespace VideoOS.Installer.RecorderTaskPlugin
{
    /// <summary>
    /// 6.0 specific rules set
    /// </summary>
    public class RecorderRules60 : Rules
    {
        public override System.Version ConfigurationFileVersion
        {
            get { return new System.Version("6.0"); }
        }


        /// <summary>
        /// Default constructor
        /// </summary>
        public RecorderRules60()
          : base()
        {
            // The path selects an attribute (@StartupRetrieveSeconds), not an element.
            RegisterNodeToOverwrite("/recorderconfig/EdgeStorage/@StartupRetrieveSeconds");
        }
    }
}
