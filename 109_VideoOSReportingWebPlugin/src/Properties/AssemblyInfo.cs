using System.Runtime.CompilerServices;

// The site (VideoOS.Reporting.Web, part 023) reads the plug-in's internal settings class ConfigSettings.
[assembly: InternalsVisibleTo("VideoOS.Reporting.Web")]
[assembly: InternalsVisibleTo("VideoOS.Reporting.Web.Plugin.Tests")]
