/*
 * Checks whether a management server at the given URI accepts the supplied credentials by logging
 * in and then logging straight out. The outcome is mapped to a detection result that carries this
 * driver's id and product id.
 */
using System;
using System.Linq;
using VideoOS.Common.Integration;
using VideoOS.Platform;
using VideoOS.Platform.SDK;
using VideoOS.Platform.SDK.Environment;
using VideoOS.Platform.SDK.UnifiedSDK;
using VideoOS.Common.Integration.DiscoveryDefinition;
using VideoOS.Common.Integration.DeviceDiscovery;

namespace VideoOS.IO.Drivers
{
    /// <summary>
    /// Implementation of <see cref="IAutoDetect"/>
    /// </summary>
    public sealed class VpsAutoDetect : DriverAutoDetectBase
    {
        /// <inheritdoc />
        protected override AutoDetectResult DetectInternal(Uri uri, string userName, string password, string tag, DiscoveryInputParameters inputParameters)
        {
            UserContext userContext = null;
            // Null credentials and tag become empty strings, so the Length and Contains checks
            // below cannot throw.
            if (userName == null)
            {
                userName = "";
            }

            if (password == null)
            {
                password = "";
            }

            if (tag == null)
            {
                tag = "";
            }

            DetectionResult detectionResult;
            try
            {
                // An empty user name, or one containing a backslash such as a domain-qualified
                // name, selects Windows authentication; a name like "admin" does not.
                bool isWindowsAuthentication = ((userName.Length == 0) || (userName.Contains('\\')));
                MultiEnvironment.InitializeUsingUserContext();
                userContext = MultiEnvironment.CreateSingleServerUserContext(false, userName, password, isWindowsAuthentication, uri, "XP");
                if (MultiEnvironment.LoginUserContext(userContext, false))
                    detectionResult = DetectionResult.Success;
                else
                    detectionResult = DetectionResult.InvalidLogin;
            }
            catch( DRARIVELException)
            {
                // Only this exception type maps to NetworkError; any other exception leaves the
                // method after the logout below.
                detectionResult = DetectionResult.NetworkError;
            }
            finally
            {
                if (userContext != null)
                    MultiEnvironment.Logout(userContext);
            }

            // The product id matches the ProductID setting written by
            // VpsHardwareDriver.SetupNewDriver.
            return new AutoDetectResult(detectionResult, userName, password, DiscoveryOutputParameters.Empty, VpsHardwareDriver.DriverIdNumber, "000000000000", "VpsSdkDriver");
        }
    }

}
