using System;
using System.Linq;
using System.Text;
using System.ComponentModel;

namespace WelveDex.Various {
    /// <summary>
    /// Definisce il descrittore di proprietà che saranno mostrate all'interno delle propertygrid
    /// del gestore delle parti
    /// </summary>
    public class TopAttributeCollectionPropertyDescriptor : PropertyDescriptor {
        /// <summary>
        /// Each descriptor points at a position in the collection, not at the attribute itself.
        /// Removing or reordering items makes it show a different attribute, or an index that no
        /// longer exists.
        /// </summary>
        private readonly TopAttributeCollection _collection;
        private readonly int _index;

        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="coll"></param>
        /// <param name="idx"></param>
        public TopAttributeCollectionPropertyDescriptor(TopAttributeCollection coll, int idx) :
                      base("#" + idx.ToString(), null) {
            // Name is "#" plus the index, e.g. "#3", unique per row. The grid uses DisplayName,
            // the attribute's own name, as the label.
            this._collection = coll;
            this._index = idx;
        }

        /// <summary>
        /// Restituisce gli attributi
        /// </summary>
        public override AttributeCollection Attributes {
            get {
                // No metadata attributes are supplied, so rows get no category or editor from
                // attributes.
                return new AttributeCollection(null);
            }
        }

        /// <summary>
        /// Restituisce il valore di essere resettabile
        /// </summary>
        /// <param name="component"></param>
        /// <returns></returns>
        public override bool CanResetValue(object component) {
            return true;
        }

        /// <summary>
        /// Restituisce il tipo  dell'elemento TopAttributeCollection
        /// </summary>
        public override Type ComponentType {
            get {
                return this._collection.GetType();
            }
        }

        /// <summary>
        /// Restituisce il nome in visualizzazione 
        /// </summary>
        public override string DisplayName {
            get {
                TopAttribute topattr = this._collection[this._index];
                return topattr.Name;
            }
        }

        /// <summary>
        /// Restituisce la descrizione
        /// </summary>
        public override string Description {
            // For example, Name Material and Value Steel give "Material: Steel".
            get {
                TopAttribute topattr = this._collection[this._index];
                StringBuilder sb = new StringBuilder();
                sb.Append(topattr.Name);
                sb.Append(": ");
                sb.Append(topattr.Value);
                return sb.ToString();
            }
        }

        /// <summary>
        /// Restituisce il valore
        /// </summary>
        /// <param name="component"></param>
        /// <returns></returns>
        public override object GetValue(object component) {
            // Returns the TopAttribute itself, so the cell text comes from its TypeConverter,
            // which shows Value.
            return this._collection[this._index];
        }

        /// <summary>
        /// Restituisce il valore di sola lettura
        /// </summary>
        public override bool IsReadOnly {
            get {
                return false;
            }
        }

        /// <summary>
        /// Restituisce il nome
        /// </summary>
        public override string Name {
            get {
                return "#" + this._index.ToString();
            }
        }

        /// <summary>
        /// Restituisce il tipo della proprietà
        /// </summary>
        public override Type PropertyType {
            get {
                // Uses the runtime type of the item, so the grid picks up the converter declared
                // on TopAttribute.
                return this._collection[this._index].GetType();
            }
        }

        /// <summary>
        /// Esegue il ripristino del valore di default
        /// </summary>
        /// <param name="component"></param>
        public override void ResetValue(object component) {
        }

        /// <summary>
        /// Restituisce il valore impostato per la serialializzazione
        /// </summary>
        /// <param name="component"></param>
        /// <returns></returns>
        public override bool ShouldSerializeValue(object component) {
            return true;
        }

        /// <summary>
        /// Imposta l'attributo specificato
        /// </summary>
        /// <param name="component"></param>
        /// <param name="value"></param>
        public override void SetValue(object component, object value) {
        }
    }

}
