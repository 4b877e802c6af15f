/*
 * Shows the Windows credential prompt and turns the packed result into a NetworkCredential, giving
 * null when the prompt fails or is dismissed or the result cannot be unpacked; DialogService
 * exposes it through IDialogService.
 */
using System;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using VideoOS.Common.Helper;

namespace Recorder.UACParts
{

    public static class CredentialsDialog
    {
        private const int ERROR_SUCCESS = 0;

        public static NetworkCredential GetCredentials()
        {
            // Prepare the credential info structure
            var credInfo = new NativeMethods.CREDUI_INFO();
            credInfo.pszCaptionText = TextResources.CredentialMessageEnter;
            credInfo.pszMessageText = TextResources.CredentialMessageRegister;
            // cbSize is set after the text fields and holds the marshalled size of the struct,
            // which the native API reads to know what layout it was given.
            credInfo.cbSize = Marshal.SizeOf(credInfo);

            uint authPackage = 0, outCredSize;
            IntPtr outCredBuffer = IntPtr.Zero;
            bool save = false;

            // Prompt for credentials using the Win32 API (https://msdn.microsoft.com/en-us/library/windows/desktop/ms679294%28v=vs.85%29.aspx)
            int result = NativeMethods.CredUIPromptForWindowsCredentials(ref credInfo, 0, ref authPackage,
                IntPtr.Zero, 0, out outCredBuffer, out outCredSize, ref save, 1);

            // Each buffer gets room for 100 characters, and its matching max variable tells the
            // unpack call that capacity; the call updates those variables by ref.
            var username = new StringBuilder(100);
            var password = new StringBuilder(100);
            var domain = new StringBuilder(100);
            int maxUsername = 100, maxPassword = 100, maxDomain = 100;


            // Any nonzero result, such as the user cancelling the prompt, skips unpacking and ends
            // in null.
            if (result == ERROR_SUCCESS)
            {
                if (NativeMethods.CredUnPackAuthenticationBuffer(0, outCredBuffer, outCredSize, username,
                    ref maxUsername, domain, ref maxDomain, password, ref maxPassword))
                {
                    //clear the memory allocated by CredUIPromptForWindowsCredentials
                    NativeMethods.CoTaskMemFree(outCredBuffer);
                    return new NetworkCredential { UserName = username.ToString(), Password = password.ToString(), Domain = domain.ToString() };
                }
            }
            return null;
        }

    }

}
