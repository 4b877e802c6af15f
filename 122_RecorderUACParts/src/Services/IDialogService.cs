using System.Net;

namespace Recorder.UACParts.Services
{
    /// <summary>
    /// Asks the user for credentials (the prompt behind <see cref="DialogService"/>).
    /// </summary>
    public interface IDialogService
    {
        NetworkCredential ShowCredentialsDialog();
    }
}
