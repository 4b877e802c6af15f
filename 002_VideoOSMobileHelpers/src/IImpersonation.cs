namespace VideoOS.Mobile.Helpers
{
    /// <summary> Interface for impersonation. </summary>
    public interface IImpersonation
    {
        /// <summary>
        /// Use during SetAccessRights to temporarily do operations in the context of the user that the service is running under. 
        /// This makes more operations work as expected, e.g. SharePoint operations.
        /// </summary>
        void Impersonate();

        /// <summary>
        /// End of impersonation. Reverts back to normal.
        /// </summary>
        void Revert();
    }
}
