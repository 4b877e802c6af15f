// Stand-in for the installer framework's server-configurator assembly (VideoOS.Installer.ServerConfigurator and
// its AccessControl namespace). Task plug-ins 040, 060 and 125 import these namespaces but call none of their
// types, so the stand-in only gives the namespaces.
namespace VideoOS.Installer.ServerConfigurator
{
    internal static class NamespaceMarker
    {
    }
}

namespace VideoOS.Installer.ServerConfigurator.AccessControl
{
    internal static class NamespaceMarker
    {
    }
}
