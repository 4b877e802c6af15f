/*
 * Chooses and validates the Windows account that the recording server service will run under. On
 * its first activation the page reads the stored selection from the registry and the account the
 * installed recording service runs as (queried through WMI). It picks the more relevant of the two
 * and preselects either a predefined system account or a named user, depending on whether the
 * install is typical, failover or custom; that first result is cached and reused. On continue the
 * choice is validated, confirmed if an upgrade changes the account, and written to GlobalData
 * under RECSERVICEACCOUNT, RECPASSWORD and RECUSERACCOUNT.
 */
using System;
using System.IO;
using System.Management;
using System.ServiceProcess;
using System.Text.RegularExpressions;
using System.Security.Principal;
using System.Windows.Forms;
using System.Linq;

using VideoOS.Common.Integration;
using VideoOS.Installer.Common;
using VideoOS.Installer.Common.ServiceAccountHelper;
using VideoOS.Installer.Common.Utilities;
using VideoOS.Installer.Logging;
using VideoOS.Installer.Manager;
using VideoOS.Installer.UI.Framework;

using VideoOS.Installer.RecorderPlugins.Properties;

namespace VideoOS.Installer.RecorderPlugins
{
    /// <summary>
    /// Server way - Do you have current service users - or define a new one.
    /// </summary>
    public class ServerServiceAccountControl : WizardPageServiceAccount
    {
        // XProtect Corporate's application data folder name in C:\ProgramData, pre-xprotect rebrandings etc. Historical number.
        const string OldRecServerProgramDataFolder = "XProtect Corporate Recording Server";

        // XProtect Corporate's application data folder name in C:\ProgramData, pre-xprotect rebrandings etc. Historical number.
        const string OldFailoverProgramDataFolder = "XProtect Corporate Failover Server";

        /// <summary>
        /// Passed as the caller tag to GlobalData.SetValue. The activation name is also used by
        /// SetDefaultPredefinedAccount, because that method runs while the page is being activated.
        /// </summary>
        const string OnBeforeContinueDebugName = "ServerServiceAccount.OnBeforeContinue()";
        const string OnBeforeActivateDebugName = "ServerServiceAccount.OnBeforeActivate()";

        private System.ComponentModel.IContainer components;

        public ServerServiceAccountControl() : base(false, "LocalService")
        {
            InitializeComponent();
            PageName = "ServerServiceAccountPage";
        }

        // performance trick, activation is done only when this page is opened by a click. When custom, this flag is need
        // as the xml-file might be not available yet (archive tool creates it) when the page navigation is done the first time
        private bool? showPage;

        /// <summary>
        /// Pairs a ServiceAccount value with two names: the name Windows reports for its well-known
        /// SID in the current language, and a fixed English form. This lets a name read from the
        /// registry or WMI be matched in either spelling.
        /// </summary>
        private class SystemServiceAccount
        {
            public ServiceAccount ServiceAccount { get; }
            public string LocalizedName { get; }
            public string NonLocalizedName { get; }

            public SystemServiceAccount(ServiceAccount serviceAccount)
            {
                WellKnownSidType wellKnownSidType;
                switch (serviceAccount)
                {
                    case ServiceAccount.LocalService:
                        wellKnownSidType = WellKnownSidType.LocalServiceSid;
                        NonLocalizedName = @"NT AUTHORITY\LocalService";
                        break;
                    case ServiceAccount.LocalSystem:
                        wellKnownSidType = WellKnownSidType.LocalSystemSid;
                        NonLocalizedName = "LocalSystem";
                        break;
                    case ServiceAccount.NetworkService:
                        wellKnownSidType = WellKnownSidType.NetworkServiceSid;
                        NonLocalizedName = @"NT AUTHORITY\NetworkService";
                        break;
                    default:
                        // Any other value, User included, is rejected because it has no well-known
                        // SID to translate.
                        throw new ArgumentException("", nameof(serviceAccount));
                }

                ServiceAccount = serviceAccount;
                // The SID is translated to an account name, so on a non-English Windows
                // LocalizedName can differ from NonLocalizedName.
                NTAccount account = (NTAccount)new SecurityIdentifier(wellKnownSidType, null).Translate(typeof(NTAccount));
                LocalizedName = account.Value;
            }
        }

        /// <summary>
        /// Holds only LocalSystem and NetworkService, checked in that order. A name ending in
        /// LocalService therefore matches nothing here and ResolveServiceAccount reports it as
        /// User. The SID translations run once, when the class is first used.
        /// </summary>
        private static readonly SystemServiceAccount[] systemServiceAccounts = new []
        {
            new SystemServiceAccount(ServiceAccount.LocalSystem),
            new SystemServiceAccount(ServiceAccount.NetworkService),
        };

        // called on first tab click (not when white-screen back navigation)
        public override bool OnBeforeActivate()
        {
            // The first result is kept, so whether the page is shown is decided once for each
            // control instance.
            if (showPage == null)
            {
                showPage = OnBeforeActivateInternal();
            }

            return showPage.Value;
        }

        public bool OnBeforeActivateInternal()
        {
            ResetSubLine();

            // read current user
            var currentSelectedUser = ReadCurrentSelectedUser();

            // read recording server service user
            var recordingServerServiceUser = ReadCurrentRecordingServerServiceUser();

            // True only when both sources found an account and they disagree. For a system account
            // the types are compared; for a user account the names are compared ignoring case. For
            // example, stored "CORP\svc" with the service running as "corp\SVC" is not custom, but
            // stored LocalSystem with the service running as NetworkService is.
            var isCustom = currentSelectedUser.exists
                            && recordingServerServiceUser.exists
                            && ((currentSelectedUser.serviceAccount != ServiceAccount.User && currentSelectedUser.serviceAccount != recordingServerServiceUser.serviceAccount)
                            || (currentSelectedUser.serviceAccount == ServiceAccount.User && !string.Equals(currentSelectedUser.userName, recordingServerServiceUser.userName, StringComparison.OrdinalIgnoreCase)));

            // The running service's account wins only when the two sources disagree. If the
            // registry holds nothing, the WMI result is not used and
            // mostRelevantServiceUser.exists is false.
            var mostRelevantServiceUser = isCustom ? recordingServerServiceUser : currentSelectedUser;

            // In typical mode the return value decides whether this page is shown at all.
            if (PluginUtilities.Instance.IsTypical)
            {
                LogManager.Write("TYPICAL mode selected.", System.Diagnostics.TraceEventType.Information);
                radioButtonPredefinedAccounts.Enabled = true;

                if (mostRelevantServiceUser.exists)
                {
                    if (mostRelevantServiceUser.serviceAccount == ServiceAccount.User)
                    {
                        SetSelectedUserAccount(mostRelevantServiceUser.userName);
                        // A named user account always makes the page visible.
                        return true;
                    }
                    else
                    {
                        // A predefined system account is preselected, and the page shows only if
                        // the two sources disagreed.
                        SetDefaultPredefinedAccount(mostRelevantServiceUser.serviceAccount);
                    }

                    // true here means we have a relevant user account to dispaly - page will be visible. False means blank page remains visible atm (see method top)
                    return isCustom;
                }

                // fallback solution 
                if (RecorderConfigXmlFileExists())
                {
                    // No account is known but an existing recorder configuration is found, so
                    // LocalSystem is preselected and execution falls through to return true.
                    SetDefaultPredefinedAccount(ServiceAccount.LocalSystem);
                }
                else
                {
                    // On a machine with no recorder configuration, NetworkService is stored and
                    // the page stays hidden.
                    SetDefaultPredefinedAccount(ServiceAccount.NetworkService);
                    return false; // blank page remains visible - this typical page is not required
                }
            }
            else if (PluginUtilities.Instance.FailoverInstallation)
            {
                LogManager.Write("FAILOVER mode selected.", System.Diagnostics.TraceEventType.Information);

                // failover is always user (up to this page - and default LocalSystem - user might be difference if selected on Exisnting page)
                radioButtonPredefinedAccounts.Enabled = false;
                // The user name is empty when neither source found an account, which leaves the
                // field blank for entry.
                SetSelectedUserAccount(mostRelevantServiceUser.userName);
                labelSubHeading.Text = Resources.ServiceAccount_FailoverSubLine;
            }
            else if (PluginUtilities.Instance.IsCustom)
            {
                LogManager.Write("CUSTOM mode selected.", System.Diagnostics.TraceEventType.Information);

                // rec server or xml-file unavailable (defaults will work fine)
                if (mostRelevantServiceUser.exists)
                {
                    if (mostRelevantServiceUser.serviceAccount == ServiceAccount.User)
                    {
                        // Custom mode always shows the page, whichever branch is taken here.
                        radioButtonPredefinedAccounts.Checked = false;
                        SetSelectedUserAccount(mostRelevantServiceUser.userName);
                    }
                    else
                    {
                        SetDefaultPredefinedAccount(mostRelevantServiceUser.serviceAccount);
                    }
                }
                else
                {
                    SetDefaultPredefinedAccount(RecorderConfigXmlFileExists() ? ServiceAccount.LocalSystem : ServiceAccount.NetworkService);
                }
            }
            else
            {
                // Reached only when none of the typical, failover or custom flags is set.
                throw new InvalidOperationException("No service user selection has been made for the recording server install.");
            }

            return true;
        }

        /// <summary>
        /// Selects the user-account option and fills in the name. The password box is left
        /// untouched.
        /// </summary>
        private void SetSelectedUserAccount(string userName)
        {
            radioButtonAccounts.Checked = true;
            textBoxAccountName.Text = userName;
        }

        /// <summary>
        /// Matches the end of the name, ignoring case, against both names of each entry in
        /// systemServiceAccounts, and the first hit wins. For example, "NT
        /// AUTHORITY\NetworkService" gives NetworkService, "LocalSystem" gives LocalSystem and
        /// "CORP\svc" gives User.
        /// </summary>
        private static ServiceAccount ResolveServiceAccount(string userName)
        {
            var result = ServiceAccount.User;
            var systemServiceAsccount = systemServiceAccounts.FirstOrDefault(a => userName.EndsWith(a.LocalizedName, StringComparison.OrdinalIgnoreCase) || userName.EndsWith(a.NonLocalizedName, StringComparison.OrdinalIgnoreCase));
            if (systemServiceAsccount != null)
            {
                result = systemServiceAsccount.ServiceAccount;
                LogManager.Write(FormattableString.Invariant($"Resolved user name '{userName}' to service account type '{systemServiceAsccount.ServiceAccount}' with name '{systemServiceAsccount.NonLocalizedName}' (localized '{systemServiceAsccount.LocalizedName}')"));
            }
            else
            {
                LogManager.Write(FormattableString.Invariant($"Resolved user name '{userName}' to service account type '{result}'"));
            }

            return result;
        }

        /// <summary>
        /// Reads the stored user name and the UserAccount flag from the registry key supplied by
        /// PluginUtilities. Any exception is logged, and the values read up to that point are kept.
        /// </summary>
        private static (bool exists, string userName, ServiceAccount serviceAccount) ReadCurrentSelectedUser()
        {
            string userName = string.Empty;

            bool isUserAccount = false;
            try
            {
                userName = PluginUtilities.Instance.GetValueFromRegistry(PluginUtilities.Instance.LookupRegistryKey, PluginUtilities.Instance.LookupUser);
                LogManager.Write(PluginUtilities.Instance.LookupRegistryKey);

                var isUserAccountValue = PluginUtilities.Instance.GetValueFromRegistry(PluginUtilities.Instance.LookupRegistryKey, "UserAccount");
                if (!string.IsNullOrEmpty(isUserAccountValue))
                {
                    // Only the text "true", in any case, marks the stored value as a user account.
                    // Any other text leaves the flag false.
                    isUserAccount = string.Equals(isUserAccountValue, "true", StringComparison.OrdinalIgnoreCase);
                }

                LogManager.Write(FormattableString.Invariant($"Retrieved from the registry: {PluginUtilities.Instance.LookupUser}='{userName}' UserAccount='{isUserAccount}'"), System.Diagnostics.TraceEventType.Information);
            }
            catch (ArgumentNullException exc)
            {
                LogManager.Write("ArgumentNullException: " + exc.ParamName);
            }
            catch (ArgumentException exc)
            {
                LogManager.Write("ArgumentException: " + exc.ParamName + " " + exc.Message);
            }
            catch (Exception exc)
            {
                LogManager.Write(exc.Message);
            }

            var exists = !string.IsNullOrEmpty(userName);
            // When the flag is true the result is always User. Otherwise a non-empty name is
            // resolved by its suffix, and an empty name yields User with exists false.
            var serviceAccount = isUserAccount ? ServiceAccount.User : exists ? ResolveServiceAccount(userName) : ServiceAccount.User;

            return (exists, userName, serviceAccount);
        }

        /// <summary>
        /// Looks up the recording service by its service name, ignoring case, among all services
        /// returned by WMI. Its StartName is the account the service runs as, and a missing
        /// StartName becomes an empty string.
        /// </summary>
        private static (bool exists, string userName, ServiceAccount serviceAccount) ReadCurrentRecordingServerServiceUser()
        {
            try
            {
                using (var searcher = new ManagementObjectSearcher("SELECT Name, StartName FROM Win32_Service"))
                {
                    var serviceUser = searcher.Get().Cast<ManagementObject>()
                        .Select(s => new { Name = s["Name"].ToString(), User = s["StartName"]?.ToString() ?? "" })
                        .FirstOrDefault(s => string.Equals(OemResources.Instance.Recorder.ServiceName, s.Name, StringComparison.OrdinalIgnoreCase));

                    if (serviceUser != null)
                    {
                        var user = serviceUser.User;
                        var userMatch = Regex.Match(user, @"(?<user>[^@]+)@(?<domain>[^@]+)");
                        if (userMatch.Success)
                        {
                            var userPart = userMatch.Groups["user"].Value;
                            var domainPart = userMatch.Groups["domain"].Value;
                            user = domainPart + @"\" + userPart;
                        }

                        // The account type is resolved from the unconverted StartName, while the
                        // converted form is returned as the name.
                        var result = (exists: true, userName: user, serviceAccount: ResolveServiceAccount(serviceUser.User));
                        LogManager.Write(FormattableString.Invariant($"Recording server currently running as : User name: '{result.userName}', Service account: '{result.serviceAccount}'"), System.Diagnostics.TraceEventType.Information);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                // A WMI failure is logged and produces the same not-found result as a missing
                // service.
                LogManager.Write(ex.Message);
            }

            return (exists: false, string.Empty, ServiceAccount.User);
        }


        /// <summary>
        /// Writes the account to RECSERVICEACCOUNT right away, so GlobalData holds a value before
        /// OnBeforeContinue runs. It then switches the page to the predefined option, clears the
        /// user name and selects the matching combo entry.
        /// </summary>
        private void SetDefaultPredefinedAccount(ServiceAccount defAccount)
        {
            var serviceAcoount = new ServiceAccountHelper.ServiceAccountItem(defAccount.ToString(), defAccount);
            GlobalData.SetValue("RECSERVICEACCOUNT", serviceAcoount.AccountName, OnBeforeActivateDebugName);

            radioButtonPredefinedAccounts.Enabled = true;
            radioButtonPredefinedAccounts.Checked = true;
            textBoxAccountName.Text = string.Empty;
            // Linear search: the index ends at the position of the first combo item whose
            // ServiceAccount equals defAccount.
            var index = 0;
            foreach (var item in comboBoxPredefAccounts.Items)
            {
                var serviceAccountItem = item as ServiceAccountHelper.ServiceAccountItem;
                if (serviceAccountItem != null && serviceAccountItem.ServiceAccount == defAccount)
                {
                    break;
                }

                index++;
            }

            comboBoxPredefAccounts.SelectedIndex = index;
        }

        /// <summary>
        /// Checks for RecorderConfig.xml in two places. First it looks in the current data folder
        /// of the failover or recording server. Then it looks under CommonApplicationData, the
        /// company name, and the older folder name held in the constants above.
        /// </summary>
        private static bool RecorderConfigXmlFileExists()
        {
            var commonAppDataFolder = PluginUtilities.Instance.FailoverInstallation
                ? OemResources.Instance.FailoverServer.CommonApplicationDataFolder
                : OemResources.Instance.Recorder.CommonApplicationDataFolder;

            if (File.Exists(Path.Combine(commonAppDataFolder, "RecorderConfig.xml")))
            {
                LogManager.Write("RecorderConfig.xml was found on the machine.", System.Diagnostics.TraceEventType.Information);
                return true;
            }

            var oldAppDataFolder = PluginUtilities.Instance.FailoverInstallation ? OldFailoverProgramDataFolder : OldRecServerProgramDataFolder;
            if (File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), OemResources.Instance.App.CompanyName, oldAppDataFolder, "RecorderConfig.xml")))
            {
                LogManager.Write("RecorderConfig.xml of pre 13 version was found on the machine.", System.Diagnostics.TraceEventType.Information);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Every failed check returns false before anything is stored. GlobalData is written only
        /// once all checks for the chosen option have passed.
        /// </summary>
        public override bool OnBeforeContinue()
        {
            if (radioButtonAccounts.Checked)
            {
                /// Check for empty text field as well
                if (!ValidateEntersValues())
                {
                    return false;
                }

                var accountName = textBoxAccountName.Text;
                // A name without a backslash is qualified as a domain or local user using this
                // machine's name and domain. If it comes back unchanged, the account type could
                // not be determined, so the user is warned and sent back to the field.
                if (!accountName.Contains("\\"))
                {
                    accountName = UserAccountHandling.CheckDomainOrLocalUser(textBoxAccountName.Text, Environment.MachineName, Environment.UserDomainName);

                    if (accountName == textBoxAccountName.Text)
                    {
                        MessageHelper.ShowInstallerMessageBox(
                            Resources.MessageBox_UnableToVerifyAccountType_Caption,
                            Resources.MessageBox_UnableToVerifyAccountType,
                            InstallerMessageBoxIcon.Warning);
                        textBoxAccountName.Focus();
                        textBoxAccountName.SelectAll();
                        return false;
                    }
                }

                // On an upgrade that changes the account, the user must confirm with Yes to
                // continue.
                if (IsUpgradeAndServiceUserChanged(accountName))
                {
                    if (MessageHelper.ShowInstallerMessageBox(Resources.MessageBox_MakeSureUserHasAccess_Caption, string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.MessageBox_MakeSureUserHasAccess, accountName), InstallerMessageBoxIcon.Warning, InstallerMessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        textBoxAccountName.Focus();
                        textBoxAccountName.SelectAll();
                        return false;
                    }
                }

                // Checks the account and password together. Any error other than errorNoError is
                // reported and blocks continuing.
                ServiceAccountErrorString asErrorString = VideoOS.Installer.Common.ServiceAccountHelper.Account.ServiceAccountPasswordValidation(accountName, textBoxPassword.Text);

                if (asErrorString != ServiceAccountErrorString.errorNoError)
                {
                    ServiceAccountErrorHelper.ThrowErrorMessage(asErrorString);
                    return false;
                }

                // A failover install grants the interactive logon right and the service logon
                // right, each only if the account lacks it. res stays errorNoError when a right is
                // already present, and any failed grant stops here.
                if (PluginUtilities.Instance.FailoverInstallation)
                {
                    ServiceAccountErrorString res = ServiceAccountErrorString.errorNoError;
                    using (new ShowWaitCursor())
                    {
                        if (!VideoOS.Installer.Common.ServiceAccountHelper.Account.HasAccountAccountRight(string.Empty, accountName, "SeInteractiveLogonRight"))
                        {
                            res = VideoOS.Installer.Common.ServiceAccountHelper.Account.SetServiceAccountRights("SeInteractiveLogonRight", accountName, textBoxPassword.Text);
                        }

                        if (res != ServiceAccountErrorString.errorNoError)
                        {
                            return false;
                        }

                        if (!VideoOS.Installer.Common.ServiceAccountHelper.Account.HasAccountAccountRight(string.Empty, accountName, "SeServiceLogonRight"))
                        {
                            res = VideoOS.Installer.Common.ServiceAccountHelper.Account.SetServiceAccountRights("SeServiceLogonRight", accountName, textBoxPassword.Text);
                        }

                        if (res != ServiceAccountErrorString.errorNoError)
                        {
                            return false;
                        }
                        LogManager.Write(string.Format(System.Globalization.CultureInfo.InvariantCulture, Resources.Logging_ServiceAccountAddRightGranted, accountName), System.Diagnostics.TraceEventType.Information);
                    }
                }
                
                GlobalData.SetValue("RECSERVICEACCOUNT", accountName, OnBeforeContinueDebugName);
                // The password is encrypted before it is stored.
                GlobalData.SetValue("RECPASSWORD", EncryptHelper.EncryptPassword(textBoxPassword.Text, true), OnBeforeContinueDebugName);
                GlobalData.SetValue("RECUSERACCOUNT", "true", OnBeforeContinueDebugName);
            }
            else
            {
                // If no combo item is selected, only RECUSERACCOUNT is written, and
                // RECSERVICEACCOUNT keeps any earlier value, such as the one set during
                // activation.
                var predefinedAccount = comboBoxPredefAccounts.SelectedItem as ServiceAccountHelper.ServiceAccountItem;
                if (predefinedAccount != null)
                {
                    if (IsUpgradeAndServiceUserChanged(predefinedAccount.AccountName))
                    {
                        if (MessageHelper.ShowInstallerMessageBox(Resources.MessageBox_MakeSureUserHasAccess_Caption, string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.MessageBox_MakeSureUserHasAccess, predefinedAccount.AccountName), InstallerMessageBoxIcon.Warning, InstallerMessageBoxButtons.YesNo) == DialogResult.No)
                        {
                            return false;
                        }
                    }
                    
                    GlobalData.SetValue("RECSERVICEACCOUNT", predefinedAccount.AccountName, OnBeforeContinueDebugName);
                }

                GlobalData.SetValue("RECUSERACCOUNT", "false", OnBeforeContinueDebugName);
                // Removes any password stored by an earlier user-account choice.
                GlobalData.RemoveValue("RECPASSWORD");
            }

            return true;
        }

        /// <summary>
        /// True only when IS_UPGRADE is exactly "true" and a RECSERVICEACCOUNT parameter exists
        /// that differs from userAccount. The comparison is case-sensitive, so "NT
        /// AUTHORITY\NetworkService" against "nt authority\networkservice" counts as changed.
        /// </summary>
        private static bool IsUpgradeAndServiceUserChanged(string userAccount)
        {
            return InstallerManager.Instance.Parameters.ContainsKey("IS_UPGRADE") &&
                   InstallerManager.Instance.Parameters["IS_UPGRADE"] == "true" &&
                   (InstallerManager.Instance.Parameters.ContainsKey("RECSERVICEACCOUNT") &&
                    !InstallerManager.Instance.Parameters["RECSERVICEACCOUNT"].Equals(userAccount));
        }

        public override void ReloadResources(System.Globalization.CultureInfo culture)
        {
            base.ReloadResources(culture);

            labelHeadline.Text = Resources.ServiceAccount_HeadLine;
        }

        public override void SetParameters(System.Collections.Generic.Dictionary<string, string> parameters)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            WizardPage.SuspendLayout();
            SuspendLayout();
            // 
            // ServerServiceAccountControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "ServerServiceAccountControl";
            PageName = "ServerServiceAccountPage";
            WizardPage.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
