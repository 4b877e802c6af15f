using VideoOS.SCH.Services.DataAccess;

namespace VideoOS.SCH.Services.Business.Components
{
    /// <summary>
    /// Authorises if a client or a user has permissions to use this service
    /// </summary>
    public class Authoriser
    {
        /// <summary>
        /// Determines if the client has been authorised to use the service capability
        /// </summary>  
        /// <param name="isAnonymous">True if the connection is anonymous</param>
        /// <param name="userName">The user name the client is using</param>
        /// <param name="featureID">The service capability the client wants to access</param>
        /// <returns>True if the client is allowed to access the service capability</returns> 
        public static bool IsAuthorised(bool isAnonymous, string userName, string featureID)
        {            
            // Compares against the enum member name "DiagnosisPing" with case-sensitive string
            // equality, so the numeric form "12" does not match. Ping is allowed even for
            // anonymous connections.
            if (featureID == Application.ServiceFeature.DiagnosisPing.ToString())
            {
                return true;
            }

            // Every other feature only requires a non-anonymous connection. The userName is not
            // consulted.
            if (isAnonymous)
            {
                return false;
            }
            
            return true;
        }
    }
}
