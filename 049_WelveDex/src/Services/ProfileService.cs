/*
 * Builds the layout profiles that decide which panels, ribbons, skin and startup options the
 * viewer uses, reading them from a Lua script beside the executing assembly and from the registry.
 * ProfileService keeps each loaded profile in a dictionary keyed by name and tracks which one is
 * current. The constructor loads the requested name, or "Default" when none is given, so
 * CurrentProfile and the GetCurProfile methods can index the dictionary straight away. LoadProfile
 * starts from LayoutProfile's constructor defaults and overlays the flags from the matching table
 * in the script's QsDwgTopViewerProfiles global. It then runs the files in a personal Lua
 * directory and restores the Lua stack before storing the result.
 */
#region

using System.Collections.Generic;
using WelveDex.Forms;
using WelveDex.Properties;
using GalriZa;

#endregion

namespace WelveDex.Services
{
    internal class ProfileService
    {
        /// <summary>
        /// RibbonMenu is the key of a profile's ribbon menu subtable; this class reads none of the
        /// other three.
        /// </summary>
        public static readonly string RibbonMenu = "RibbonMenu";
        public static readonly string ShowByDefault = "ShowByDefault";
        public static readonly string Show = "Show";
        public static readonly string RibbonPages = "RibbonPages";

        public static readonly string RibbonPageGroups = "RibbonPageGroups";

        /// <summary>
        /// DefaultProfile is the fallback name when the constructor gets null or empty. DedProfile,
        /// compared without regard to case in LoadProfile, is the one requested name that
        /// NormalProfileOverride never redirects.
        /// </summary>
        public static readonly string DefaultProfile = "Default";
        public static readonly string DedProfile = "simple";
        /// <summary>
        /// Key in the root Lua table; a non-empty value there replaces any other requested profile
        /// name.
        /// </summary>
        public static readonly string NormalProfileOverride = "NormalProfileOverride";

        /// <summary>
        /// Keys read from a single profile's subtable; each flag key counts as on only when its
        /// value is 1.
        /// </summary>
        private const string Topmost = "TopMost";
        private const string Ribbon = "Ribbon";
        private const string PageHeaderItemLinks = "PageHeaderItemLinks";
        private const string Console = "Console";
        private const string Attributes = "Attributes";
        private const string PartsStructure = "PartsStructure";
        private const string PartsStructureFindPanel = "PartsStructureFindPanel";
        private const string LayersPanel = "LayersPanel";
        private const string UseDedSkin = "UseDedSkin";
        private const string Fastmode = "FastMode";
        private const string SplashScreen = "SplashScreen";
        private const string ForceZoomExtentsOnOpen = "ForceZoomExtensOnOpen";

        private readonly MainViewerForm _mainForm;
        /// <summary>
        /// Loaded profiles by exact name; each LoadProfile call with a non-empty name writes an
        /// entry, replacing any earlier one with the same name.
        /// </summary>
        private readonly Dictionary<string, LayoutProfile> _profiles;

        /// <summary>
        /// Changed by SetCurrentProfile, and also by LoadProfile when the override entry redirects
        /// a load.
        /// </summary>
        private string _curProfileName;

        public ProfileService(string profileName, MainViewerForm mainForm)
        {
            _mainForm = mainForm;
            _profiles = new Dictionary<string, LayoutProfile>();
            _curProfileName = string.IsNullOrEmpty(profileName) ? DefaultProfile : profileName;
            // Loading here lets CurrentProfile find an entry even when the script has no table for
            // the name, because LoadProfile then stores a profile with defaults. When the override
            // redirects the load, both this field and the stored key become the override name, so
            // they still match.
            LoadProfile(_curProfileName);
        }

        public string CurrentProfileName
        {
            get => _curProfileName;
        }

        public LayoutProfile CurrentProfile
        {
            // Throws KeyNotFoundException if the current name has no entry; the constructor,
            // SetCurrentProfile's check and LoadProfile's matching key keep the name loaded.
            get => _profiles[_curProfileName];
        }

        /// <summary>
        /// Switches only to a profile that is already loaded, matched by exact key; false leaves
        /// the current profile unchanged.
        /// </summary>
        public bool SetCurrentProfile(string newCurProfile)
        {
            if (string.IsNullOrEmpty(newCurProfile) || !_profiles.ContainsKey(newCurProfile))
                return false;

            _curProfileName = newCurProfile;
            return true;
        }

        /// <summary>
        /// Returns without storing anything on a null or empty name.
        /// </summary>
        public void LoadProfile(string profileName)
        {
            if (string.IsNullOrEmpty(profileName))
                return;

            var p = new LayoutProfile(profileName);

            // The registry skin replaces the settings skin only when the subkey named by the
            // form's RegistryDedKey exists under HKEY_CURRENT_USER; the setting is passed as the
            // value GetValue falls back to.
            var skin = Settings.Default.SkinDevExpress;

            var dedKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(_mainForm.RegistryDedKey);
            if (dedKey != null)
                skin = Microsoft.Win32.Registry.GetValue(_mainForm.RegistrySkinDir, _mainForm.RegistrySkinKey, skin)
                    .ToString();

            p.DedSkin = skin;

            // The Lua stack height is saved so the finally block can drop whatever the script, the
            // global lookups and the call leave on the stack, even if one of them throws.
            var oldTop = ApiLua.lua_gettop();
            try
            {
                var dir = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                dir = System.IO.Path.Combine(dir, "Lua\\LayoutProfiles.lua");
                if (System.IO.File.Exists(dir))
                {
                    ApiLua.lua_dofile(dir);
                    ApiLua.lua_getglobal("QsDwgTopViewerProfiles");

                    if (ApiLua.lua_istable(-1))
                    {
                        var tab = (LuaTable)ApiLua.lua_tonetobj(-1);

                        // Unless the requested name is "simple" in any letter case, a non-empty
                        // NormalProfileOverride value becomes the name to load, and both the
                        // profile name and the current name follow it. For example, a request for
                        // "Default" with NormalProfileOverride = "Kiosk" loads and stores the
                        // "Kiosk" table.
                        if (!(profileName.Equals(DedProfile, System.StringComparison.InvariantCultureIgnoreCase) ||
                              tab[NormalProfileOverride] == null) &&
                            tab[NormalProfileOverride].ToString().Length > 0)
                        {
                            profileName = tab[NormalProfileOverride].ToString();
                            p.Name = profileName;
                            _curProfileName = profileName;
                        }

                        // Profile tables are matched without regard to case, and only the first
                        // match is used; if none matches, p keeps its constructor defaults.
                        foreach (string k in tab.Keys)
                        {
                            if (!k.Equals(profileName, System.StringComparison.InvariantCultureIgnoreCase))
                                continue;

                            var t = (LuaTable)tab[k];

                            // Each flag is true only when its key holds 1, so a missing key turns
                            // a flag off even where the constructor default is on. For example, a
                            // matched table without Console hides the console panel.
                            p.Topmost = t[Topmost] != null && (int)t[Topmost] == 1;
                            p.ShowRibbons = t[Ribbon] != null && (int)t[Ribbon] == 1;
                            p.PageHeaderItemLinks = t[PageHeaderItemLinks] != null && (int)t[PageHeaderItemLinks] == 1;
                            p.ShowConsolePanel = t[Console] != null && (int)t[Console] == 1;
                            p.ShowAttributesPanel = t[Attributes] != null && (int)t[Attributes] == 1;
                            p.ShowPartsStructurePanel = t[PartsStructure] != null && (int)t[PartsStructure] == 1;
                            p.ShowPartsStructureFindPanel = t[PartsStructureFindPanel] != null &&
                                                            (int)t[PartsStructureFindPanel] == 1;
                            p.ShowLayersPanel = t[LayersPanel] != null && (int)t[LayersPanel] == 1;
                            p.ForceZoomExtentsOnOpen = t[ForceZoomExtentsOnOpen] != null &&
                                                       (int)t[ForceZoomExtentsOnOpen] == 1;
                            p.Fastmode = t[Fastmode] != null && (int)t[Fastmode] == 1;
                            p.SplashScreen = t[SplashScreen] != null && (int)t[SplashScreen] == 1;

                            if (t[RibbonMenu] != null)
                                p.SetRibbonMenuState(t[RibbonMenu] as LuaTable);
                            // Unless UseDedSkin is 1, the skin read from the registry is replaced
                            // by the settings skin; when no table matches, the registry skin
                            // stays.
                            if (!(t[UseDedSkin] != null && (int)t[UseDedSkin] == 1))
                                p.DedSkin = Settings.Default.SkinDevExpress;
                            break;
                        }
                    }
                }

                // If a loaded script defined GetLuaPersDirectory, it is called with the assembly's
                // major version as a string and "DWGVIEWER". Its single returned string is then
                // passed to LuaService.DoFileMulti. This runs even when LayoutProfiles.lua is
                // absent.
                if (ApiLua.lua_getglobal("GetLuaPersDirectory"))
                {
                    ApiLua.lua_pushstring(System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Major
                        .ToString());
                    ApiLua.lua_pushstring("DWGVIEWER");
                    ApiLua.lua_call(2, 1);
                    var persDir = ApiLua.lua_tostring(-1);
                    
                    LuaService.DoFileMulti(persDir);
                }
            }
            finally
            {
                ApiLua.lua_settop(oldTop);
            }

            // Stored under the possibly redirected name, so a redirected load of "Default" leaves
            // no "Default" entry.
            _profiles[profileName] = p;
        }

        public string GetCurProfileDedSkin()
        {
            return _profiles[_curProfileName].DedSkin;
        }

        public LuaTable GetCurProfileRibbonMenuState()
        {
            return _profiles[_curProfileName].GetRibbonMenuState();
        }
    }

    /// <summary>
    /// Settings holder for one layout; the constructor gives every property a default, which
    /// LoadProfile overwrites from Lua.
    /// </summary>
    internal class LayoutProfile
    {
        /// <summary>
        /// Starts as an empty LuaTable, so GetRibbonMenuState returns null only after
        /// SetRibbonMenuState was given null.
        /// </summary>
        private LuaTable _profileRibbonMenuState;

        public LayoutProfile(string name)
        {
            Name = name;

            // Set defaults

            //The console is shown by default
            ShowConsolePanel = true;

            // The parts structure panel is shown by default
            ShowPartsStructurePanel = true;

            // The parts structure find panel is NOT shown by default
            ShowPartsStructureFindPanel = false;

            // The part attribues panel is shown by default
            ShowAttributesPanel = true;

            // The ribbons are shown by default
            ShowRibbons = true;

            // Thge layers panel is shown by default
            ShowLayersPanel = true;

            // Page header item links are not shown on the ribbon by default
            PageHeaderItemLinks = false;

            // Fast mode is disabled by default
            Fastmode = false;

            // Splash Screen is enabled
            SplashScreen = true;

            // Set the default colour scheme to the standard dwgviewer default
            DedSkin = Settings.Default.SkinDevExpress;

            // Topmost state from the settings
            Topmost = Settings.Default.TopMost;

            // Zoom extents
            ForceZoomExtentsOnOpen = Settings.Default.ZoomExtentsOnOpen;

            // Set the default ribbon menu state to an empty table.
            _profileRibbonMenuState = new LuaTable();
        }

        public string Name { get; set; }
        public string DedSkin { get; set; }
        public bool Topmost { get; set; }
        public bool ShowRibbons { get; set; }
        public bool PageHeaderItemLinks { get; set; }
        public bool ShowConsolePanel { get; set; }
        public bool ShowAttributesPanel { get; set; }
        public bool ShowPartsStructurePanel { get; set; }
        public bool ShowPartsStructureFindPanel { get; set; }
        public bool ShowLayersPanel { get; set; }
        public bool Fastmode { get; set; }
        public bool SplashScreen { get; set; }
        public bool ForceZoomExtentsOnOpen { get; set; }

        /// <summary>
        /// Exact, case-sensitive comparison, unlike the case-insensitive check LoadProfile applies
        /// to "simple".
        /// </summary>
        public bool IsDefaultProfile
        {
            get => Name == ProfileService.DefaultProfile;
        }

        public bool IsDedProfile
        {
            get => Name == ProfileService.DedProfile;
        }

        public void SetRibbonMenuState(LuaTable tab)
        {
            _profileRibbonMenuState = tab;
        }

        public LuaTable GetRibbonMenuState()
        {
            return _profileRibbonMenuState;
        }
    }
}
