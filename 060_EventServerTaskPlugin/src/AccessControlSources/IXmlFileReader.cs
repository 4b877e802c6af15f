using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace EventServerTaskPlugin.AccessControlSources
{
    /// <summary>
    /// Extracts plugin ids with their system ids from a configuration document.
    /// </summary>
    internal partial interface IXmlFileReader
    {
    }
}
