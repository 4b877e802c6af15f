// Stands in for the host SDK (VideoOS.Platform): the SDK opens its internal members to its first-party plug-ins.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("VideoOS.Plugins.AdaptiveView")]
