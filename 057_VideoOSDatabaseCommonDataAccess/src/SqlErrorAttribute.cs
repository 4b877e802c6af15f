/*
 * Attribute that records one integer SQL error code in its ErrorCode property. It can be applied
 * several times to a single constructor and is not inherited.
 */
using System;

namespace VideoOS.Database.Common.DataAccess
{
    [AttributeUsage(AttributeTargets.Constructor, AllowMultiple = true, Inherited = false)]
    internal sealed class SqlErrorAttribute : Attribute
    {
        private readonly int _errorCode;

        public int ErrorCode
        {
            get
            {
                return _errorCode;
            }
        }

        public SqlErrorAttribute(int errorCode)
        {
            _errorCode = errorCode;
        }
    }
}
