// Stand-in for the installer framework's VideoOS.Installer.Interfaces: a package parameter whose name is also its target property.
namespace VideoOS.Installer.Interfaces
{
    public class PackageParameter : IPackageParameter
    {
        public PackageParameter(string name, string value)
        {
            Name = name;
            Target = name;
            Value = value;
        }

        public string Name { get; }

        public string Target { get; }

        public string Value { get; set; }

        public override string ToString() => Target + "=" + Value;
    }
}
