using System.Runtime.InteropServices;
using System.IO;

namespace QsControlPanel.Core
{
    class ExternMethods
    {
        /// <summary>
        /// This only decides whether to call. DllImport still resolves qslicman.dll through the
        /// normal DLL search order.
        /// </summary>
        public static bool LicmanExists
        {
            get { return File.Exists( @"C:\Program Files (x86)\Common Files\QS\qslicman.dll" ); }
        }

        //QS supplied method to retrieve the Codekey
        [DllImport( "qslicman.dll" , EntryPoint = "agi" , ExactSpelling = true , CharSet = CharSet.Ansi )]
        static extern System.IntPtr CodeKeyLicman();

        //QS supplied method to check if the client is using network key
        [DllImport( "qslicman.dll" , EntryPoint = "ahl" , ExactSpelling = true , CharSet = CharSet.Ansi )]
        static extern int IsNetworkKeyLicman();

        //QS supplied method to check if the client is using software key
        [DllImport( "qslicman.dll" , EntryPoint = "akh" , ExactSpelling = true , CharSet = CharSet.Ansi )]
        static extern int IsSoftwareKeyLicman();

        //Bravebex supplied method to retrieve the other type of keys (HASP, USB-KEY)
        [DllImport( "qslicman.dll" , EntryPoint = "alk" , ExactSpelling = true , CharSet = CharSet.Ansi )]
        static extern System.IntPtr HardwareTypeKeyLicman();

        /// <summary>
        /// Returns a pointer to an ANSI string owned by the library.
        /// </summary>
        [DllImport( "qslicman.dll" , EntryPoint = "akk" , ExactSpelling = true , CharSet = CharSet.Ansi )]
        static extern System.IntPtr IdKeyLicman();

        //QS supplied method to update the license including the Training Mode
        [DllImport( "qslicman.dll" , EntryPoint = "ajh" , ExactSpelling = true , CharSet = CharSet.Ansi )]
        static extern void UpdateLicenseLicman();





        /// <summary>
        /// Every wrapper returns empty, 0 or nothing when the file is absent, so the import is
        /// never triggered and loading the DLL cannot fail.
        /// </summary>
        internal static string CodeKey()
        {
            if ( !LicmanExists ) {
                return string.Empty;
            }
            // The string is copied up to its terminator and the native memory is not freed here. A
            // zero pointer gives null, not empty.
            return Marshal.PtrToStringAnsi( CodeKeyLicman() );
        }

        internal static int IsNetworkKey()
        {
            if ( !LicmanExists ) {
                return 0;
            }
            return IsNetworkKeyLicman();
        }

        internal static int IsSoftwareKey()
        {
            if ( !LicmanExists ) {
                return 0;
            }
            return IsSoftwareKeyLicman();
        }

        internal static string HardwareTypeKey()
        {
            if ( !LicmanExists ) {
                return string.Empty;
            }
            return Marshal.PtrToStringAnsi( HardwareTypeKeyLicman() );
        }

        internal static string IdKey()
        {
            if ( !LicmanExists ) {
                return string.Empty;
            }
            return Marshal.PtrToStringAnsi( IdKeyLicman() );
        }

        internal static void UpdateLicense()
        {
            if ( !LicmanExists ) {
                return;
            }
            UpdateLicenseLicman();
        }
    }
}
