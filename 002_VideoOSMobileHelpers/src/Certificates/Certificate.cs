using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace VideoOS.Mobile.Helpers.Certificates
{
    /// <summary>
    /// Certificate store and http.sys binding operations behind CertificateUtilsWrapper; also the default certificate source of the selection control.
    /// </summary>
    public class Certificate : ICertificateSelectionControlModel
    {
        /// <summary> Address http.sys binds the mobile server's certificate on. </summary>
        public const string AnyIp = "0.0.0.0";

        public IEnumerable<CertificateData> GetCertificates(StoreName storeName, StoreLocation storeLocation)
        {
            return GetCertificateCollection(storeName, storeLocation).Cast<X509Certificate2>().Select(c => new CertificateData(c)).ToList();
        }

        public static void AddToStore(StoreName storeName, StoreLocation storeLocation, X509Certificate2 certificate)
        {
            var store = new X509Store(storeName, storeLocation);
            try
            {
                store.Open(OpenFlags.ReadWrite);
                if (store.Certificates.Find(X509FindType.FindByThumbprint, certificate.Thumbprint, false).Count == 0)
                    store.Add(certificate);
            }
            finally
            {
                store.Close();
            }
        }

        public static X509Certificate2Collection GetCertificateCollection(StoreName storeName, StoreLocation storeLocation)
        {
            var store = new X509Store(storeName, storeLocation);
            try
            {
                store.Open(OpenFlags.ReadOnly | OpenFlags.OpenExistingOnly);
                return new X509Certificate2Collection(store.Certificates);
            }
            catch (Exception)
            {
                return new X509Certificate2Collection();
            }
            finally
            {
                store.Close();
            }
        }

        public static string GetSslCertificateHashBindedOnPort(string ip, string port)
        {
            return Netsh.GetSslCertificateHashBindedOnPort(ip, port);
        }

        public static bool IsCeritificateValid(X509Certificate2 certificate)
        {
            return certificate != null && certificate.Verify();
        }

        public static void RemoveFromStoreByConcreteSubjectName(StoreName storeName, StoreLocation storeLocation, string subjName)
        {
            var store = new X509Store(storeName, storeLocation);
            try
            {
                store.Open(OpenFlags.ReadWrite);
                foreach (var certificate in store.Certificates.Cast<X509Certificate2>().Where(c => string.Equals(c.Subject, subjName, StringComparison.OrdinalIgnoreCase)).ToList())
                    store.Remove(certificate);
            }
            finally
            {
                store.Close();
            }
        }

        public static bool TryBindCertificateToPort(string ip, string port, string certHash, string appId, out string errorMsg)
        {
            return HttpApiDll.TryBindCertificateToPort(ip, port, certHash, appId, out errorMsg);
        }

        public static bool TryUnbindCertificateFromPort(string ip, string port, string appId, out string errorMsg)
        {
            return HttpApiDll.TryUnbindCertificateFromPort(ip, port, appId, out errorMsg);
        }

        /// <summary> Null when the hash is empty or no certificate of the store has it. </summary>
        public static X509Certificate2 TryFindCertificateByHash(StoreName storeName, StoreLocation storeLocation, string certHash)
        {
            if (string.IsNullOrEmpty(certHash))
                return null;
            return GetCertificateCollection(storeName, storeLocation).Find(X509FindType.FindByThumbprint, certHash, false).Cast<X509Certificate2>().FirstOrDefault();
        }

        /// <summary> The LocalMachine\My certificate http.sys holds for 0.0.0.0:port, or null. </summary>
        public static X509Certificate2 TryFindCertificateByPort(int port)
        {
            return TryFindCertificateByHash(StoreName.My, StoreLocation.LocalMachine, HttpApiDll.GetSslCertificateHashBindedOnPort(AnyIp, port.ToString()));
        }
    }
}
