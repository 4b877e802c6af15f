using System;
using VideoOS.Reporting.Web.Plugin.Base;

namespace VideoOS.Reporting.Web.Plugin.Business.Model
{
    /// <summary>
    /// Client information of for the report viewer application
    /// </summary>
    public class ReportClientInfo
    {
        /// <summary>
        /// Client authentication type
        /// </summary>
        public ClientAuthenticationType AuthenticationType { get; set; }

        /// <summary>
        /// Anonymous
        /// </summary>
        public bool IsAnonymous { get; set; }

        /// <summary>
        /// Identity token info (used then server authentication type is Identity)
        /// </summary>
        public IdentityTokenInfo IdentityToken { get; set; }

        /// <summary>
        /// Full user name of the client user (like 'domain\name')
        /// </summary>
        public string FullUserName { get; set; }

        /// <summary>
        /// Client user name
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// Client user domain
        /// </summary>
        public string UserDomain { get; set; }

        /// <summary>
        /// The security identifier of the client user.
        /// </summary>
        public string Sid { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="authenticationType"></param>
        /// <param name="isAnonymous"></param>
        public ReportClientInfo(ClientAuthenticationType authenticationType, bool isAnonymous)
        {
            AuthenticationType = authenticationType;
            IsAnonymous = isAnonymous;
            // Identity and user fields start as null and are set later according to the
            // authentication type.
            IdentityToken = null;
            FullUserName = null;
            UserName = null;
            UserDomain = null;
        }

        /// <summary>
        /// Converts a string to a ClientAuthenticationType or returns default
        /// </summary>
        /// <param name="authenticationType"></param>
        public static ClientAuthenticationType GetClientAuthenticationType(string authenticationType)
        {
            // The string is parsed only if it names a defined value. Anything else, including an
            // unknown name, returns None instead of throwing.
            if (EnumUtility.IsDefined(typeof(ClientAuthenticationType), authenticationType))
            {
                // Parsing ignores case. Whether the check above is also case insensitive depends
                // on EnumUtility.
                return (ClientAuthenticationType)Enum.Parse(typeof(ClientAuthenticationType), authenticationType, true);
            }

            return ClientAuthenticationType.None;
        }
    }
}
