using System;
using System.Net;

namespace QsUpdater
{
    /// <summary>
    /// Helpers the updater's requests and name checks use.
    /// </summary>
    public static class Extensions
    {
        public static bool StartsWithInvariantCultureIgnoreCase(this string text, string value)
        {
            return text.StartsWith(value, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// The response, also when the server answers with an error status (then the caller reads
        /// its StatusCode); null when no response came at all (no connection, timeout).
        /// </summary>
        public static HttpWebResponse GetResponseNoException(this HttpWebRequest request)
        {
            try
            {
                return (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex)
            {
                return ex.Response as HttpWebResponse;
            }
        }
    }
}
