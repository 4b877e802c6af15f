/*
 * Validates a configuration form's item properties field by field and reports the first failure.
 * UserControlValidator.Validate passes the item's properties, the rules and a confirmation
 * callback to a field validator such as FieldValidator.Validate. It then focuses the failing field
 * and either shows or throws that rule's error message. ConfirmationDialog and ErrorDialog provide
 * message boxes that fit the confirmator and displayer parameters.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VideoOS.Platform;
using VideoOS.Plugins.WebHooks.Localization.Resources;

namespace VideoOS.Plugins.WebHooks.Utilities
{
    /// <summary>
    /// One rule: the property key to check, the message used on failure or as the confirmation
    /// question, whether failure is reported by throwing, and the check itself.
    /// </summary>
    internal class ValidationActionData : IValidationActionData
    {
        public string FiledName { get; set; }
        public string ErrorMessage { get; set; }
        public bool BuiltInDialog { get; set; }
        public Func<string, ValidationResult> Validator { get; set; }
    }

    internal class FieldValidator
    {
        /// <summary>
        /// Go over validationActions. Find a field for the validationAction in a dictionary. If a validator have a critical fail- break and return a result.
        /// </summary>
        public static (ValidationResult, IValidationData) Validate(IReadOnlyDictionary<string, string> fields,
            IEnumerable<IValidationActionData> validationActions,
            Func<string, ValidationResult> confirmator)
        {
            ValidationResult result = ValidationResult.Ok;
            IValidationData failedValidationAction = null;
            foreach (var validationAction in validationActions)
            {
                // Set before the check, so the returned action is the last one examined: the
                // failing rule on a break, the final rule when all pass, or null when there are no
                // rules.
                failedValidationAction = validationAction;
                var fieldValue = string.Empty;
                // A rule whose field is missing from the dictionary is skipped, not failed.
                if (fields.TryGetValue(validationAction.FiledName, out fieldValue))
                {
                    result = validationAction.Validator.Invoke(fieldValue);
                    if (result == ValidationResult.ConfirmationNeeded)
                    {
                        // The user's answer replaces ConfirmationNeeded, with the rule's
                        // ErrorMessage as the question. With ConfirmationDialog, Yes gives Ok and
                        // No gives ConfirmationFailed.
                        result = confirmator.Invoke(validationAction.ErrorMessage);
                    }

                    // Any non-Ok result stops the loop, so later rules never run.
                    if (result != ValidationResult.Ok)
                    {
                        break;
                    }
                }
            }

            return (result, failedValidationAction);
        }
    }

    internal class UserControlValidator
    {
        /// <summary>
        /// Validate a UserControl for a list of validationActions through FieldValidator and a passed confirmator-displayer.
        /// </summary>
        public static ValidationResult Validate(IUserControl userControl,
            Item currentItem,
            IEnumerable<ValidationActionData> validationActions,
            Func<IReadOnlyDictionary<string, string>, IEnumerable<IValidationActionData>, Func<string, ValidationResult>, (ValidationResult result, IValidationData dataAction)> fieldValidator,
            Func<string, ValidationResult> confirmator,
            Action<string> errorMessageDisplayer)
        {
            // The item's properties serve as the field values, keyed by property name.
            var (result, dataAction) = fieldValidator.Invoke(currentItem.Properties, validationActions, confirmator);
            if (result != ValidationResult.Ok)
            {
                // Any non-Ok result focuses the offending field, a declined confirmation included.
                userControl.FocusField(dataAction.FiledName);
            }

            // Only Failed reports an error; a declined confirmation returns ConfirmationFailed
            // without a message.
            if (result == ValidationResult.Failed)
            {
                if (!dataAction.BuiltInDialog)
                {
                    errorMessageDisplayer.Invoke(dataAction.ErrorMessage);
                }
                else
                {
                    // BuiltInDialog rules throw instead, which leaves showing the message to
                    // whoever catches ValidateAndSaveDRARIVELException.
                    throw new ValidateAndSaveDRARIVELException(dataAction.ErrorMessage);
                }
                
            }

            return result;
        }

        /// <summary>
        /// Uses a null caption. It returns Ok for Yes and ConfirmationFailed for No, the pair of
        /// results FieldValidator handles after a confirmation.
        /// </summary>
        public static ValidationResult ConfirmationDialog(string text)
        {
            return MessageBox.Show(text, null, MessageBoxButtons.YesNo) == DialogResult.Yes
                ? ValidationResult.Ok
                : ValidationResult.ConfirmationFailed;
        }

        /// <summary>
        /// Shows the text with the localized validation title and an error icon, and fits the
        /// errorMessageDisplayer parameter.
        /// </summary>
        public static void ErrorDialog(string text)
        {
            MessageBox.Show(text, Strings.MC_ValidationDialogTitle, MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        }
    }
}
