// Stand-in for the installer framework's VideoOS.Installer.Interfaces: the steps the installer calls on a task plug-in.
using System.Collections.Generic;

namespace VideoOS.Installer.Interfaces
{
    public interface IInstallationAdapter
    {
        string DisplayName { get; set; }

        bool CheckPrequisite(string fileName, List<IPackageParameter> installParameters);

        void Initialize(List<IPackageParameter> installParameters);

        void Install(string fileName, List<IPackageParameter> installParameters);

        void Uninstall(string fileName, List<IPackageParameter> installParameters);

        void Finalize(List<IPackageParameter> installParameters);
    }
}
