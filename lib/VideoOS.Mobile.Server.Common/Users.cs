namespace VideoOS.Mobile.Users
{
    /// <summary> A user name and password given by a client. </summary>
    public interface ICredentials
    {
        string User { get; }
        string Password { get; }
    }
}
