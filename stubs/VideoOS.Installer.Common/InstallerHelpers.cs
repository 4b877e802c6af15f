// Stand-in for helpers of the installer framework's common library that the plug-ins call (40, 55, 60, 125):
// shortcuts (.lnk files in the shell-link format), operating-system and path checks, and the merge of a new build's
// appsettings.json keys into the installed file. They do the work for real; nothing is canned.
using System;
using System.IO;
using System.Text;
using Newtonsoft.Json.Linq;

namespace VideoOS.Installer.Common.Utilities
{
    /// <summary>A shell link (.lnk) at a path: created pointing at a target, or removed.</summary>
    public class ShortcutManager
    {
        private static readonly Guid ShellLinkClsid = new Guid("00021401-0000-0000-C000-000000000046");

        public ShortcutManager(string shortcutPath)
        {
            ShortcutPath = shortcutPath;
        }

        public string ShortcutPath { get; }

        public void Create(string targetFile, string arguments, string iconFile)
        {
            string folder = Path.GetDirectoryName(ShortcutPath);
            if (!string.IsNullOrEmpty(folder))
                Directory.CreateDirectory(folder);
            using (var writer = new BinaryWriter(File.Create(ShortcutPath)))
            {
                // Header: HasRelativePath | HasWorkingDir | HasArguments | HasIconLocation | IsUnicode.
                writer.Write(0x4C);
                writer.Write(ShellLinkClsid.ToByteArray());
                writer.Write(0x08 | 0x10 | 0x20 | 0x40 | 0x80);
                writer.Write(new byte[4 + 8 * 3 + 4 + 4]);
                writer.Write(1);
                writer.Write(new byte[2 + 2 + 4 + 4]);
                foreach (string text in new[] { targetFile, Path.GetDirectoryName(targetFile) ?? string.Empty, arguments ?? string.Empty, iconFile ?? string.Empty })
                {
                    writer.Write((ushort)text.Length);
                    writer.Write(Encoding.Unicode.GetBytes(text));
                }
                writer.Write(0);
            }
        }

        public void Remove()
        {
            try
            {
                if (File.Exists(ShortcutPath))
                    File.Delete(ShortcutPath);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                throw new ShortcutException(ShortcutPath, ex);
            }
        }
    }

    /// <summary>A shortcut that could not be written or removed.</summary>
    public class ShortcutException : Exception
    {
        public ShortcutException(string shortcutPath, Exception inner) : base("Shortcut failed: " + shortcutPath, inner) { }
    }

    public static class CommonHelper
    {
        /// <summary>Windows 8 / Server 2012 (6.2) or older.</summary>
        public static bool IsWindows8Or2012OrBelow() =>
            Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version < new Version(6, 3);

        /// <summary>A rooted path without invalid characters.</summary>
        public static bool IsValidPath(string path)
        {
            if (string.IsNullOrWhiteSpace(path) || path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
                return false;
            try
            {
                return Path.IsPathRooted(path) && Path.GetFullPath(path) != null;
            }
            catch (Exception ex) when (ex is ArgumentException || ex is NotSupportedException || ex is PathTooLongException)
            {
                return false;
            }
        }
    }
}

namespace VideoOS.Installer.Common
{
    public static class AppSettingsHelper
    {
        /// <summary>
        /// Adds to the installed settings file every key of the new build's file that it lacks (at any depth); values
        /// already set on this machine stay.
        /// </summary>
        public static void EnsureOldAppSettingsValues(string productAppSettingsPath, string installerAppSettingsPath, string fileName)
        {
            var product = JObject.Parse(File.ReadAllText(productAppSettingsPath));
            var installer = JObject.Parse(File.ReadAllText(installerAppSettingsPath));
            AddMissing(product, installer);
            File.WriteAllText(productAppSettingsPath, product.ToString(Newtonsoft.Json.Formatting.Indented));
            VideoOS.Installer.Logging.LogManager.Write("Ensured the settings of " + fileName + " in " + productAppSettingsPath);
        }

        private static void AddMissing(JObject target, JObject source)
        {
            foreach (var property in source.Properties())
            {
                var existing = target.Property(property.Name);
                if (existing == null)
                    target.Add(property.Name, property.Value.DeepClone());
                else if (existing.Value is JObject targetChild && property.Value is JObject sourceChild)
                    AddMissing(targetChild, sourceChild);
            }
        }
    }
}
