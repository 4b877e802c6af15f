/*
 * Declares a contract that takes one key and text pair and returns a string.
 */
using System.Collections.Generic;

namespace EventServerTaskPlugin
{
    internal interface IKeyValuePairDocumentUpdater
    {
        string Update(KeyValuePair<string, string> xmlDocument);
    }
}
