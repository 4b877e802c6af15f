// Stand-in for the product's licence engine (VideoOS.Common.Integration.LicenseInfo): the factory of its licence-file
// loader. The engine itself is not rebuilt: the loader here reads no licence and answers every existing file as
// unlicensed (LicenseException). Only a test's own call may set Loader to a loader of its own.
using System.IO;
using VideoOS.Common.Interfaces.Licensing;
using VideoOS.Licensing;

namespace VideoOS.Common.Integration.LicenseInfo
{
    public static partial class LicenseFactory
    {
        /// <summary>The loader handed out; null = the unlicensed stand-in.</summary>
        public static ILicenseLoader Loader { get; set; }

        public static ILicenseLoader CreateLicenseLoader() => Loader ?? new UnlicensedLoader();

        private class UnlicensedLoader : ILicenseLoader
        {
            public ILicenseDocument ImportLicenseFile(string fileName)
            {
                if (!File.Exists(fileName))
                {
                    throw new FileNotFoundException("Licence file not found.", fileName);
                }
                throw new LicenseException("The licence engine is not available here: " + fileName + " is not licensed.");
            }
        }
    }
}
