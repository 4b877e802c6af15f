/*
 * Validates a binding group of filter rows. For each FilterViewModel item, an empty text or a text
 * shared by another filter under the same parent sets the parent's ErrorText and fails at once. If
 * nothing fails, the last item's parent has its error cleared and is notified through
 * FilterChanged.
 */
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using VideoOS.Transact.AdminPlugin.Resources;
using VideoOS.Transact.AdminPlugin.UserControls.ViewModels;

namespace VideoOS.Transact.AdminPlugin.UserControls
{
    /// <summary>
    /// Checks each value in a filter group for correct validation
    /// </summary>
    internal class FilterValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            BindingGroup bindingGroup = value as BindingGroup;
            FilterViewModel filter = null;
            if(bindingGroup != null)
            {
                foreach (var v in bindingGroup.Items)
                {
                    filter = v as FilterViewModel;
                    if (filter != null)
                    {
                        if (string.IsNullOrEmpty(filter.FilterText))
                        {
                            filter.Parent.ErrorText = Strings.ParseConfigurationView_ErrorFilterEmpty;
                            return new ValidationResult(false, null);
                        }
                        else if (filter.Parent.Filters.Any(f => (f.GetHashCode() != filter.GetHashCode() && f.FilterText == filter.FilterText)))
                        {
                            filter.Parent.ErrorText = Strings.ParseConfigurationView_ErrorFilterExists;
                            return new ValidationResult(false, null);
                        }
                    }
                }
            }
            // filter holds the cast of the last item in the group, so the error is cleared only
            // when that last item is a FilterViewModel.
            if (filter != null)
            {
                filter.Parent.ErrorText = string.Empty;
                filter.Parent.FilterChanged();
            }
            return ValidationResult.ValidResult;
        }
    }
}
