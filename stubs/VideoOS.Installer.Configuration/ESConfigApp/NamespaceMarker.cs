// Stand-in for the installer framework's VideoOS.Installer.Configuration.ESConfigApp: part 060 imports the namespace
// but calls none of its types, so the stand-in only gives the namespace.
namespace VideoOS.Installer.Configuration.ESConfigApp
{
    internal static class NamespaceMarker
    {
    }
}
