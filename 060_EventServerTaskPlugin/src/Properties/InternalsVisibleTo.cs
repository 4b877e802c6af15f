using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("EventServerTaskPlugin.Tests")]
