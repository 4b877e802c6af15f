using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace VideoOS.Mobile.Helpers.Certificates
{
    /// <summary>
    /// Extension used to select certificates
    /// </summary>
    public static class CertificateSelector
    {
        /// <summary>
        /// Filters certificates valid to be used as a server
        /// </summary>
        /// <param name="certificates">Certificates used to filter valid server certificates from</param>
        /// <returns>List of certificates valid to be used as a server certificate</returns>
        public static IEnumerable<CertificateData> FilterServerValidCertificates(this IEnumerable<CertificateData> certificates)
        {
            // The null check runs only when enumeration starts, because this is an iterator
            // method, not when the method is called.
            if (certificates == null)
            {
                throw new ArgumentNullException(nameof(certificates));
            }

            foreach (CertificateData certificateData in certificates)
            {
                // A certificate is kept only if it is inside its validity window now and carries a
                // private key. NotBefore is inclusive and NotAfter is exclusive.
                if (certificateData.NotBefore.ToUniversalTime() <= DateTime.UtcNow &&
                    certificateData.NotAfter.ToUniversalTime() > DateTime.UtcNow &&
                    certificateData.HasPrivateKey)
                {
                    yield return certificateData;
                }
            }
        }

        /// <summary>
        /// Finds best concurrent certificate
        /// </summary>
        /// <param name="certificates">Certificates used to find best concurrent certificate from</param>
        /// <returns>The best concurrent certificate from the list of certificates</returns>
        public static CertificateData FindBestCertificateMatch(this IEnumerable<CertificateData> certificates)
        {
            // The most recently issued certificate wins. An empty input gives null, and ties keep
            // the input order because OrderByDescending is stable.
            return certificates.OrderByDescending(c => c.NotBefore).FirstOrDefault();
        }

        /// <summary>
        /// Creates a X509 certificate collection from a CertificateData
        /// </summary>
        /// <param name="certificateDatas">CertificateData passed to be transformed to a X509 certificate collection</param>
        /// <returns>The X509 certificate collectio made from the CertificateData</returns>
        public static X509Certificate2Collection ToX509Collection(this IEnumerable<CertificateData> certificateDatas)
        {
            return new X509Certificate2Collection(certificateDatas.Select(certificateData => certificateData.Certificate).ToArray());
        }

        /// <summary>
        /// Places the given object to the last position
        /// </summary>
        /// <param name="collection">The collection that the function moves items around</param>
        /// <param name="thumbprint">The objects thumbprint to be searched for and to be moved to the end of the collection</param>
        /// <returns>The collection after it has been modified</returns>
        public static X509Certificate2Collection MoveItemToLastPosition(this X509Certificate2Collection collection, string thumbprint)
        {
            if (collection == null || string.IsNullOrEmpty(thumbprint))
            {
                return collection;
            }

            // The search is by thumbprint and includes invalid certificates, since validOnly is
            // false. Only the first match is moved.
            X509Certificate2Collection certificateFound = collection.Find(X509FindType.FindByThumbprint, thumbprint, false);

            if (certificateFound.Count < 1)
            {
                return collection;
            }

            // Remove and then Add changes the collection in place, and the same instance is
            // returned, so callers see the change through either reference.
            collection.Remove(certificateFound[0]);
            collection.Add(certificateFound[0]);

            return collection;
        }
    }
}
