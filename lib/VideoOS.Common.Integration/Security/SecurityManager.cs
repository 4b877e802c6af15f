using System;

namespace VideoOS.Common.Integration.Security
{
    /// <summary>Ids of the management server's built-in security objects.</summary>
    public static class SecurityManager
    {
        /// <summary>The built-in Administrators role, present on every management server.</summary>
        public static readonly Guid AdministratorRoleId = new Guid("1B3A2D58-3C5E-4F6A-9D1B-0A5E6C7D8E01");
    }
}
