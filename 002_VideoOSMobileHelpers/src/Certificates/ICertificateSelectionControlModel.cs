using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace VideoOS.Mobile.Helpers.Certificates
{
    /// <summary> Interface for certificate selection control model. </summary>
    public interface ICertificateSelectionControlModel
    {
        /// <summary> Gets the certificates. </summary>
        /// <param name="storeName">Name of the store.</param>
        /// <param name="storeLocation">The store location.</param>
        IEnumerable<CertificateData> GetCertificates(StoreName storeName, StoreLocation storeLocation);
    }
}
