/*
 * Declares a covariant reader that returns a sequence of T documents.
 */
using System.Collections.Generic;

namespace EventServerInstallerCommon.XmlDocument
{
  public interface IXmlRepositoryReader<out T>
  {
    IEnumerable<T> Get();
  }
}
