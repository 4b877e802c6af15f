/*
 * Runs one XML document updater over every document in a repository. It loads the documents and
 * updates each non-null one through a ref, so the updater may swap in a new instance. It then
 * saves the results together.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using EventServerInstallerCommon.XmlDocument;

namespace EventServerTaskPlugin
{
    internal sealed class XmlDocumentUpdateManager : IXmlDocumentUpdateManager
    {
        private readonly IDocumentRepository _documentRepository;
        private readonly IXmlDocumentUpdater _xmlDocumentUpdater;

        public XmlDocumentUpdateManager(IDocumentRepository documentRepository,
            IXmlDocumentUpdater xmlDocumentUpdater)
        {
            _documentRepository = documentRepository;
            _xmlDocumentUpdater = xmlDocumentUpdater;
        }

        public void Update()
        {
            var xmlDocuments = _documentRepository.Get().ToList();

            if (xmlDocuments.Any())
            {
                var updatedXmlDocuments = new List<XDocument>();

                foreach (var xmlDocument in xmlDocuments)
                {
                    var xmlDoc = xmlDocument;

                    if (xmlDoc != null)
                    {
                        // The reference as it stands after the update, not the loaded one, is
                        // collected, which matters for updaters that reparse the document.
                        _xmlDocumentUpdater.Update(ref xmlDoc);
                        updatedXmlDocuments.Add(xmlDoc);
                    }
                }

                // Save runs only if at least one document was non-null. For
                // LocalConfigurationDocumentRepository, this list arrives as the first entry of
                // its params array.
                if (updatedXmlDocuments.Any())
                {
                    _documentRepository.Save(updatedXmlDocuments);
                }
            }
        }
    }
}
