using System;
using VideoOS.Platform.Admin;
using VideoOS.Platform;
using VideoOS.Platform.Proxy.AlarmClient;
using SELRANO.EventServer;
using SELRANO.EventServer.ExportManager.Admin;
using VideoOS.Platform.Util;

namespace SELRANO.EventServer.ExportManager.Admin
{
    /// <summary>
    /// Per initemizierte Datencontainer des Event Type Items
    /// </summary>
    public class TaggedItem : IComparable<TaggedItem>
    {
        /// <summary>
        /// Private (initem) Item
        /// </summary>
        private Item item = null;
        /// <summary>
        /// Comparre items
        /// </summary>
        /// <param name="that">TaggedItem </param>
        /// <returns>String compare</returns>
        public int CompareTo(TaggedItem that)
        {
            // Ordinal by Text, so a TaggedItem with no Item sorts by its placeholder. Throws if
            // that is null.
            return Text.CompareTo(that.Text);
        }
        /// <summary>
        /// Get/Set the Item
        /// </summary>
        public Item Value
        {
            get
            {
                return item;
            }
            set
            {
                item = value;
            }
        }
        /// <summary>
        /// Returns the Item Text/Name
        /// </summary>
        public string Text
        {
            get
            {
                // Item name wins over the stored text. A set Item hides the text given to the name
                // constructor.
                if (item != null)
                    return item.Name;
                return text;
            }
        }

        /// <summary>
        /// Placeholder shown when no Item is set and the name constructor was not used.
        /// </summary>
        private string text = "-- No Event selected --";
        /// <summary>
        /// Create a TaggedItem per Item
        /// </summary>
        /// <param name="it">Item - Event Item</param>
        public TaggedItem(Item it)
        {
            this.item = it;
        }
        /// <summary>
        /// Create with a given name
        /// </summary>
        /// <param name="name">string</param>
        /// <param name="id">Guid</param>
        public TaggedItem(string name, Guid id)
        {
            // The id argument is not kept. Only the name is stored and Item stays null.
            this.text = name;
        }
        /// <summary>
        /// Return the text
        /// </summary>
        /// <returns>string</returns>
        public override string ToString()
        {
            return Text;
        }
    }
}
