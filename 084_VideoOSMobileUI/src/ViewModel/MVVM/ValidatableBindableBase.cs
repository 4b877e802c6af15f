using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Microsoft.Practices.Prism.Mvvm;
using VideoOS.Mobile.UI.Interfaces;

namespace VideoOS.Mobile.UI.ViewModel.MVVM
{
    /// <summary>
    /// Provides validation support for BindableBase consumers
    /// Aim: Simplify validation support
    /// </summary>
    public class ValidatableBindableBase : BindableBase, IDataErrorInfo, IValidatable
    {
        /// <summary>
        /// Maps property name to its last error, or null when valid. Entries appear only after a
        /// property is validated, so an empty dictionary counts as all valid.
        /// </summary>
        private readonly Dictionary<string, string> _validationErrors = new Dictionary<string, string>();

        /// <summary>
        /// True only during Validate(), so WPF's ordinary indexer queries report no error until
        /// validation is explicitly requested.
        /// </summary>
        private bool _validate;

        /// <summary>
        ///     Gets error message if objects property is not valid
        /// </summary>
        /// <param name="columnName">Property name</param>
        /// <returns>Error description</returns>
        public string this[string columnName]
        {
            // Each call overwrites the cached entry, so a property that becomes valid again is
            // stored as null rather than removed.
            get
            {
                string validationResult = null;

                // Property shouldn't be validated at all?
                if (!_validate) return null;

                // Perform actual validation
                validationResult = ValidateProperty(columnName);

                // Save the error if there was one so it would be accessible from both the Error and
                // AreAllPropertiesValid properties. This dictionary serves as cache as well.
                _validationErrors[columnName] = validationResult;

                // Null means valid; WPF treats any non-null string as an error for the bound
                // property.
                return validationResult;
            }
        }

        /// <summary>
        ///     Gets summarized validation errors message if there were any
        /// </summary>
        public string Error
        {
            // Returns only the first non-null error, not a combined message; order follows the
            // dictionary's enumeration.
            get
            {
                // No errors
                if (AreAllPropertiesValid) return null;

                return _validationErrors.Values.FirstOrDefault(error => error != null);
            }
        }

        /// <summary>
        ///     Performs validation to all mutator properties
        /// </summary>
        /// <returns>Validation result</returns>
        public virtual bool Validate()
        {
            // All properties should be validated forcibly disregard their _validate flag
            _validate = true;

            //---------------------------------------------------
            // Such thing is needed to perform validation of
            // properties which were not known to the WPF binding
            // infrastructure at the time of the original validation
            // request. By setting it here to string.Empty will cause
            // WPF, for instance, to get indexer property value within
            // the attached object and cause an actual validation.
            //--------------------------------------------------
            OnPropertyChanged(string.Empty);

            // Reset after the synchronous PropertyChanged round so later binding queries stop
            // validating and return null.
            _validate = false;

            // Reflects only properties whose indexer was queried during the notification; unbound
            // properties never enter the cache.
            return AreAllPropertiesValid;
        }

        /// <summary>
        ///     This method should implement object's actual validation logic
        /// </summary>
        /// <param name="columnName">Property name which should be validated.</param>
        /// <returns>Error description</returns>
        protected virtual string ValidateProperty(string columnName)
        {
            // Default treats every property as valid; derived classes override to return a
            // message.
            return null;
        }

        /// <summary>
        /// Gets a value indicating whether validation was successful or not
        /// </summary>
        public virtual bool AreAllPropertiesValid => _validationErrors.All(error => error.Value == null);
    }
}
