using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Data;
using VideoOS.Transact.AdminPlugin.UserControls.ViewModels;

namespace VideoOS.Transact.AdminPlugin.UserControls
{
    /// <summary>
    /// Converts between FilterViewModel and an object.
    /// </summary>
    /// <remarks>
    /// <para>This class exists for the reason that the GridView.SelectedItem binding expects an "object" to be bound to a <see cref="FilterViewModel"/>.</para>
    /// <para>This class is used when the users selects a filter in the list. It uses the selected FilterViewModel object as its binding source so 
    /// that other controls can bind to the chosen filter's property values.</para>
    /// <para>Using a converter for the task of reverse-casting an object to a FilterViewModel means that we do not need add any closely coupled code around our UI controls.</para>
    /// </remarks>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class SelectedFilterViewModelConverter : IValueConverter
    {
        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value. If the method returns null, the valid null value is used.A return value of <see cref="T:System.Windows.DependencyProperty"/>.<see cref="F:System.Windows.DependencyProperty.UnsetValue"/> indicates that the converter did not produce a value, and that the binding will use the <see cref="P:System.Windows.Data.BindingBase.FallbackValue"/> if it is available, or else will use the default value.A return value of <see cref="T:System.Windows.Data.Binding"/>.<see cref="F:System.Windows.Data.Binding.DoNothing"/> indicates that the binding does not transfer the value or use the <see cref="P:System.Windows.Data.BindingBase.FallbackValue"/> or the default value.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The source value passes through unchanged; only the back direction filters by type.
            return value;
        }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value. If the method returns null, the valid null value is used.A return value of <see cref="T:System.Windows.DependencyProperty"/>.<see cref="F:System.Windows.DependencyProperty.UnsetValue"/> indicates that the converter did not produce a value, and that the binding will use the <see cref="P:System.Windows.Data.BindingBase.FallbackValue"/> if it is available, or else will use the default value.A return value of <see cref="T:System.Windows.Data.Binding"/>.<see cref="F:System.Windows.Data.Binding.DoNothing"/> indicates that the binding does not transfer the value or use the <see cref="P:System.Windows.Data.BindingBase.FallbackValue"/> or the default value.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Test whether we can cast this object to a FilterViewModel instance or not.
            if (value is FilterViewModel)
            {
                // Only a FilterViewModel reaches the source; anything else, including a
                // placeholder row object from the grid, becomes null so the bound property is
                // never set to a foreign type.
                return value;
            }
            
            // Since we don't recognize the value and cannot convert it, use a valid null value.
            return null;
        }
    }
}
