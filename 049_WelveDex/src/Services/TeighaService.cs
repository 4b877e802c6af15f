/*
 * Resolves the files Teigha asks for while loading and plotting drawings, and supplies Teigha's
 * undo stream, undo controller and save dialog. Two properties steer the lookups: CadConfigTarget
 * chooses the registry tree of an installed CAD product or a Custom folder, and CadConfigPath
 * names that folder. FindCadConfig fills CadConfigTarget by probing the enum values in turn. The
 * private registry helpers build a key path step by step (current version, then profile, then
 * options) and read search paths or plotter folders from it. findFile, the override Teigha calls,
 * delegates to FindFileInternal, which tries the base host's search first, then these sources, and
 * logs the outcome.
 */
#region

using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using WelveDex.Constants;
using WelveDex.Helpers;
using Teigha.Core;
using Teigha.TD;

#endregion

namespace WelveDex.Services
{
    public class TeighaService : ExHostAppServices
    {
        /// <summary>
        /// Shared by both undo overrides: newUndoController creates it only when it is missing,
        /// while newUndoStream always replaces it.
        /// </summary>
        private OdStreamBuf _undoStr;
        /// <summary>
        /// Passed unchanged as the first argument to TD_Db.newUndoController, so it affects only
        /// controllers created after SetUndoType.
        /// </summary>
        private bool _undoType;

        public string CadConfigPath { get; set; }
        public CadConfigTarget CadConfigTarget { get; set; }

        public void SetUndoType(bool value)
        {
            _undoType = value;
        }

        public bool GetUndoType()
        {
            return _undoType;
        }

        /// <summary>
        /// Returns true only when both the subkey and the value exist; otherwise value is the empty
        /// string. An empty name reads the key's default value.
        /// </summary>
        private static bool GetRegistryString(RegistryKey rKey, string subkey, string name, out string value)
        {
            var bRetVal = false;
            object locVal = null;


            var hKey = rKey.OpenSubKey(subkey);
            if (hKey != null)
            {
                locVal = hKey.GetValue(name);
                if (locVal != null)
                    bRetVal = true;
                hKey.Close();
            }

            value = bRetVal ? locVal.ToString() : string.Empty;
            rKey.Close();
            return bRetVal;
        }

        /// <summary>
        /// Builds the HKEY_CURRENT_USER path of the current release by following two CurVer values:
        /// if the root's CurVer is "A" and root\A has CurVer "B", the result is root\A\B. AcadLt
        /// appends " LT" to the default root, Brx uses its own root, and every other target uses
        /// the default root. Returns empty for target 0, for Unknown, or when either value is
        /// missing.
        /// </summary>
        private static string GetRegCadCurVer(CadConfigTarget type)
        {
            if (type == 0 || type == CadConfigTarget.Unknown)
                return string.Empty;

            //get current version
            var hkey = "SOFTWARE\\Autodesk\\AutoCAD";
            if (type == CadConfigTarget.AcadLt)
            {
                hkey += " LT";
            }
            else if (type == CadConfigTarget.Brx)
            {
                hkey = "SOFTWARE\\Bricsys\\BricsCAD";
            }

            string strCurVer;
            if (!GetRegistryString(Registry.CurrentUser, hkey, "CurVer", out strCurVer))
                return string.Empty;
            hkey += string.Format("\\{0}", strCurVer);

            if (!GetRegistryString(Registry.CurrentUser, hkey, "CurVer", out strCurVer))
                return string.Empty;

            hkey += string.Format("\\{0}", strCurVer);
            return hkey;
        }

        /// <summary>
        /// The version path is looked up under HKEY_LOCAL_MACHINE, reading InstallDir for Brx and
        /// Location for the others; the result is empty when anything is missing.
        /// </summary>
        private string GetRegCadLocation(CadConfigTarget type)
        {
            var hkey = GetRegCadCurVer(type);
            if (!string.IsNullOrEmpty(hkey))
            {
                string value;
                return type == CadConfigTarget.Brx
                    ? !GetRegistryString(Registry.LocalMachine, hkey, "InstallDir", out value) ? string.Empty : value
                    : !GetRegistryString(Registry.LocalMachine, hkey, "Location", out value) ? string.Empty : value;
            }

            return string.Empty;
        }

        /// <summary>
        /// Appends Profiles and then the active profile's name. Brx reads CurProfile and falls back
        /// to "Default". Other targets read the Profiles key's default value, and if it is missing
        /// they return the path ending at Profiles. Empty input gives empty output.
        /// </summary>
        private string GetRegCadProfiles(CadConfigTarget type)
        {
            var hkey = GetRegCadCurVer(type);
            if (hkey != string.Empty)
            {
                hkey += "\\Profiles";
                if (type == CadConfigTarget.Brx)
                {
                    string strCurVer;
                    if (GetRegistryString(Registry.CurrentUser, hkey, "CurProfile", out strCurVer))
                        hkey += string.Format("\\{0}", strCurVer);
                    else
                        hkey += "\\Default";
                }
                else
                {
                    string strCurVer;
                    if (GetRegistryString(Registry.CurrentUser, hkey, string.Empty, out strCurVer))
                        hkey += string.Format("\\{0}", strCurVer);
                }
            }

            return hkey;
        }

        /// <summary>
        /// Adds the options subkey, Config for Brx and General for the others; an empty path stays
        /// empty.
        /// </summary>
        private string GetRegCadProfileGenOpt(CadConfigTarget type)
        {
            var key = GetRegCadProfiles(type);
            if (!string.IsNullOrEmpty(key))
            {
                if (type == CadConfigTarget.Brx)
                    key += "\\Config";
                else
                    key += "\\General";
            }

            return key;
        }

        /// <summary>
        /// Texture search path from the options key: TextureMapPath for Brx, AVEMAPS for the
        /// others.
        /// </summary>
        private string GetRegAvemapsTexture(CadConfigTarget type)
        {
            var hkey = GetRegCadProfileGenOpt(type);
            if (!(hkey.Length > 0))
                return string.Empty;

            string strCurVer;
            if (type == CadConfigTarget.Brx)
                return GetRegistryString(Registry.CurrentUser, hkey, "TextureMapPath", out strCurVer)
                    ? strCurVer
                    : string.Empty;
            return GetRegistryString(Registry.CurrentUser, hkey, "AVEMAPS", out strCurVer) ? strCurVer : string.Empty;
        }

        private string GetRegAvemapsTexture()
        {
            return GetRegAvemapsTexture(CadConfigTarget);
        }

        /// <summary>
        /// Support search path from the options key: SRCHPATH for Brx, ACAD for the others.
        /// FindFileInternal splits it at semicolons.
        /// </summary>
        private string GetRegAcadFromProfile(CadConfigTarget type)
        {
            var hkey = GetRegCadProfileGenOpt(type);
            if (!(hkey.Length > 0))
                return string.Empty;

            string strCurVer;
            if (type == CadConfigTarget.Brx)
                return GetRegistryString(Registry.CurrentUser, hkey, "SRCHPATH", out strCurVer)
                    ? strCurVer
                    : string.Empty;
            return GetRegistryString(Registry.CurrentUser, hkey, "ACAD", out strCurVer) ? strCurVer : string.Empty;
        }

        private string GetRegAcadFromProfile()
        {
            return GetRegAcadFromProfile(CadConfigTarget);
        }

        /// <summary>
        /// Returns a full path, or empty when nothing is found. It calls base.findFile directly, so
        /// the findFile override below, which calls this method, is not re-entered.
        /// </summary>
        public string FindFileInternal(string fileName, OdRxObject pDb, FindFileHint hint)
        {
            var found = base.findFile(fileName, pDb, hint);
            if (found.Length > 0)
                return found;

            var name = fileName;

            // Compares the last four characters in upper case, so "plot.ctb" gives ".CTB"; names
            // of three characters or fewer use the whole name.
            var ext = name.Length > 3
                ? name.Substring(name.Length - 4, 4).ToUpper()
                : fileName.ToUpper();
            switch (ext)
            {
                // .PC3 files resolve only inside the plotter configuration folder and .PMP files
                // only inside the plotter description folder; both return empty when the file is
                // absent.
                case ".PC3":
                    return FindPrinterConfigDir(fileName);
                case ".STB":
                case ".CTB":
                {
                    // For plot style tables, the Custom target checks CadConfigPath\Plotters\Plot
                    // Styles. When that misses, or for any other target, the switch is left and
                    // the path is built from DDPLOTSTYLEPATHS at the end.
                    if (CadConfigTarget == CadConfigTarget.Custom)
                    {
                        if (string.IsNullOrEmpty(CadConfigPath))
                            break;

                        var test = Path.Combine(SystemHelper.ExpandPath(CadConfigPath), "Plotters\\Plot Styles",
                            fileName);
                        if (File.Exists(test))
                            return test;
                    }

                    break;
                }
                case ".PMP":
                    return FindPrinterDescDir(fileName);
                default:
                    // Only font, shape, TrueType, pattern, font map and texture requests go
                    // further; all others return the empty base result.
                    switch (hint)
                    {
                        case FindFileHint.kFontFile:
                        case FindFileHint.kCompiledShapeFile:
                        case FindFileHint.kTrueTypeFontFile:
                        case FindFileHint.kPatternFile:
                        case FindFileHint.kFontMapFile:
                        case FindFileHint.kTextureMapFile:
                            break;
                        default:
                            return found;
                    }

                    // A font name without a known extension gets ".shx". For textures, only the
                    // file name part is kept, and a bare name stays as it is.
                    if (hint != FindFileHint.kTextureMapFile && ext != ".SHX" && ext != ".PAT" && ext != ".TTF" &&
                        ext != ".TTC")
                        name += ".shx";
                    else if (hint == FindFileHint.kTextureMapFile)
                    {
                        name = name.Replace("/", "\\");
                        var find = name.LastIndexOf("\\", StringComparison.Ordinal);
                        name = find == -1 ? name : name.Substring(find + 1);
                    }

                    // With target 0 and a configured path, only font files are searched for, in
                    // the path's Fonts subfolder; other hints fall through to the not-found
                    // message.
                    if (CadConfigTarget == 0 &&
                        !string.IsNullOrEmpty(CadConfigPath))
                    {
                        switch (hint)
                        {
                            case FindFileHint.kDefault:
                                break;
                            case FindFileHint.kFontFile:
                            {
                                var test = Path.Combine(SystemHelper.ExpandPath(CadConfigPath), "Fonts", name);
                                if (File.Exists(test))
                                    return test;
                                break;
                            }
                            case FindFileHint.kCompiledShapeFile:
                                break;
                            case FindFileHint.kTrueTypeFontFile:
                                break;
                            case FindFileHint.kEmbeddedImageFile:
                                break;
                            case FindFileHint.kXRefDrawing:
                                break;
                            case FindFileHint.kPatternFile:
                                break;
                            case FindFileHint.kTXApplication:
                                break;
                            case FindFileHint.kFontMapFile:
                                break;
                            case FindFileHint.kUnderlayFile:
                                break;
                            case FindFileHint.kTextureMapFile:
                                break;
                            case FindFileHint.kPhotometricWebFile:
                                break;
                            default:
                                throw new ArgumentOutOfRangeException("hint", hint, null);
                        }
                    }
                    else if (CadConfigTarget != CadConfigTarget.Unknown)
                    {
                        // Otherwise the registry search path is used: the texture path for
                        // textures, and the support path for everything else.
                        found = hint != FindFileHint.kTextureMapFile
                            ? GetRegAcadFromProfile()
                            : GetRegAvemapsTexture();
                        // Walks a semicolon-separated search path. A segment after the last
                        // semicolon is tried too, so "C:\a;C:\b" checks C:\a and C:\b.
                        while (found.Length > 0)
                        {
                            var find2 = found.IndexOf(";", StringComparison.Ordinal);
                            if (-1 == find2)
                            {
                                find2 = found.Length;
                                found += ";";
                            }

                            var test = string.Format("{0}\\{1}",
                                found.Substring(0, find2), name);
                            if (File.Exists(test))
                                return test;

                            found = found.Substring(find2 + 1, found.Length - find2 - 1);
                        }

                        // The loop ends only when found is empty, so a texture that no search-path
                        // folder held returns empty here without the not-found message.
                        if (hint == FindFileHint.kTextureMapFile)
                            return found;

                        if (found.Length > 0)
                            return found;

                        // Other file kinds get two more tries in the product's install folder,
                        // Fonts first and then Support. With no install location, empty is
                        // returned.
                        var cad = FindCadLocation();
                        if (!(cad.Length > 0))
                            return found;

                        found = string.Format("{0}\\Fonts\\{1}", cad, name);
                        if (File.Exists(found))
                            return found;


                        found = string.Format("{0}\\Support\\{1}", cad, name);
                        if (File.Exists(found))
                            return found;
                    }

                    // Reached when no source held the file, including target 0 with non-font hints
                    // and the Unknown target.
                    Console.WriteLine(string.Format(Properties.Resources.TeighaService_FindFileInternal_File_not_found___0_, fileName));
                    return string.Empty;
            }

            // If DDPLOTSTYLEPATHS is unset, Path.Combine with an empty first part returns fileName
            // unchanged; the result is not checked for existence.
            var stspaths =
                Environment.GetEnvironmentVariable("DDPLOTSTYLEPATHS") ?? string.Empty;
            return Path.Combine(stspaths, fileName);
        }

        /// <summary>
        /// Install folder of a registry-backed target; empty for 0 and Unknown, or when the
        /// registry values are missing.
        /// </summary>
        public string FindCadLocation(CadConfigTarget type)
        {
            return type != 0 && type != CadConfigTarget.Unknown
                ? GetRegCadLocation(type)
                : string.Empty;
        }

        public string FindCadLocation()
        {
            return FindCadLocation(CadConfigTarget);
        }

        /// <summary>
        /// Returns a folder, not a file. For Custom it is built from CadConfigPath without checking
        /// that it exists. Otherwise it comes from PlotStylePath (Brx) or PrinterStyleSheetDir, and
        /// is empty when not found.
        /// </summary>
        public string FindPrinterStyleDir(CadConfigTarget type)
        {
            var file = string.Empty;
            if (type == CadConfigTarget.Custom)
                file = Path.Combine(SystemHelper.ExpandPath(CadConfigPath), "Plotters\\Plot Styles");
            else
            {
                var hkey = GetRegCadProfileGenOpt(type);
                if (!string.IsNullOrEmpty(hkey))
                {
                    string key;
                    if (type == CadConfigTarget.Brx)
                        key = "PlotStylePath";
                    else
                        key = "PrinterStyleSheetDir";
                    string strCurVer;
                    if (GetRegistryString(Registry.CurrentUser, hkey, key, out strCurVer))
                        file = strCurVer;
                }
            }

            return file;
        }

        public string FindPrinterStyleDir()
        {
            return FindPrinterStyleDir(CadConfigTarget);
        }

        /// <summary>
        /// Returns the full path of file inside the plotter configuration folder, or empty when the
        /// folder is unknown or the file is absent. For example, a folder value "C:\Plot" and file
        /// "a.pc3" give "C:\Plot\a.pc3" only if that file exists.
        /// </summary>
        private string FindPrinterConfigDir(CadConfigTarget type, string file)
        {
            var dir = string.Empty;
            if (type == CadConfigTarget.Custom)
                dir = Path.Combine(SystemHelper.ExpandPath(CadConfigPath), "Plotters");
            else
            {
                var hkey = GetRegCadProfileGenOpt(type);
                if (!string.IsNullOrEmpty(hkey))
                {
                    string key;
                    if (type == CadConfigTarget.Brx)
                        key = "PlotCfgPath";
                    else
                        key = "PrinterConfigDir";

                    string strCurVer;
                    if (GetRegistryString(Registry.CurrentUser, hkey, key, out strCurVer))
                        dir = strCurVer;
                }
            }

            if (dir == string.Empty)
                return dir;

            dir = string.Format("{0}\\{1}", dir, file);
            return File.Exists(dir) ? dir : string.Empty;
        }

        private string FindPrinterConfigDir(string file)
        {
            return FindPrinterConfigDir(CadConfigTarget, file);
        }

        /// <summary>
        /// Same pattern for plotter description files. Custom uses Plotters\PMP FILES, Brx reads
        /// PlotCfgPath and adds a PMP subfolder, and the others read PrinterDescDir.
        /// </summary>
        private string FindPrinterDescDir(CadConfigTarget type, string file)
        {
            var dir = string.Empty;
            if (type == CadConfigTarget.Custom)
                dir = Path.Combine(SystemHelper.ExpandPath(CadConfigPath), "Plotters\\PMP FILES");
            else
            {
                var hkey = GetRegCadProfileGenOpt(type);
                if (!string.IsNullOrEmpty(hkey))
                {
                    string key;
                    if (type == CadConfigTarget.Brx)
                        key = "PlotCfgPath";
                    else
                        key = "PrinterDescDir";

                    string strCurVer;
                    if (GetRegistryString(Registry.CurrentUser, hkey, key, out strCurVer))
                        dir = strCurVer;
                    if (type == CadConfigTarget.Brx)
                        dir = Path.Combine(dir, "PMP");
                }
            }

            if (dir == string.Empty)
                return dir;

            dir = string.Format("{0}\\{1}", dir, file);
            return File.Exists(dir) ? dir : string.Empty;
        }

        private string FindPrinterDescDir(string file)
        {
            return FindPrinterDescDir(CadConfigTarget, file);
        }

        /// <summary>
        /// Custom counts only when CadConfigPath is set and expands to an existing directory. The
        /// other targets, apart from Unknown, count when GetRegCadCurVer resolves a path, which it
        /// never does for 0.
        /// </summary>
        public bool CheckCadConfig(CadConfigTarget type)
        {
            var bRetVal = false;
            if (type == CadConfigTarget.Custom)
            {
                if (!string.IsNullOrEmpty(CadConfigPath))
                    if (Directory.Exists(SystemHelper.ExpandPath(CadConfigPath)))
                        bRetVal = true;
            }

            else if (type != CadConfigTarget.Unknown)
            {
                var strCurVer = GetRegCadCurVer(type);
                if (!string.IsNullOrEmpty(strCurVer))
                    bRetVal = true;
            }

            return bRetVal;
        }

        /// <summary>
        /// Enum.GetValues lists members in ascending value order, so the first accepted target in
        /// that order wins and is stored in CadConfigTarget. When none passes, Custom is returned
        /// but the property is left unchanged.
        /// </summary>
        public CadConfigTarget FindCadConfig()
        {
            var target = CadConfigTarget.Custom;
            foreach (CadConfigTarget type in Enum.GetValues(typeof(CadConfigTarget)))
                if (CheckCadConfig(type))
                {
                    CadConfigTarget = type;
                    target = type;
                    break;
                }

            return target;
        }

        /// <summary>
        /// The controller reuses the current undo stream and creates one on first use.
        /// </summary>
        public override OdDbUndoController newUndoController()
        {
            if (null == _undoStr)
            {
                _undoStr = TD_Db.newUndoStream(this);
            }

            return TD_Db.newUndoController(_undoType, _undoStr);
        }

        /// <summary>
        /// Each call replaces the shared stream, so controllers made afterwards use the new one.
        /// </summary>
        public override OdStreamBuf newUndoStream()
        {
            _undoStr = TD_Db.newUndoStream(this);
            return _undoStr;
        }

        /// <summary>
        /// Lookup order: Support\acad.fmp under CadConfigPath, whatever the target, then acad.fmp
        /// beside the executing assembly, then the base host's answer.
        /// </summary>
        public override string getFontMapFileName()
        {
            if (!string.IsNullOrEmpty(CadConfigPath))
            {
                var rStr = Path.Combine(SystemHelper.ExpandPath(CadConfigPath), "Support", "acad.fmp");
                if (File.Exists(rStr))
                {
                    System.Diagnostics.Trace.WriteLine($"QSDWGV: Resolved file: {rStr}");
                    return rStr;
                }
            }

            var appDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (null != appDir)
            {
                var rStr = Path.Combine(appDir, "acad.fmp");
                if (File.Exists(rStr))
                {
                    System.Diagnostics.Trace.WriteLine($"QSDWGV: Resolved file: {rStr}");
                    return rStr;
                }
            }

            return base.getFontMapFileName();
        }

        /// <summary>
        /// Shows a save dialog set up from the arguments and returns the chosen path, or empty when
        /// the user cancels.
        /// </summary>
        public override string fileDialog(int flags, string dialogCaption, string defExt,
            string defFilename, string filter)
        {
            var dialog = new SaveFileDialog
            {
                DefaultExt = defExt,
                Title = dialogCaption,
                FileName = defFilename,
                Filter = filter
            };

            return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : string.Empty;
        }

        /// <summary>
        /// Logs every request: a console message when resolution fails, otherwise a trace line with
        /// the resolved path.
        /// </summary>
        public override string findFile(string fileName, OdRxObject pDb, FindFileHint hint)
        {
            var strRet = FindFileInternal(fileName, pDb, hint);
            if (string.IsNullOrEmpty(strRet))
                System.Console.WriteLine(Properties.Resources.TeighaService_findFile_Unable_to_resolve___0__, fileName);
            else
                System.Diagnostics.Trace.WriteLine($"QSDWGV: Resolved file: {strRet}.");

            return strRet;
        }
    }
}
