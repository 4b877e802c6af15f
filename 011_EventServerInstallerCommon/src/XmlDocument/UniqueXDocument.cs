/*
 * XDocument copy carrying a fixed identifier of type T. Parse builds one from XML text.
 */
using System.Xml.Linq;

namespace EventServerInstallerCommon.XmlDocument
{
  public class UniqueXDocument<T> : XDocument
  {
    public T Identifier
    {
      get;
    }

    /// <summary>
    /// The base copy constructor copies the nodes of other, so later edits leave other unchanged.
    /// </summary>
    public UniqueXDocument(T identifier, XDocument other) : base(other)
    {
      Identifier = identifier;
    }

    public static UniqueXDocument<T> Parse(T identifier, string param)
    {
      return new UniqueXDocument<T>(identifier, XDocument.Parse(param));
    }
  }
}
