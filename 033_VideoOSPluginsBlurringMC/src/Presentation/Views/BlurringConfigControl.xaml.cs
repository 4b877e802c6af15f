/*
 * Code-behind for the blurring configuration view, holding a text-input filter for numeric fields.
 */
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;

namespace VideoOS.Plugins.Blurring.MC.Presentation.Views
{
    /// <summary>
    /// Interaction logic for BlurringConfigControl.xaml
    /// </summary>
    public partial class BlurringConfigControl
    {
        public BlurringConfigControl()
        {
            InitializeComponent();
        }

        #region Event Handler

        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            var regex = new Regex("[^0-9]+"); //only numbers are allowed
            // Marking the event handled drops the typed text, so "5" is accepted while "5a" or "-"
            // is rejected.
            e.Handled = regex.IsMatch(e.Text);
        }
        #endregion
    }
}
