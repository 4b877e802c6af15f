/*
 * Tags a rule XML document with a Guid. Its Modified flag starts false after both construction and
 * Parse.
 */
using System;
using System.Xml.Linq;

namespace EventServerInstallerCommon.XmlDocument
{
  public class RuleXDocument : UniqueXDocument<Guid>
  {
    public bool Modified { get; set; }

    public RuleXDocument(Guid identifier, XDocument other) : base(identifier, other)
    {
      Modified = false;
    }

    public static RuleXDocument Parse(Guid identifier, string data)
    {
      return new RuleXDocument( identifier, XDocument.Parse(data));
    }
  }
}
