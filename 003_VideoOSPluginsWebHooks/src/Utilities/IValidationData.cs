/*
 * Field name, error text and dialog flag shared by validation rules.
 */
namespace VideoOS.Plugins.WebHooks.Utilities
{
    interface IValidationData
    {
        string FiledName { get; }
        string ErrorMessage { get; }
        bool BuiltInDialog { get; }
    }
}
