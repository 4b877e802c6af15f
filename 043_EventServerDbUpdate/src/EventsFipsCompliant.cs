/*
 * Holds MD5-to-SHA1 identifier pairs as two lists, one of ObjectID entries and one of MessageID
 * entries.
 */
using System.Collections.Generic;
using System.Linq;
using VideoOS.Utilities.Validation;

namespace EventServerDbUpdate
{
    public class EventsFipsCompliant
    {
        public List<ObjectID> ObjectIDs { get; set; }
        public List<MessageID> MessageIDs { get; set; }

        public EventsFipsCompliant()
        {
            // The parameterless constructor starts both lists empty rather than null.
            ObjectIDs = Enumerable.Empty<ObjectID>().ToList();
            MessageIDs = Enumerable.Empty<MessageID>().ToList();
        }

        public EventsFipsCompliant(Dictionary<string, string> accessControlSourcesGuidHashing, Dictionary<System.Guid, System.Guid> accessControlCategories)
        {
            accessControlSourcesGuidHashing.NullCheck();
            accessControlCategories.NullCheck();

            ObjectIDs = accessControlSourcesGuidHashing.Select(k => new ObjectID(k.Key, k.Value)).ToList();
            // Dictionary keys become the MD5 side and values the SHA1 side. Guid pairs are turned
            // into strings with Guid.ToString(), which gives the 36-character hyphenated form.
            MessageIDs = accessControlCategories.Select(k => new MessageID(k.Key.ToString(), k.Value.ToString())).ToList();
        }
    }
}
