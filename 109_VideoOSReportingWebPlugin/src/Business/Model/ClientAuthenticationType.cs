namespace VideoOS.Reporting.Web.Plugin.Business.Model
{
    ///<summary>
    /// The authentication type of a client.
    ///</summary>
    public enum ClientAuthenticationType
    {
        ///<summary>
        /// No authentication.
        ///</summary>
        None = 0,

        ///<summary>
        /// Windows authentication.
        ///</summary>
        Windows = 1,

        ///<summary>
        /// Identity token.
        ///</summary>
        IdentityToken = 2,

        ///<summary>
        /// Authentication using User Name and Password
        ///</summary>
        UserNamePassword = 3,

        ///<summary>
        /// Authentication using certificates
        ///</summary>
        Certificate = 4,
    }
}
