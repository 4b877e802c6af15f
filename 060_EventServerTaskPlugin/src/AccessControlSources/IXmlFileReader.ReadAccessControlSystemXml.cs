/*
 * Adds to the partial IXmlFileReader a method that turns an XDocument into pairs of a Guid and a
 * sequence of Guids.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace EventServerTaskPlugin.AccessControlSources
{
    partial interface IXmlFileReader
    {
        IEnumerable<KeyValuePair<Guid, IEnumerable<Guid>>> ReadAccessControlSystemXml(XDocument xmlFile);
    }
}
