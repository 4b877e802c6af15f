using System.Runtime.CompilerServices;

// The tests reach the note item and the configuration provider, which are internal.
[assembly: InternalsVisibleTo("VideoOS.Plugins.StickyNotes.SC.Tests")]
