/*
 * Parses a configuration XDocument into pairs of plugin Id to system Ids. It follows the element
 * path eventServer, AccessControlEnvironment, AccessControlSystems, AccessControlPlugin.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace EventServerTaskPlugin.AccessControlSources
{
    internal sealed class XPconfigFileFileReader : IXmlFileReader
    {
        public IEnumerable<KeyValuePair<Guid, IEnumerable<Guid>>> ReadAccessControlSystemXml(XDocument xmlFile)
        {
            // A null document yields an empty sequence.
            if (xmlFile != null)
            {
                // Selects the root element only when it is named eventServer, and each following
                // step reads one child of the previous match.
                var eventServerElement = xmlFile.XPathSelectElement("eventServer");
                var accessControlEnvironmentElement = eventServerElement.XPathSelectElement("AccessControlEnvironment");
                var accessControlSystems = accessControlEnvironmentElement.XPathSelectElement("AccessControlSystems");
                var pluginElements = accessControlSystems.XPathSelectElements("AccessControlPlugin");
                foreach (var pluginElement in pluginElements)
                {
                    // The Id attribute is parsed with the Guid constructor, which accepts any
                    // standard GUID text form.
                    var accessControlId = new Guid(pluginElement.Attribute("Id").Value);

                    var systemsForPluginElements = pluginElement.XPathSelectElements("AccessControlSystem");
                    // The inner Select is deferred, so system Ids are parsed again on each
                    // enumeration of the value.
                    yield return new KeyValuePair<Guid, IEnumerable<Guid>>(accessControlId, systemsForPluginElements.Select(x => new Guid(x.Attribute("Id").Value)));
                }
            }
        }
    }
}
