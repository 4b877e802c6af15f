/*
 * Works out who the client of the current WCF call is, using the security and request contexts
 * that OperationContext holds for that call. GetClientInfo tries three sources in turn: a name
 * claim on an anonymous security context, then the Windows identity, then the primary identity.
 * Each source gives its own authentication type. If no source yields a name, the result keeps the
 * defaults of ClientSecurityInfo. The accessors and GetSoapAction read the same per-call context,
 * so they return null or default values when called outside a service operation.
 */
namespace VideoOS.IXVOTEC.Services
{
    using System.IdentityModel.Claims;
    using System.IdentityModel.Policy;
	using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.Security.Principal;
    using System;
    using System.Linq;
    using VideoOS.IXVOTEC.Base;
    using VideoOS.IXVOTEC.Services.Business.Definitions.Custom;
	
    /// <summary>
    /// This class provides contextual information about the process and thread information for WCF Service Channel.
    /// </summary>
    public class ServiceOperationUtil
    {
        private static ServiceSecurityContext GetCurrSecurityContext()
        {
            // OperationContext.Current is null when no WCF operation is running on this thread, so
            // this returns null in that case instead of throwing.
            if (OperationContext.Current != null && OperationContext.Current.ServiceSecurityContext != null)
            {
                return OperationContext.Current.ServiceSecurityContext;
            }
            else
            {
                return null;
            }
        }

        private static RequestContext GetCurrRequestContext()
        {
            // Mirrors the security-context helper; GetSoapAction relies on the null result here to
            // detect that no request is being handled.
            if (OperationContext.Current != null && OperationContext.Current.RequestContext != null)
            {
                return OperationContext.Current.RequestContext;
            }
            else
            {
                return null;
            }
        }

        private static string GetFirstNameFromClaimSet(AuthorizationContext auth, ClaimSet csType)
        {
            if (auth != null)
            {
                // Claim sets are checked in order, and the first set holding a name claim with
                // PossessProperty rights decides the result. Later sets are not examined, and null
                // means that no set had a name claim.
                foreach (var singleClaimSet in auth.ClaimSets)
                {
                    var VSMSSystemClaims =
                        from cx in singleClaimSet.FindClaims(@"http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name", Rights.PossessProperty)
                        select cx;

                    if (VSMSSystemClaims.Count() > 0)
                    {
                        // The claim's Resource is typed as object, so ToString turns it into the
                        // user name string.
                        return VSMSSystemClaims.First().Resource.ToString();
                    }
                }
            }
            return null;
        }

        public static ClientSecurityInfo GetClientInfo()
        {
            ClientSecurityInfo csi = new ClientSecurityInfo();

            var securityContext = GetCurrSecurityContext();
            if (securityContext != null)
            {
                // An anonymous security context can still carry a name claim in its authorization
                // context. If it has one, the client is treated as a named user with Custom
                // authentication and no domain; otherwise the defaults remain.
                if (securityContext.IsAnonymous)
                {
                    // Take the user name from the name claim of the authorization context.
                    if (securityContext.AuthorizationContext != null)
                    {
                        string userName = GetFirstNameFromClaimSet(securityContext.AuthorizationContext, ClaimSet.System);
                        if (!string.IsNullOrEmpty(userName))
                        {
                            csi.IsAnonymous = false;
                            csi.UserName = userName;
                            csi.UserDomain = null;
                            csi.AuthenticationType = ClientAuthenticationType.Custom;
                        }
                    }
                }
                else
                {
                    // The Windows identity is checked before the primary identity, so Windows
                    // authentication wins when both are present.
                    if (securityContext.WindowsIdentity != null)
                    {
                        if (!String.IsNullOrEmpty(securityContext.WindowsIdentity.Name))
                        {
                            csi.IsAnonymous = false;

                            string userName, userDomain;
                            IdentityUtil.ExtractUserNameAndDomain(securityContext.WindowsIdentity.Name, out userName, out userDomain);

                            // An extracted user name of exactly ANONYMOUS LOGON marks the client
                            // as anonymous again. The name, the domain and the Windows
                            // authentication type are still filled in.
                            if (userName == "ANONYMOUS LOGON")
                            {
                                csi.IsAnonymous = true;
                            }

                            csi.UserName = userName;
                            csi.UserDomain = userDomain;
                            csi.AuthenticationType = ClientAuthenticationType.Windows;
                        }
                    }
                    else if (securityContext.PrimaryIdentity != null)
                    {
                        // Any named primary identity without a Windows identity is reported as
                        // X509 authentication, and its name is split into user and domain the same
                        // way.
                        if (!string.IsNullOrEmpty(securityContext.PrimaryIdentity.Name))
                        {
                            csi.IsAnonymous = false;

                            string userName, userDomain;
                            IdentityUtil.ExtractUserNameAndDomain(securityContext.PrimaryIdentity.Name, out userName, out userDomain);

                            csi.UserName = userName;
                            csi.UserDomain = userDomain;
                            csi.AuthenticationType = ClientAuthenticationType.X509;
                        }
                    }
                }
            }

            return csi;
        }

        /// <summary>
        /// Returns whether the session is anonymous.
        /// </summary>
        public static bool IsAnonymous
        {
            get { return GetClientInfo().IsAnonymous; }
        }

        public static string GetClientUserName()
        {
            return GetClientInfo().UserName;
        }

        public static string GetClientUserDomain()
        {
            return GetClientInfo().UserDomain;
        }

        public static ClientAuthenticationType GetClientAuthenticationType()
        {
            return GetClientInfo().AuthenticationType;
        }

        public static string GetSoapAction()
        {
            var requestContext = GetCurrRequestContext();

            // Returns null when no request is in progress or the request has no message, so
            // callers must allow for a missing action.
            if (requestContext != null && requestContext.RequestMessage != null)
            {
                return requestContext.RequestMessage.Headers.Action;
            }

            return null;
        }
    }
}
