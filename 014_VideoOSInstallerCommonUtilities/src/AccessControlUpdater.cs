/*
 * Replaces or extends the Windows access control list of one file or directory, given by the path
 * passed to the constructor. SetFileAccessControl rebuilds a file's list from scratch: it blocks
 * inheritance, removes the explicit rules, then adds three fixed rules for the chosen account,
 * built-in Administrators and built-in Users. SetDirectoryAccessControl keeps the existing rules,
 * can change inheritance, and adds caller-supplied rights for the account and Administrators that
 * flow down to subfolders and files. Both methods turn the account into a SID the same way, and
 * both wrap failures inside their try blocks in FileAccessControlException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using static VideoOS.Installer.Common.Utilities.AccessControlUpdater;

namespace VideoOS.Installer.Common.Utilities
{
    public class AccessControlUpdater
    {
        /// <summary>
        /// Decides what SetDirectoryAccessControl does to inheritance from the parent. NoChange
        /// leaves the directory's protection flag as it is.
        /// </summary>
        public enum InheritanceOption
        {
            NoChange,
            DisableInheritance,
            EnableInheritance,
            // Inheritance on, and every existing subdirectory and file made to inherit from the directory again.
            AllSubdirectoriesAndFiles
        }

        /// <summary>
        /// Path of the target. SetFileAccessControl treats it as a file and
        /// SetDirectoryAccessControl treats it as a directory. Nothing checks it until one of them
        /// runs.
        /// </summary>
        string _directoryOrFilePath;

        public AccessControlUpdater(string filePath)
        {
            _directoryOrFilePath = filePath;
        }

        /// <summary>
        /// The accountValue check sits outside the try block. A null or empty value therefore
        /// throws ArgumentNullException directly, not FileAccessControlException.
        /// </summary>
        public void SetFileAccessControl(bool userAccount, string accountValue)
        {
            if (String.IsNullOrEmpty(accountValue))
                throw new ArgumentNullException(nameof(accountValue));

            try
            {
                FileSecurity fSecurity = File.GetAccessControl(_directoryOrFilePath);

                // Protects the list from inheritance. Passing false for preservation drops the
                // inherited rules instead of copying them in as explicit ones.
                fSecurity.SetAccessRuleProtection(true, false);

                //remove all existing access rules (inherited ones were already blocked)
                foreach (FileSystemAccessRule rule in fSecurity.GetAccessRules(true, false, typeof(NTAccount)))
                {
                    // A false result becomes an exception, so the file never keeps a leftover
                    // rule. The catch below wraps it like any other failure.
                    if (!fSecurity.RemoveAccessRule(rule))
                    {
                        throw new UnauthorizedAccessException(string.Format(CultureInfo.InvariantCulture, "SetFileAccessControl(): Could not remove an access rule from {0}", _directoryOrFilePath));
                    }
                }

                SecurityIdentifier sid = null;

                // Any service account name other than "localsystem" or "localservice" (case ignored)
                // maps to Network Service, so a misspelled name fails silently rather than throwing.
                if (!userAccount)
                {
                    //no UPN provided, use service account
                    if (accountValue.Equals("localsystem", StringComparison.OrdinalIgnoreCase))
                    {
                        sid = new SecurityIdentifier(WellKnownSidType.LocalSystemSid, null);
                    }
                    else if (accountValue.Equals("localservice", StringComparison.OrdinalIgnoreCase))
                    {
                        sid = new SecurityIdentifier(WellKnownSidType.LocalServiceSid, null);
                    }
                    else
                    {
                        sid = new SecurityIdentifier(WellKnownSidType.NetworkServiceSid, null);
                    }
                }
                else
                {
                    //user-specified UPN was provided
                    NTAccount ntAccount = new NTAccount(accountValue);
                    // Translate throws when the name cannot be mapped to a SID, and the catch
                    // below wraps that too.
                    sid = (SecurityIdentifier)ntAccount.Translate(typeof(SecurityIdentifier));
                }

                // --- Explicit ACEs --- 
                fSecurity.AddAccessRule(new FileSystemAccessRule(sid, FileSystemRights.ReadData | FileSystemRights.WriteData | FileSystemRights.AppendData | FileSystemRights.ReadExtendedAttributes | FileSystemRights.WriteExtendedAttributes | FileSystemRights.ReadAttributes | FileSystemRights.WriteAttributes | FileSystemRights.ReadPermissions, AccessControlType.Allow));

                // The rule just added gives the account read and write of data, attributes and
                // extended attributes, plus ReadPermissions, but not execute or delete. With the
                // two rules below, the file ends up with three explicit rules: that one, full
                // control for Administrators, and read-and-execute for Users.
                var builtInAdministratorsIdentity = new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null);
                fSecurity.AddAccessRule(new FileSystemAccessRule(builtInAdministratorsIdentity, FileSystemRights.FullControl, AccessControlType.Allow));

                var builtInUsersIdentity = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
                fSecurity.AddAccessRule(new FileSystemAccessRule(builtInUsersIdentity, FileSystemRights.ReadAndExecute, AccessControlType.Allow));

                // Nothing is written to disk until here, so an earlier failure leaves the file's
                // security unchanged.
                File.SetAccessControl(_directoryOrFilePath, fSecurity);
            }
            catch (Exception ex)
            {
                throw new FileAccessControlException(string.Format(CultureInfo.InvariantCulture, "SetFileAccessControl(): Failed to set access control for {0}, Exception: {1}", _directoryOrFilePath, ex.Message), ex);
            }
        }

        /// <summary>
        /// Unlike the file variant, this keeps existing explicit rules and only adds to them.
        /// Example: userAccountRights {Modify} and builtInAdminRights {FullControl} add two allow
        /// rules, and each applies to the directory, its subfolders and their files.
        /// </summary>
        public void SetDirectoryAccessControl(bool userAccount, string accountValue, IReadOnlyCollection<FileSystemRights> userAccountRights, IReadOnlyCollection<FileSystemRights> builtInAdminRights, InheritanceOption inheritanceOption)
        {
            if (String.IsNullOrEmpty(accountValue))
                throw new ArgumentNullException("accountValue");

            try
            {
                DirectoryInfo dInfo = new DirectoryInfo(_directoryOrFilePath);
                DirectorySecurity dSecurity = dInfo.GetAccessControl();

                // When SetAccessRuleProtection turns protection off, its second argument is
                // ignored. DisableInheritance passes false, so inherited rules are removed rather
                // than copied.
                if (inheritanceOption == InheritanceOption.EnableInheritance || inheritanceOption == InheritanceOption.AllSubdirectoriesAndFiles)
                {
                    dSecurity.SetAccessRuleProtection(false, false);
                }
                else if (inheritanceOption == InheritanceOption.DisableInheritance)
                {
                    dSecurity.SetAccessRuleProtection(true, false);
                }

                SecurityIdentifier sid = null;

                NTAccount userAccountValue;
                // Resolves the account as SetFileAccessControl does, with the same fallback. When
                // userAccount is set, the name is translated, and a name that cannot be mapped
                // throws.
                if (!userAccount)
                {
                    //no UPN provided, use service account
                    if (accountValue.Equals("localsystem", StringComparison.OrdinalIgnoreCase))
                    {
                        sid = new SecurityIdentifier(WellKnownSidType.LocalSystemSid, null);
                    }
                    else if (accountValue.Equals("localservice", StringComparison.OrdinalIgnoreCase))
                    {
                        sid = new SecurityIdentifier(WellKnownSidType.LocalServiceSid, null);
                    }
                    else
                    {
                        sid = new SecurityIdentifier(WellKnownSidType.NetworkServiceSid, null);
                    }
                }
                else
                {
                    //user-specified UPN was provided
                    userAccountValue = new NTAccount(accountValue);
                    sid = (SecurityIdentifier)userAccountValue.Translate(typeof(SecurityIdentifier));
                }

                // Each right becomes its own allow rule with ContainerInherit and ObjectInherit
                // and no propagation limit. An empty collection adds nothing; a null one throws
                // and is wrapped.
                userAccountRights.ToList().ForEach(userAccountRight =>
                {
                    dSecurity.AddAccessRule(new FileSystemAccessRule(sid,
                      userAccountRight,
                      InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                      PropagationFlags.None,
                      AccessControlType.Allow)
                    );
                    
                });              

                builtInAdminRights.ToList().ForEach(adminRight =>
                {
                    SecurityIdentifier sidBuiltInAdministrators = new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null);
                    dSecurity.AddAccessRule(new FileSystemAccessRule(sidBuiltInAdministrators,
                      adminRight,
                      InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                      PropagationFlags.None,
                      AccessControlType.Allow)
                    );
                });
 
                // The root is written before any descendant is touched. If the walk below fails
                // part-way, the root and the children already handled keep their new settings.
                dInfo.SetAccessControl(dSecurity);
                // Only AllSubdirectoriesAndFiles walks the tree. Every subdirectory and file at
                // any depth has protection turned off, so it inherits from its parent again, while
                // its own explicit rules stay.
                if (inheritanceOption == InheritanceOption.AllSubdirectoriesAndFiles)
                {
                    foreach (DirectoryInfo subdirectory in dInfo.EnumerateDirectories("*", SearchOption.AllDirectories))
                    {
                        DirectorySecurity subSecurity = subdirectory.GetAccessControl();
                        subSecurity.SetAccessRuleProtection(false, false);
                        subdirectory.SetAccessControl(subSecurity);
                    }
                    foreach (FileInfo file in dInfo.EnumerateFiles("*", SearchOption.AllDirectories))
                    {
                        FileSecurity fileSecurity = file.GetAccessControl();
                        fileSecurity.SetAccessRuleProtection(false, false);
                        file.SetAccessControl(fileSecurity);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new FileAccessControlException(string.Format(CultureInfo.InvariantCulture, "SetDirectoryAccessControl: Failed to set access control for {0}, Exception: {1}", _directoryOrFilePath, ex.Message), ex);
            }
        }

        /// <summary>
        /// Overload that leaves inheritance untouched.
        /// </summary>
        public void SetDirectoryAccessControl(bool userAccount, string accountValue, IReadOnlyCollection<FileSystemRights> userAccountRights, IReadOnlyCollection<FileSystemRights> builtInAdminRights)
        {
            SetDirectoryAccessControl(userAccount, accountValue, userAccountRights, builtInAdminRights, InheritanceOption.NoChange);
        }
    }
}
