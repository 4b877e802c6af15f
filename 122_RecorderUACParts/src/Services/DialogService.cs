/*
 * Implements IDialogService by delegating to CredentialsDialog, returning null when no credentials
 * are obtained.
 */
using System.Net;

namespace Recorder.UACParts.Services
{
    public class DialogService : IDialogService
    {
        public NetworkCredential ShowCredentialsDialog()
        {
            return CredentialsDialog.GetCredentials();
        }
    }
}
