using System.Runtime.CompilerServices;

// The tests reach the blur handlers, repository and view model, which are internal.
[assembly: InternalsVisibleTo("VideoOS.Plugins.Blurring.SC.Tests")]
