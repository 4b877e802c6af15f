/*
 * Defines the baseline rules set, reporting configuration file version 0.0. Its constructor
 * registers four XPath nodes to overwrite: the web server privacy-mask connection setting and
 * three pipeline GOP limits.
 */
using VideoOS.Installer.Common.Utilities;

namespace VideoOS.Installer.RecorderTaskPlugin
{
    ///<summary>
    /// The object contains all Recorder specific rules set.
    ///</summary>
    public class RecorderRulesInitial : Rules
    {
        public override System.Version ConfigurationFileVersion
        {
            get { return new System.Version("0.0"); }
        }


        /// <summary>
        /// Default constructor
        /// </summary>
        public RecorderRulesInitial()
          : base()
        {
            // Each call registers a node by absolute XPath, so every path starts at the
            // recorderconfig root element.
            RegisterNodeToOverwrite("/recorderconfig/webserver/allowConnectIfPrivacyMaskNotSupported");
            RegisterNodeToOverwrite("/recorderconfig/pipeline/gopframecountlimit");
            RegisterNodeToOverwrite("/recorderconfig/pipeline/gopbytecountlimit");
            RegisterNodeToOverwrite("/recorderconfig/pipeline/goptimespanlimit");
        }
    }
}
