/*
 * Declares a contract that takes install parameters as a string dictionary in order to add a user
 * to an admin role.
 */
using System.Collections.Generic;

namespace EventServerTaskPlugin
{
    public interface IManagementConfiguration
    {
        void AddUserToAdminRole(Dictionary<string, string> installParameters);
    }
}
