using System;
using System.Collections.Generic;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace VideoOS.Utilities.OemResource
{
    /// <summary>
    /// The branding resources of one resources.xml: a root element holding one
    /// &lt;Resource Name="..." Type="..."&gt;value&lt;/Resource&gt; per item (Type String when
    /// left out; see <see cref="Converters.ResourceValueConverter"/> for the others), signed with an
    /// enveloped XML signature. Names are looked up without regard to case.
    /// </summary>
    public class OemResourcePackage
    {
        private readonly XmlDocument _document;

        public OemResourcePackage(XmlDocument document)
        {
            _document = document ?? throw new ArgumentNullException(nameof(document));
            var items = new Dictionary<string, OemResourceItemBase>(StringComparer.OrdinalIgnoreCase);
            if (document.DocumentElement != null)
            {
                foreach (XmlNode node in document.DocumentElement.ChildNodes)
                {
                    var element = node as XmlElement;
                    if (element == null || element.LocalName != "Resource")
                        continue;
                    string name = element.GetAttribute("Name");
                    items[name] = new OemResourceItemBase(name, element.GetAttribute("Type"), element.InnerText);
                }
            }
            OemResourceItems = items;
        }

        public IDictionary<string, OemResourceItemBase> OemResourceItems { get; }

        /// <summary>
        /// The item of that name, or null.
        /// </summary>
        public OemResourceItemBase GetResourceItem(string name)
        {
            OemResourceItemBase item;
            return name != null && OemResourceItems.TryGetValue(name, out item) ? item : null;
        }

        /// <summary>
        /// True when the document carries exactly one XML signature and the document is unchanged
        /// since it was signed with the key the signature names; an unsigned document is not valid.
        /// </summary>
        public bool ValidateSignature()
        {
            XmlNodeList signatures = _document.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl);
            if (signatures.Count != 1)
                return false;
            var signedXml = new SignedXml(_document);
            try
            {
                signedXml.LoadXml((XmlElement)signatures[0]);
                return signedXml.CheckSignature();
            }
            catch (System.Security.Cryptography.CryptographicException)
            {
                return false;
            }
        }
    }

    /// <summary>
    /// One resource: its name, type and value converted to that type.
    /// </summary>
    public class OemResourceItemBase
    {
        private readonly Lazy<object> _value;

        public OemResourceItemBase(string name, string type, string text)
        {
            Name = name;
            Type = string.IsNullOrEmpty(type) ? Converters.ResourceValueConverter.StringType : type;
            _value = new Lazy<object>(() => Converters.ResourceValueConverter.Convert(Type, text));
        }

        public string Name { get; }

        public string Type { get; }

        public object ResourceValueAsObject => _value.Value;
    }

    /// <summary>
    /// A vector image (SVG or XAML path markup) as text.
    /// </summary>
    public class VectorGraphicsResource
    {
        public VectorGraphicsResource(string data)
        {
            Data = data;
        }

        public string Data { get; }

        public override string ToString() => Data;
    }

    public class InvalidOemResourceException : Exception
    {
        public InvalidOemResourceException(string message) : base(message)
        {
        }
    }
}
