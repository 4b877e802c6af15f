/*
 * Checks a webhook item's name before it is saved: the name must not be blank, and it must not
 * match the name of any other configured item once both are trimmed and case is ignored. Each rule
 * is a ValidationActionData that pairs the field "Name" and an error text with a Validator
 * delegate. Validate builds both rules and passes them, with the field checker and dialog
 * callbacks, to UserControlValidator.Validate. The current item is removed from the list before
 * the duplicate rule is built, so an item never clashes with its own saved name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using VideoOS.Plugins.WebHooks.Localization.Resources;
using VideoOS.Plugins.WebHooks.Utilities;

using VideoOS.Platform;

namespace VideoOS.Plugins.WebHooks.Admin
{
    static class AdminUserControlValidator
    {
       
        /// <summary>
        /// Rules are listed empty-name first, then duplicate-name, and the result from
        /// UserControlValidator is returned as it is.
        /// </summary>
        public static ValidationResult Validate(WebHooksPluginUserControl pluginUserControl, Item currentItem, List<Item> allItems)
        {
            //Add collections of validators
            var validationActionDataCollection = new[]
            {
                ValidationEmptyName(),
                ValidationDuplicatedName(currentItem, allItems),
            };

            //Call Validator
            return UserControlValidator.Validate(pluginUserControl, currentItem, validationActionDataCollection, FieldValidator.Validate, UserControlValidator.ConfirmationDialog, UserControlValidator.ErrorDialog);
        }

        public static ValidationActionData ValidationEmptyName()
        {
            return new ValidationActionData
            {
                FiledName = "Name",
                ErrorMessage = Strings.MC_ErrorMessageEmptyName,
                BuiltInDialog = false,//Can be false if you dont need a dialog to showed when validation is failed
                Validator = delegate (
                    string name)
                {
                    return string.IsNullOrWhiteSpace(name) ? ValidationResult.Failed : ValidationResult.Ok;
                },
            };
        }

        internal static List<Item> RemoveCurrent(this List<Item> allItems, Item currentItem)
        {
            // Matches by ObjectId rather than by reference and changes the list passed in; if
            // nothing matches, Find gives null and Remove leaves the list as it was.
            allItems.Remove(allItems.Find(item => item.FQID.ObjectId == currentItem.FQID.ObjectId));

            return allItems;
        }

        public static ValidationActionData ValidationDuplicatedName(Item currentItem, List<Item> allItems)
        {
            // The names are read only when the Validator runs, after the current item has already
            // been removed.
            return ValidationDuplicatedName(allItems
                .RemoveCurrent(currentItem)
                .Select(item => item.Name));
        }

        public static ValidationActionData ValidationDuplicatedName(IEnumerable<string> allOtherNames)
        {
            return new ValidationActionData
            {
                FiledName = "Name",
                ErrorMessage = Strings.MC_ErrorMessageDublicateItemName,
                BuiltInDialog = false,
                Validator = delegate (string name)
                {

                    // For example, an existing item named " Door Alarm " makes the name "door
                    // alarm" fail.
                    if (allOtherNames.ToList().Exists(otherName => String.Equals(otherName.Trim(), name.Trim(), StringComparison.OrdinalIgnoreCase)))
                    {
                        return ValidationResult.Failed;
                    }

                    return ValidationResult.Ok;
                },
            };
        }
    }
}
