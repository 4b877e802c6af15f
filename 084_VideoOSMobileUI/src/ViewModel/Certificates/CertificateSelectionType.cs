/*
 * Tells whether a certificate has been chosen or nothing is selected.
 */
namespace VideoOS.Mobile.UI.ViewModel.Certificates
{
    public enum CertificateSelectionType
    {
        Certificate = 0,
        NoSelection = 1
    }
}
