namespace VideoOS.Reporting.Web.Plugin.Business.Model
{
    /// <summary>
    /// Identity token
    /// </summary>
    public class IdentityTokenInfo
    {
        /// <summary>
        /// The parameterless constructor leaves every field null.
        /// </summary>
        public IdentityTokenInfo()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="identityToken"></param>
        /// <param name="fullUserName"></param>
        /// <param name="sid"></param>
        public IdentityTokenInfo(string identityToken, string fullUserName, string sid)
        {
            IdentityToken = identityToken;
            FullUserName = fullUserName;
            Sid = sid;
        }

        /// <summary>
        /// Identity token
        /// </summary>
        public string IdentityToken { get; set; }

        /// <summary>
        /// Full user name, like domain\username
        /// </summary>
        public string FullUserName { get; set; }

        /// <summary>
        /// Windows security descriptor
        /// </summary>
        public string Sid { get; set; }
    }
}
