/*
 * Holds the state of a certificate picker: whether encryption is turned on, which certificate is
 * chosen, and which buttons are enabled as a result. Certificates come from the local machine's
 * personal store through the supplied model. GetCertificatesCollection passes them through
 * CertificateSelector's server filter and then moves the current selection to the last position.
 */
using System.Security.Cryptography.X509Certificates;
using VideoOS.Mobile.Helpers.Certificates;

namespace VideoOS.Mobile.UI.ViewModel.Certificates
{
    public class CertificateSelectionControlViewModel
    {
        private const StoreName fixedStoreName = StoreName.My;
        private const StoreLocation fixedStoreLocation = StoreLocation.LocalMachine;
        private ICertificateSelectionControlModel _certificateSelectionControlModel;
        
        private CertificateData _selectedCertificate;

        public CertificateData SelectedCertificate
        {
            get => _selectedCertificate;
            set => _selectedCertificate = value;
        }
        public bool SelectCertificateButtonEnabled => EncryptionCheckBoxChecked;

        public bool CertificateDetailsButtonEnabled => EncryptionCheckBoxChecked && SelectedCertificate != null;
        public bool EncryptionCheckBoxChecked { get; set; }

        public CertificateSelectionType SelectionType
        {
            get
            {
                if (SelectedCertificate == null)
                    return CertificateSelectionType.NoSelection;
                else
                    return CertificateSelectionType.Certificate;
            }
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, this reads as (checked and a certificate
        /// chosen) or unchecked. For example, checked with no selection gives false.
        /// </summary>
        public bool IsSelectionValid =>
            EncryptionCheckBoxChecked && SelectionType == CertificateSelectionType.Certificate ||
            !EncryptionCheckBoxChecked;

        public X509Certificate2Collection AvailableCertificates { get; private set; }

        public CertificateSelectionControlViewModel() : this(new Certificate())
        {
        }

        public CertificateSelectionControlViewModel(ICertificateSelectionControlModel model)
        {
            if (model == null)
            {
                throw new System.ArgumentNullException(nameof(model));
            }

            _certificateSelectionControlModel = model;

            SelectedCertificate = null;
            // Starting checked with nothing selected makes IsSelectionValid false until a
            // certificate is chosen.
            EncryptionCheckBoxChecked = true;
        }

        public X509Certificate2Collection GetCertificatesCollection()
        {
            var certificatesCollection =
                CertificateSelector.ToX509Collection(
                    CertificateSelector.FilterServerValidCertificates(_certificateSelectionControlModel
                        .GetCertificates(fixedStoreName, fixedStoreLocation)));
            CertificateSelector.MoveItemToLastPosition(certificatesCollection, SelectedCertificate?.Certificate?.Thumbprint);
            return certificatesCollection;
        }
    }
}
