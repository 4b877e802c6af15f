using System.Security.Cryptography.X509Certificates;

namespace VideoOS.Mobile.Helpers.Certificates
{
    /// <summary>
    /// This Class is a wrapper class around the Certificate class. This class is to
    /// make the methods of the certificate class dependency injectable.
    /// </summary>
    public class CertificateUtilsWrapper : ICertificateUtils
    {
        /// <summary>
        /// Adds a X509 certificate to a certificate store if the given certificate does not exist in the store yet.
        /// </summary>
        /// <param name="storeName">Store name to add certificate to</param>
        /// <param name="storeLocation">Store location to add certificate to</param>
        /// <param name="certificate">Certificate to be added to store</param>
        public void AddToStore(StoreName storeName, StoreLocation storeLocation, X509Certificate2 certificate)
        {
            // Every member here forwards unchanged to Certificate, so the behaviour and exceptions
            // are those of Certificate.
            Certificate.AddToStore(storeName, storeLocation, certificate);
        }

        /// <summary>
        /// Returns a X509 certificate collection containing every certificate in a given store
        /// </summary>
        /// <param name="storeName">Store name to get certificate from</param>
        /// <param name="storeLocation">Store location to get certificate from</param>
        /// <returns>The X509 collection of all certificates in given store</returns>
        public X509Certificate2Collection GetCertificateCollection(StoreName storeName, StoreLocation storeLocation)
        {
            return Certificate.GetCertificateCollection(storeName, storeLocation);
        }

        /// <summary>
        /// Uses netsh to find the hash for an SSL certificate on a given ip and port
        /// </summary>
        /// <param name="ip">Ip address passed to netsh</param>
        /// <param name="port">Port on the ip address passed to look for bound certificates</param>
        /// <returns>The sha hash of the certificate on the given ip and port</returns>
        public string GetSslCertificateHashBindedOnPort(string ip, string port)
        {
            return Certificate.GetSslCertificateHashBindedOnPort(ip, port);
        }

        /// <summary>
        /// Returns a boolean determining if a certificate is valid
        /// </summary>
        /// <param name="certificate">Certificate to be checked if it is valid</param>
        /// <returns>A boolean determining if the certificate is valid</returns>
        public bool IsCeritificateValid(X509Certificate2 certificate)
        {
            return Certificate.IsCeritificateValid(certificate);
        }

        /// <summary>
        /// Removes a certificate from a given store by its concrete subject name
        /// </summary>
        /// <param name="storeName">Store name that certificate resides in</param>
        /// <param name="storeLocation">Store location that certificate resides in</param>
        /// <param name="subjName">Subject name used to find and remove certificate</param>
        public void RemoveFromStoreByConcreteSubjectName(StoreName storeName, StoreLocation storeLocation, string subjName)
        {
            Certificate.RemoveFromStoreByConcreteSubjectName(storeName, storeLocation, subjName);
        }

        /// <summary>
        /// Binds a certificate to the given port using netsh. 
        /// </summary>
        /// <param name="ip">The ip address to bind from</param>
        /// <param name="port">The port to bind from</param>
        /// <param name="certHash">The hash of the certificate to bind to the port</param>
        /// <param name="appId">The appid to bind certificate under</param>
        /// <param name="errorMsg">If the function does not succeed the errormsg parameter will contain the error message returned by the function.</param>
        /// <returns>Returns a boolean representing if the function succeeded</returns>
        public bool TryBindCertificateToPort(string ip, string port, string certHash, string appId, out string errorMsg)
        {
            return Certificate.TryBindCertificateToPort(ip, port, certHash, appId, out errorMsg);
        }

        /// <summary>
        /// Trys to find the certificate by the certificate hash
        /// </summary>
        /// <param name="storeName">Store name to find certificate from</param>
        /// <param name="storeLocation">Store location to find certificate from</param>
        /// <param name="certHash">The certificate hash to check against</param>
        /// <returns></returns>
        public X509Certificate2 TryFindCertificateByHash(StoreName storeName, StoreLocation storeLocation, string certHash)
        {
            return Certificate.TryFindCertificateByHash(storeName, storeLocation, certHash);
        }

        /// <summary>
        /// Try to find the certificate bound to the given port.
        /// </summary>
        /// <param name="port">Port to find certificate from</param>
        /// <returns>The certificate bound to the port</returns>
        public X509Certificate2 TryFindCertificateByPort(int port)
        {
            return Certificate.TryFindCertificateByPort(port);
        }

        /// <summary>
        /// Unbindings a certificate from the given port using netsh. 
        /// </summary>
        /// <param name="ip">The ip address to unbind certificate from</param>
        /// <param name="port">The port to unbind certificate from</param>
        /// <param name="appId">The appId that the certificate is bound to</param>
        /// <param name="errorMsg">If the function does not succeed the errormsg parameter will contain the error message returned by the function.</param>
        /// <returns>Returns a boolean representing if the function succeeded</returns>
        public bool TryUnbindCertificateFromPort(string ip, string port, string appId, out string errorMsg)
        {
            return Certificate.TryUnbindCertificateFromPort(ip, port, appId, out errorMsg);
        }
    }
}
