using System.ComponentModel;

namespace WelveDex.Various {
    /// <summary>
    /// Questa rappresenta un attributo di una parte
    /// </summary>
    [TypeConverter(typeof(TopAttributeConverter))]
    public class TopAttribute {
        /// <summary>
        /// Variabile locale membro
        /// </summary>
        private string _name = "";

        /// <summary>
        /// Proprietà name
        /// </summary>
        [Category("Required")]
        public string Name {
            // Both properties share the "Required" category, so they appear grouped when the
            // attribute row is expanded.
            get {
                return _name;

            }
            set {
                _name = value;
            }
        }

        /// <summary>
        /// Variabile locale membro
        /// </summary>
        private string _value = "";

        /// <summary>
        /// Proprietà value 
        /// </summary>
        [Category("Required")]
        public string Value {
            get {
                return _value;
            }
            set {
                _value = value;
            }
        }

        /// <summary>
        /// Implementazione della classe base
        /// </summary>
        /// <returns></returns>
        public override string ToString() {
            // For example, Name "Material" and Value "Steel" give "Material (Steel)".
            return string.Format("{0} ({1})",Name,Value);
        }
    }

}
