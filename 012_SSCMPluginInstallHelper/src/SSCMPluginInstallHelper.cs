/*
 * Installs and uninstalls a plugin into two optional destinations, each found by reading a path
 * from the 32-bit HKLM registry view and used only if that directory exists. For the first
 * destination it copies the plugin file and configuration under the install folder and adds or
 * removes a "plugin" entry in an XML list file. For the second it copies the two files into one
 * folder. Public entry points catch exceptions and return false, leaving the message in LastError.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Microsoft.Win32;

namespace SSCMPluginInstallHelper
{
    public static class SSCMPluginInstallHelper
    {
        // Registry key/property of XPE
        public static readonly String _xpeRegistryKey = @"SOFTWARE\SurveillanceSystem";
        public static readonly String _xpeRegistryInstallPathProperty = @"InstallPath";
        /// <summary>
        /// Relative to the first install path; each plugin gets its own subfolder named by its id.
        /// </summary>
        public static readonly String _xpeDownloadPath = @"httpdocs\Plugin\";
        /// <summary>
        /// URL prefix written into an entry's "path" element, the link form of the download folder.
        /// </summary>
        public static readonly String _xpeDownloadLink = @"Plugin/";

        public static readonly String _xpeXmlForHtmlPath = @"httpdocs\";
        public static readonly String _xpeXmlForHtmlFileName = @"plugin.xml";
        public static readonly String _xpePluginConfigPath = @"Plugin\";
        /// <summary>
        /// Fixed file name for the copied configuration in the first destination, whatever name the
        /// caller passes.
        /// </summary>
        public static readonly String _xpePluginConfigFileName = @"pluginconfiguration.xml";

        // Registry key/property of XPCO
        public static readonly String _xpcoRegistryKey = @"SOFTWARE\VideoOS\Server\Installation";
        public static readonly String _xpcoRegistryPluginConfigurationPathProperty = @"ExternalPluginPath";

        /// <summary>
        /// Set by each failing method and never cleared on success, so it holds the last failure
        /// message, not the state of the latest call.
        /// </summary>
        private static String _lastError;
        public static String LastError
        {
            get { return _lastError; }
        }

        /// <summary>
        /// Returns true when neither destination exists, since each block is skipped on an empty
        /// path. Steps within a destination are not rolled back, so a failure midway can leave
        /// files already copied.
        /// </summary>
        public static bool InstallPlugin(XmlNode pluginXmlForHtml, String id, String pluginPath, String pluginConfigurationSrcPath, String pluginConfigurationDestPath, String pluginConfigurationFileName)
        {
            try
            {
                String xpeInstallPath = GetXPEInstallPath();
                if (xpeInstallPath != "")
                {
                    // An XML update failure stops the install before any file is copied to either
                    // destination; LastError then comes from InsertPluginXmlForHtml.
                    if ((pluginXmlForHtml != null) && (InsertPluginXmlForHtml(xpeInstallPath, pluginXmlForHtml, id) == false)) { return (false); }
                    // Creates the configuration folder first, as File.Copy in CopyFile does not
                    // create missing directories.
                    Directory.CreateDirectory(Path.Combine(Path.Combine(xpeInstallPath, _xpePluginConfigPath), pluginConfigurationDestPath));
                    CopyFile(pluginConfigurationSrcPath, Path.Combine(xpeInstallPath, Path.Combine(_xpePluginConfigPath, Path.Combine(pluginConfigurationDestPath, _xpePluginConfigFileName.ToLower()))));
                    // For id "abc" this is <install>\httpdocs\Plugin\abc, matching the
                    // "Plugin/abc/" link written into the XML entry.
                    String downloadPath = Path.Combine(xpeInstallPath, Path.Combine(_xpeDownloadPath, id));
                    Directory.CreateDirectory(downloadPath);
                    CopyFile(pluginPath, Path.Combine(downloadPath, Path.GetFileName(pluginPath)));
                }

                String xpcoInstallPath = GetXPCOInstallPath();
                if (xpcoInstallPath != "")
                {
                    // Here the configuration keeps the caller's file name, unlike the fixed name
                    // used in the first destination.
                    CopyFile(pluginConfigurationSrcPath, Path.Combine(xpcoInstallPath, pluginConfigurationFileName));
                    CopyFile(pluginPath, Path.Combine(xpcoInstallPath, Path.GetFileName(pluginPath)));
                }
            }
            catch (Exception e)
            {
                _lastError = "InstallPlugin: " + e.Message;
                return (false);
            }

            return (true);
        }

        /// <summary>
        /// Returns "" for a missing key, missing value or a path that is not an existing directory,
        /// so callers test only for "".
        /// </summary>
        public static String GetXPEInstallPath()
        {
            String xpeInstallPath = ReadRegistryValue(_xpeRegistryKey, _xpeRegistryInstallPathProperty, "");
            if ((xpeInstallPath != "") && Directory.Exists(xpeInstallPath)) { return (xpeInstallPath); }

            return ("");
        }

        public static String GetXPCOInstallPath()
        {
            String xpcoInstallPath = ReadRegistryValue(_xpcoRegistryKey, _xpcoRegistryPluginConfigurationPathProperty, "");
            if ((xpcoInstallPath != "") && Directory.Exists(xpcoInstallPath)) { return (xpcoInstallPath); }

            return ("");
        }

        /// <summary>
        /// The id names both the XML entry to remove and the download subfolder. Directory.Delete
        /// throws when a folder is absent, which makes the call return false with LastError set.
        /// </summary>
        public static bool UnInstallPlugin(String pluginXmlForHtmlId, String pluginConfigurationDestPath, String pluginConfigurationFileName)
        {
            try
            {
                String xpeInstallPath = GetXPEInstallPath();
                if (xpeInstallPath != "")
                {
                    // The result is not checked, so folder deletion still runs when the XML update
                    // fails.
                    RemovePluginXmlForHtml(xpeInstallPath, pluginXmlForHtmlId);
                    Directory.Delete(Path.Combine(Path.Combine(xpeInstallPath, _xpePluginConfigPath), pluginConfigurationDestPath), true);
                    Directory.Delete(Path.Combine(xpeInstallPath, Path.Combine(_xpeDownloadPath, pluginXmlForHtmlId)), true);
                }

                String xpcoInstallPath = GetXPCOInstallPath();
                if (xpcoInstallPath != "")
                {
                    // File.Delete does not throw for a missing file, so this step succeeds when
                    // nothing was installed there.
                    File.Delete(Path.Combine(xpcoInstallPath, pluginConfigurationFileName));
                }
            }
            catch (Exception e)
            {
                _lastError = "UnInstallPlugin: " + e.Message;
                return (false);
            }

            return (true);
        }

        /// <summary>
        /// Removes every existing "plugin" child whose name and subtitle text both equal the new
        /// entry's, so a reinstall replaces the entry rather than duplicating it. If the new entry
        /// lacks either element, nothing is removed.
        /// </summary>
        private static void CleanupPluginXmlForHtml(XmlNode pluginsNode, XmlNode pluginXmlForHtml)
        {
            XmlNode tmpNode = pluginXmlForHtml.SelectSingleNode("name");
            if (tmpNode == null) { return; }
            XmlNode nameNode = tmpNode;

            tmpNode = pluginXmlForHtml.SelectSingleNode("subtitle");
            if (tmpNode == null) { return; }
            XmlNode subtitleNode = tmpNode;

            String name = nameNode.InnerText;
            String subtitle = subtitleNode.InnerText;
            XmlNodeList nodes = pluginsNode.SelectNodes("plugin");
            if (nodes != null)
            {
                // Matches are collected first and removed afterwards so the removal does not
                // disturb the list being enumerated.
                List<XmlNode> matchingNodes = new List<XmlNode>();
                foreach (XmlNode pluginNode in nodes)
                {
                    XmlNode pluginNameNode = pluginNode.SelectSingleNode("name");
                    XmlNode pluginSubtitleNode = pluginNode.SelectSingleNode("subtitle");
                    if ((pluginNameNode != null) && (pluginSubtitleNode != null) && (pluginNameNode.InnerText == name) && (pluginSubtitleNode.InnerText == subtitle))
                    {
                        matchingNodes.Add(pluginNode);
                    }
                }
                foreach (XmlNode pluginNode in matchingNodes)
                {
                    pluginsNode.RemoveChild(pluginNode);
                }
            }
        }

        /// <summary>
        /// Loads or creates the list file, removes duplicates, appends a copy of the entry with its
        /// path prefixed, and saves.
        /// </summary>
        private static bool InsertPluginXmlForHtml(String xpeInstallPath, XmlNode pluginXmlForHtml, String id)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                String xmlForHtmlPath = Path.Combine(Path.Combine(xpeInstallPath, _xpeXmlForHtmlPath), _xpeXmlForHtmlFileName);

                if (File.Exists(xmlForHtmlPath))
                {
                    // The read-only flag is cleared so the later Save can overwrite the file.
                    FileAttributes attributes = File.GetAttributes(xmlForHtmlPath);
                    if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    {
                        attributes &= ~FileAttributes.ReadOnly;
                        File.SetAttributes(xmlForHtmlPath, attributes);
                    }
                    xmlDoc.Load(xmlForHtmlPath);
                }

                // Finds the "plugins" root; with no file the empty document gets a new root. If
                // the file has another root element, AppendChild throws and false is returned.
                XmlNode pluginsNode = xmlDoc.SelectSingleNode("plugins");
                if (pluginsNode == null)
                {
                    pluginsNode = xmlDoc.CreateElement("plugins");
                    xmlDoc.AppendChild(pluginsNode);
                }

                CleanupPluginXmlForHtml(pluginsNode, pluginXmlForHtml);

                // Copies the given entry with its attributes, so its id stays for UnInstallPlugin.
                XmlNode newNode = xmlDoc.ImportNode(pluginXmlForHtml, true);

                XmlNode pathNode = newNode.SelectSingleNode("path");
                if (pathNode == null)
                {
                    pathNode = xmlDoc.CreateElement("path");
                    newNode.AppendChild(pathNode);
                }
                // Prefixes the entry's own relative path: id "abc" and path "index.html" give
                // "Plugin/abc/index.html"; a created empty path gives "Plugin/abc/".
                pathNode.InnerText = _xpeDownloadLink + id + "/" + pathNode.InnerText;

                pluginsNode.AppendChild(newNode);
                xmlDoc.Save(xmlForHtmlPath);
            }
            catch (Exception e)
            {
                _lastError = "InsertPluginXmlForHtml: " + e.Message;
                return (false);
            }

            return (true);
        }

        /// <summary>
        /// Returns true without change when the file or a matching entry is absent. Only the first
        /// entry whose "id" attribute matches is removed.
        /// </summary>
        private static bool RemovePluginXmlForHtml(String xpeInstallPath, String pluginXmlForHtmlId)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                String xmlForHtmlPath = Path.Combine(Path.Combine(xpeInstallPath, _xpeXmlForHtmlPath), _xpeXmlForHtmlFileName);

                if (File.Exists(xmlForHtmlPath))
                {
                    FileAttributes attributes = File.GetAttributes(xmlForHtmlPath);
                    if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    {
                        attributes &= ~FileAttributes.ReadOnly;
                        File.SetAttributes(xmlForHtmlPath, attributes);
                    }
                    xmlDoc.Load(xmlForHtmlPath);

                    XmlNode nodeToDelete = null;
                    // Only "plugin" elements directly under a root named "plugins" are searched.
                    XmlNodeList pluginNodes = xmlDoc.SelectNodes("plugins/plugin");
                    if (pluginNodes != null)
                    {
                        foreach (XmlNode pluginNode in pluginNodes)
                        {
                            XmlAttribute idAttribute = (pluginNode.Attributes != null) ? pluginNode.Attributes["id"] : null;
                            if ((idAttribute != null) && (idAttribute.Value == pluginXmlForHtmlId))
                            {
                                nodeToDelete = pluginNode;
                                break;
                            }
                        }
                    }
                    if (nodeToDelete != null)
                    {
                        XmlNode plugins = nodeToDelete.ParentNode;
                        if (plugins != null)
                        {
                            plugins.RemoveChild(nodeToDelete);
                            // The file is saved only when an entry was removed.
                            xmlDoc.Save(xmlForHtmlPath);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _lastError = "RemovePluginXmlForHtml: " + e.Message;
                return (false);
            }

            return (true);
        }

        private static String ReadRegistryValue(String strKey, String strProperty, String strDefault)
        {
            string strResult;
            try
            {
                // Reads the 32-bit view of HKLM, so on a 64-bit system keys under the redirected
                // 32-bit branch are found.
                using (RegistryKey rk = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
                {
                    using (RegistryKey rsk = rk.OpenSubKey(strKey))
                    {
                        // A missing key makes rsk null and the call throw, and a non-string value
                        // fails the cast; both land in the catch and yield the default.
                        strResult = (string)rsk.GetValue(strProperty, strDefault);
                    }
                }

            }
            catch (Exception)
            {
                strResult = strDefault;
            }

            return strResult;
        }

        /// <summary>
        /// Overwrites dst if present; the source and destination folder must exist.
        /// </summary>
        public static void CopyFile(String src, String dst)
        {
            // Resetting attributes to Normal clears read-only, which would otherwise make the
            // overwriting copy fail.
            if (File.Exists(dst)) { File.SetAttributes(dst, FileAttributes.Normal); }
            File.Copy(src, dst, true);
        }
    }
}
