/*
 * Declares a disposable server started from configuration bytes and a token validator.
 */
using System;

namespace VideoOS.Database
{
    public interface IServer : IDisposable
    {
        void Start(byte[] configuration, IValidateTokenHandler mediaDbValidateTokenHandler);
        void Stop();
    }
}
