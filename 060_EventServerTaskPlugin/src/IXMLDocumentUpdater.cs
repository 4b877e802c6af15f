/*
 * Takes the XDocument by ref, so an implementation may replace the caller's instance and not only
 * change it in place.
 */
using System.Xml.Linq;

namespace EventServerTaskPlugin
{
    public interface IXmlDocumentUpdater
    {
        void Update(ref XDocument xmlDocument);
    }
}
