/*
 * Creates or upgrades the recorder and failover XML configuration files during setup, then writes
 * installer-controlled values into them. InitializeInstallerIds puts fresh GUID candidates into
 * the shared parameters dictionary. InitializeRegistryParameters uses those candidates to seed
 * registry ids, and records OLDFAILOVERID. Each Upgrade method then either copies the embedded
 * template when no file exists, or merges the old file into a fresh template through a chain of
 * version rules and XmlUpdater. It then overwrites version, paths, names and ids, and sets file
 * access control. The dictionary is both read and written (RECORDERGUID), so
 * InitializeInstallerIds must run first, and the failover upgrade needs OLDFAILOVERID from an
 * isFailover call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.XPath;

using Microsoft.Win32;

using VideoOS.Common.Integration;
using VideoOS.Installer.Common.Utilities;
using VideoOS.Installer.Logging;

/// <summary>
/// Class used while updating Recorder config file.
/// This is used from Setup Installer and Upgrades it using XmlUpdater from common.utilities.
/// </summary>
namespace VideoOS.Installer.RecorderTaskPlugin
{
    /// <summary>
    /// Class used for updating recorder config file.
    /// </summary>
    public static class RecorderConfigFileUpdater
    {
        /// <summary>
        /// XML file name.
        /// </summary>
        public const string RecorderConfigFileName = "RecorderConfig.xml";

        /// <summary>
        /// XML file name.
        /// </summary>
        public const string FailoverConfigFileName = "FailoverServerConfig.xml";

        /// <summary>
        /// Initialize installer Ids used for Recorder.
        /// </summary>
        /// <param name="parameters">Parameters passed during Installation.</param>
        public static void InitializeInstallerIds(Dictionary<string, string> parameters)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }

            // Both GUIDs are regenerated on every call, even on upgrade. They are only candidates:
            // later steps keep an id already on the machine or in the old file, and use these only
            // when none exists (the "0" or empty cases).
            parameters["NEWRECORDERGUID"] = Guid.NewGuid().ToString();
            parameters["NEWFAILOVERGUID"] = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Initialize Registry parameters used for Recorder.
        /// </summary>
        /// <param name="parameters">Parameters passed during Installation.</param>
        /// <param name="isFailover">Is this Failover install?</param>
        public static void InitializeRegistryParameters(Dictionary<string, string> parameters, bool isFailover)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }

            var registrypath = @"SOFTWARE\VideoOS\Recorder\Installation";
            // Ids are read and written in the 32-bit registry view on every call here, so both
            // reads and writes see the same key whichever process bitness runs the installer.
            var currentRecorderId = RecorderPlugins.RegistryHelper.GetRegistryValue(registrypath, "RecorderIDOnMachine", RegistryView.Registry32);
            // The registry value is written only when missing, so an id from an earlier install
            // survives upgrades. On that first write NEWRECORDERGUID must already be in the
            // dictionary, or the indexer throws KeyNotFoundException.
            if (string.IsNullOrEmpty(currentRecorderId))
            {
                RecorderPlugins.RegistryHelper.SetRegistryValue(registrypath, "RecorderIDOnMachine", parameters["NEWRECORDERGUID"], RegistryView.Registry32);
            }

            if (isFailover)
            {
                var failoverregistrypath = @"SOFTWARE\VideoOS\FailoverServer\Installation";
                var currentFailoverRecorderId = RecorderPlugins.RegistryHelper.GetRegistryValue(failoverregistrypath, "FailoverIDOnMachine", RegistryView.Registry32);
                // "0" is the sentinel for no previous failover id, and
                // UpgradeFailoverRecorderXmlFile tests for it. Example: an empty registry value
                // gives OLDFAILOVERID "0" and a new GUID is stored. A stored value "abc" gives
                // OLDFAILOVERID "abc" and nothing is written.
                parameters["OLDFAILOVERID"] = string.IsNullOrEmpty(currentFailoverRecorderId) ? "0" : currentFailoverRecorderId;
                if (string.IsNullOrEmpty(currentFailoverRecorderId))
                {
                    RecorderPlugins.RegistryHelper.SetRegistryValue(failoverregistrypath, "FailoverIDOnMachine", parameters["NEWFAILOVERGUID"], RegistryView.Registry32);
                }
            }
        }

        /// <summary>
        /// Copies embedded resource to destination file.
        /// </summary>
        /// <param name="resourceFileName">Embedded resource to copy from.</param>
        /// <param name="destinationFileName">Location to copy resource.</param>
        internal static void CopyEmbeddedResourceToFile(string resourceFileName, string destinationFileName)
        {
            // Manifest resource names are prefixed with the default namespace. Here the prefix is
            // this class's namespace, so "RecorderConfig.xml" is looked up as
            // "VideoOS.Installer.RecorderTaskPlugin.RecorderConfig.xml".
            var resourse = typeof(RecorderConfigFileUpdater).Namespace + "." + resourceFileName;
            var assembly = Assembly.GetExecutingAssembly();
            using (Stream stream = assembly.GetManifestResourceStream(resourse))
            {
                // FileMode.Create truncates an existing destination, so a leftover temporary file
                // from an earlier run is overwritten rather than appended to.
                using (var fileStream = new FileStream(destinationFileName, FileMode.Create, FileAccess.Write))
                {
                    stream.CopyTo(fileStream);
                }
            }
        }

        /// <summary>
        /// Upgrades Recorder Xml file.
        /// </summary>
        /// <param name="parameters">Parameters passed during Installation.</param>
        /// <param name="oemResources">Oem location for Media Server</param>
        public static void UpgradeRecorderXmlFile(Dictionary<string, string> parameters, IOemResources oemResources)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }

            if (oemResources == null)
            {
                throw new ArgumentNullException("oemResources");
            }

            LogManager.Write(FormattableString.Invariant($"{nameof(UpgradeRecorderXmlFile)}(). Starting..."));

            var commonAppDataFolder = oemResources.Recorder.CommonApplicationDataFolder;
            string pathToRecorderFile = Path.Combine(commonAppDataFolder, RecorderConfigFileName);
            // "0" is the sentinel for no previous recorder id. It stays "0" when the file is
            // created from the template, so the fresh NEWRECORDERGUID is used later.
            string oldRecorderId = "0";

            if (!File.Exists(pathToRecorderFile))
            {
                CreateNewRecorderConfigFile(pathToRecorderFile);
            }
            else
            {
                // The old id must be read before the merge step, because that step deletes the
                // original file and replaces it with the merged result.
                oldRecorderId = GetOldRecorderId(pathToRecorderFile);
                CreateNewRecorderConfigFileAndUpdateFromOldConfigFile(pathToRecorderFile);
            }

            // Runs for both the new and the upgraded file, so installer values always override
            // what came from the template or the merge.
            UpdateRecorderConfigFromInstallerParameters(pathToRecorderFile, parameters, oldRecorderId, oemResources);
        }

        private static void CreateNewRecorderConfigFile(string recorderConfigFilePath)
        {
            LogManager.Write(FormattableString.Invariant(
                $"{nameof(UpgradeRecorderXmlFile)}(). File {recorderConfigFilePath} does not exist, creating new file."));
            try
            {
                // The directory is derived from the file path, which is the common application
                // data folder combined with the file name above.
                var directoryPath = Path.GetDirectoryName(recorderConfigFilePath);
                if (!Directory.Exists(directoryPath))
                {
                    Directory.CreateDirectory(directoryPath);
                }

                CopyEmbeddedResourceToFile(RecorderConfigFileName, recorderConfigFilePath);
            }
            catch (Exception exception)
            {
                // Any failure, including directory creation or resource copy, surfaces as a single
                // updater exception with the original as inner exception.
                throw new RecorderConfigFileUpdaterFailException(
                    FormattableString.Invariant($"{nameof(UpgradeRecorderXmlFile)}(). File copy failed"), exception);
            }
        }

        private static void CreateNewRecorderConfigFileAndUpdateFromOldConfigFile(string recorderConfigFilePath)
        {
            LogManager.Write(FormattableString.Invariant(
                $"{nameof(UpgradeRecorderXmlFile)}(). File {recorderConfigFilePath} exists, starting RecorderConfig.xml upgrade"));
            try
            {
                var recorderDirectory = Path.GetDirectoryName(recorderConfigFilePath);
                // The template copy and the merge output live beside the original file, so the
                // final File.Move stays within one directory.
                string pathToNewRecorderFile = Path.Combine(recorderDirectory, "NewRecorderConfig.xml");
                string pathToResultFile = Path.Combine(recorderDirectory, "result.xml");

                // Create new RecorderConfig.xml file.
                CopyEmbeddedResourceToFile(RecorderConfigFileName, pathToNewRecorderFile);

                // Create Rule engine.
                Rules[] rules =
                {
                    new RecorderRulesInitial(),
                    new RecorderRules60(),
                    new RecorderRules61(),
                    new RecorderRules102(),
                    new EmptyRules()
                };
                // Links each rule to the next: Initial → 60 → 61 → 102 → Empty. The last rule
                // (EmptyRules) gets no successor, so the chain ends there.
                for (var i = 1; i < rules.Length; ++i)
                {
                    var rule = rules[i - 1];
                    var nextRule = rules[i];
                    rule.SetSuccessor(nextRule);
                }

                // Version.Parse throws on a missing or malformed version string. That exception is
                // caught below and wrapped.
                var configXmlVersion =
                    Version.Parse(ConfigXmlUtilities.GetVersionOfConfigFile(recorderConfigFilePath));
                // Default start is EmptyRules, used when the file's version is not below any
                // rule's ConfigurationFileVersion, so no upgrade rule applies.
                var initialRule = rules.Last();
                // Picks the first rule in array order whose version is higher than the file's. For
                // example, a file at or above the versions of RecorderRulesInitial and
                // RecorderRules60 but below RecorderRules61's starts at RecorderRules61 and goes
                // on through its successors.
                foreach (var rule in rules)
                {
                    if (configXmlVersion < rule.ConfigurationFileVersion)
                    {
                        initialRule = rule;
                        break;
                    }
                }

                // Update New recorder configuration file from old one.
                XmlUpdater.UpdateXmlFiles(recorderConfigFilePath, pathToNewRecorderFile, pathToResultFile, initialRule);

                // Delete RecorderConfig.xml and NewRecorderConfig.xml
                File.Delete(recorderConfigFilePath);
                // Both files are deleted before the move, because File.Move throws when the
                // destination already exists; the template copy is no longer needed.
                File.Delete(pathToNewRecorderFile);

                // Move result.xml as RecorderConfig.xml.
                File.Move(pathToResultFile, recorderConfigFilePath);
                LogManager.Write(FormattableString.Invariant(
                    $"{nameof(UpgradeRecorderXmlFile)}(). File {recorderConfigFilePath} upgraded!"));
            }
            catch (Exception exception)
            {
                throw new RecorderConfigFileUpdaterFailException("Exception occurred while upgrading", exception);
            }
        }

        // This method updates parameters provided by installer in the form of dictionary.
        private static void UpdateRecorderConfigFromInstallerParameters(string recorderConfigFilePath, Dictionary<string, string> parameters, string oldRecorderId, IOemResources oemResources)
        {
            try
            {
                LogManager.Write(FormattableString.Invariant(
                    $"{nameof(UpgradeRecorderXmlFile)}(). Updating non upgradable parts of {recorderConfigFilePath}"));

                // Update version.
                var newVersion = oemResources.App.Version;
                // The version is written to disk before the document is loaded below, so the
                // in-memory copy already contains it when saved again.
                ConfigXmlUtilities.UpdateConfigFileVersion(recorderConfigFilePath, newVersion);

                // XmlDocument used for editing.
                var document = new XmlDocument();
                document.Load(recorderConfigFilePath);

                XPathNavigator rootNavigator = document.CreateNavigator();
                // Navigators created from an XmlDocument are editable, so setting InnerXml or
                // calling SetValue through them changes the document that is saved later.
                XPathNavigator docNavigator = rootNavigator.CreateNavigator();
                XPathNavigator xPathNavigator;

                // Version of RecorderConfig.xml file is installed version; this can be used for tracking.
                xPathNavigator = docNavigator.SelectSingleNode(@"/recorderconfig/recorder/version");
                // If recorder/version is missing, a version element is appended to the first child
                // element of the root named recorder. Otherwise the existing node is overwritten.
                if (xPathNavigator == null)
                {
                    var versionNode = document.CreateNode(XmlNodeType.Element, "version", null);
                    versionNode.InnerXml = newVersion;
                    document.DocumentElement["recorder"].AppendChild(versionNode);
                }
                else
                {
                    xPathNavigator.InnerXml = newVersion;
                }

                // Update drivers path.
                xPathNavigator = docNavigator.SelectSingleNode(@"/recorderconfig/recorder/driverspath");
                if (xPathNavigator != null)
                {
                    xPathNavigator.InnerXml = @"./Drivers";
                }

                // Update DRARIVEL drivers path.
                xPathNavigator = docNavigator.SelectSingleNode(@"/recorderconfig/recorder/mipdriverspath");
                if (xPathNavigator != null)
                {
                    xPathNavigator.InnerXml = @"../DRARIVELDrivers";
                }

                // Update plugins path.
                xPathNavigator = docNavigator.SelectSingleNode(@"/recorderconfig/recorder/pluginspath");
                if (xPathNavigator != null)
                {
                    xPathNavigator.InnerXml = @"./Plugins";
                }

                // Update rule actions path.
                xPathNavigator = docNavigator.SelectSingleNode(@"/recorderconfig/recorder/ruleactionspath");
                if (xPathNavigator != null)
                {
                    xPathNavigator.InnerXml = @"./RuleActions";
                }

                // Update recorder name.
                xPathNavigator = docNavigator.SelectSingleNode(@"/recorderconfig/recorder/displayname");
                // SetValue stores the name as text, so characters such as & or < are escaped.
                // InnerXml, used for the other values, parses its input as markup.
                if (xPathNavigator != null)
                {
                    xPathNavigator.SetValue(parameters["RECORDERNAME"]);
                }

                // Update database path.
                xPathNavigator = docNavigator.SelectSingleNode(@"/recorderconfig/database/database_default/path");
                if (xPathNavigator != null)
                {
                    xPathNavigator.InnerXml = parameters["MEDIADBPATH"];
                }

                // Update Is this Failover?
                xPathNavigator = docNavigator.SelectSingleNode(@"/recorderconfig/failoverserver/installedasfailoverserver");
                // If installedasfailoverserver exists, its value is replaced. Otherwise it is
                // created under failoverserver, but only when that parent exists. With neither
                // present, nothing is written.
                if (xPathNavigator != null)
                {
                    xPathNavigator.InnerXml = parameters["ISFAILOVER"];
                }
                else
                {
                    xPathNavigator = docNavigator.SelectSingleNode(@"/recorderconfig/failoverserver");
                    if (xPathNavigator != null)
                    {
                        var recNode = document.DocumentElement.SelectSingleNode("failoverserver");
                        var newEle = document.CreateElement("installedasfailoverserver");
                        newEle.InnerXml = parameters["ISFAILOVER"];
                        recNode.AppendChild(newEle);
                    }
                }

                // is this upgrade ?
                var recorderIdNewOrOld = parameters["NEWRECORDERGUID"];
                LogManager.Write(
                    FormattableString.Invariant(
                        $"{nameof(UpgradeRecorderXmlFile)}(). New recorder id {recorderIdNewOrOld} "));

                // Example: an upgraded file whose old id was "abc" gets id "abc" written back and
                // RECORDERGUID "abc". A new install ("0") gets NEWRECORDERGUID in both places. An
                // id element that exists but is empty yields an empty string, which is not "0", so
                // it is kept as the old id.
                if (!oldRecorderId.Equals("0", StringComparison.OrdinalIgnoreCase))
                {
                    xPathNavigator = docNavigator.SelectSingleNode(@"/recorderconfig/recorder/id");
                    xPathNavigator.InnerXml = oldRecorderId;
                    recorderIdNewOrOld = oldRecorderId;
                    LogManager.Write(
                        FormattableString.Invariant(
                            $"{nameof(UpgradeRecorderXmlFile)}(). Old recorder id {recorderIdNewOrOld} "));
                }
                else
                {
                    xPathNavigator = docNavigator.SelectSingleNode(@"/recorderconfig/recorder/id");
                    xPathNavigator.InnerXml = parameters["NEWRECORDERGUID"];
                }

                // Written back into the shared dictionary so that code reading the parameters
                // after this method sees the id actually stored in the file.
                parameters["RECORDERGUID"] = recorderIdNewOrOld;

                xPathNavigator = docNavigator.SelectSingleNode(@"/recorderconfig/webapi/publicUri");
                if (xPathNavigator != null)
                {
                    // Only an empty value or one beginning with "localhost" is replaced. For
                    // example, "localhost:1234" becomes the local DNS host name, a colon and the
                    // port returned by GetPortFromConfigFile. Any other configured URI is left
                    // untouched.
                    if (string.IsNullOrEmpty(xPathNavigator.InnerXml)
                         || xPathNavigator.InnerXml.StartsWith("localhost", StringComparison.OrdinalIgnoreCase))
                    {
                        xPathNavigator.InnerXml = FormattableString.Invariant(
                            $"{Dns.GetHostEntry(string.Empty).HostName}:{RecorderConfiguration.GetPortFromConfigFile()}");
                    }
                }

                // Must be saved before AddInstancesIPToConfigFile, which reloads the file from
                // disk; edits not yet saved would be lost when that method saves its own copy.
                document.Save(recorderConfigFilePath);
                LogManager.Write(FormattableString.Invariant(
                    $"{nameof(UpgradeRecorderXmlFile)}(). Updating non upgradable parts of {recorderConfigFilePath} Done!"));

                // int.Parse throws if NUMBEROFINSTANCES is missing or not numeric, and that is
                // wrapped below. Only more than one instance triggers per-instance addresses.
                if (int.Parse(parameters["NUMBEROFINSTANCES"], CultureInfo.InvariantCulture) > 1)
                {
                    AddInstancesIPToConfigFile(parameters, recorderConfigFilePath);
                }

                // Update File access control
                var isDomainAccountType = parameters["ACCOUNTTYPE"].Equals("true", StringComparison.OrdinalIgnoreCase);
                var accountName = isDomainAccountType ? parameters["ACCOUNTNAME"] : parameters["BUILTINACCOUNTNAME"];
                new AccessControlUpdater(recorderConfigFilePath).SetFileAccessControl(isDomainAccountType, accountName);
            }
            catch (ConfigXmlParseVersionFailedException)
            {
                // Version parse failures are rethrown unchanged so callers can tell them apart.
                // Every other exception is wrapped in the updater exception below.
                throw;
            }
            catch (Exception exception)
            {
                throw new RecorderConfigFileUpdaterFailException(
                    FormattableString.Invariant(
                        $"{nameof(UpgradeRecorderXmlFile)}(). Failed, exception occurred while updating non upgradable parts"),
                    exception);
            }
        }

        private static string GetOldRecorderId(string pathToConfigFile)
        {
            var document = new XmlDocument();
            document.Load(pathToConfigFile);

            // Get recorder id.
            string recorderId;
            // An absolute XPath resolves from the document root even when evaluated on
            // DocumentElement. A missing id element yields the "0" sentinel used by the caller.
            XmlNode recidnode = document.DocumentElement.SelectSingleNode("/recorderconfig/recorder/id");
            if (recidnode != null)
            {
                recorderId = recidnode.InnerText;
            }
            else
            {
                recorderId = "0";
            }

            return recorderId;
        }

        private static void AddInstancesIPToConfigFile(Dictionary<string, string> parameters, string installedRecorderConfigPath)
        {
            var xmlDocument = new XmlDocument();
            XmlTextReader reader = null;
            LogManager.Write("AddInstancesIPToConfigFile(): Starting...");
            try
            {
                reader = new XmlTextReader(installedRecorderConfigPath);
                // With no resolver, external DTDs and entities referenced by the file are not
                // fetched while loading.
                reader.XmlResolver = null;
                xmlDocument.Load(reader);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // The reader is closed before the same file is written by Save below, releasing
                // the file handle it held.
                reader?.Close();
            }

            LogManager.Write("AddInstancesIPToConfigFile(): Removing old entries if any");

            // The ipv4addresses, ipv6addresses and driverservices/hosts containers are each either
            // cleared or created. Repeated runs therefore rebuild the lists instead of adding
            // duplicates.
            var recorderNode = xmlDocument["recorderconfig"]["recorder"];
            var ip4Addresses = (XmlElement)recorderNode.SelectSingleNode("ipv4addresses");
            if (ip4Addresses != null)
            {
                // RemoveAll drops both the child elements and the attributes of the container.
                ip4Addresses.RemoveAll();
            }
            else
            {
                var newelement = xmlDocument.CreateElement("ipv4addresses");
                ip4Addresses = (XmlElement)recorderNode.AppendChild(newelement);
            }

            var ip6Addresses = (XmlElement)recorderNode.SelectSingleNode("ipv6addresses");
            if (ip6Addresses != null)
            {
                ip6Addresses.RemoveAll();
            }
            else
            {
                var newelement = xmlDocument.CreateElement("ipv6addresses");
                ip6Addresses = (XmlElement)recorderNode.AppendChild(newelement);
            }

            var driverServicesNode = xmlDocument["recorderconfig"]["driverservices"];
            var hosts = (XmlElement)driverServicesNode.SelectSingleNode("hosts");
            if (hosts != null)
            {
                hosts.RemoveAll();
            }
            else
            {
                var newelement = xmlDocument.CreateElement("hosts");
                hosts = (XmlElement)driverServicesNode.AppendChild(newelement);
            }

            var numberOfInstances = int.Parse(parameters["NUMBEROFINSTANCES"], CultureInfo.InvariantCulture);
            LogManager.Write(FormattableString.Invariant(
                $"{nameof(AddInstancesIPToConfigFile)}(): Number of Recorder instances = {numberOfInstances}"));

            if (numberOfInstances > 1)
            {
                var ipv4Addresses = parameters["IPV4ADDRESS"].Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                LogManager.Write(FormattableString.Invariant(
                    $"{nameof(AddInstancesIPToConfigFile)}(): IPV4ADDRESS = {parameters["IPV4ADDRESS"]}"));
                var ipv6Addresses = parameters["IPV6ADDRESS"].Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                LogManager.Write(FormattableString.Invariant(
                    $"{nameof(AddInstancesIPToConfigFile)}(): IPV6ADDRESS = {parameters["IPV6ADDRESS"]}"));
                // Example with 2 instances on an IPv4-only OS: two address elements go under
                // ipv4addresses, two host elements go under driverservices/hosts, and
                // ipv6addresses stays empty.
                for (var i = 0; i < numberOfInstances; ++i)
                {
                    // Only IPv4 addresses are also registered as driver service hosts. IPv6
                    // addresses go to ipv6addresses alone.
                    if (Socket.OSSupportsIPv4)
                    {
                        var ipv4Address = xmlDocument.CreateElement("address");
                        ipv4Address.InnerText = ipv4Addresses[i];
                        ip4Addresses.AppendChild(ipv4Address);

                        ipv4Address = xmlDocument.CreateElement("host");
                        ipv4Address.InnerText = ipv4Addresses[i];
                        hosts.AppendChild(ipv4Address);
                    }

                    if (Socket.OSSupportsIPv6)
                    {
                        var ipv6Address = xmlDocument.CreateElement("address");
                        ipv6Address.InnerText = ipv6Addresses[i];
                        ip6Addresses.AppendChild(ipv6Address);
                    }
                }
            }

            // The document is saved even when numberOfInstances is 1 or less, leaving the three
            // containers emptied or newly created.
            xmlDocument.Save(installedRecorderConfigPath);
            LogManager.Write(FormattableString.Invariant(
                $"{nameof(AddInstancesIPToConfigFile)}(): Done!"));
        }

        /// <summary>
        /// Upgrades Failover Recorder Xml file.
        /// </summary>
        /// <param name="parameters">Parameters passed during Installation.</param>
        /// <param name="oemResources">Oem location for Media Server</param>
        public static void UpgradeFailoverRecorderXmlFile(Dictionary<string, string> parameters, IOemResources oemResources)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }

            if (oemResources == null)
            {
                throw new ArgumentNullException("oemResources");
            }

            LogManager.Write(FormattableString.Invariant(
                $"{nameof(UpgradeFailoverRecorderXmlFile)}(): Starting..."));

            // The failover file lives in the failover server's own application data folder, so its
            // temporary result.xml is created there.
            var commonAppDataFolder = oemResources.FailoverServer.CommonApplicationDataFolder;
            var pathToFailoverFile = Path.Combine(commonAppDataFolder, FailoverConfigFileName);
            // "0" is the sentinel for no old recorder id. It stays "0" when the file is created
            // from the template, so NEWRECORDERGUID is written later.
            var oldFailoverRecorderId = "0";
            if (!File.Exists(pathToFailoverFile))
            {
                LogManager.Write(FormattableString.Invariant(
                    $"{nameof(UpgradeFailoverRecorderXmlFile)}(): File {pathToFailoverFile} does not exist, creating new file."));
                try
                {
                    // Here the folder itself is created directly, rather than derived from the
                    // file path as in CreateNewRecorderConfigFile.
                    if (!Directory.Exists(commonAppDataFolder))
                    {
                        Directory.CreateDirectory(commonAppDataFolder);
                    }

                    CopyEmbeddedResourceToFile(FailoverConfigFileName, pathToFailoverFile);
                }
                catch (Exception exception)
                {
                    throw new RecorderConfigFileUpdaterFailException(
                        FormattableString.Invariant($"{nameof(UpgradeFailoverRecorderXmlFile)}(): File copy failed"), exception);
                }
            }
            else
            {
                LogManager.Write(FormattableString.Invariant(
                    $"{nameof(UpgradeFailoverRecorderXmlFile)}(): File {pathToFailoverFile} exists, starting FailoverServerConfig.xml upgrade"));
                try
                {
                    string pathToNewFailoverFile = Path.Combine(commonAppDataFolder, "NewFailoverServerConfig.xml");
                    string pathToResultFile = Path.Combine(commonAppDataFolder, "result.xml");

                    // Create new NewFailoverServerConfig.xml file.
                    CopyEmbeddedResourceToFile(FailoverConfigFileName, pathToNewFailoverFile);

                    // Create Rule engine.
                    Rules[] rules = new Rules[]
                    {
                        new EmptyRules()
                    };
                    // The array holds one rule, so this loop body never runs and no successor is
                    // set.
                    for (var i = 1; i < rules.Length; ++i)
                    {
                        var rule = rules[i - 1];
                        var nextRule = rules[i];
                        rule.SetSuccessor(nextRule);
                    }

                    // Whatever the parsed version, initialRule ends up as the single EmptyRules
                    // instance, whether the loop below selects it or the default does. The parse
                    // still throws on a malformed version, which is wrapped below.
                    var configXmlVersion =
                        Version.Parse(ConfigXmlUtilities.GetVersionOfConfigFile(pathToFailoverFile));
                    var initialRule = rules.Last();
                    foreach (var rule in rules)
                    {
                        if (configXmlVersion < rule.ConfigurationFileVersion)
                        {
                            initialRule = rule;
                            break;
                        }
                    }

                    // Update new failover configuration file from old one.
                    XmlUpdater.UpdateXmlFiles(pathToFailoverFile, pathToNewFailoverFile, pathToResultFile, initialRule);

                    // Get the recorder ID from the old FailoverServerConfig.xml file.
                    oldFailoverRecorderId = GetOldFailoverRecorderID(pathToFailoverFile);

                    // Delete FailoverServerConfig.xml and NewFailoverServerConfig.xml
                    File.Delete(pathToFailoverFile);
                    // Deletion precedes the move because File.Move throws when the destination
                    // already exists.
                    File.Delete(pathToNewFailoverFile);

                    // Move result.xml as FailoverServerConfig.xml.
                    File.Move(pathToResultFile, pathToFailoverFile);
                    LogManager.Write(FormattableString.Invariant(
                        $"{nameof(UpgradeFailoverRecorderXmlFile)}(): File {pathToFailoverFile} upgraded!"));
                }
                catch (Exception exception)
                {
                    throw new RecorderConfigFileUpdaterFailException(
                        "Exception occurred while upgrading failover recorder xml.",
                        exception);
                }
            }

            try
            {
                LogManager.Write(FormattableString.Invariant(
                    $"{nameof(UpgradeFailoverRecorderXmlFile)}(): Updating non upgradable parts of {pathToFailoverFile}"));

                var version = oemResources.App.Version;
                // Runs for both the new and the upgraded file. The version is written before
                // loading, so the loaded document already contains it.
                ConfigXmlUtilities.UpdateConfigFileVersion(pathToFailoverFile, version);

                // XmlDocument used for editing.
                var document = new XmlDocument();
                document.Load(pathToFailoverFile);

                XPathNavigator rootNavigator = document.CreateNavigator();
                XPathNavigator docNavigator = rootNavigator.CreateNavigator();
                XPathNavigator xPathNavigator;

                // Update recorder name.
                xPathNavigator = docNavigator.SelectSingleNode(@"/recorderfailoverconfig/failoverservice/displayname");
                if (xPathNavigator != null)
                {
                    xPathNavigator.SetValue(parameters["RECORDERNAME"]);
                }

                // new Uri throws on a missing key or on a relative or invalid string. Either is
                // wrapped by the catch at the end.
                Uri mgmtServerUri = new Uri(parameters["MANAGEMENTSERVERURI"]);
                if (mgmtServerUri.Scheme != Uri.UriSchemeHttps)
                {
                    // update the Management server information
                    xPathNavigator = docNavigator.SelectSingleNode(@"/recorderfailoverconfig/server/port");
                    if (xPathNavigator != null)
                    {
                        xPathNavigator.InnerXml = mgmtServerUri.Port.ToString(CultureInfo.InvariantCulture);
                    }
                }

                // is this upgrade ? - check the existing Failover GUID
                if (!parameters["OLDFAILOVERID"].Equals("0", StringComparison.OrdinalIgnoreCase))
                {
                    // update the failover GUID
                    xPathNavigator = docNavigator.SelectSingleNode(@"/recorderfailoverconfig/failoverservice/guid");
                    if (xPathNavigator != null)
                    {
                        xPathNavigator.InnerXml = parameters["OLDFAILOVERID"];
                    }
                }
                else
                {
                    // update the failover GUID with newly generated GUID
                    xPathNavigator = docNavigator.SelectSingleNode(@"/recorderfailoverconfig/failoverservice/guid");
                    if (xPathNavigator != null)
                    {
                        xPathNavigator.InnerXml = parameters["NEWFAILOVERGUID"];
                    }
                }

                // is this upgrade ? - check the existing Recorder GUID
                if (!oldFailoverRecorderId.Equals("0", StringComparison.OrdinalIgnoreCase))
                {
                    // update the recorder GUID
                    xPathNavigator = docNavigator.SelectSingleNode(@"/recorderfailoverconfig/failoverservice/myrecorderguid");
                    if (xPathNavigator != null)
                    {
                        xPathNavigator.InnerXml = oldFailoverRecorderId;
                    }
                }
                else
                {
                    // update the recorder GUID with newly generated GUID
                    xPathNavigator = docNavigator.SelectSingleNode(@"/recorderfailoverconfig/failoverservice/myrecorderguid");
                    if (xPathNavigator != null)
                    {
                        xPathNavigator.InnerXml = parameters["NEWRECORDERGUID"];
                    }
                }

                // The save happens before access control is applied, so the permissions are set on
                // the final file contents.
                document.Save(pathToFailoverFile);
                LogManager.Write(FormattableString.Invariant(
                    $"{nameof(UpgradeFailoverRecorderXmlFile)}(): Updating non upgradable parts of {pathToFailoverFile} Done!"));

                // Update File access control
                const bool IsDomainAccountType = true;
                string accountName = parameters["ACCOUNTNAME"];
                new AccessControlUpdater(pathToFailoverFile).SetFileAccessControl(IsDomainAccountType, accountName);
            }
            catch (Exception exception)
            {
                throw new RecorderConfigFileUpdaterFailException(
                    FormattableString.Invariant(
                        $"{nameof(UpgradeFailoverRecorderXmlFile)}() failed, exception occurred while updating non upgradable"),
                    exception);
            }
        }

        private static string GetOldFailoverRecorderID(string pathToConfigFile)
        {
            var document = new XmlDocument();
            document.Load(pathToConfigFile);

            // Get recorder id.
            string recorderId;
            // Same absolute-path lookup as GetOldRecorderId. A missing myrecorderguid element
            // yields "0", and an empty one yields an empty string.
            XmlNode recidnode = document.DocumentElement.SelectSingleNode("/recorderfailoverconfig/failoverservice/myrecorderguid");
            if (recidnode != null)
            {
                recorderId = recidnode.InnerText;
            }
            else
            {
                recorderId = "0";
            }

            return recorderId;
        }
    }

    /// <summary>
    /// Recorder configuration exception.
    /// </summary>
    [Serializable]
    public class RecorderConfigurationException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RecorderConfigurationException"/> class.
        /// </summary>
        public RecorderConfigurationException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RecorderConfigurationException"/> class.
        /// </summary>
        /// <param name="message">
        /// Message of exception.
        /// </param>
        public RecorderConfigurationException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RecorderConfigurationException"/> class.
        /// </summary>
        /// <param name="message">Exception message.</param>
        /// <param name="innerException">Inner exception which occurred.</param>
        public RecorderConfigurationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RecorderConfigurationException"/> class.
        /// </summary>
        /// <param name="info">
        /// Serialized info.
        /// </param>
        /// <param name="context">
        /// Serialized streaming context.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2236:CallBaseClassMethodsOnISerializableTypes", Justification = "Base class SerializationInfo and StreamingContext are set.")]
        protected RecorderConfigurationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
