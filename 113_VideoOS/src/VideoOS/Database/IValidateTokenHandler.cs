/*
 * Declares a callback that accepts or rejects raw token data, returning a bool marshaled as one
 * byte.
 */
using System.Runtime.InteropServices;

namespace VideoOS.Database
{
    public interface IValidateTokenHandler
    {
        [return: MarshalAs (UnmanagedType.U1)]
        bool ValidateToken(string tokenRawData);
    }
}
