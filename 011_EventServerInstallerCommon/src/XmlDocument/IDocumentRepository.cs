using System.Collections.Generic;
using System.Xml.Linq;

namespace EventServerInstallerCommon.XmlDocument
{
  /// <summary>
  /// A store of XML documents that can be read and saved back.
  /// </summary>
  public interface IDocumentRepository : IXmlRepositoryReader<XDocument>, IRepositoryUpdater<XDocument>
  {
  }

  /// <summary>
  /// A store of key/value entries (the value an XML text) that can be read and saved back.
  /// </summary>
  public interface IKeyValueRepository : IXmlRepositoryReader<KeyValuePair<string, string>>, IRepositoryUpdater<KeyValuePair<string, string>>
  {
  }
}
