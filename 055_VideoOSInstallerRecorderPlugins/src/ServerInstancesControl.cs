/*
 * Runs an installer wizard page where the user picks how many recording server instances to
 * install and assigns each one an IPv4 and an IPv6 address from a grid, one row per instance. On
 * activation the page reads any instance count from the registry, looks for an earlier recorder's
 * config file, and fills the grid from the machine's unicast addresses, putting the old config's
 * addresses first when all of them still exist. OnBeforeContinue checks the count and the first N
 * rows against the collected address lists. CollectParameters then turns those rows into
 * semicolon-terminated strings. The _accountNumbWasSet flag, set only by the NoOfInstances getter,
 * decides whether SetParameters and later activations use the registry count.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Xml;

using VideoOS.Installer.Common;
using VideoOS.Installer.Configuration;
using VideoOS.Installer.Logging;
using VideoOS.Installer.UI.Framework;

namespace VideoOS.Installer.RecorderPlugins
{
    public partial class ServerInstancesControl : WizardPageBase
    {
        /// <summary>
        /// Holds the path returned by DetectOldRecorder on activation, or null; null makes
        /// GetIpAddressCollection skip the merge with old addresses.
        /// </summary>
        private string _recorderConfigPath;
        /// <summary>
        /// Set to true only inside the NoOfInstances getter when the registry holds a parsable
        /// count, and never cleared. Once true, SetParameters takes the count from the registry,
        /// and later page activations no longer refill the grid.
        /// </summary>
        private bool _accountNumbWasSet;

        public ServerInstancesControl()
        {
            InitializeComponent();
            PageName = "ServerInstancesPage";
        }

        /// <summary>
        /// Cell indexes that must match the order of Columns.AddRange in the designer, where
        /// IPv4Address comes before IPv6Address.
        /// </summary>
        private static class DataGridColumns
        {
            public const int IPv4 = 0;
            public const int IPv6 = 1;
        }

        /// <summary>
        /// Defaults to 1 and is copied into textBoxInstances by SetParameters.
        /// </summary>
        private int _recorderInstances = 1;
        /// <summary>
        /// Both lists are filled by GetIpAddressCollection. FillInIpAddresses shows item i in grid
        /// row i, and ValidateServerInstanceAddresses treats the lists as the set of allowed
        /// addresses.
        /// </summary>
        private List<string> _ipv4AddressList = new List<string>();
        private List<string> _ipv6AddressList = new List<string>();

        public override void ReloadResources(CultureInfo culture)
        {
            base.ReloadResources(culture);

            ReloadResourcesLocal();
        }

        /// <summary>
        /// Replaces the designer's fixed English texts with resource strings; the grid column
        /// headers are not changed here.
        /// </summary>
        private void ReloadResourcesLocal()
        {
            labelHeadLine.Text = Properties.Resources.ServerInstances_HeadLine;
            labelSubHeading.Text = Properties.Resources.ServerInstances_SubLine;
            labelInstances.Text = Properties.Resources.ServerInstances_NumbInst;
        }

        /// <summary>
        /// Builds the installer parameters from the first N grid rows, where N is the instance
        /// count typed by the user. It returns null after showing a message box if reading the rows
        /// throws.
        /// </summary>
        public override Dictionary<string, string> CollectParameters()
        {
            var result = new Dictionary<string, string>();

            // int.Parse sits outside the try, so text that does not parse throws to the caller
            // instead of showing a message box. ParseAndValidateNumberOfInstances is the check
            // that rejects such text with a localized message.
            var numberOfInstanes = int.Parse(textBoxInstances.Text, CultureInfo.CurrentCulture);

            try
            {
                for (var index = 0; index < numberOfInstanes; index++)
                {
                    if (System.Net.Sockets.Socket.OSSupportsIPv4)
                    {
                        if (!result.ContainsKey("IPV4ADDRESS"))
                        {
                            // A null cell casts to a null string, and concatenating it yields just
                            // ";", so an empty row still adds a separator.
                            result["IPV4ADDRESS"] = (string) dataGridView1.Rows[index].Cells[DataGridColumns.IPv4].Value + ";";
                        }
                        else
                        {
                            result["IPV4ADDRESS"] = result["IPV4ADDRESS"] + (string) dataGridView1.Rows[index].Cells[DataGridColumns.IPv4].Value + ";";
                        }
                    }

                    if (System.Net.Sockets.Socket.OSSupportsIPv6)
                    {
                        if (!result.ContainsKey("IPV6ADDRESS"))
                        {
                            result["IPV6ADDRESS"] = (string) dataGridView1.Rows[index].Cells[DataGridColumns.IPv6].Value + ";";
                        }
                        else
                        {
                            result["IPV6ADDRESS"] = result["IPV6ADDRESS"] + (string) dataGridView1.Rows[index].Cells[DataGridColumns.IPv6].Value + ";";
                        }
                    }
               }

                if (System.Net.Sockets.Socket.OSSupportsIPv4)
                {
                    if (result.ContainsKey("IPV4ADDRESS"))
                    {
                        LogManager.Write(string.Format(CultureInfo.CurrentCulture, "{0} = {1}", "IPV4ADDRESS", result["IPV4ADDRESS"]));
                    }
                }

                if (System.Net.Sockets.Socket.OSSupportsIPv6)
                {
                    if (result.ContainsKey("IPV6ADDRESS"))
                    {
                        LogManager.Write(string.Format(CultureInfo.CurrentCulture, "{0} = {1}", "IPV6ADDRESS", result["IPV6ADDRESS"]));
                    }
                }
                // INSTANCESSET is added only when every row was read without an exception.
                result["INSTANCESSET"] = "true";
            }
            catch (Exception e)
            {
                MessageHelper.ShowInstallerMessageBox(Properties.Resources.ErrorMessage_Caption, e.Message, InstallerMessageBoxIcon.Error, InstallerMessageBoxButtons.OK);
                // Returning null instead of a partial dictionary means neither INSTANCESSET nor
                // NUMBEROFINSTANCES is reported on failure.
                return null;
            }

            // Written with the invariant culture so the value is plain digits whatever the UI
            // culture is.
            result["NUMBEROFINSTANCES"] = numberOfInstanes.ToString(CultureInfo.InvariantCulture);

            return result;
        }

        /// <summary>
        /// Chooses the count to show in textBoxInstances. If the flag is set, the registry count is
        /// used. Otherwise a NUMBEROFINSTANCES parameter is used when present. If neither applies,
        /// _recorderInstances keeps its current value.
        /// </summary>
        public override void SetParameters(Dictionary<string, string> parameters)
        {
            if (parameters == null)
                throw new ArgumentNullException("parameters");

            if (_accountNumbWasSet)
            {
                // Reading NoOfInstances here queries the registry again, not a cached value.
                _recorderInstances = NoOfInstances;
            }
            else if (parameters.ContainsKey("NUMBEROFINSTANCES"))
            {
                // Convert.ToInt32 throws FormatException for non-numeric text, and that exception
                // is not caught here.
                _recorderInstances = Convert.ToInt32(parameters["NUMBEROFINSTANCES"], CultureInfo.CurrentCulture);
            }

            textBoxInstances.Text = _recorderInstances.ToString(CultureInfo.CurrentCulture);


        }

        /// <summary>
        /// Validates the count before the addresses, because ValidateServerInstanceAddresses loops
        /// over that count. Returning false keeps the wizard on this page. Only
        /// LocalizedErrorException is caught, so any other exception reaches the caller.
        /// </summary>
        public override bool OnBeforeContinue()
        {
            int numberOfInstances;

            try
            {
                numberOfInstances = ParseAndValidateNumberOfInstances();
            }
            catch (LocalizedErrorException lee)
            {
                MessageHelper.ShowInstallerMessageBox(Properties.Resources.ErrorMessage_Caption, lee.Message, InstallerMessageBoxIcon.Error);
                return false;
            }

            // we've already validated the number of instances: the validation procedure assumes it's a valid number

            try
            {
                ValidateServerInstanceAddresses(numberOfInstances);
            }
            catch (LocalizedErrorException lee)
            {
                MessageHelper.ShowInstallerMessageBox(Properties.Resources.ErrorMessage_Caption, lee.Message, InstallerMessageBoxIcon.Error, InstallerMessageBoxButtons.OK);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Marks failures whose message is already a user-facing resource string, so
        /// OnBeforeContinue can show it directly and let other exceptions pass through.
        /// </summary>
        [Serializable]
        private class LocalizedErrorException : Exception
        {
            public LocalizedErrorException()
            { }

            public LocalizedErrorException(string message)
                : base(message)
            { }

            public LocalizedErrorException(string message, Exception inner)
                : base(message, inner)
            { }

            /// <summary>
            /// Deserialization constructor that a [Serializable] exception needs in order to be
            /// rebuilt from serialized data.
            /// </summary>
            protected LocalizedErrorException(SerializationInfo info, StreamingContext context)
                : base(info, context)
            { }
        }

        /// <summary>
        /// int.TryParse uses the current culture. Together with MaxLength = 2 on the text box, the
        /// accepted counts are 1 to 99. For example, "0" and "-1" fail the range check, and "x"
        /// fails parsing.
        /// </summary>
        private int ParseAndValidateNumberOfInstances()
        {
            var value = -1;

            if (!int.TryParse(textBoxInstances.Text, out value))
            {
                throw new LocalizedErrorException(Properties.Resources.ErrorMessage_NumberOfInstancesInvalid);
            }
            
            if (value < 1)
            {
                throw new LocalizedErrorException(Properties.Resources.ErrorMessage_NumberOfInstances);
            }

            return value;
        }

        /// <summary>
        /// Each of the first numberOfInstances rows must hold, for each protocol the OS supports,
        /// an address the machine reported or the protocol's any or loopback address.
        /// </summary>
        private void ValidateServerInstanceAddresses(int numberOfInstances)
        {
            // The grid has one row per IPv4 address found, so a machine with 3 IPv4 addresses
            // rejects a count of 4.
            if (numberOfInstances > dataGridView1.RowCount)
            {
                throw new LocalizedErrorException(Properties.Resources.ErrorMessage_NumberOfInstancesInvalid);
            }

            for (var index = 0; index < numberOfInstances; index++)
            {
                if (System.Net.Sockets.Socket.OSSupportsIPv4)
                {
                    var ip = dataGridView1.Rows[index].Cells[DataGridColumns.IPv4].Value;

                    if (ip == null)
                    {
                        throw new LocalizedErrorException(Properties.Resources.ServerInstances_ErrorMessageIPv4Empty);
                    }

                    var ipString = ip.ToString();

                    if (!string.Equals(ipString, IPAddress.Any.ToString(), StringComparison.Ordinal)
                        && !string.Equals(ipString, IPAddress.Loopback.ToString(), StringComparison.Ordinal)
                        && !_ipv4AddressList.Contains(ipString, StringComparer.Ordinal))
                    {
                        throw new LocalizedErrorException(string.Format(CultureInfo.CurrentCulture, Properties.Resources.ServerInstances_ErrorMessageIPv4Invalid, ipString));
                    }
                }

                if (System.Net.Sockets.Socket.OSSupportsIPv6)
                {
                    var ip = dataGridView1.Rows[index].Cells[DataGridColumns.IPv6].Value;

                    if (ip == null)
                    {
                        throw new LocalizedErrorException(Properties.Resources.ServerInstances_ErrorMessageIPv6Empty);
                    }

                    var ipString = ip.ToString();

                    // Same check for IPv6, where the accepted fixed values are "::" and "::1".
                    if (!string.Equals(ipString, IPAddress.IPv6Any.ToString(), StringComparison.Ordinal)
                        && !string.Equals(ipString, IPAddress.IPv6Loopback.ToString(), StringComparison.Ordinal)
                        && !_ipv6AddressList.Contains(ipString, StringComparer.Ordinal))
                    {
                        throw new LocalizedErrorException(string.Format(CultureInfo.CurrentCulture, Properties.Resources.ServerInstances_ErrorMessageIPv6Invalid, ipString));
                    }
                }
            }
        }

        /// <summary>
        /// From the old setup
        /// </summary>
        private void FillInIpAddresses()
        {
            // Collects the addresses first; the grid then gets exactly one row per IPv4 address.
            GetIpAddressCollection();

            // Setting RowCount also resizes the grid on later calls, dropping rows beyond the new
            // count.
            dataGridView1.RowCount = _ipv4AddressList.Count;
            for (var index = 0; index < dataGridView1.RowCount; index++)
            {
                if (_ipv4AddressList.Count >= (index + 1))
                    dataGridView1.Rows[index].Cells[DataGridColumns.IPv4].Value = _ipv4AddressList[index];
                // IPv6 cells are filled only where an IPv6 address exists at that index. For
                // example, 2 IPv4 and 5 IPv6 addresses give 2 rows showing the first two IPv6
                // addresses. With 3 IPv4 and 1 IPv6 address, rows 2 and 3 keep null IPv6 cells,
                // which validation reports as empty when the OS supports IPv6.
                if (_ipv6AddressList.Count >= (index + 1))
                    dataGridView1.Rows[index].Cells[DataGridColumns.IPv6].Value = _ipv6AddressList[index];
            }
        }

        /// <summary>
        /// Returns the configured path only when a file exists there, and null otherwise.
        /// </summary>
        private static string DetectOldRecorder()
        {
            // Path of the configuration file of an earlier recorder
            string configPath = VideoOS.Common.Integration.OemResources.Instance.Recorder.CommonApplicationDataFolder;
            if (System.IO.File.Exists(configPath))
            {
                return configPath;
            }

            return null;
        }

        /// <summary>
        /// Rebuilds both address lists from the network interfaces in priority order. If an earlier
        /// recorder's config was found, its addresses may be moved to the front.
        /// </summary>
        private void GetIpAddressCollection()
        {

            try
            {
                _ipv6AddressList.Clear();
                _ipv4AddressList.Clear();

                var networkInterfaces = QueryOrderedNetworkInterfaces();
                foreach (var networkInterface in networkInterfaces)
                {
                    var unicastAddresses = networkInterface.GetIPProperties().UnicastAddresses;

                    // Interfaces without unicast address data are skipped.
                    if (unicastAddresses == null)
                    {
                        continue;
                    }

                    foreach (var addressInformation in unicastAddresses)
                    {
                        // Addresses of any other family are ignored.
                        switch (addressInformation.Address.AddressFamily)
                        {
                            case AddressFamily.InterNetwork:
                                _ipv4AddressList.Add(addressInformation.Address.ToString());
                                break;
                            case AddressFamily.InterNetworkV6:
                                _ipv6AddressList.Add(addressInformation.Address.ToString());
                                break;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // An exception ends the method before the old-config merge, so the lists hold only
                // what was read before the failure.
                LogManager.Write(exception);

                MessageHelper.ShowInstallerMessageBox(Properties.Resources.ErrorMessage_Caption, exception.Message, InstallerMessageBoxIcon.Error, InstallerMessageBoxButtons.OK);
                return;
            }


            LogManager.Write(string.Format(CultureInfo.CurrentCulture, "RECORDERCONFIGEXISTS is NULL? , {0}", _recorderConfigPath != null));

            // The merge runs only when DetectOldRecorder found a file during page activation.
            if (_recorderConfigPath != null)
            {
                LogManager.Write("An earlier recorder have detected, trying to get the IP adresses from the config file");

                List<string> iptemp_dot_ipv4AddressList = new List<string>();
                List<string> iptemp_dot_ipv6AddressList = new List<string>();

                GetOldIPAdresses(iptemp_dot_ipv4AddressList, iptemp_dot_ipv6AddressList);

                for (int i = 0; i < iptemp_dot_ipv4AddressList.Count; i++)
                {
                    LogManager.Write(string.Format(CultureInfo.CurrentCulture, "Got IP V4 Address: {0}", iptemp_dot_ipv4AddressList[i]));
                }
                for (int i = 0; i < iptemp_dot_ipv6AddressList.Count; i++)
                {
                    LogManager.Write(string.Format(CultureInfo.CurrentCulture, "Got IP V6 Address: {0}", iptemp_dot_ipv6AddressList[i]));
                }

                // If the old config yields no addresses, the lists keep the interface order.
                if (iptemp_dot_ipv4AddressList.Count != 0 || iptemp_dot_ipv6AddressList.Count != 0)
                {
                    for (int i = 0; i < iptemp_dot_ipv4AddressList.Count; i++)
                    {
                        // The old addresses are used only when all of them still exist on the
                        // machine; a single missing address keeps the current order unchanged.
                        if (!_ipv4AddressList.Contains(iptemp_dot_ipv4AddressList[i]))
                        {
                            LogManager.Write(string.Format(CultureInfo.CurrentCulture, "{0} does not exist in the IP's of this machine, dont use the old adresses", iptemp_dot_ipv4AddressList[i]));
                            return;
                        }
                    }
                    for (int i = 0; i < iptemp_dot_ipv6AddressList.Count; i++)
                    {
                        if (!_ipv6AddressList.Contains(iptemp_dot_ipv6AddressList[i]))
                        {
                            LogManager.Write(string.Format(CultureInfo.CurrentCulture, "{0} does not exist in the IP's of this machine, dont use the old adresses", iptemp_dot_ipv6AddressList[i]));
                            return;
                        }
                    }

                    // Make sure all new addresses, if any, are added to the list and not just overwritten
                    for (int i = 0; i < _ipv4AddressList.Count; i++)
                    {
                        // Old addresses come first, followed by current addresses not in the old
                        // list. For example, current [A, B, C] and old [C, A] become [C, A, B], so
                        // an instance keeps the address it used before.
                        if (!iptemp_dot_ipv4AddressList.Contains(_ipv4AddressList[i]))
                        {
                            iptemp_dot_ipv4AddressList.Add(_ipv4AddressList[i]);
                        }
                    }

                    for (int i = 0; i < _ipv6AddressList.Count; i++)
                    {
                        if (!iptemp_dot_ipv6AddressList.Contains(_ipv6AddressList[i]))
                        {
                            iptemp_dot_ipv6AddressList.Add(_ipv6AddressList[i]);
                        }
                    }

                    // Cleared and refilled in place, so the list objects themselves stay the same.
                    _ipv4AddressList.Clear();
                    _ipv4AddressList.AddRange(iptemp_dot_ipv4AddressList);

                    _ipv6AddressList.Clear();
                    _ipv6AddressList.AddRange(iptemp_dot_ipv6AddressList);
                }
            }
        }

        /// <summary>
        /// Get network interfaces in priority order (only specific to recording server)
        /// </summary>
        /// <returns>Network interfaces in priority order</returns>
        private static NetworkInterface[] QueryOrderedNetworkInterfaces()
        {
            NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();

            // Interfaces of these types are dropped entirely, so their addresses never appear in
            // the grid.
            var ignoredNetworkInterfaceTypes = new[]
            {
                NetworkInterfaceType.Unknown,
                NetworkInterfaceType.Loopback,
                NetworkInterfaceType.Tunnel
            };

            // Pairs each preferred interface type with its rank: GigabitEthernet 0, FastEthernetT
            // 1, FastEthernetFx 2 and Wireless80211 3.
            var sortingArray = new[]
            {
                NetworkInterfaceType.GigabitEthernet,
                NetworkInterfaceType.FastEthernetT,
                NetworkInterfaceType.FastEthernetFx,
                NetworkInterfaceType.Wireless80211
            }.Select((item, position) => new {Position = position, InterfaceType = item}).ToList();

            // Types not in the ranking sort last with Int32.MaxValue. Because OrderBy is stable,
            // ties keep the order the OS returned. For example, [Wireless80211, Ethernet,
            // GigabitEthernet] sorts to [GigabitEthernet, Wireless80211, Ethernet].
            NetworkInterface[] orderedNicsByInterfaceType = nics
                .Where(n => !ignoredNetworkInterfaceTypes.Contains(n.NetworkInterfaceType))
                .OrderBy(n => sortingArray
                    .Where(s => s.InterfaceType == n.NetworkInterfaceType)
                    .Select(s => s.Position)
                    .DefaultIfEmpty(Int32.MaxValue)
                    .First())
                .ToArray();
            return orderedNicsByInterfaceType;
        }

        /// <summary>
        /// Appends addresses from the recorderconfig/recorder element of the old config file to the
        /// two lists the caller passes in.
        /// </summary>
        private void GetOldIPAdresses(List<string> ipv4TempAddressList, List<string> ipv6TempAddressList)
        {
            // Opens the XML configuration file for the recorder
            var configDocument = new XmlDocument();

            try
            {
                // A failed load is logged and leaves both lists empty, which makes the caller skip
                // the merge.
                configDocument.Load(_recorderConfigPath);
            }
            catch (Exception exception)
            {
                LogManager.Write(exception);
                return;
            }

            // The indexer returns null if there is no "recorderconfig" root. Then recorderconfig
            // is null as well and no addresses are read.
            var recorderconfigRoot = configDocument["recorderconfig"];
            var recorderconfig = recorderconfigRoot != null ? recorderconfigRoot["recorder"] : null;
            //ipv4addresses
            if (recorderconfig != null)
            {
                var ipv4AddressesNode = (XmlElement)recorderconfig.SelectSingleNode("ipv4addresses");
                if (ipv4AddressesNode != null)
                {
                    var listOfIpV4 = ipv4AddressesNode.ChildNodes;

                    foreach (XmlNode ip in listOfIpV4)
                    {
                        ipv4TempAddressList.Add(ip.InnerText);
                    }
                }

                var ipv6AddressesNode = (XmlElement)recorderconfig.SelectSingleNode("ipv6addresses");
                if (ipv6AddressesNode != null)
                {
                    var listOfIpV6 = ipv6AddressesNode.ChildNodes;

                    foreach (XmlNode ip in listOfIpV6)
                    {
                        ipv6TempAddressList.Add(ip.InnerText);
                    }
                }
            }
            LogManager.Write(string.Format(CultureInfo.CurrentCulture, "ipv4TempAddressList has {0} elements and ipv6TempAddressList has {1} elements", ipv4TempAddressList.Count, ipv6TempAddressList.Count));
        }

        /// <summary>
        /// Runs the registry lookup, old-config detection and grid fill only while no registry
        /// count has been found. The activation that first sets the flag still fills the grid,
        /// because the check happens before NoOfInstances runs.
        /// </summary>
        private void WizardPage_PageActivated(object sender, PageEventArgs e)
        {
            if (!_accountNumbWasSet)
            {
                _recorderInstances = NoOfInstances;
                _recorderConfigPath = DetectOldRecorder(); // Look for old config file
                FillInIpAddresses(); // Get exising ip addresses
            }
        }

        /// <summary>
        /// If the number of instances has been written to the registry
        /// it means that it is a new install and not an installation on top of an old installation.
        /// So, detect if the registry key exists, and if true, then do not overwrite var _recorderInstances.
        /// </summary>
        public int NoOfInstances
        {
            // Reading this property has a side effect: a parsable registry value sets
            // _accountNumbWasSet.
            get
            {
                var numberOfInstances = 1;
                try
                {
                    LogManager.Write("Getting no of instances from Registry");
                    string strNoOfInstances = PluginUtilities.Instance.GetValueFromRegistry(
                        "SOFTWARE\\VideoOS\\Recorder\\Installation", "NoOfInstances");

                    // A null or empty value, or an exception while reading the registry, leaves
                    // the default of 1 as the result.
                    if (!string.IsNullOrEmpty(strNoOfInstances) 
                        && int.TryParse(strNoOfInstances, out numberOfInstances))
                    {
                        LogManager.Write("Getting no of instances from Registry, Done!");
                        _accountNumbWasSet = true;
                        return numberOfInstances;
                    }

                }
                catch (Exception ex)
                {
                    LogManager.Write(ex);
                }

                return numberOfInstances;
            }
        }   
    }
}
