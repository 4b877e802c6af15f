/*
 * Runs one key/value document updater over every pair in a repository. It loads all pairs,
 * rewrites those that have text, and saves the rewritten pairs back in a single call.
 */
using System.Collections.Generic;
using System.Linq;
using EventServerInstallerCommon.XmlDocument;

namespace EventServerTaskPlugin
{
    internal sealed class KeyValueDocumentUpdateManager : IXmlDocumentUpdateManager
    {
        private readonly IKeyValueRepository _repository;
        private readonly IKeyValuePairDocumentUpdater _updater;

        public KeyValueDocumentUpdateManager(IKeyValueRepository documentRepository,
            IKeyValuePairDocumentUpdater documentUpdater)
        {
            _repository = documentRepository;
            _updater = documentUpdater;
        }

        public void Update()
        {
            var keyValuePairs = _repository.Get().ToList();

            // If there are no pairs at all, Save is not called; otherwise it is called, even with
            // an empty list.
            if (keyValuePairs.Any())
            {
                var updatedKeyValuePairDocument = new List<KeyValuePair<string, string>>();

                foreach (var keyValuePair in keyValuePairs)
                {
                    // Pairs with a null or empty value are not passed to the updater and are left
                    // out of the saved list.
                    if (!string.IsNullOrEmpty(keyValuePair.Value))
                    {
                        var newValue = _updater.Update(keyValuePair);
                        updatedKeyValuePairDocument.Add(new KeyValuePair<string, string>(keyValuePair.Key, newValue));
                    }
                }

                _repository.Save(updatedKeyValuePairDocument);
            }
        }
    }
}
