namespace VideoOS.Mobile.UI.Interfaces
{
    /// <summary>
    /// Implementations return true only when every validated property is free of errors.
    /// </summary>
    public interface IValidatable
    {
        /// <summary>
        /// Performs validation to all mutator properties
        /// </summary>
        /// <returns>Validation result</returns>
        bool Validate();
    }
}
