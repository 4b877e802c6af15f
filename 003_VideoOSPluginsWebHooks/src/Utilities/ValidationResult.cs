/*
 * Outcomes of validation, including cases where confirmation was needed or declined.
 */
namespace VideoOS.Plugins.WebHooks.Utilities
{
    enum ValidationResult
    {
        Ok,
        Failed,
        ConfirmationNeeded,
        ConfirmationFailed,
    }
}
