/*
 * Builds a form of labelled input rows in mainGrid from connector property definitions, filling
 * each row from the supplied values or the definition's default. Init resets all state and calls
 * CreateGrid, which sends each definition at runtime to the AddRow overload for its type. Each
 * overload creates a control, hooks its change event to raise ContentChanged, and registers an
 * extractor closure over that control; all but boolean rows also register a validator. Validate
 * runs the validators in row order and returns the first failure. ExtractConnectorProperties runs
 * the extractors, which throw for an invalid row, so callers should validate first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using JetBrains.Annotations;

namespace VideoOS.Transact.AdminPlugin.UserControls
{
    using System.Diagnostics.CodeAnalysis;

    using VideoOS.Platform.Transact.Connector.Property;
    using VideoOS.Transact.AdminPlugin.Resources;

    /// <summary>
    /// Interaction logic for ConnectorProperties.xaml
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Result of using higher-order functions")]
    public partial class ConnectorProperties : UserControl
    {
        /// <summary>
        /// Copy of the definitions in the order given; this order sets the row order and the order
        /// of both closure lists.
        /// </summary>
        private IList<ConnectorPropertyDefinition> _definitions;
        /// <summary>
        /// Existing values keyed by property Key and read only by GetInitialValue when rows are
        /// built.
        /// </summary>
        private Dictionary<string, ConnectorProperty> _values;

        /// <summary>
        /// One entry per row except boolean rows, added in row order, so Validate reports the
        /// topmost invalid row.
        /// </summary>
        private readonly IList<Func<ValidationResult>> _validators = new List<Func<ValidationResult>>();
        /// <summary>
        /// One entry per row of every type, in row order; each closure reads its control's value
        /// when it runs, not when it is added.
        /// </summary>
        private readonly IList<Func<ConnectorProperty>> _extractors = new List<Func<ConnectorProperty>>();

        /// <summary>
        /// Raised with no arguments after any control's value changes, so subscribers must query
        /// Validate or ExtractConnectorProperties for the new state.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
        [SuppressMessage("Microsoft.Design", "CA1009:DeclareEventHandlersCorrectly")]
        [NotNull]
        public event Action ContentChanged;

        public ConnectorProperties()
        {
            InitializeComponent();
        }

        public void Init(
            [NotNull] IEnumerable<ConnectorPropertyDefinition> definitions,
            [NotNull] IEnumerable<ConnectorProperty> propertyValues)
        {
            // Only definitions gets an explicit check; a null propertyValues makes ToDictionary
            // throw ArgumentNullException on the next line.
            if (definitions == null) throw new ArgumentNullException(nameof(definitions));
            _definitions = definitions.ToList();
            // Duplicate keys make ToDictionary throw ArgumentException here, after _definitions
            // has been replaced but before the old rows and closures are cleared.
            _values = propertyValues.ToDictionary(value => value.Key);

            // Init can run repeatedly, and without clearing these lists, closures over controls
            // from the previous grid would still be validated and extracted.
            _validators.Clear();
            _extractors.Clear();

            // Row definitions must also be cleared because CreateRowAndLabel takes the next row
            // index from RowDefinitions.Count, which must restart at 0.
            mainGrid.RowDefinitions.Clear();
            mainGrid.Children.Clear();

            CreateGrid();
        }

        [NotNull]
        public ValidationResult Validate()
        {
            // Stops at the first failure, so only one message is reported even when several rows
            // are invalid.
            foreach (Func<ValidationResult> validator in _validators)
            {
                ValidationResult result = validator();
                if (!result.IsValid)
                    return result;
            }

            return ValidationResult.ValidResult;
        }

        [NotNull]
        public IEnumerable<ConnectorProperty> ExtractConnectorProperties()
        {
            // Select is deferred, so the extractors run only when the result is enumerated, and
            // again on every enumeration, reading the controls at that moment; an invalid row
            // throws InvalidOperationException during enumeration, not during this call.
            return _extractors.Select(ext => ext());
        }

        private void CreateGrid()
        {
            // The dynamic cast picks the AddRow overload from the definition's runtime type; a
            // definition type with no matching overload fails at runtime with a binder exception.
            foreach (ConnectorPropertyDefinition definition in _definitions)
                AddRow(definition as dynamic);
        }

        private void AddRow([NotNull] ConnectorStringPropertyDefinition definition)
        {
            string initial = GetInitialValue(definition);

            var textBox = new TextBox
            {
                Height = 22,
                Text = initial,
                MaxLength = definition.MaxLength,
                VerticalContentAlignment = VerticalAlignment.Center,
            };

            // The handler is attached after Text is set in the initializer, so filling in the
            // initial value does not raise ContentChanged.
            textBox.TextChanged += TextBoxOnTextChanged;

            // The closures capture this definition and text box, so later validation reads the
            // live text rather than the initial value.
            _validators.Add(() => ValidateStringProperty(definition, textBox));
            _extractors.Add(() => ExtractStringProperty(definition, textBox));

            AddUiElement(definition, textBox);
        }

        private void TextBoxOnTextChanged(object sender, TextChangedEventArgs textChangedEventArgs)
        {
            OnContentChanged();
        }

        [NotNull]
        private static ConnectorStringProperty ExtractStringProperty(
            [NotNull] ConnectorStringPropertyDefinition definition,
            [NotNull] TextBox textBox)
        {
            // Validation is repeated so that extraction can never return a value that Validate
            // would reject.
            if (!ValidateStringProperty(definition, textBox).IsValid)
                throw new InvalidOperationException(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        Strings.ConnectorProperties_InvalidProperty,
                        definition.DisplayName));

            return new ConnectorStringProperty(definition.Key, textBox.Text);
        }

        [NotNull]
        private static ValidationResult ValidateStringProperty(
            [NotNull] ConnectorStringPropertyDefinition definition,
            [NotNull] TextBox textBox)
        {
            // Only the lower length bound is checked here; for example, with MinLength 3 the text
            // "ab" fails and "abc" passes.
            if (textBox.Text.Length < definition.MinLength)
                return new ValidationResult(
                    false,
                    string.Format(
                        CultureInfo.CurrentCulture,
                        Strings.ConnectorProperties_StringPropertyTooShort,
                        definition.DisplayName,
                        definition.MinLength));

            return ValidationResult.ValidResult;
        }

        private void AddRow([NotNull] ConnectorIntegerPropertyDefinition definition)
        {
            int initial = GetInitialValue(definition);

            var textBox = new TextBox
            {
                Height = 22,
                Text = initial.ToString(NumberFormatInfo.CurrentInfo),
                MaxLength = 11, // max chars in MinInt
                VerticalContentAlignment = VerticalAlignment.Center,
            };

            textBox.TextChanged += TextBoxOnTextChanged;

            // Same pattern as string rows: the closures read the text box's current text and parse
            // it each time they run.
            _validators.Add(() => ValidateIntegerProperty(definition, textBox));
            _extractors.Add(() => ExtractIntegerProperty(definition, textBox));

            AddUiElement(definition, textBox);
        }

        [NotNull]
        private static ConnectorIntegerProperty ExtractIntegerProperty(
            [NotNull] ConnectorIntegerPropertyDefinition definition,
            [NotNull] TextBox textBox)
        {
            if (!ValidateIntegerProperty(definition, textBox).IsValid)
                throw new InvalidOperationException(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        Strings.ConnectorProperties_InvalidProperty,
                        definition.DisplayName));

            // CultureInfo.CurrentCulture is the current thread's culture, the same one used by the
            // validation above, so this Parse cannot fail once validation has passed.
            return new ConnectorIntegerProperty(
                definition.Key,
                int.Parse(textBox.Text, NumberStyles.Integer, CultureInfo.CurrentCulture));
        }

        [NotNull]
        private static ValidationResult ValidateIntegerProperty(
            [NotNull] ConnectorIntegerPropertyDefinition definition,
            [NotNull] TextBox textBox)
        {
            // TryParse fails on empty text, non-numeric text, or a value outside the int range
            // such as "2147483648", and each of these is reported as not a number rather than as
            // too large. NumberStyles.Integer allows surrounding whitespace and a leading sign.
            if (!int.TryParse(textBox.Text, NumberStyles.Integer, Thread.CurrentThread.CurrentCulture, out int value))
                return new ValidationResult(
                    false,
                    string.Format(
                        CultureInfo.CurrentCulture,
                        Strings.ConnectorProperties_NotANumber,
                        definition.DisplayName));

            // Both bounds are inclusive: with MinValue 1 and MaxValue 10, "0" is too small, "10"
            // is valid and "11" is too large.
            if (value < definition.MinValue)
                return new ValidationResult(
                    false,
                    string.Format(
                        CultureInfo.CurrentCulture,
                        Strings.ConnectorProperties_NumberTooSmall,
                        definition.DisplayName,
                        definition.MinValue));

            if (value > definition.MaxValue)
                return new ValidationResult(
                    false,
                    string.Format(
                        CultureInfo.CurrentCulture,
                        Strings.ConnectorProperties_NumberTooLarge,
                        definition.DisplayName,
                        definition.MaxValue));

            return ValidationResult.ValidResult;
        }

        private void AddRow([NotNull] ConnectorPasswordPropertyDefinition definition)
        {
            string initial = GetInitialValue(definition);

            var passwordBox = new PasswordBox
            {
                Height = 22,
                Password = initial,
                MaxLength = definition.MaxLength,
                VerticalContentAlignment = VerticalAlignment.Center,
            };

            // Subscribed after Password is set, so the initial value does not raise
            // ContentChanged.
            passwordBox.PasswordChanged += PasswordBoxOnPasswordChanged;

            _validators.Add(() => ValidatePasswordProperty(definition, passwordBox));
            _extractors.Add(() => ExtractPasswordProperty(definition, passwordBox));

            AddUiElement(definition, passwordBox);
        }

        private void PasswordBoxOnPasswordChanged(object sender, RoutedEventArgs routedEventArgs)
        {
            OnContentChanged();
        }

        [NotNull]
        private static ConnectorPasswordProperty ExtractPasswordProperty(
            [NotNull] ConnectorPasswordPropertyDefinition definition,
            [NotNull] PasswordBox passwordBox)
        {
            if (!ValidatePasswordProperty(definition, passwordBox).IsValid)
                throw new InvalidOperationException(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        Strings.ConnectorProperties_InvalidProperty,
                        definition.DisplayName));

            return new ConnectorPasswordProperty(definition.Key, passwordBox.Password);
        }

        [NotNull]
        private static ValidationResult ValidatePasswordProperty(
            [NotNull] ConnectorPasswordPropertyDefinition definition,
            [NotNull] PasswordBox passwordBox)
        {
            // Same minimum-length rule as string rows, and it reuses the same message resource.
            if (passwordBox.Password.Length < definition.MinLength)
                return new ValidationResult(
                    false,
                    string.Format(
                        CultureInfo.CurrentCulture,
                        Strings.ConnectorProperties_StringPropertyTooShort,
                        definition.DisplayName,
                        definition.MinLength));

            return ValidationResult.ValidResult;
        }

        private void AddRow([NotNull] ConnectorBooleanPropertyDefinition definition)
        {
            bool initial = GetInitialValue(definition);

            var checkBox = new CheckBox
            {
                Height = 22,
                IsChecked = initial,
                VerticalContentAlignment = VerticalAlignment.Center,
            };

            // Both events are needed because a check and an uncheck each raise only one of them.
            checkBox.Checked += CheckBoxOnChanged;
            checkBox.Unchecked += CheckBoxOnChanged;

            // No validator is registered for a checkbox, so Validate never rejects a boolean row;
            // only the extractor checks its state.
            _extractors.Add(() => ExtractBooleanProperty(definition, checkBox));

            AddUiElement(definition, checkBox);
        }

        private void CheckBoxOnChanged(object sender, RoutedEventArgs routedEventArgs)
        {
            OnContentChanged();
        }

        [NotNull]
        private static ConnectorProperty ExtractBooleanProperty(
            [NotNull] ConnectorBooleanPropertyDefinition definition,
            [NotNull] CheckBox checkBox)
        {
            // IsChecked is null only in the indeterminate state; the initializer sets it from a
            // bool, so it starts with a value.
            if (!checkBox.IsChecked.HasValue)
                throw new InvalidOperationException(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        Strings.ConnectorProperties_InvalidProperty,
                        definition.DisplayName));

            return new ConnectorBooleanProperty(definition.Key, checkBox.IsChecked.Value);
        }

        private void AddRow([NotNull] ConnectorOptionsPropertyDefinition definition)
        {
            // Each item shows the option's DisplayName and carries its Key in Tag, in the same
            // order as ValueOptions.
            List<ComboBoxItem> valueOptions = definition.ValueOptions
                .Select(value => new ComboBoxItem
                {
                    Content = value.DisplayName,
                    Tag = value.Key,
                })
                .ToList();

            var comboBox = new ComboBox
            {
                Height = 22,
                ItemsSource = valueOptions,
                VerticalContentAlignment = VerticalAlignment.Center,
                MaxWidth = 300,
            };

            string initial = GetInitialValue(definition);
            // With no stored value and a null default, nothing is selected, SelectedIndex stays
            // -1, and the row fails validation until the user picks an option.
            if (initial != null)
            {
                ComboBoxItem matchingValue =
                    valueOptions.FirstOrDefault(item => item.Tag.Equals(initial));
                if (matchingValue != null)
                {
                    matchingValue.IsSelected = true;
                    // Done before SelectionChanged is subscribed, so preselection does not raise
                    // ContentChanged.
                    comboBox.SelectedItem = matchingValue;
                }
            }

            comboBox.SelectionChanged += ComboBoxOnSelectionChanged;

            _validators.Add(() => ValidateOptionProperty(definition, comboBox));
            _extractors.Add(() => ExtractOptionProperty(definition, comboBox));

            AddUiElement(definition, comboBox);
        }

        private void ComboBoxOnSelectionChanged(object sender, SelectionChangedEventArgs selectionChangedEventArgs)
        {
            OnContentChanged();
        }

        [NotNull]
        private static ConnectorOptionProperty ExtractOptionProperty(
            [NotNull] ConnectorOptionsPropertyDefinition definition,
            [NotNull] ComboBox comboBox)
        {
            if (!ValidateOptionProperty(definition, comboBox).IsValid)
                throw new InvalidOperationException(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        Strings.ConnectorProperties_InvalidProperty,
                        definition.DisplayName));

            // The selected index maps back into ValueOptions because the items were built from it
            // in the same order; for example, index 2 yields the third option's Key.
            return new ConnectorOptionProperty(
                definition.Key,
                definition.ValueOptions.ElementAt(comboBox.SelectedIndex).Key);
        }

        [NotNull]
        private static ValidationResult ValidateOptionProperty(
            [NotNull] ConnectorOptionsPropertyDefinition definition,
            [NotNull] ComboBox comboBox)
        {
            // SelectedIndex is -1 when no item is selected.
            if (comboBox.SelectedIndex == -1)
                return new ValidationResult(
                    false,
                    string.Format(
                        CultureInfo.CurrentCulture,
                        Strings.ConnectorProperties_OptionNotSelected,
                        definition.DisplayName));

            return ValidationResult.ValidResult;
        }

        private void AddUiElement(
            [NotNull] ConnectorPropertyDefinition definition,
            [NotNull] UIElement elem)
        {
            // Each definition uses two grid rows, its content row and a spacer after it; for
            // example, the third definition gets row 4 and spacer row 5.
            int row = CreateRowAndLabel(definition);

            Grid.SetRow(elem, row);
            // The control goes in column 2 and its label in column 0 of the same row.
            Grid.SetColumn(elem, 2);

            mainGrid.Children.Add(elem);

            AddSpacerRow();
        }

        private int CreateRowAndLabel([NotNull] ConnectorPropertyDefinition definition)
        {
            var row = new RowDefinition
            {
                Height = GridLength.Auto,
            };

            // The index of the row about to be added equals the current count, so it is read
            // before Add.
            int rowPos = mainGrid.RowDefinitions.Count;

            mainGrid.RowDefinitions.Add(row);

            var text = new TextBlock
            {
                VerticalAlignment = VerticalAlignment.Center,
                ToolTip = definition.ToolTip,
                Text = definition.DisplayName + ":"
            };

            Grid.SetRow(text, rowPos);
            Grid.SetColumn(text, 0);

            mainGrid.Children.Add(text);

            return rowPos;
        }

        private void AddSpacerRow()
        {
            // Fixed 5-unit gap row that follows every property row.
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(5) });
        }

        /// <summary>
        /// Returns the stored value only if its key exists and its runtime type matches T; a stored
        /// property of another type, such as a string under an integer definition's key, is ignored
        /// and the definition's default is used.
        /// </summary>
        private T GetInitialValue<T>([NotNull] ConnectorPropertyDefinition<T> definition)
        {
            if (_values.TryGetValue(definition.Key, out ConnectorProperty existing) &&
                existing is ConnectorProperty<T> existingT)
            {
                return existingT.Value;
            }

            return definition.DefaultValue;
        }

        private void OnContentChanged()
        {
            // Copying the delegate to a local first means an unsubscribe between the null check
            // and the call cannot cause a NullReferenceException.
            Action changed = ContentChanged;
            changed?.Invoke();
        }
    }
}
