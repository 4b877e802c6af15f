/*
 * Declares a saver that takes any number of document sequences per Save call.
 */
using System.Collections.Generic;

namespace EventServerInstallerCommon.XmlDocument
{
  public interface IRepositoryUpdater<in T>
  {
    string UpdateMessage
    {
      get;
    }

    void Save(params IEnumerable<T>[] configurationDocuments);
  }
}
