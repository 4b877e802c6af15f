/*
 * Validation data with a delegate that maps a field value to a result.
 */
using System;

namespace VideoOS.Plugins.WebHooks.Utilities
{
    interface IValidationActionData : IValidationData
    {
        Func<string, ValidationResult> Validator { get; }
    }
}
