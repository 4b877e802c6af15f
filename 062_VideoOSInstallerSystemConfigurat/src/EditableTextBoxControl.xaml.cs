using System.Windows.Controls;
using System.Windows;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// Control that can change between textbox and editable textbox based on the Editable property
    /// </summary>
    public partial class EditableTextBoxControl : UserControl
    {
        /// <summary>
        /// Dependency Property for <see cref="Editable"/> property.
        /// </summary>
        public static readonly DependencyProperty EditableProperty =
                DependencyProperty.Register(nameof(Editable), typeof(bool), typeof(EditableTextBoxControl));

        /// <summary>
        /// Constructor
        /// </summary>
        public EditableTextBoxControl()
        {
            // All layout comes from the XAML; this class adds only the Editable property and the
            // focus behaviour.
            InitializeComponent();
        }

        /// <summary>
        /// True if the text can be edited
        /// </summary>
        public bool Editable
        {
            get { return (bool)GetValue(EditableProperty); }
            set { SetValue(EditableProperty, value); }
        }

        /// <summary>
        /// When the text box becomes visible, it takes focus and selects its text so typing
        /// replaces the old name.
        /// </summary>
        private void CameraNameTextbox_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Only the change to visible is handled; hiding the box does nothing.
            if (((bool)e.NewValue) == true)
            {
                var tb = (TextBox)sender;
                tb.Focus();
                tb.SelectAll();
            }
        }
    }
}
