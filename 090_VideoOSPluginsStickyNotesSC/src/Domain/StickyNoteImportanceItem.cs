/*
 * Holds an integer Data value and a WPF DataTemplate as settable properties.
 */
using System.Windows;

namespace VideoOS.Plugins.StickyNotes.SC.Domain
{
    internal class StickyNoteImportanceItem
    {
        public int Data { get; set; }
        public DataTemplate ContentTemplate { get; set; }
    }
}
