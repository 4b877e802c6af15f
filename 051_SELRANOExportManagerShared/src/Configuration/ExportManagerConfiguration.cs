/*
 * Holds the export manager's processing-server list, which is stored as XML custom-settings data
 * on the management server and read and written through CustomServerCommandService. One shared
 * instance is built on first use. Loading calls readServerConfigurationDataNode, then
 * getProcessingServers turns each processingserver element into an ExportServerService. In
 * export-service mode the instance also tracks a current server: it is first read from a local
 * file, then replaced by the list entry with the same ServerId so it carries the server-side
 * values. Save works the other way, rebuilding the XML from the list and writing it back under the
 * same setting id.
 */
using SELRANO.ExportManager.Shared.CustomServerService;
using SELRANO.ExportManager.Shared.Logging;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.Xml;
using VideoOS.Platform;
using VideoOS.Platform.Data;
using VideoOS.Platform.SDK.Proxy.Server;
using static SELRANO.ExportManager.Shared.Logging.Logging;

namespace SELRANO.ExportManager.Shared.Configuration
{
    public class ExportManagerConfiguration
    {
        /// <summary>
        /// Key of the custom setting that holds the processing-server XML. Both
        /// readServerConfigurationDataNode and writeConfigurationProcessingServers use it, so
        /// changing it detaches previously saved data.
        /// </summary>
        internal static Guid ExportManagerServerConfigID = new Guid("CF729C7A-A521-4DF2-86EC-6D836C40BB07");
        /// <summary>
        /// Folder for local configuration files under the machine-wide application data folder; in
        /// export-service mode Instance reads confServerIdFile from here.
        /// </summary>
        public static string confPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\SmartSoftware\SELRANO.SmartExportManager\Configuration\";
        public static string confAccessFile = "accessconf.xml";
        public static string confServerIdFile = "serveridconf.xml";

        private bool _HasConfiguration = false;
        private static ExportManagerConfiguration instance = null;

        private ExportServerService currentProcessingServer = null;
        private List<ExportServerService> processingServerList = new List<ExportServerService>();
        private List<Item> exportedDevices = new List<Item>();
        /// <summary>
        /// Maps a NetworkCredential key to its LoginInfo. addLoginInfo adds entries, and
        /// getLoginInfo removes them once they have expired.
        /// </summary>
        private Hashtable loginsCache = new Hashtable();
        /// <summary>
        /// Starts true, and ReadProcessingServerList sets it false only after an export-service
        /// read has produced a list.
        /// </summary>
        private bool readProcessingServerInConfigurationFailed = true;
        bool _isExportService;

        private ExportManagerConfiguration(bool isExportService)
        {
            _isExportService = isExportService;
        }

        /// <summary>
        /// Returns the one shared instance, creating and loading it on the first call; later calls
        /// get the existing instance whatever flag they pass. In export-service mode
        /// LoadConfiguration runs before currentProcessingServer is set, so the refresh inside
        /// ReadProcessingServerList cannot apply, and the loop below does that swap instead. If the
        /// local file names a server that is not in the list, the locally read object stays
        /// current.
        /// </summary>
        public static ExportManagerConfiguration Instance(bool isExportService)
        {
            if (instance == null)
            {
                instance = new ExportManagerConfiguration(isExportService);
                instance.LoadConfiguration(false);
                if (isExportService)
                {
                    instance.currentProcessingServer = LocalConfigReaderWriter.ReadLocalServerConfiguration(confPath + confServerIdFile);
                    
                    // #434 -> refresh current server with data from server if it is in the list.
                    if(instance.currentProcessingServer != null)
                    {
                        foreach(var pServer in instance.ProcessingServerList)
                        {
                            if(pServer.ServerId.Equals(instance.currentProcessingServer.ServerId))
                            {
                                instance.currentProcessingServer = pServer;
                                break;
                            }
                        }
                    }
                }
            }
            return instance;
        }

        public bool ReadProcessingServerInConfigurationFailed
        {
            get { return readProcessingServerInConfigurationFailed; }
            set { readProcessingServerInConfigurationFailed = value; }
        }

        public List<ExportServerService> ProcessingServerList
        {
            get { return processingServerList; }
            set { processingServerList = value; }
        }

        /// <summary>
        /// Reads through to the current server, so CurrentProcessingServer must be set; with none
        /// it throws NullReferenceException.
        /// </summary>
        public string ExportPath
        {
            get { return currentProcessingServer.ExportPath; }
        }
        public ExportServerService CurrentProcessingServer
        {
            get { return currentProcessingServer; }
            set { currentProcessingServer = value; }
        }


        /// <summary>
        /// Wraps ReadProcessingServerList and logs any exception that escapes it as a sign that the
        /// server configuration may not be ready yet.
        /// </summary>
        public void LoadConfiguration(bool resetDirtyFlag)
        {
            try
            {
                ReadProcessingServerList();
            }
            catch (Exception ex)
            {
                Logging.Logging.getLoggingInstance().printOut("Server configuration might not be ready: " + ex.Message, false);
            }
        }

        /// <summary>
        /// Replaces processingServerList only when a list was read; a null result (no node from the
        /// server, or a malformed element) keeps the previous list. In export-service mode the
        /// failure flag is raised before reading and lowered only on success. The current server is
        /// also re-pointed at the list entry with the same ServerId, so later edits and saves act
        /// on that entry.
        /// </summary>
        public void ReadProcessingServerList()
        {
            try
            {
                if (!_isExportService)
                {
                    List<ExportServerService> serverList = getProcessingServers(readServerConfigurationDataNode());
                    if (serverList != null)
                    {
                        processingServerList = serverList;
                    }

                }
                else
                {
                    readProcessingServerInConfigurationFailed = true;
                    List<ExportServerService> serverList = getProcessingServers(readServerConfigurationDataNode());
                    if (serverList != null)
                    {
                        processingServerList = serverList;
                        if (currentProcessingServer != null)
                        {
                            lock (currentProcessingServer)
                            {
                                foreach (ExportServerService ps in processingServerList)
                                {
                                    if (currentProcessingServer.ServerId.Equals(ps.ServerId))
                                    {
                                        currentProcessingServer = ps;
                                        break;
                                    }
                                }
                            }
                        }
                        readProcessingServerInConfigurationFailed = false;
                    }
                }
            }
            catch (Exception)
            {
                // Not yet configured ...
            }
        }

        /// <summary>
        /// Builds one ExportServerService per processingserver child. A null node gives null, and a
        /// node with no such children gives an empty list. A missing name, url or id, an unparsable
        /// id, or a bad trigger GUID throws and turns the whole result into null. Both retention
        /// values share one try block: if maxretdays parses but maxretsize does not, days keep the
        /// parsed value and size stays 100; if maxretdays fails, maxretsize is never read.
        /// </summary>
        private List<ExportServerService> getProcessingServers(XmlNode configNode)
        {
            List<ExportServerService> list = null;
            if (configNode != null)
            {
                list = new List<ExportServerService>();
                try
                {
                    XmlNodeList nodeList = configNode.SelectNodes("processingserver");
                    foreach (XmlNode processingServer in nodeList)
                    {
                        string name = processingServer.Attributes["name"].InnerText;
                        string url = processingServer.Attributes["url"].InnerText;
                        Guid serverId = Guid.Parse(processingServer.Attributes["id"].InnerText);
                        string exportPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\SmartSoftware\SELRANO.SmartExportManager\Export\";
                        try
                        {
                            exportPath = processingServer.Attributes["exportpath"].InnerText;
                        }
                        catch (Exception) { }
                        int maxRetainDays = 60;
                        int maxRetainSize = 100;
                        try
                        {
                            maxRetainDays = int.Parse(processingServer.Attributes["maxretdays"].InnerText);
                            maxRetainSize = int.Parse(processingServer.Attributes["maxretsize"].InnerText);
                        }
                        catch (Exception) { }
                        ExportServerService pServer = new ExportServerService(name, url, serverId, exportPath, maxRetainDays, maxRetainSize);

                        // The optional trigger attributes hold TriggerEvent object ids, resolved
                        // here to Items; getProcessingServerXml writes them back from
                        // FQID.ObjectId.
                        Guid triggerConnected = Guid.Empty;
                        if (processingServer.Attributes["triggerconnected"] != null)
                        {
                            triggerConnected = Guid.Parse(processingServer.Attributes["triggerconnected"].InnerText);
                            pServer.TriggerConnected = VideoOS.Platform.Configuration.Instance.GetItem(triggerConnected, Kind.TriggerEvent);
                        }
                        Guid triggerDisconnected = Guid.Empty;
                        if (processingServer.Attributes["triggerdisconnected"] != null)
                        {
                            triggerDisconnected = Guid.Parse(processingServer.Attributes["triggerdisconnected"].InnerText);
                            pServer.TriggerDisconnected = VideoOS.Platform.Configuration.Instance.GetItem(triggerDisconnected, Kind.TriggerEvent);
                        }

                        // An entry whose id is the empty GUID is parsed, triggers included, but is
                        // not added to the list.
                        if (!serverId.Equals(Guid.Empty))
                        {
                            list.Add(pServer);
                        }
                        
                    }
                }
                catch (Exception)
                {
                    return null;
                }
            }
            return list;
        }

        public bool ServerCommandServiceConnected { get; set; }

        /// <summary>
        /// Returns the root node of the stored setting. On success ServerCommandServiceConnected
        /// takes the service's online flag; on any exception it becomes false and the result is
        /// null.
        /// </summary>
        private XmlNode readServerConfigurationDataNode()
        {
            try
            {
                try
                {
                    object[] o = CustomServerCommandService.ReadCustomSettingsData(ExportManagerServerConfigID);
                    XmlNode aNode = o[0] as XmlNode;
                    ServerCommandServiceConnected = (bool)o[1];
                    return aNode;
                }
                catch (Exception)
                {
                }
                ServerCommandServiceConnected = false;
                return null;
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Hashtable.Add throws ArgumentException when the key is already present, so each
        /// credential key can be cached only once.
        /// </summary>
        public void addLoginInfo(NetworkCredential current_credentials, LoginInfo li)
        {
            loginsCache.Add(current_credentials, li);
        }

        /// <summary>
        /// Finds a cached entry whose user name and password both match the given credential; it
        /// need not be the same object. Expiry is RegistrationTime plus TimeToLive microseconds
        /// divided by 1000 as milliseconds, so 600,000,000 microseconds gives 600,000 ms, ten
        /// minutes. The first unexpired match is returned. If only expired matches are found, the
        /// last of them is removed and null is returned.
        /// </summary>
        public LoginInfo getLoginInfo(NetworkCredential nc)
        {
            NetworkCredential invalidKey = null;
            foreach (NetworkCredential key in loginsCache.Keys)
            {
                if (key.UserName.Equals(nc.UserName) && key.Password.Equals(nc.Password))
                {
                    LoginInfo cachedLi = loginsCache[key] as LoginInfo;
                    DateTime expirationDate = cachedLi.RegistrationTime.AddMilliseconds(cachedLi.TimeToLive.MicroSeconds / 1000);
                    DateTime currentTime = DateTime.UtcNow;

                    if (expirationDate > currentTime)
                    {
                        return cachedLi;
                    }
                    else
                    {
                        invalidKey = key;
                    }
                }
            }

            if (invalidKey != null)
            {
                loginsCache.Remove(invalidKey);
            }

            return null;
        }

        public bool Save()
        {
            return SaveProcessingServer();
        }
        public bool SaveProcessingServer()
        {
            return writeConfigurationProcessingServers(getProcessingServerXml());
        }

        /// <summary>
        /// Serialises processingServerList into an ExportManagerServiceConfiguration root with one
        /// processingserver element per entry, using the attribute names that getProcessingServers
        /// reads. The entry matching the current server's id is swapped for
        /// currentProcessingServer, so changes made to that object are what get saved.
        /// </summary>
        private XmlDocument getProcessingServerXml()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement configNode = doc.CreateElement("ExportManagerServiceConfiguration");
            foreach (ExportServerService s in processingServerList)
            {
                ExportServerService ps = s;
                if (currentProcessingServer != null)
                {
                    if (ps.ServerId.Equals(currentProcessingServer.ServerId))
                    {
                        ps = currentProcessingServer;
                    }
                }
                XmlElement psNode = doc.CreateElement("processingserver");
                if (ps != null)
                {
                    psNode.SetAttribute("name", ps.Name);
                    psNode.SetAttribute("url", ps.URL);
                    psNode.SetAttribute("id", ps.ServerId.ToString());
                    psNode.SetAttribute("exportpath", ps.ExportPath.ToString());
                    psNode.SetAttribute("maxretdays", ps.MaxRetainDays.ToString());
                    psNode.SetAttribute("maxretsize", ps.MaxRetainSize.ToString());
                    if (ps.TriggerConnected != null)
                    { psNode.SetAttribute("triggerconnected", ps.TriggerConnected.FQID.ObjectId.ToString()); }
                    if (ps.TriggerDisconnected != null)
                    { psNode.SetAttribute("triggerdisconnected", ps.TriggerDisconnected.FQID.ObjectId.ToString()); }
                }
                configNode.AppendChild(psNode);
            }
            doc.AppendChild(configNode);

            return doc;
        }

        /// <summary>
        /// Writes the root element under ExportManagerServerConfigID and returns false instead of
        /// throwing on any failure.
        /// </summary>
        private bool writeConfigurationProcessingServers(XmlDocument xmlDocument)
        {
            try
            {
                CustomServerCommandService.WriteCustomSettingsData(ExportManagerServerConfigID, xmlDocument.SelectSingleNode("ExportManagerServiceConfiguration"));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
