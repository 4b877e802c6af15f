/*
 * Keeps a registry of download systems, their pages and components in manifest.xml, and turns it
 * into HTML download pages. Each Start call goes through Begin, which loads the manifest, lets one
 * step add an entry or mark existing ones with a fresh command id and an action, and saves only
 * when the step succeeded. ActionDone later settles every entry carrying that id, either
 * committing it by clearing its marks or dropping it with its files, and then, unless a suppress
 * marker is left, Refresh rewrites every page file for each culture. Live hides pending adds, so
 * lookups and pages see an entry only once its add is committed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;

namespace SSCM.Interface
{
    /// <summary>
    /// The download manager behind the 1.0 interface. Its state is manifest.xml in the manager's folder:
    /// systems (download web sites), their pages, and the components (elements) listed on them.
    /// A Start call adds or marks entries with its command id; ActionDone carries the command out or drops it.
    /// When no suppression is pending, every finished command rewrites the download pages.
    /// </summary>
    internal class DownloadManager : ISSCM_1_0
    {
        /// <summary>
        /// Holds manifest.xml and the Components tree that component paths are built under.
        /// </summary>
        private readonly string folder;
        /// <summary>
        /// Stored as the "by" attribute on every entry this instance adds.
        /// </summary>
        private readonly string applicationName;

        public DownloadManager(string folder, string applicationName)
        {
            this.folder = folder;
            this.applicationName = applicationName;
        }

        private string ManifestFile
        {
            get { return Path.Combine(folder, "manifest.xml"); }
        }

        /// <summary>
        /// A missing manifest starts as an empty sscm root; nothing is written until a step saves.
        /// </summary>
        private XDocument Load()
        {
            return File.Exists(ManifestFile) ? XDocument.Load(ManifestFile) : new XDocument(new XElement("sscm"));
        }

        /// <summary>Runs one start step on the manifest and saves it when the step succeeded.</summary>
        protected ISSCMResult1_0 Begin(Func<XElement, string, SSCMResult> start)
        {
            try
            {
                XDocument doc = Load();
                // Each call gets a new GUID string as its command id, which the caller later hands
                // to ActionDone.
                SSCMResult result = start(doc.Root, Guid.NewGuid().ToString());
                // A failed step leaves the file as it was, even if the lambda had already changed
                // the in-memory document.
                if (result.Success)
                {
                    doc.Save(ManifestFile);
                }
                return result;
            }
            catch (Exception ex)
            {
                // Exceptions such as an unreadable manifest or an I/O error come back as failed
                // results, not as thrown exceptions.
                return SSCMResult.Failed(ex.Message);
            }
        }

        /// <summary>
        /// Marks an entry with the command and action. A marked "remove" entry stays live until
        /// ActionDone, because Live hides only pending adds.
        /// </summary>
        private XElement Pending(XElement item, string commandId, string action)
        {
            item.SetAttributeValue("command", commandId);
            item.SetAttributeValue("action", action);
            if (action == "add")
            {
                item.SetAttributeValue("by", applicationName);
            }
            return item;
        }

        /// <summary>Entries in force: all but those whose adding is still pending.</summary>
        private static IEnumerable<XElement> Live(XElement root, string kind)
        {
            // ToList takes a snapshot, so callers can add, mark or remove nodes while going
            // through the result.
            return root.Elements(kind).Where(e => (string)e.Attribute("action") != "add").ToList();
        }

        /// <summary>
        /// Joins the six identity attributes in a fixed order, with missing ones as empty. An
        /// element with group "Tools", product "X", version "2" and language "en" gives
        /// "||Tools|X|2|en", and a page of system "S" named "Home" gives "S|Home||||".
        /// </summary>
        private static string Key(XElement item)
        {
            return string.Join("|", new[] { "system", "name", "group", "product", "version", "language" }.Select(a => (string)item.Attribute(a)));
        }

        private static string Localized(XElement item, string kind, string culture, string fallback)
        {
            // Only an exact culture match counts, with no fallback to a parent culture. With no
            // match the caller's fallback is used.
            XElement name = item.Elements("name").FirstOrDefault(n => (string)n.Attribute("kind") == kind && (string)n.Attribute("culture") == culture);
            return name == null ? fallback : name.Value;
        }

        private static void AddNames(XElement item, string kind, Dictionary<string, string> names)
        {
            // A null dictionary adds nothing. Each pair becomes a name child carrying kind,
            // culture and the text.
            if (names == null) return;
            foreach (KeyValuePair<string, string> name in names)
            {
                item.Add(new XElement("name", new XAttribute("kind", kind), new XAttribute("culture", name.Key), name.Value));
            }
        }

        /// <summary>
        /// Turns each value into a single folder level, so "a/b" becomes "a_b" and "" becomes "_".
        /// A null value throws, which Begin reports as a failed result.
        /// </summary>
        private static string Safe(string name)
        {
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(c, '_');
            }
            return name.Length == 0 ? "_" : name;
        }

        public ISSCMResult1_0 StartAddElement(string referencedFile, string description, string productName, string group, string version, string language,
            Dictionary<string, string> groupNames, Dictionary<string, string> versions, Dictionary<string, string> displayNames, bool showWithAllLanguages)
        {
            // The 1.0 call passes an empty page, which Refresh shows on every page, and no group
            // descriptions.
            return AddElement(referencedFile, description, productName, "", group, version, language, groupNames, versions, displayNames, null, showWithAllLanguages);
        }

        protected ISSCMResult1_0 AddElement(string referencedFile, string description, string productName, string page, string group, string version, string language,
            Dictionary<string, string> groupNames, Dictionary<string, string> versions, Dictionary<string, string> displayNames,
            Dictionary<string, string> groupDescriptions, bool showWithAllLanguages)
        {
            return Begin((root, id) =>
            {
                if (string.IsNullOrEmpty(group) || string.IsNullOrEmpty(productName))
                {
                    return SSCMResult.Failed("A component needs a group and a product name.");
                }
                // The component's folder is Components\group\product\version\language under the
                // manager's folder. It is only computed here and returned in the result for the
                // caller to copy files into.
                string path = Path.Combine(folder, "Components", Safe(group), Safe(productName), Safe(version), Safe(language));
                XElement element = new XElement("element", new XAttribute("group", group), new XAttribute("product", productName),
                    new XAttribute("version", version), new XAttribute("language", language), new XAttribute("file", referencedFile),
                    new XAttribute("description", description), new XAttribute("page", page),
                    new XAttribute("showwithalllanguages", showWithAllLanguages), new XAttribute("path", path));
                AddNames(element, "group", groupNames);
                AddNames(element, "version", versions);
                AddNames(element, "display", displayNames);
                AddNames(element, "description", groupDescriptions);
                // The element is added as a pending add and stays invisible to lookups and pages
                // until ActionDone commits it.
                root.Add(Pending(element, id, "add"));
                return SSCMResult.Ok(id, path);
            });
        }

        /// <summary>
        /// Removes the group's components of that version and language whose file is the installer's;
        /// with no installer path, version and language, every component of the group.
        /// </summary>
        public ISSCMResult1_0 StartRemoveElement(string installerPath, string group, string version, string language)
        {
            return Begin((root, id) =>
            {
                // A whole-group removal applies only when installer path, version and language are
                // all blank.
                bool wholeGroup = string.IsNullOrWhiteSpace(installerPath) && string.IsNullOrWhiteSpace(version) && string.IsNullOrWhiteSpace(language);
                // Files are compared by file name alone, ignoring case, so "C:\x\Setup.EXE"
                // matches a stored "setup.exe".
                List<XElement> found = Live(root, "element").Where(e => (string)e.Attribute("group") == group && (wholeGroup ||
                    ((string)e.Attribute("version") == version && (string)e.Attribute("language") == language &&
                     string.Equals(Path.GetFileName((string)e.Attribute("file")), Path.GetFileName(installerPath), StringComparison.OrdinalIgnoreCase)))).ToList();
                if (found.Count == 0)
                {
                    // The message names only the non-empty parts of the request.
                    return SSCMResult.Failed("No component " + string.Join(" ", new[] { group, version, language, installerPath }.Where(s => !string.IsNullOrEmpty(s))) + " is registered.");
                }
                // All matches share one command id, so a single ActionDone settles them together.
                found.ForEach(e => Pending(e, id, "remove"));
                return SSCMResult.Ok(id);
            });
        }

        public ISSCMResult1_0 StartAddSystem(string downloadPagePath, string name)
        {
            // A system added through 1.0 gets an empty id.
            return AddSystem("", downloadPagePath, name);
        }

        protected ISSCMResult1_0 AddSystem(string id, string downloadPagePath, string name)
        {
            return Begin((root, command) =>
            {
                if (string.IsNullOrEmpty(name))
                {
                    return SSCMResult.Failed("A system needs a name.");
                }
                // The page folder has to exist when the command starts; it is not checked again
                // later.
                if (!Directory.Exists(downloadPagePath))
                {
                    return SSCMResult.Failed("The download page folder " + downloadPagePath + " does not exist.");
                }
                root.Add(Pending(new XElement("system", new XAttribute("name", name), new XAttribute("id", id), new XAttribute("path", downloadPagePath)), command, "add"));
                return SSCMResult.Ok(command);
            });
        }

        public ISSCMResult1_0 StartRemoveSystem(string name)
        {
            return Begin((root, id) =>
            {
                // Takes the first live system with that name, including one whose removal is
                // already pending.
                XElement system = Live(root, "system").FirstOrDefault(s => (string)s.Attribute("name") == name);
                if (system == null)
                {
                    return SSCMResult.Failed("The system " + name + " is not registered.");
                }
                Pending(system, id, "remove");
                return SSCMResult.Ok(id);
            });
        }

        protected ISSCMResult1_0 AddPage(string systemName, string name, string fileName, string downloadPagePath, Dictionary<string, string> headers, string pageType)
        {
            return Begin((root, id) =>
            {
                // A system whose add is still pending does not count, so its pages can be added
                // only after it is committed.
                if (!Live(root, "system").Any(s => (string)s.Attribute("name") == systemName))
                {
                    return SSCMResult.Failed("The system " + systemName + " is not registered.");
                }
                if (!Directory.Exists(downloadPagePath))
                {
                    return SSCMResult.Failed("The download page folder " + downloadPagePath + " does not exist.");
                }
                // Each header maps a culture to a page title, and Refresh writes one file per
                // header culture.
                XElement page = new XElement("page", new XAttribute("system", systemName), new XAttribute("name", name), new XAttribute("file", fileName),
                    new XAttribute("path", downloadPagePath), new XAttribute("type", pageType),
                    headers.Select(h => new XElement("header", new XAttribute("culture", h.Key), h.Value)));
                root.Add(Pending(page, id, "add"));
                return SSCMResult.Ok(id);
            });
        }

        protected ISSCMResult1_0 RemovePage(string systemName, string name)
        {
            return Begin((root, id) =>
            {
                XElement page = Live(root, "page").FirstOrDefault(p => (string)p.Attribute("system") == systemName && (string)p.Attribute("name") == name);
                if (page == null)
                {
                    return SSCMResult.Failed("The page " + name + " of " + systemName + " is not registered.");
                }
                Pending(page, id, "remove");
                return SSCMResult.Ok(id);
            });
        }

        /// <summary>While a suppression is pending, finished commands leave the download pages as they are.</summary>
        public ISSCMResult1_0 StartSuppress()
        {
            return Begin((root, id) =>
            {
                // The marker has a command but no action, so ActionDone drops it whatever the
                // status is.
                root.Add(new XElement("suppress", new XAttribute("command", id)));
                return SSCMResult.Ok(id);
            });
        }

        public ISSCMResult1_0 ActionDone(string commandId, string status)
        {
            try
            {
                XDocument doc = Load();
                XElement root = doc.Root;
                List<XElement> items = root.Elements().Where(e => (string)e.Attribute("command") == commandId).ToList();
                // An empty id is rejected even though it could match entries that carry no
                // command.
                if (string.IsNullOrEmpty(commandId) || items.Count == 0)
                {
                    return SSCMResult.Failed("Unknown command " + commandId + ".");
                }
                // Only the exact status "cancel" cancels; any other value carries the command out.
                bool cancel = status == "cancel";
                foreach (XElement item in items)
                {
                    string action = (string)item.Attribute("action");
                    // Keep an add when not cancelled and a remove when cancelled, which undoes it;
                    // drop the rest. For example, an add with "ok" gives true==false, so it is
                    // kept, and a remove with "ok" gives false==false, so it is dropped.
                    bool drop = item.Name == "suppress" || (action == "add") == cancel;
                    if (!drop)
                    {
                        // Clearing both marks makes the entry live.
                        item.SetAttributeValue("command", null);
                        item.SetAttributeValue("action", null);
                        // A new entry replaces the one it repeats (a component's files are already the new ones).
                        root.Elements(item.Name).Where(e => e != item && e.Attribute("action") == null && Key(e) == Key(item)).Remove();
                        continue;
                    }
                    // Removes the entry and, for components and pages, the files that belong to
                    // it.
                    Drop(item);
                    // Only when a system's removal is carried out are all of its pages dropped
                    // too, including pending ones, together with their files.
                    if (item.Name == "system" && !cancel)
                    {
                        root.Elements("page").Where(p => (string)p.Attribute("system") == (string)item.Attribute("name")).ToList().ForEach(Drop);
                    }
                }
                // The manifest is saved before the pages are written, so a failure in Refresh
                // returns a failed result over an already saved manifest.
                doc.Save(ManifestFile);
                // A suppress marker left by any other command still holds off page writing.
                if (!root.Elements("suppress").Any())
                {
                    Refresh(root);
                }
                return SSCMResult.Ok(commandId);
            }
            catch (Exception ex)
            {
                return SSCMResult.Failed(ex.Message);
            }
        }

        /// <summary>Takes an entry out of the manifest; a component's copied files and a page's written files go with it.</summary>
        private static void Drop(XElement item)
        {
            // Attributes can still be read after Remove, so the path and file are taken from the
            // detached node.
            item.Remove();
            string path = (string)item.Attribute("path");
            // A component's own folder is deleted recursively. A page's path is the shared
            // download folder, so only its files are deleted.
            if (item.Name == "element" && Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }
            foreach (XElement header in item.Name == "page" ? item.Elements("header") : Enumerable.Empty<XElement>())
            {
                // For example, file "download_{0}.html" with culture "en-US" deletes
                // "download_en-US.html".
                File.Delete(Path.Combine(path, string.Format(CultureInfo.InvariantCulture, (string)item.Attribute("file"), (string)header.Attribute("culture"))));
            }
        }

        /// <summary>
        /// Writes each page of each system once per header culture (the page's file name with {0} as the culture),
        /// listing the components for that page by group, in that culture's names.
        /// </summary>
        private static void Refresh(XElement root)
        {
            // Pending removes are still listed, so pages change only once a removal is committed.
            List<XElement> elements = Live(root, "element").ToList();
            foreach (XElement system in Live(root, "system"))
            {
                // Only pages of live systems are written.
                foreach (XElement page in Live(root, "page").Where(p => (string)p.Attribute("system") == (string)system.Attribute("name")))
                {
                    string pageName = (string)page.Attribute("name");
                    foreach (XElement header in page.Elements("header"))
                    {
                        string culture = (string)header.Attribute("culture");
                        StringBuilder html = new StringBuilder();
                        html.AppendFormat("<html><head><meta charset=\"utf-8\"><title>{0}</title></head><body><h1>{0}</h1>\n", WebUtility.HtmlEncode(header.Value));
                        // An element shows on a page if its page is empty or equals the page name,
                        // and if it is shown with all languages or its language equals the
                        // header's culture.
                        var shown = elements.Where(e => ((string)e.Attribute("page") == "" || (string)e.Attribute("page") == pageName) &&
                            ((bool)e.Attribute("showwithalllanguages") || (string)e.Attribute("language") == culture));
                        // Groups by the localized group name, so different groups that share a
                        // name in this culture are merged under one heading.
                        foreach (var group in shown.GroupBy(e => Localized(e, "group", culture, (string)e.Attribute("group"))))
                        {
                            html.AppendFormat("<h2>{0}</h2><ul>\n", WebUtility.HtmlEncode(group.Key));
                            foreach (XElement e in group)
                            {
                                string link = new Uri(Path.Combine((string)e.Attribute("path"), (string)e.Attribute("file"))).AbsoluteUri;
                                string text = Localized(e, "display", culture, (string)e.Attribute("product")) + " " + Localized(e, "version", culture, (string)e.Attribute("version"));
                                html.AppendFormat("<li><a href=\"{0}\">{1}</a></li>\n", link, WebUtility.HtmlEncode(text));
                            }
                            html.Append("</ul>\n");
                        }
                        html.Append("</body></html>\n");
                        // Overwrites the culture's page file in the page folder.
                        File.WriteAllText(Path.Combine((string)page.Attribute("path"), string.Format(CultureInfo.InvariantCulture, (string)page.Attribute("file"), culture)), html.ToString());
                    }
                }
            }
        }

        /// <summary>Shows the registered systems and components in a window until it is closed.</summary>
        public ISSCMResult1_0 ShowManager()
        {
            try
            {
                XElement root = Load().Root;
                // The window sees committed systems and components, plus those whose removal is
                // still pending.
                using (ManagerForm form = new ManagerForm(Live(root, "system"), Live(root, "element")))
                {
                    // Application.Run blocks until the form is closed.
                    Application.Run(form);
                }
                return SSCMResult.Ok("");
            }
            catch (Exception ex)
            {
                return SSCMResult.Failed(ex.Message);
            }
        }
    }

    /// <summary>The manager behind the 1.1 interface.</summary>
    internal class DownloadManager11 : DownloadManager, ISSCM_1_1
    {
        /// <summary>
        /// Makes the protected members public as the 1.1 methods; the inherited 1.0 overloads stay
        /// available.
        /// </summary>
        public DownloadManager11(string folder, string applicationName) : base(folder, applicationName)
        {
        }

        public ISSCMResult1_0 StartAddElement(string referencedFile, string description, string productName, string page, string group, string version, string language,
            Dictionary<string, string> groupNames, Dictionary<string, string> versions, Dictionary<string, string> displayNames,
            Dictionary<string, string> groupDescriptions, bool showWithAllLanguages)
        {
            return AddElement(referencedFile, description, productName, page, group, version, language, groupNames, versions, displayNames, groupDescriptions, showWithAllLanguages);
        }

        public ISSCMResult1_0 StartAddSystem(string id, string downloadPagePath, string name)
        {
            return AddSystem(id, downloadPagePath, name);
        }

        public ISSCMResult1_0 StartAddPage(string systemName, string name, string fileName, string downloadPagePath, Dictionary<string, string> headers, string pageType)
        {
            return AddPage(systemName, name, fileName, downloadPagePath, headers, pageType);
        }

        public ISSCMResult1_0 StartRemovePage(string systemName, string name)
        {
            return RemovePage(systemName, name);
        }
    }
}
