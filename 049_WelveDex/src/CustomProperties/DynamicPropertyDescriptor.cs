/*
 * Exposes one entry of a PropertiesCollector to the component model as a property, so a property
 * grid can show and edit it. Reads and writes go through the collector's string indexer under the
 * descriptor's Name. The caption, category, read-only flag and order come from a
 * PropertyAttributes object, and so does the editor choice. GetEditor picks an editor by the
 * ControlType string and sets up numeric and list editors from the JSON custom properties stored
 * on those attributes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using WelveDex.CustomProperties.Editors;

namespace WelveDex.CustomProperties
{
    internal class DynamicPropertyDescriptor : PropertyDescriptor
    {
        /// <summary>
        /// Collector whose indexer holds the value; GetValue and SetValue ignore their component
        /// argument and use this object instead.
        /// </summary>
        private readonly PropertiesCollector _businessObject;
        /// <summary>
        /// Can be null when the collector held a null value for this key at descriptor creation.
        /// </summary>
        private readonly Type _propertyType;
        private readonly PropertyAttributes _propertyAttributes;


        public DynamicPropertyDescriptor(PropertiesCollector businessObject, string propertyName, Type propertyType, Attribute[] propertyAttributes, PropertyAttributes customPropertyAttributes)
            : base(propertyName, propertyAttributes)
        {
            _businessObject = businessObject;
            _propertyType = propertyType;

            // A null attribute object is replaced by defaults built from the name, so every later
            // property read can use _propertyAttributes without a null check.
            _propertyAttributes = customPropertyAttributes ?? CreateDefaultAttributes(propertyName);
        }

        public static PropertyAttributes CreateDefaultAttributes(string propertyName)
        {
            return new PropertyAttributes(propertyName);
        }

        public override Type ComponentType => typeof(PropertiesCollector);

        public override bool IsReadOnly => _propertyAttributes.IsReadOnly;
        public override bool IsBrowsable => _propertyAttributes.IsBrowsable;

        public override string Description => _propertyAttributes.Description;

        /// <summary>
        /// An empty or null caption falls back to the key, e.g. key "Width" with no DisplayName is
        /// shown as "Width".
        /// </summary>
        public override string DisplayName => string.IsNullOrEmpty(_propertyAttributes.DisplayName)
            ? Name
            : _propertyAttributes.DisplayName;

        public override string Category => _propertyAttributes.Category;

        public override Type PropertyType => _propertyType;

        /// <summary>
        /// Not a PropertyDescriptor member; SortPropertiesDescriptor uses it as the second sort key
        /// after Category.
        /// </summary>
        public int Order => _propertyAttributes.Order;

        public override bool CanResetValue(object component)
        {
            return true;
        }

        public override object GetValue(object component)
        {
            return _businessObject[Name];
        }

        public override void ResetValue(object component)
        {

        }

        public override void SetValue(object component, object value)
        {
            // Goes through the collector indexer, so the collector raises its PropertyChanged
            // event with Added or Changed.
            _businessObject[Name] = value;
        }

        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }

        public override object GetEditor(Type editorBaseType)
        {
            // ControlType is matched exactly and case-sensitively; TextBoxEditor, ColorPickEditor,
            // Default and any unlisted string all end in base.GetEditor.
            switch (_propertyAttributes.ControlType)
            {
                case "DateTimeEditor":
                {
                    return new DateTimeEditor();
                }
                case "TextBoxEditor":
                    break;
                case "MultilineTextEditor":
                {
                    return new MultilineStringEditor();
                }

                case "IntegerEditor":
                {
                    var edt = new UpDownIntegerEditor();

                    var minValue = int.MinValue;
                    // Each limit is assigned only when the key exists and converts to int;
                    // otherwise the editor keeps its own setting and the local seed goes unused. A
                    // stored Min of 5000000000 overflows Convert.ToInt32, so Min is skipped.
                    if (_propertyAttributes.GetCustomProperty("Min", ref minValue))
                        edt.MinValue = minValue;

                    var maxValue = int.MaxValue;
                    if (_propertyAttributes.GetCustomProperty("Max", ref maxValue))
                        edt.MaxValue = maxValue;

                    var increment = 1;
                    if (_propertyAttributes.GetCustomProperty("Increment", ref increment))
                        edt.Increment = increment;

                    return edt;
                }
                case "DecimalEditor":
                {
                    var edt = new UpDownDecimalEditor();

                    var minValue = decimal.MinValue;
                    if (_propertyAttributes.GetCustomProperty("Min", ref minValue))
                        edt.MinValue = minValue;

                    var maxValue = decimal.MaxValue;
                    if (_propertyAttributes.GetCustomProperty("Max", ref maxValue))
                        edt.MaxValue = maxValue;

                    var decimalPlaces = 2;
                    // DecimalPlaces uses the int overload even here, while Min, Max and Increment
                    // use the decimal one.
                    if (_propertyAttributes.GetCustomProperty("DecimalPlaces", ref decimalPlaces))
                        edt.DecimalPlaces = decimalPlaces;

                    var increment = 1.0m;
                    if (_propertyAttributes.GetCustomProperty("Increment", ref increment))
                        edt.Increment = increment;

                    return edt;
                }
                case "FileNameEditor":
                {
                    return new UIFileNameEditor();
                }
                case "FolderNameEditor":
                {
                    return new UIFolderNameEditor();
                }
                case "ComboBoxEditor":
                case "GenericListEditor":
                {
                    var edt = new UIGenericListEditor();

                    // Succeeds only when ListValues was stored as a JSON array; a plain string
                    // leaves the editor's list unassigned.
                    if (_propertyAttributes.GetCustomProperty("ListValues", out List<string> listValues))
                        edt.ListValues = listValues;

                    return edt;
                }
                case "ColorPickEditor":
                {
                    return base.GetEditor(editorBaseType);
                }
                case "Default":
                    break;
            }

            return base.GetEditor(editorBaseType);
        }

    }
}
