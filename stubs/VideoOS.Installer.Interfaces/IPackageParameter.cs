// Stand-in for the installer framework's VideoOS.Installer.Interfaces: one parameter of an installation package.
// Target is the package property it sets (e.g. INSTALLLOCATION), Name the parameter's own name.
namespace VideoOS.Installer.Interfaces
{
    public interface IPackageParameter
    {
        string Name { get; }

        string Target { get; }

        string Value { get; set; }
    }
}
