/*
 * Code-behind for a XAML user control that exposes three dependency properties for its markup to
 * bind to: the items to show, a template for each item's inner content, and an ICommand named
 * CheckedItemsChanged. The class only stores these values; how they are consumed is declared in
 * the XAML loaded by InitializeComponent.
 */
using System.Collections;
using System.Windows;
using System.Windows.Input;

namespace VideoOS.Mobile.UI.Controls.TreeView
{
    /// <summary>
    /// Interaction logic for TreeViewExt.xaml
    /// </summary>
    public partial class TreeViewExt
    {
        public static readonly DependencyProperty InnerContentTemplateProperty = DependencyProperty.Register("InnerContentTemplate", typeof(DataTemplate), typeof(TreeViewExt));
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(TreeViewExt));
        /// <summary>
        /// All three properties are registered without metadata, so each defaults to null until it
        /// is set or bound.
        /// </summary>
        public static DependencyProperty CheckedItemsChangedProperty = DependencyProperty.Register("CheckedItemsChanged", typeof(ICommand), typeof(TreeViewExt));

        public DataTemplate InnerContentTemplate
        {
            get { return (DataTemplate)GetValue(InnerContentTemplateProperty); }
            set { SetValue(InnerContentTemplateProperty, value); }
        }
        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }
        public ICommand CheckedItemsChanged
        {
            get { return (ICommand)GetValue(CheckedItemsChangedProperty); }
            set { SetValue(CheckedItemsChangedProperty, value); }
        }
        public TreeViewExt()
        {
            this.InitializeComponent();
        }
    }
}
