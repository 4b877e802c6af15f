using System;
using System.ComponentModel;
using System.Globalization;

namespace WelveDex.Various {
    /// <summary>
    /// Convertitore per singolo attributo
    /// </summary>
    class TopAttributeConverter : ExpandableObjectConverter {

        /// <summary>
        /// Converte il valore dell'attributo nello specifico istante
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <param name="destType"></param>
        /// <returns></returns>
        public override object ConvertTo(ITypeDescriptorContext context,
                             System.Globalization.CultureInfo culture,
                               object value, Type destType) {
            // The grid cell shows only Value, not the "Name (Value)" text from ToString. Other
            // conversions fall back to ExpandableObjectConverter, which lets the row open to show
            // Name and Value.
            if (destType == typeof(string) && value is TopAttribute) {
                TopAttribute ind = (TopAttribute)value;
                return ind.Value;
            }
            return base.ConvertTo(context, culture, value, destType);
        }
    }
}
