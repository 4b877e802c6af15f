/*
 * Makes every derived plugin set up its logging during Init through its own InitLog.
 */
using VideoOS.Platform;

namespace VideoOS.Mobile.Administrator.Common
{
    /// <summary>
    /// <see cref="PluginDefinition"/>
    /// </summary>
    public abstract class BasePluginDefinition : PluginDefinition
    {
        /// <summary>
        /// <see cref="PluginDefinition.Init"/>
        /// </summary>
        public override void Init()
        {
            base.Init();
            // Called only after the base initialization has finished.
            InitLog();
        }

        protected abstract void InitLog();
    }
}
