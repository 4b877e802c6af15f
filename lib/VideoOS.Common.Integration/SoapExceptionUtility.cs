using System;
using System.Web.Services.Protocols;

namespace VideoOS.Common.Integration
{
    /// <summary>Turns an error of a web service's back end into the SOAP fault its caller receives.</summary>
    public static class SoapExceptionUtility
    {
        /// <summary>A server fault with the error's message; a SOAP fault is handed on as it is.</summary>
        public static SoapException CreateSoapException(Exception ex)
        {
            if (ex == null)
                throw new ArgumentNullException(nameof(ex));
            return ex as SoapException ?? new SoapException(ex.Message, SoapException.ServerFaultCode, ex);
        }
    }
}
