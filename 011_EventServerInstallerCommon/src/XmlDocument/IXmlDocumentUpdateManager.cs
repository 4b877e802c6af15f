/*
 * Declares one Update entry point that takes nothing and returns nothing.
 */
namespace EventServerInstallerCommon.XmlDocument
{
  public interface IXmlDocumentUpdateManager
  {
    void Update();
  }
}
