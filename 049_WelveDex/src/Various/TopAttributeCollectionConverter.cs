using System;
using System.ComponentModel;
using System.Globalization;

namespace WelveDex.Various {
    /// <summary>
    /// Questa classe rappresenta il convertitore dei parametri all'interno 
    /// dell'editor grafico di mostra e visualizzazione
    /// </summary>
    class TopAttributeCollectionConverter : ExpandableObjectConverter {
        // Convert to a string
        public override object ConvertTo(ITypeDescriptorContext context,
                             System.Globalization.CultureInfo culture,
                               object value, Type destType) {
            // The collection row always shows this fixed label, whatever its item count. Expanding
            // it lists the items through ExpandableObjectConverter.
            if (destType == typeof(string) &&
                             value is TopAttributeCollection) {
                return "Attributi della parte";
            }
            return base.ConvertTo(context, culture, value, destType);
        }
    }
}
