/*
 * A lookless content control whose template supplies a GroupBox named MainGroupBox and a
 * ContentPresenter named LayoutPresenter. OnApplyTemplate caches both parts, then pushes the
 * current border brush and expansion state onto them. Later changes to IsExpanded or
 * GroupBoxBorderBrush reach the parts through static property-changed callbacks. Until the
 * template is applied, or if a part is missing or of another type, those updates are skipped, and
 * they take effect only on the next template application.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace VideoOS.Mobile.UI.Controls.GroupBoxExpander
{
    public class GroupBoxExpanderControl : ContentControl
    {
        public static readonly DependencyProperty HeaderTextProperty = DependencyProperty.Register("HeaderText", typeof(string), typeof(GroupBoxExpanderControl), new PropertyMetadata(null));
        public static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register("IsExpanded", typeof(bool), typeof(GroupBoxExpanderControl),
            new PropertyMetadata(false, OnIsExpandedChanged));
        public static readonly DependencyProperty GroupBoxBorderBrushProperty = DependencyProperty.Register("GroupBoxBorderBrush", typeof(Brush), typeof(GroupBoxExpanderControl),
            new PropertyMetadata(null, OnBrushChanged));

        private ContentPresenter _presenter;
        private GroupBox _mainGroupBox;

        static GroupBoxExpanderControl()
        {
            // Points the default style lookup at this type, so the theme style that supplies the
            // named template parts is used instead of the plain ContentControl style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GroupBoxExpanderControl), new FrameworkPropertyMetadata(typeof(GroupBoxExpanderControl)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _presenter = GetTemplateChild("LayoutPresenter") as ContentPresenter;
            _mainGroupBox = GetTemplateChild("MainGroupBox") as GroupBox;

            // Apply default brush immediately after template is applied
            ApplyBrush(GroupBoxBorderBrush);

            // IsExpanded defaults to false, so a freshly templated control starts with its
            // presenter collapsed and its content hidden until it is expanded.
            UpdateContentVisibility();
        }

        public string HeaderText
        {
            get => (string)GetValue(HeaderTextProperty);
            set => SetValue(HeaderTextProperty, value);
        }

        public bool IsExpanded
        {
            get => (bool)GetValue(IsExpandedProperty);
            set => SetValue(IsExpandedProperty, value);
        }

        public Brush GroupBoxBorderBrush
        {
            get => (Brush)GetValue(GroupBoxBorderBrushProperty);
            set => SetValue(GroupBoxBorderBrushProperty, value);
        }

        private static void OnIsExpandedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is GroupBoxExpanderControl ctrl)
            {
                ctrl.UpdateContentVisibility();
            }
        }


        private void UpdateContentVisibility()
        {
            if (_presenter != null)
            {
                _presenter.Visibility = IsExpanded ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        private static void OnBrushChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is GroupBoxExpanderControl ctrl)
            {
                ctrl.ApplyBrush(e.NewValue as Brush); // Apply the new brush value
            }
        }
        private void ApplyBrush(Brush brush)
        {
            // A null brush is ignored rather than applied, so clearing GroupBoxBorderBrush leaves
            // the last applied brush on the group box.
            if (_mainGroupBox == null || brush == null) return;

            _mainGroupBox.BorderBrush = brush;
        }
    }
}
