using System.Security.Cryptography.X509Certificates;

namespace VideoOS.Mobile.Helpers.Certificates
{
    /// <summary> Interface for certificate utils. </summary>
    public interface ICertificateUtils
    {
        /// <summary>
        /// Store a certificate in a certificate store.
        /// </summary>
        /// <param name="storeName">Name of the store.</param>
        /// <param name="storeLocation">The store location.</param>
        /// <param name="certificate">The certificate.</param>
        void AddToStore(StoreName storeName, StoreLocation storeLocation, X509Certificate2 certificate);

        /// <summary>
        /// Removes from store by concrete subject name.
        /// </summary>
        /// <param name="storeName">Name of the store.</param>
        /// <param name="storeLocation">The store location.</param>
        /// <param name="subjName">Name of the subject.</param>
        void RemoveFromStoreByConcreteSubjectName(StoreName storeName, StoreLocation storeLocation, string subjName);

        /// <summary>
        /// Determines whether the specified certificate is valid (not revoked or expired).
        /// </summary>
        /// <param name="certificate">The certificate.</param>
        bool IsCeritificateValid(X509Certificate2 certificate);

        /// <summary>
        /// Get all certificates in the selected location.
        /// </summary>
        /// <param name="storeName">Name of the store.</param>
        /// <param name="storeLocation">The store location.</param>
        X509Certificate2Collection GetCertificateCollection(StoreName storeName, StoreLocation storeLocation);

        /// <summary>
        /// Try to find first certificate with selected port.
        /// </summary>
        /// <param name="port">The port.</param>
        X509Certificate2 TryFindCertificateByPort(int port);

        /// <summary>
        /// Try to find first certificate by its hash in selected stores location and store name.
        /// </summary>
        /// <param name="storeName">Name of the certificate store.</param>
        /// <param name="storeLocation">The certificate store location.</param>
        /// <param name="certHash">The certificate hash.</param>
        X509Certificate2 TryFindCertificateByHash(StoreName storeName, StoreLocation storeLocation, string certHash);

        /// <summary>
        /// Tries to bind certificate to a port using HTTP http.sys feature.
        /// </summary>
        /// <param name="ip">The IP.</param>
        /// <param name="port">The port.</param>
        /// <param name="certHash">The certificate hash.</param>
        /// <param name="appId">The application identifier.</param>
        /// <param name="errorMsg">Message describing the error.</param>
        bool TryBindCertificateToPort(string ip, string port, string certHash, string appId, out string errorMsg);

        /// <summary>
        /// Gets hash of certificate binded to specified port by using HTTP http.sys feature.
        /// </summary>
        /// <param name="ip">The IP.</param>
        /// <param name="port">The port.</param>
        string GetSslCertificateHashBindedOnPort(string ip,string port);

        /// <summary>
        /// Tries to unbind certificate from specified port by using HTTP http.sys feature.
        /// </summary>
        /// <param name="ip">The IP.</param>
        /// <param name="port">The port.</param>
        /// <param name="appId">The application identifier.</param>
        /// <param name="errorMsg">Message describing the error.</param>
        bool TryUnbindCertificateFromPort(string ip, string port,string appId, out string errorMsg);
    }
}
