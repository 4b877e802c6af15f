/*
 * Tests that parsing keeps a rule document's identifier and content, starts it unmodified, and
 * fails on XML that is not well formed.
 */
using System;
using System.Xml;
using EventServerInstallerCommon.XmlDocument;
using Xunit;

namespace EventServerInstallerCommon.Tests
{
  public class RuleXDocumentTests
  {
    [Fact]
    public void ParseKeepsIdentifierAndContentAndStartsUnmodified()
    {
      var id = Guid.NewGuid();
      var rule = RuleXDocument.Parse(id, "<rule><name>Alarm</name></rule>");

      Assert.Equal(id, rule.Identifier);
      Assert.Equal("Alarm", rule.Root.Element("name").Value);
      Assert.False(rule.Modified);
    }

    [Fact]
    public void ParseRejectsMalformedXml()
    {
      // ThrowsAny also accepts subclasses of XmlException.
      Assert.ThrowsAny<XmlException>(() => UniqueXDocument<int>.Parse(1, "<rule>"));
    }
  }
}
