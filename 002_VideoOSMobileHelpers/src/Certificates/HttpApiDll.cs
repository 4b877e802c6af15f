using System;
using System.Globalization;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace VideoOS.Mobile.Helpers.Certificates
{
    /// <summary>
    /// Http Api Dll class is a wrapper around the functions in Httpapi.dll
    /// </summary>
    public static class HttpApiDll
    {
        /// <summary>
        /// Returns the bound hash as lowercase hex, or an empty string when nothing is bound. A bad
        /// port string, a failed API call or any other exception also gives an empty string, so
        /// callers cannot tell a failure from no binding.
        /// </summary>
        public static string GetSslCertificateHashBindedOnPort(string ip, string port)
        {
            try
            {
                byte[] hash = SetSslCert.GetCertHashByPort(ip, Convert.ToInt32(port, CultureInfo.InvariantCulture));

                if (hash != null)
                {
                    return ByteArrayToString(hash);
                }
            }
            catch (Exception)
            {
            }

            return string.Empty;
        }

        /// <summary>
        /// Binds a certificate to the given port. 
        /// </summary>
        /// <param name="ip">The ip address to bind from</param>
        /// <param name="port">The port to bind from</param>
        /// <param name="certHash">The hash of the certificate to bind to the port</param>
        /// <param name="appId">The appid to bind certificate under</param>
        /// <param name="errorMsg">If the function does not succeed the errormsg parameter will contain the error message returned by the function.</param>
        /// <returns>Returns a boolean representing if the function succeeded</returns>
        public static bool TryBindCertificateToPort(string ip, string port, string certHash, string appId, out string errorMsg)
        {
            return TryBindUnbindCertificateToFromPort(ip, port, certHash, appId, out errorMsg, SetSslCert.BindCertificate);
        }

        /// <summary>
        /// Unbindings a certificate from the given port. 
        /// </summary>
        /// <param name="ip">The ip address to unbind certificate from</param>
        /// <param name="port">The port to unbind certificate from</param>
        /// <param name="appId">The appId that the certificate is bound to</param>
        /// <param name="errorMsg">If the function does not succeed the errormsg parameter will contain the error message returned by the function.</param>
        /// <returns>Returns a boolean representing if the function succeeded</returns>
        public static bool TryUnbindCertificateFromPort(string ip, string port, string appId, out string errorMsg)
        {
            // An empty hash string turns into a zero-length byte array for unbinding.
            return TryBindUnbindCertificateToFromPort(ip, port, string.Empty, appId, out errorMsg, SetSslCert.UnBindCertificate);
        }

        /// <summary>
        /// Tries to bind or unbind certificate from the given port or ip. 
        /// </summary>
        /// <param name="ip">The ip address to bind/unbind from</param>
        /// <param name="port">The port to bind/unbind from</param>
        /// <param name="certHash">The hash of the certificate to bind to the port if binding</param>
        /// <param name="appId">The appId to bind/unbind under</param>
        /// <param name="errorMsg">If the function fails to run then the errorMsg parameter will contain the error message</param>
        /// <param name="action">The action to run if the given command is either bind or unbind</param>
        /// <returns>Returns a boolean representing if the function succeeded</returns>
        private static bool TryBindUnbindCertificateToFromPort(string ip, string port, string certHash, string appId, out string errorMsg, Action<string, int, byte[], string> action)
        {
            try
            {
                errorMsg = "";
                // Port parsing, hash parsing, a bad GUID in appId and Win32 failures all throw
                // inside this try, so each of them ends up as false with the exception message.
                action.Invoke(ip, Convert.ToInt32(port, CultureInfo.InvariantCulture), StringToByteArray(certHash), appId);
                return true;
            }
            catch (Exception e)
            {
                errorMsg = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Converts a byte[] array into a string
        /// </summary>
        /// <param name="ba">The byte array that will be converted</param>
        /// <returns>The string created from the byte array</returns>
        public static string ByteArrayToString(byte[] ba)
        {
            if (ba == null)
            {
                throw new ArgumentNullException(nameof(ba));
            }

            // Each byte becomes two lowercase hex digits, for example { 0x0A, 0xFF } gives "0aff".
            var hex = new StringBuilder(ba.Length * 2);
            foreach (byte b in ba)
                hex.AppendFormat(CultureInfo.InvariantCulture, "{0:x2}", b);

            return hex.ToString();
        }

        /// <summary>
        /// Converts a given string into a byte[] array
        /// </summary>
        /// <param name="hex">The string that will be converted as a byte[] array</param>
        /// <returns>The byte[] array created from the given string</returns>
        public static byte[] StringToByteArray(string hex)
        {
            if (hex == null)
            {
                throw new ArgumentNullException(nameof(hex));
            }

            int numberChars = hex.Length;
            // Input is read two characters at a time, for example "0aff" gives { 0x0A, 0xFF }. An
            // odd length makes the final Substring throw, and a non-hex character makes
            // Convert.ToByte throw.
            var bytes = new byte[numberChars / 2];
            for (int i = 0; i < numberChars; i += 2)
            {
                bytes[i / 2] = Convert.ToByte(hex.Substring(i, 2), 16);
            }

            return bytes;
        }
    }
}
