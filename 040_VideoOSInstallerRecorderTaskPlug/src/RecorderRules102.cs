using VideoOS.Installer.Common.Utilities;

namespace VideoOS.Installer.RecorderTaskPlugin
{
    ///<summary>
    /// The object contains all Recorder specific rules set.
    ///</summary>
    internal class RecorderRules102 : Rules
    {
        /// <summary>
        /// Applies to configuration files older than version 10.2.
        /// </summary>
        public override System.Version ConfigurationFileVersion
        {
            get { return new System.Version("10.2"); }
        }


        /// <summary>
        /// Default constructor
        /// </summary>
        public RecorderRules102()
          : base()
        {
            // The maxactivetimepipeline2 node is overwritten on upgrade so the old value is not
            // kept.
            RegisterNodeToOverwrite("/recorderconfig/pipeline/maxactivetimepipeline2");
        }
    }
}
