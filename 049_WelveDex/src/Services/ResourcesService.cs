/*
 * Loads icons and PNG images from zip archives into an in-memory dictionary keyed by entry name,
 * and serves them back by name. The constructor can preload a package named after the running
 * assembly with the .mnx extension. ReadResourceFile adds more archives at any time, and later
 * entries replace earlier ones that have the same key. The getters read the shared dictionary and
 * return null for missing names or wrong types.
 */
using WelveDex.Helpers;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace WelveDex.Services
{
    public class ResourcesService
    {
        /// <summary>
        /// Maps entry names, optionally prefixed with the archive name, to decoded Icon or Image
        /// objects; only ExtractZipFile fills it.
        /// </summary>
        private readonly Dictionary<string, object> _content;
        public ResourcesService(bool usedefault)
        {
            _content = new Dictionary<string, object>();
            // read the default rc package if it is there
            string default_resource_package = Path.ChangeExtension(Assembly.GetExecutingAssembly().Location,".mnx");
            if (usedefault && File.Exists(default_resource_package))
                ReadResourceFile(default_resource_package,false);
        }

        /// <summary>
        /// type de ressources gérées
        /// </summary>
        #region Public Parameters

        public enum ResourceType
        {
            Unknown = 0,
            Icon = 1,
            Image = 2
        }

        #endregion

        private static ResourceType DetectResourceType(string entryname)
        {
            ResourceType ret;
            string ext = Path.GetExtension(entryname);

            // Matching is exact and case-sensitive, so an entry ending in .PNG is classed as
            // Unknown and later skipped with an alert.
            switch (ext)
            {
                case ".ico":
                    {
                        ret = ResourceType.Icon;
                        break;
                    }

                case ".png":
                    {
                        ret = ResourceType.Image;
                        break;
                    }
                default:
                    {
                        ret = ResourceType.Unknown;
                        break;
                    }
            }
            return ret;
        }

        /// <summary>
        /// extraction des ressources
        /// </summary>

        private int ExtractZipFile(string archiveFilenameIn, string password, bool addPrefix)
        {
            // The return value is the growth in key count, so an entry that overwrites an existing
            // key is not counted: with 3 keys before and an archive holding 2 new names plus 1
            // existing one, the result is 2.
            var count = _content.Keys.Count;

            string prefix = string.Empty;

            if (addPrefix)
                prefix = Path.GetFileNameWithoutExtension(archiveFilenameIn);
            ZipFile zf = null;
            try
            {
                FileStream fs = File.OpenRead(archiveFilenameIn);
                zf = new ZipFile(fs);
                // An empty password leaves the archive unprotected; ReadResourceFile always passes
                // an empty string.
                if (!String.IsNullOrEmpty(password))
                {
                    zf.Password = password; // AES encrypted entries are handled automatically
                }

                foreach (ZipEntry zipEntry in zf)
                {
                    if (!zipEntry.IsFile)
                    {
                        // Ignore directories
                        continue;
                    }

                    string entryFileName = zipEntry.Name;
                    object outputObj = null;
                    ResourceType restype = DetectResourceType(entryFileName);

                    if (restype == ResourceType.Icon)
                    {
                        var buffer = new byte[4096]; // 4K is optimum

                        Stream zipStream = zf.GetInputStream(zipEntry);

                        // The icon is loaded from a uniquely named temp file rather than from the
                        // zip stream, and the file is deleted once the Icon is built.
                        string tmpZin = Path.GetTempPath() + System.Guid.NewGuid().ToString() + ".ico";
                        // Unzip content in a temp file
                        using (FileStream unzippedOutput = File.Create(tmpZin))
                        {
                            StreamUtils.Copy(zipStream, unzippedOutput, buffer);
                        }
                        if (File.Exists(tmpZin))
                        {
                            outputObj = new Icon(tmpZin);
                            File.Delete(tmpZin);
                        }
                    }
                    else if (restype == ResourceType.Image)
                    {
                        // The stream is copied into memory before decoding so the image does not
                        // depend on the zip entry stream.
                        // GDI+ reads from this stream for as long as the image is in use, so it
                        // stays open.
                        MemoryStream mem = new MemoryStream();
                        {
                            var buffer = new byte[4096]; // 4K is optimum
                            Stream zipStream = zf.GetInputStream(zipEntry);
                            StreamUtils.Copy(zipStream, mem, buffer);
                            outputObj = Image.FromStream(mem);
                        }
                    }

                    // Only Icon and PNG entries produce an object; every other file is reported to
                    // the user and not stored.
                    if (outputObj != null)
                    {
                        try
                        {
                            if (addPrefix)
                                entryFileName = prefix + "." + entryFileName;

                            // Indexer assignment replaces any earlier resource with the same key,
                            // so an archive read later overrides the default package.
                            _content[entryFileName] = outputObj;
                        }
                        catch (Exception ex)
                        {
                            ex.Alert();
                        }

                    }
                    else
                    {
                        NotificationsHelper.Alert(
                            string.Format(Resources.ResourcesService_ExtractZipFile_Unrecognized_resource___0_, entryFileName),
                            MessageBoxIcon.None);
                    }
                }
            }
            finally
            {
                if (zf != null)
                {
                    // Setting ownership before Close makes it also close the FileStream opened
                    // above, which releases the archive file.
                    zf.IsStreamOwner = true; // Makes close also shut the underlying stream
                    zf.Close(); // Ensure we release resources
                }
            }
            var countExtracted = _content.Keys.Count;
            return countExtracted - count;
        }

        public int ReadResourceFile(string resfile, bool addPrefix)
        {
            return ExtractZipFile(resfile, string.Empty, addPrefix);
        }

        public object GetResource(string name)
        {
            object outp;
            // TryGetValue leaves outp null when the name is absent, so callers get null rather
            // than an exception; a null name still throws from the dictionary.
            _content.TryGetValue(name, out outp);
            return outp;
        }

        public Image GetImage(string name)
        {
            // The as cast yields null when the resource is missing or is an Icon.
            return GetResource(name) as Image;
        }

        public Icon GetIcon(string name)
        {
            // The as cast yields null when the resource is missing or is an Image.
            return GetResource(name) as Icon;
        }

        public bool HasResource(string name)
        {
            // Guards against null, which would make ContainsKey throw, and treats an empty name as
            // absent.
            if (string.IsNullOrEmpty(name)) return false;
            return _content.ContainsKey(name);
        }
    }
}
