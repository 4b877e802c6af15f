using System.Runtime.CompilerServices;

// The viewer's services, profiles and configs are internal; its test project reaches them.
[assembly: InternalsVisibleTo("WelveDex.Tests")]
