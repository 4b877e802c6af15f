using System;
using VideoOS.Platform;
using VideoOS.Platform.AccessControl.Plugin;

namespace EventServerTaskPlugin
{
    internal class AccessControlUtilImpl : InternalAccessControlUtil
    {
        /// <summary>
        /// Fixed version reported to the access-control plug-in framework, independent of the
        /// installed product's assembly version.
        /// </summary>
        public override Version EventServerVersion => new Version(1, 0, 0, 0);

        /// <summary>
        /// Forwards plug-in log calls to the platform log; the error flag and location are passed
        /// through unchanged.
        /// </summary>
        public override void Log(bool error, string @where, string text) =>
            EnvironmentManager.Instance.Log(error, @where, text);
    }
}
