using System;
using System.Security.Cryptography.X509Certificates;

namespace VideoOS.Mobile.Helpers.Certificates
{
    /// <summary> A store certificate with the values the selection filters read. </summary>
    public class CertificateData
    {
        public CertificateData(X509Certificate2 certificate)
        {
            Certificate = certificate;
            NotBefore = certificate.NotBefore;
            NotAfter = certificate.NotAfter;
            HasPrivateKey = certificate.HasPrivateKey;
        }

        public X509Certificate2 Certificate { get; }
        public DateTime NotBefore { get; }
        public DateTime NotAfter { get; }
        public bool HasPrivateKey { get; }
        public byte[] CertificateHash => Certificate.GetCertHash();
    }

    /// <summary> A stored choice of certificate: where and how to find it, and whether encryption is on. </summary>
    public class CertificateSelection
    {
        public bool Enabled { get; set; }
        public X509FindType FindType { get; set; }
        public string FindValue { get; set; }
        public StoreLocation StoreLocation { get; set; }
        public StoreName StoreName { get; set; }
    }
}
