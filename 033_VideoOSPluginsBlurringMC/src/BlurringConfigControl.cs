/*
 * Hosts the blurring configuration UI and keeps a numeric text box to digits only.
 */
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Input;

namespace VideoOS.Plugins.Blurring.MC
{
  public partial class BlurringConfigControl : UserControl
  {
    public BlurringConfigControl()
    {
      InitializeComponent();
    }

    private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
    {
      var regex = new Regex("[^0-9]+");
      // Marking input handled when any non-digit appears stops that text from being entered.
      e.Handled = regex.IsMatch(e.Text);
    }
  }
}
