/*
 * Drives a Configuration API server through a service manager: it reads roles, creates a basic
 * user, looks up a user's SID, adds a SID to a named role, and creates an "Operators" role with a
 * fixed set of allow permissions. Every server call goes through CallWithRetry. Each write has two
 * steps: InvokeMethod on an item returns an invoke-info whose properties the code fills in, then
 * InvokeMethod on that invoke-info with the same method name performs the action. Failures are
 * logged and returned as false or null; only a null service manager throws. The SID that
 * AddUserToRole takes can come from GetBasicUserSid.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using VideoOS.ConfigurationAPI;
using VideoOS.Installer.Common.Utilities;
using VideoOS.Installer.Logging;
using VideoOS.Installer.SystemConfigurationPlugin.Properties;
using VideoOS.Management.Common;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// Progress goes to the ProgressPlugin base through OnProgressChanged, as a percentage from 0
    /// to 100 plus a resource message.
    /// </summary>
    public class RolePlugin : ProgressPlugin
    {
        public RolePlugin(int serverPort) : base(serverPort) { }

        /// <summary>
        /// Returns the child items of /RoleFolder after reporting 0 and then 100 percent. On any
        /// exception it reports the failure message at 100, logs, and returns null, so callers must
        /// check for null.
        /// </summary>
        public ConfigurationItem[] GetRoles(ConfigurationApiServiceManager serviceManager)
        {
            if (serviceManager == null) throw new ArgumentNullException("serviceManager");

            OnProgressChanged(0, Resources.ProgressGettingRoles);
            try
            {
                var roles = serviceManager.CallWithRetry(client => client.GetChildItems("/RoleFolder"));

                OnProgressChanged(100, Resources.ProgressFinishedGettingRoles);
                return roles;
            }
            catch (Exception e)
            {
                OnProgressChanged(100, Resources.ProgressFailedGettingRoles);
                LogManager.Write(e);
            }

            return null;
        }

        /// <summary>
        /// Returns true only when the submitted result carries a State property equal to "Success".
        /// A missing State, any other value, or any exception gives false. A wait cursor is shown
        /// for the whole call.
        /// </summary>
        public bool CreateBasicUser(ConfigurationApiServiceManager serviceManager, string userName, string password)
        {
            if (serviceManager == null) throw new ArgumentNullException("serviceManager");

            using (new WaitCursor())
            {
                try
                {
                    var basicUserFolder = serviceManager.CallWithRetry(client => client.GetItem("/BasicUserFolder"));

                    // This first invoke on the folder only returns the form for AddBasicUser.
                    // Nothing is created until the second invoke below.
                    var addBasicUserInvokeInfo = serviceManager.CallWithRetry(client => client.InvokeMethod(basicUserFolder, "AddBasicUser"));
                    addBasicUserInvokeInfo.Properties.SetValue("Name", userName);
                    addBasicUserInvokeInfo.Properties.SetValue("password", password);

                    var result = serviceManager.CallWithRetry(client => client.InvokeMethod(addBasicUserInvokeInfo, "AddBasicUser"));

                    string state;
                    // If TryGetPropertyValue fails, the check short-circuits, so a result without
                    // State counts as failure rather than comparing an unset string.
                    if (!result.Properties.TryGetPropertyValue("State", out state) || state != "Success")
                    {
                        return false;
                    }                                        
                }
                catch (Exception e)
                {
                    LogManager.Write(e);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns null whenever the lookup throws, after logging. The exception is swallowed, so a
        /// null SID can mean no match, several matches, or a server error.
        /// </summary>
        public string GetBasicUserSid(ConfigurationApiServiceManager serviceManager, string userName)
        {
            if (serviceManager == null) throw new ArgumentNullException("serviceManager");

            string sid = null;
            using (new WaitCursor())
            {
                try
                {
                    // Single throws unless exactly one user's Name matches case-insensitively; for
                    // example "Bob" and "bob" both match "BOB" and give null. It also throws if an
                    // item has no Name or Sid, or several. The "Sid" key itself is compared
                    // case-sensitively.
                    sid = serviceManager.CallWithRetry(client => client.GetChildItems("/BasicUserFolder"))
                        .Single(u => u.Properties.Single(p => p.Key.Equals("Name", StringComparison.OrdinalIgnoreCase)).Value.Equals(userName, StringComparison.OrdinalIgnoreCase)).Properties.Single(p => p.Key.Equals("Sid")).Value;
                }
                catch (Exception e)
                {
                    LogManager.Write(e);
                }
            }

            return sid;
        }

        /// <summary>
        /// The role is found by name, case-insensitively, and the SID is added to that role's user
        /// folder. The result is true only on a "Success" State; any exception, including a null
        /// result from GetRoles, gives false.
        /// </summary>
        public bool AddUserToRole(ConfigurationApiServiceManager serviceManager, string sid, string roleName)
        {
            if (serviceManager == null) throw new ArgumentNullException("serviceManager");

            using (new WaitCursor())
            {
                try
                {
                    // GetRoles also fires its own 0 and 100 percent progress events. If it fails
                    // it returns null, and the Single below then throws into this method's catch.
                    var rolesFolder = GetRoles(serviceManager);
                    var roleItem = rolesFolder.Single(r => r.Properties.Single(p => p.Key.Equals("Name", StringComparison.OrdinalIgnoreCase)).Value.Equals(roleName, StringComparison.OrdinalIgnoreCase));
                    // Exactly one child of the role must have ItemType "UserFolder", or Single
                    // throws and the method returns false.
                    var userFolder = serviceManager.CallWithRetry(client => client.GetChildItems(roleItem.Path)).Single(c => c.ItemType == "UserFolder");

                    var addRoleMemebrInvokeInfo = serviceManager.CallWithRetry(client => client.InvokeMethod(userFolder, "AddRoleMember"));
                    addRoleMemebrInvokeInfo.Properties.SetValue("Sid", sid);

                    var result = serviceManager.CallWithRetry(client => client.InvokeMethod(addRoleMemebrInvokeInfo, "AddRoleMember"));

                    string state;
                    if (!result.Properties.TryGetPropertyValue("State", out state) || state != "Success")
                    {
                        return false;
                    }                    
                }
                catch (Exception e)
                {
                    LogManager.Write(e);
                    return false;
                }
            }

            return true;
        }
        
        /// <summary>
        /// Progress runs 0, 50, 75, 100. A failed AddRole state returns false without a final 100
        /// percent event, while an exception reports the failure message at 100.
        /// </summary>
        public bool DoCreateOperatorRole(VideoOS.Installer.Common.Utilities.ConfigurationApiServiceManager serviceManager)
        {
            if (serviceManager == null) throw new ArgumentNullException("serviceManager");

            try
            {                
                OnProgressChanged(0, Resources.ProgressCreatingOperatorRole);
                // When using the local host, there will always be one role: "Administrators", therefore any other role means that there are already
                // some roles and this is a remote CMS.
                var existingRoles = serviceManager.CallWithRetry(client => client.GetChildItems("/RoleFolder"));
                // This also rejects an empty role list. For example, a count of 0 or 3 logs that
                // number and returns false.
                if (existingRoles.Length != 1)
                {
                    LogManager.Write(string.Format(CultureInfo.InvariantCulture, "Create Operators role failed, expected number of roles already existing to be 1, but it was {0}", existingRoles.Length), TraceEventType.Information);
                    return false;
                }

                // With exactly one role present, this catches the case where that single role is
                // already named Operators. Both the key and the value are compared
                // case-sensitively.
                if (existingRoles.Any(f => f.Properties.Single(p => p.Key == "Name").Value == "Operators"))
                {
                    LogManager.Write(string.Format(CultureInfo.InvariantCulture, "Create Operators role failed, the Operators Role already exists"), TraceEventType.Information);
                    return false;
                }

                var roleFolder = serviceManager.CallWithRetry(client => client.GetItem("/RoleFolder"));
                var addInvoke = serviceManager.CallWithRetry(client => client.InvokeMethod(roleFolder, "AddRole"));
                addInvoke.Properties.SetValue("Name", "Operators");
                addInvoke.Properties.SetValue("Description", "Default role created by the installer");
                addInvoke.Properties.SetValue("DualAuthorizationRequired", false);
                addInvoke.Properties.SetValue("MakeUsersAnonymousDuringPTZSession", false);
                
                var addResult = serviceManager.CallWithRetry(client => client.InvokeMethod(addInvoke, "AddRole"));
                string state;

                // On failure the server's ErrorText is logged when present and non-empty;
                // otherwise a generic message is logged.
                if (!addResult.Properties.TryGetPropertyValue("State", out state) || state != "Success")
                {
                    string errorText;
                    if (addResult.Properties.TryGetPropertyValue("ErrorText", out errorText) && !string.IsNullOrEmpty(errorText))
                    {
                        LogManager.Write(string.Format(CultureInfo.InvariantCulture, "Create Operator role failed with error: {0}", errorText), TraceEventType.Information);
                    } else
                    {
                        LogManager.Write(string.Format("Create Operator role failed, but could not get error message."), TraceEventType.Information);
                    }
                                                            
                    return false;
                }

                OnProgressChanged(50, Resources.ProgressOperatorRoleCreated);

                // The new role is fetched again by the Path returned in the AddRole result.
                // ChangeOverallSecurityPermissions is then invoked on this item, not on the
                // result.
                var roleItem = serviceManager.CallWithRetry(client => client.GetItem(addResult.Path));

                OnProgressChanged(75, Resources.ProgressChangingSecurityOnRole);
                
                // If this throws, the catch below reports failure, but the Operators role already
                // exists on the server. A later call would then find two roles and return false at
                // the count check.
                ChangeSecurityOnRole(serviceManager, roleItem);

                OnProgressChanged(100, Resources.ProgressSecurityOnRoleChanged);
                return true;
            }
            catch (Exception e)
            {
                LogManager.Write(e);
                OnProgressChanged(100, Resources.ProgressCreatingOperatorRoleFailed);
            }

            return false;
        }
               
        /// <summary>
        /// Namespaces are changed one after another with separate server calls. If a later one
        /// throws, for example Speakers, the changes to Cameras and Microphones stay applied and
        /// the exception reaches the caller.
        /// </summary>
        private static void ChangeSecurityOnRole(ConfigurationApiServiceManager serviceManager, ConfigurationItem roleItem)
        {
            ChangeSecurityOnRole(serviceManager, roleItem, "Cameras");
            ChangeSecurityOnRole(serviceManager, roleItem, "Microphones");
            ChangeSecurityOnRole(serviceManager, roleItem, "Speakers");
            ChangeSecurityOnRole(serviceManager, roleItem, "View Groups");
        }

        /// <summary>
        /// Each namespace takes three round trips. The first returns a form whose SecurityNamespace
        /// property lists its choices in ValueTypeInfos. The second, sent after a choice is picked,
        /// returns the permission form. The third submits the permissions.
        /// </summary>
        private static void ChangeSecurityOnRole(ConfigurationApiServiceManager serviceManager, ConfigurationItem roleItem, string item)
        {
            var namespaceSelectionInvokeInfo = serviceManager.CallWithRetry(client => client.InvokeMethod(roleItem, "ChangeOverallSecurityPermissions"));
            var property = namespaceSelectionInvokeInfo.Properties.FirstOrDefault(p => p.Key.Equals("SecurityNamespace", StringComparison.Ordinal));
            // The namespace is chosen by comparing each choice's Name to item with default,
            // case-sensitive string equality. Its Value becomes the selected SecurityNamespace.
            var valueInfo = property.ValueTypeInfos.FirstOrDefault(info => info.Name.Equals(item));
            property.Value = valueInfo.Value;

            var changeSecurityPermissionInvokeInfo = serviceManager.CallWithRetry(client => client.InvokeMethod(namespaceSelectionInvokeInfo, "ChangeOverallSecurityPermissions"));
            // GENERIC_READ is allowed in every namespace. "View Groups" matches none of the
            // branches below, so it gets only this permission.
            changeSecurityPermissionInvokeInfo.Properties.SetValue("GENERIC_READ", "Allow");
            if (item.Equals("Cameras", StringComparison.OrdinalIgnoreCase))
            {
                changeSecurityPermissionInvokeInfo.Properties.SetValue("VIEW_LIVE", "Allow");
                changeSecurityPermissionInvokeInfo.Properties.SetValue("SMARTSEARCH", "Allow");
                changeSecurityPermissionInvokeInfo.Properties.SetValue("PLAYBACK", "Allow");
                changeSecurityPermissionInvokeInfo.Properties.SetValue("READ_SEQUENCES", "Allow");
                changeSecurityPermissionInvokeInfo.Properties.SetValue("CREATE_BOOKMARKS", "Allow");
                changeSecurityPermissionInvokeInfo.Properties.SetValue("READ_BOOKMARKS", "Allow");
            }
            else if (item.Equals("Microphones", StringComparison.OrdinalIgnoreCase))
            {
                changeSecurityPermissionInvokeInfo.Properties.SetValue("LISTEN", "Allow");
                changeSecurityPermissionInvokeInfo.Properties.SetValue("PLAYBACK", "Allow");
                changeSecurityPermissionInvokeInfo.Properties.SetValue("READ_SEQUENCES", "Allow");
                changeSecurityPermissionInvokeInfo.Properties.SetValue("CREATE_BOOKMARKS", "Allow");
                changeSecurityPermissionInvokeInfo.Properties.SetValue("READ_BOOKMARKS", "Allow");
            }
            else if (item.Equals("Speakers", StringComparison.OrdinalIgnoreCase))
            {
                changeSecurityPermissionInvokeInfo.Properties.SetValue("LISTEN", "Allow");
                changeSecurityPermissionInvokeInfo.Properties.SetValue("SPEAK", "Allow");
                changeSecurityPermissionInvokeInfo.Properties.SetValue("PLAYBACK", "Allow");
                changeSecurityPermissionInvokeInfo.Properties.SetValue("READ_SEQUENCES", "Allow");
                changeSecurityPermissionInvokeInfo.Properties.SetValue("CREATE_BOOKMARKS", "Allow");
                changeSecurityPermissionInvokeInfo.Properties.SetValue("READ_BOOKMARKS", "Allow");
            }
            // This submits the filled-in permissions. Errors from this call reach the caller only
            // as exceptions.
            serviceManager.CallWithRetry(client => client.InvokeMethod(changeSecurityPermissionInvokeInfo, "ChangeOverallSecurityPermissions"));
        }
    }
}
