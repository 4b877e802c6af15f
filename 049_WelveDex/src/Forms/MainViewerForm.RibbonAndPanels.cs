/*
 * Loads viewer plugins from a configured folder, runs text commands against the open drawing
 * database, and adds ribbon buttons at runtime. It also applies profile-driven visibility to the
 * ribbon and docking panels, builds the panel controls, and starts and stops the CAD libraries.
 * The `#define TRACE` keeps the `Trace.WriteLine` calls in the plugin methods compiled in.
 * `LoadProfile` must run before `ApplyProfile` and every Build method, because they all read
 * `_profileService.CurrentProfile`. `ApplyProfile` calls `BuildCustomControls`, which creates the
 * preview, parts tree and layers panels. The parts tree also creates the search control, which
 * `BuildAttributesGridControl` later loads with attribute definitions. Command execution and
 * teardown share `_tdDatabase`, which `TerminateQualenixServices` disposes.
 */
#define TRACE

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DwgParts;
using WelveDex.Commands;
using WelveDex.Helpers;
using WelveDex.Extensions;
using WelveDex.Properties;
using WelveDex.Services;
using WelveDex.UserControls;
using GalriZa;
using Teigha.Core;
using Teigha.TD;
using TopNet;
using Image = System.Drawing.Image;
using Point = System.Drawing.Point;
using TeighaService = WelveDex.Services.TeighaService;
using ViewerPlugin;
using static WelveDex.Extensions.EnumExtension;

namespace WelveDex.Forms
{
    public partial class MainViewerForm : DevExpress.XtraEditors.XtraForm
   {
      #region Plugins

      /// <summary>
      /// Scans every "*.dll" in the plugins folder (relative to the application folder) and keeps
      /// one plugin per assembly: the first type assignable to `IViewerPlugin`, created through its
      /// parameterless constructor. A missing folder returns with `_plugins` unchanged, and
      /// assemblies with no matching type are skipped.
      /// </summary>
      private void LoadPlugins()
      {
         var pluginsPath = Path.Combine(Program.ApplicationFolder, Settings.Default.PluginsPath);
         Console.WriteLine(Resources.MainViewerForm_LoadPlugins_Loading_plugins_in___0_, pluginsPath);
         if(!Directory.Exists(pluginsPath)) return;
         var pluginFiles = Directory.GetFiles(pluginsPath, "*.dll");
         foreach (var pluginFile in pluginFiles)
         {
            // Nothing here catches load or type errors, so a DLL that cannot be loaded or
            // reflected over ends the loop and propagates to the caller, leaving earlier plugins
            // already added.
            var pluginAssembly = Assembly.LoadFrom(pluginFile);
            var interfacePluginType = typeof(IViewerPlugin);
            // If an assembly holds several matching types, only the first one `GetTypes` returns
            // is used.
            var pluginType = pluginAssembly.GetTypes().FirstOrDefault(p => interfacePluginType.IsAssignableFrom(p));
            if (pluginType == null) continue;
            var viewerPlugin = (IViewerPlugin)Activator.CreateInstance(pluginType);
            _plugins.Add(viewerPlugin);
         }
      }

      /// <summary>
      /// Plugins are activated in the order `LoadPlugins` added them; `DeactivatePlugins` walks the
      /// same list in the same order, not in reverse.
      /// </summary>
      private void ActivatePlugins()
      {
         foreach (var plugin in _plugins)
         {
            Trace.WriteLine($"QSDWGV: activating plugin: {plugin.Name} - {plugin.MyPath}," );
            Console.WriteLine(Resources.MainViewerForm_ActivatePlugins_Loading_plugin___0_, plugin.Name);
            plugin.Activate();
         }
      }

      private void DeactivatePlugins()
      {
         foreach(var plugin in _plugins)
         {
            Trace.WriteLine($"QSDWGV: deactivating plugin: {plugin.Name} - {plugin.MyPath}," );
            plugin.Deactivate();
         }
      }

      #endregion

      #region CommandRegion
      /// <summary>
      /// Wraps a command string in a string-backed input stream; `cmdCtx` binds such a stream to
      /// `_tdDatabase` to form a command context.
      /// </summary>
      private static OdEdBaseIO CmdIo(string strIO)
      {
         return ExStringIO.create(strIO);
      }

      private OdDbCommandContext cmdCtx(string strIO)
      {
         return ExDbCommandContext.createObject(CmdIo(strIO), _tdDatabase);
      }

      /// <summary>
      /// `rec_command` is the name that `ExecuteCommand` falls back to when the input stream yields
      /// an empty entry, so setting it via `SetRecentCmdName` controls what an empty input repeats.
      /// </summary>
      public string RecentCmdName()
      {
         return rec_command;
      }

      public void SetRecentCmdName(string name)
      {
         rec_command = name;
      }

      public void ExecuteCommand(string sCmd, bool bEcho)
      {
         var eio = ExStringIO.create(sCmd);
         var cmdContext = ExDbCommandContext.createObject(eio, _tdDatabase);
         // The reactor is given each upper-cased command name through `SetLastInput` just before
         // it is executed.
         var reactor = new CmdReactor(cmdContext);
         try
         {
            var commandStack = Globals.odedRegCmds();
            var spaceIndex = sCmd.IndexOf(" ", StringComparison.Ordinal);
            var cmd = spaceIndex < 0 ? sCmd : sCmd.Substring(0, spaceIndex);
            // Lengths are equal only when no space was found, which selects the single-command
            // path.
            if (cmd.Length == sCmd.Length)
            {
               cmd = cmd.ToUpper();
               reactor.SetLastInput(cmd);
               commandStack.executeCommand(cmd, cmdContext);
            }
            else
            {
               // The loop checks end of file on the same stream that cmdContext.userIO() reads
               // commands from.
               while (!eio.isEof())
               {
                  try
                  {
                     cmd = cmdContext.userIO().getString("Command:");
                     cmd = cmd.ToUpper();
                     reactor.SetLastInput(cmd);
                  }
                  catch (OdEdEmptyInput)
                  {
                     // An empty entry repeats the most recent command name rather than ending the
                     // loop.
                     cmd = RecentCmdName();
                  }
                  commandStack.executeCommand(cmd, cmdContext);
               }
            }
         }
         catch (OdEdEmptyInput) { }
         catch (OdEdCancel) { }
         catch (OdError) { }
      }

      /// <summary>
      /// Finds or creates the ribbon page and group by their visible text, then always appends a
      /// new button, even if one with the same name already exists. The glyph comes from a file
      /// path first and otherwise from a named resource; if neither resolves, the button has no
      /// image. Clicking runs `nameCommand` through `LuaService`, not through `ExecuteCommand`.
      /// </summary>
      public void AddRibbon(string pageName, string groupName, string nameCommand, string prompt, string hint, string imagePath, int useLargeIcon, int? idxGroup)
      {
         RibbonPage ribbonPage = null;
         // The loop does not stop at the first match, so with duplicate page texts the last
         // matching page is used; the group search below behaves the same way.
         foreach(RibbonPage page in ribbonControl.Pages)
            if(page.Text == pageName) ribbonPage = page;
         if(ribbonPage == null)
         {
            ribbonPage = new RibbonPage(pageName);
            ribbonControl.Pages.Add(ribbonPage);
         }
         RibbonPageGroup ribbonPageGroup = null;
         foreach(RibbonPageGroup group in ribbonPage.Groups)
            if(group.Text == groupName) ribbonPageGroup = group;
         if(ribbonPageGroup == null)
         {
            ribbonPageGroup = new RibbonPageGroup(groupName);
            ribbonPageGroup.ShowCaptionButton = false;
            // `idxGroup` is honoured only when the group is newly created; an existing group keeps
            // its position.
            if (idxGroup != null)
               ribbonPage.Groups.Insert(idxGroup.Value, ribbonPageGroup);
            else
               ribbonPage.Groups.Add(ribbonPageGroup);
         }
         var bi = new BarButtonItem();
         bi.Name = nameCommand;
         bi.Caption = prompt;
         if (!string.IsNullOrEmpty(hint)) bi.Hint = hint;
         Image img = null;
         if (!string.IsNullOrEmpty(imagePath))
         {
            if (File.Exists(imagePath))
               img = Image.FromFile(imagePath);
            else
            {
               if (ResService.HasResource(imagePath))
                  img = ResService.GetImage(imagePath);
            }
         }
         if (img != null)
         {
            // Only the value 1 selects the large ribbon style with `LargeGlyph`; any other value
            // sets the small `Glyph`.
            if(useLargeIcon == 1)
            {
               bi.RibbonStyle = RibbonItemStyles.Large;
               bi.LargeGlyph = img;
            }
            else
            {
               bi.Glyph = img;
            }
         }
         // The lambda captures `nameCommand`, so each button runs the command name it was created
         // with.
         bi.ItemClick += (sender, args) => { LuaService.ExecuteCommand(nameCommand); };
         ribbonPageGroup.ItemLinks.Add(bi);
      }

      /// <summary>
      /// Maps page `Name` to visibility and skips pages with an empty `Name`. Two pages sharing a
      /// `Name` make `Dictionary.Add` throw. `GetRibbonPagesText` below does the same keyed by
      /// `Text`.
      /// </summary>
      public Dictionary<string, bool> GetRibbonPagesName()
      {
         var res = new  Dictionary<string, bool>();
         foreach (var page in ribbonControl.Pages)
         {
            var pg = (RibbonPage) page;
            if (!string.IsNullOrEmpty(pg.Name)) res.Add(pg.Name, pg.Visible);
         }
         return res;
      }

      /// <summary>
      /// Same mapping for the groups of one page, keyed by group text; duplicate group texts make
      /// `Add` throw.
      /// </summary>
      private static Dictionary<string, bool> GetRibbonPageGroupsText(RibbonPage ribbonPage)
      {
         var res = new  Dictionary<string, bool>();
         foreach (var group in ribbonPage.Groups)
         {
            var rpg = (RibbonPageGroup) group;
            if (!string.IsNullOrEmpty(rpg.Text)) res.Add(rpg.Text, rpg.Visible);
         }
         return res;
      }
      public Dictionary<string, bool> GetRibbonPageGroupsText(string ribbonPageText)
      {
         var res = ribbonControl.Pages[ribbonPageText];
         // When the page lookup returns null, an empty dictionary is returned instead of null.
         return res != null ? GetRibbonPageGroupsText(res) : new Dictionary<string, bool>();
      }

      public Dictionary<string, bool> GetRibbonPagesText()
      {
         var res = new  Dictionary<string, bool>();
         foreach (var page in ribbonControl.Pages)
         {
            var pg = (RibbonPage) page;
            if (!string.IsNullOrEmpty(pg.Text)) res.Add(pg.Text, pg.Visible);
         }
         return res;
      }

      /// <summary>
      /// Returns true only when the profile has a table under the page's text; the page is then
      /// visible exactly when that table has a `Show` entry. Otherwise the page follows the
      /// `ShowByDefault` entry and the method returns false. Example: profile {`ShowByDefault`,
      /// Home={`Show`}} makes Home visible and returns true; page View is absent, so it becomes
      /// visible and returns false.
      /// </summary>
      private static bool SetRibbonPageVisibilityByProfile(RibbonPage page, LuaTable profile)
      {
         if(string.IsNullOrEmpty(page.Text) || profile == null) return false;
         var defaultVal = profile[ProfileService.ShowByDefault];
         var ribbonPageValues = profile[page.Text] as LuaTable;
         if (ribbonPageValues != null)
         {
            page.Visible = ribbonPageValues[ProfileService.Show] != null;
            return true;
         }
         page.Visible = defaultVal != null;
         return false;
      }

      /// <summary>
      /// Groups listed under the page's table follow their own `Show` entry; unlisted groups follow
      /// `ShowByDefault`. A page without its own table leaves its groups untouched.
      /// </summary>
      private static void SetRibbonPageGroupVisibilityByProfile(RibbonPage page, LuaTable profile)
      {
         if(string.IsNullOrEmpty(page.Text) || profile == null) return;
         var profileValues = profile[page.Text] as LuaTable;
         if(profileValues == null) return;
         var defaultVal = profile[ProfileService.ShowByDefault];
         
         foreach (var group in page.Groups)
         {
            var ribbonPageGroup = (RibbonPageGroup) group;
            if (string.IsNullOrEmpty(ribbonPageGroup.Text)) continue;
            var groupValues = profileValues[ribbonPageGroup.Text] as LuaTable;
            if(groupValues != null) ribbonPageGroup.Visible = groupValues[ProfileService.Show] != null;
            else ribbonPageGroup.Visible = defaultVal != null;
         }
      }

      /// <summary>
      /// A null or empty profile changes nothing. Group visibility is adjusted only on pages the
      /// profile names explicitly, because a false return skips the group pass.
      /// </summary>
      public void SetRibbonVisibility(LuaTable profile)
      {
         if (profile == null || profile.Keys.Count == 0) return;

         foreach (var page in ribbonControl.Pages)
         {
            var ribbonPage = (RibbonPage) page;
            if (!SetRibbonPageVisibilityByProfile(ribbonPage, profile)) continue;

            SetRibbonPageGroupVisibilityByProfile(ribbonPage, profile);
         }
      }

      /// <summary>
      /// Sets `_doEventDisableClosing` together with disabling the ribbon; `EnableUI` clears both,
      /// so the two calls are meant to be paired around long operations.
      /// </summary>
      public void DisableUI()
      {
         _doEventDisableClosing = true;
         ribbonControl.Enabled = false;
      }

      public void EnableUI()
      {
         _doEventDisableClosing = false;
         ribbonControl.Enabled = true;
      }

      #endregion

      #region PublicMethods

      /// <summary>
      /// Does nothing when the parts tree panel was not built because the profile hides it.
      /// </summary>
      public void AddMenuCommand(string name, string prompt, string hint, string iconPath, string menu, int indexItem, int indexMenu)
      {
         if (_ctrPartsTree != null)
         {
            _ctrPartsTree.AddMenuCommand(name, prompt, hint, iconPath, menu, indexItem, indexMenu);
         }
      }

      public void PrintCoords(string coords)
      {
         tssLabelCoord.Caption = coords;
         // `Refresh` repaints the label right away instead of waiting for the next paint cycle.
         tssLabelCoord.Refresh();
      }

      public void PrintMessage(string msg)
      {
         // A null or empty message hides the status label rather than showing it blank.
         if(string.IsNullOrEmpty(msg)) tssLabelMsg.Visibility = BarItemVisibility.Never;
         else tssLabelMsg.Visibility = BarItemVisibility.Always;
         tssLabelMsg.Caption = msg;
      }

      public void PrintMessage(string msg, int delay)
      {
         if(string.IsNullOrEmpty(msg)) tssLabelMsg.Visibility = BarItemVisibility.Never;
         else tssLabelMsg.Visibility = BarItemVisibility.Always;
         tssLabelMsg.Caption = msg;
         ClearMessageAfter(delay);
      }

      /// <summary>
      /// Each call starts its own WinForms timer, which stops itself on its first tick and clears
      /// the message on the UI thread. With overlapping calls, the earliest timer to expire clears
      /// whatever message is shown then. `Timer.Interval` rejects values of zero or less.
      /// </summary>
      public void ClearMessageAfter(int milliseconds)
      {
         var t = new System.Windows.Forms.Timer();
         t.Tick += (s, e) => {
            ((System.Windows.Forms.Timer) s).Stop();
            tssLabelMsg.Caption = string.Empty;
            tssLabelMsg.Visibility = BarItemVisibility.Never;
         };
         t.Interval = milliseconds;
         t.Start();
      }

      public void UpdateIcon(Part prt, bool visible)
      {
         _ctrPartsTree.SetPartVisibility(prt, visible);
      }
      #endregion

      /// <summary>
      /// Puts the preview control in `grpPrev` filling it, then builds the parts tree (which also
      /// builds the search control) and the layers panel; attributes and console panels are built
      /// separately.
      /// </summary>
      private void BuildCustomControls()
      {
         ActiveDwgForm = new DwgPreviewControl
         {
            MainForm = this,
            Dock = DockStyle.Fill
         };
         grpPrev.Controls.Add(this.ActiveDwgForm);
         BuildPartsTreeControl();
         BuildLayersGridControl();
      }

      /// <summary>
      /// A temporary topmost owner form keeps the message box above a topmost main window; the form
      /// is disposed once the box closes.
      /// </summary>
      void TopMostMessageBox(string msg, string text)
      {
         using (var f = new Form{ TopMost = true }) { 
            MessageBox.Show(f, msg, text);
         }
      }
      /// <summary>
      /// Builds the attributes panel only when the profile shows it. An existing `TopEnvPath`
      /// folder is used directly. A path starting with "." is resolved against the executable's
      /// folder, e.g. ".\Top" with the executable in C:\App becomes C:\App\Top, and a resolved path
      /// is saved back into session data. Any other case shows a message box and skips reading
      /// attrib.txt.
      /// </summary>
      private void BuildAttributesGridControl()
      {
         var curProfile = _profileService.CurrentProfile;
         if (curProfile.ShowAttributesPanel)
         {
            _ctrAttributes = new AttributesGridControl
            {
               AttribTxt = null,
               Definitions = new LuaTable(),
               Dock = DockStyle.Fill,
               Location = new Point(0, 0),
               Margin = new Padding(3, 4, 3, 4),
               Name = "ctrAttributes",
            };
            this.dpAttributesContainer.Controls.Add(this._ctrAttributes);
            // The dock panel and its toggle checkbox point at each other through `Tag`, so either
            // can reach its partner.
            this.dpAttrib.Tag = this.ckAttributi;
            this.ckAttributi.Tag = this.dpAttrib;

            var topFolder = "";
            if (Directory.Exists(TopEnvPath)) topFolder = TopEnvPath;
            else if (!string.IsNullOrEmpty(TopEnvPath))
            {
               if (TopEnvPath[0].ToString().Equals("."))
               {
                  var executingPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                  var topFolderPath = TopEnvPath.Replace(".", executingPath);
                  if (Directory.Exists(topFolderPath))
                  {
                     _sessionData.TopEnvPath = topFolderPath;
                     topFolder = topFolderPath;
                  }
                  else TopMostMessageBox(Resources.MainViewerForm_BuildAttributesGridControl_Top_Environment_does_not_exist__ + Environment.NewLine + TopEnvPath, Text);
               }
               else
               {
                  TopMostMessageBox(Resources.MainViewerForm_BuildAttributesGridControl_Top_Environment_does_not_exist__ + Environment.NewLine + TopEnvPath, Text);
               }
            }
            else TopMostMessageBox(Resources.MainViewerForm_BuildAttributesGridControl_Top_Environment_does_not_exist, Text);
            
            if (!string.IsNullOrEmpty(topFolder))
            {
               // The same attrib.txt feeds both the attributes panel and the search control, and
               // the search control then refreshes from it.
               _ctrAttributes.ReadAttribTxt(Path.Combine(topFolder, @"attrib.txt"));
               _ctrSearchParts.ReadAttribTxt(Path.Combine(topFolder, @"attrib.txt"));
               _ctrSearchParts.UpdAttributes();
            }
            _sessionData.UseAttribTxt = Settings.Default.UseAttribTxt;
            // Using attrib.txt means only its attributes are listed; turning it off shows all
            // attributes.
            _ctrAttributes.ShowAllAttributes = !_sessionData.UseAttribTxt;
            _sessionData.ShowHiddenAttribs = Settings.Default.ShowHiddenAttribs;
            _ctrAttributes.ShowHiddenAttributes = _sessionData.ShowHiddenAttribs;
         }
         else
         {
            // With the panel disabled by profile, its toggle is unchecked and disabled so the user
            // cannot reopen it.
            this.dpAttrib.Visibility = DockVisibility.Hidden;
            this.ckAttributi.Checked = false;
            this.ckAttributi.Enabled = false;
         }
      }

      /// <summary>
      /// Builds the search control once; later calls return at once. Its dock panel starts hidden
      /// after creation.
      /// </summary>
      private void BuildSearchPartsControl()
      {
         if (_ctrSearchParts != null)
            return;
         _ctrSearchParts = new SearchPartsControl
         {
            Appearance = { Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))) },
            Dock = DockStyle.Fill,
            Location = new Point(0, 0),
            Margin = new Padding(5, 4, 5, 4),
            Name = "ctrSearchParts"
         };
         _ctrSearchParts.Appearance.Options.UseFont = true;
         this.dpFindPartContainer.Controls.Add(this._ctrSearchParts);
         if (dpFindPart != null && dpFindPart.Visibility != DockVisibility.Hidden)
            dpFindPart.Visibility = DockVisibility.Hidden;
      }

      /// <summary>
      /// Builds the parts tree when the profile shows it, hooks its selection event, applies the
      /// profile's find panel setting and then builds the search control. Otherwise it disables
      /// both toggles, turns the profile's find panel flag off and hides the find panel. Exceptions
      /// are written to the console and swallowed, so a failure can leave the panel partly set up.
      /// </summary>
      private void BuildPartsTreeControl()
      {
         try
         {

            var curProfile = _profileService.CurrentProfile;
            if (curProfile.ShowPartsStructurePanel)
            {
               _ctrPartsTree = new PartsTreeControl
               {
                  Appearance = { Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))) },
                  Dock = DockStyle.Fill,
                  Location = new Point(0, 0),
                  MainForm = this,
                  Margin = new Padding(5, 4, 5, 4),
                  Name = "ctrPartsTree",
                  LuaService = this.LuaService
               };
               this._ctrPartsTree.Appearance.Options.UseFont = true;
               
               _ctrPartsTree.SelectedPartsChanged += new PartsTreeControl.PartsChangedHandler(this.PartsTreeControl_SelectedPartsChanged);   //associa l'evento
               this.dpStruttPartContainer.Controls.Add(this._ctrPartsTree);
               this.dpStruttPart.Tag = this.ckStrutPart;
               this.ckStrutPart.Tag = this.dpStruttPart;
               // The find toggle's `Tag` holds the tree control itself, not a dock panel, unlike
               // the other toggles.
               this.ckStrutPartFind.Tag = _ctrPartsTree;
               _ctrPartsTree.ShowFindPanels(curProfile.ShowPartsStructureFindPanel);
               ckStrutPartFind.Checked = curProfile.ShowPartsStructureFindPanel;
               BuildSearchPartsControl();
            }
            else
            {
               this.dpStruttPart.Visibility = DockVisibility.Hidden;
               this.ckStrutPart.Checked = false;
               this.ckStrutPart.Enabled = false;
               this.ckStrutPartFind.Enabled = false;
               ckStrutPartFind.Checked = false;
               curProfile.ShowPartsStructureFindPanel = false;
               if (dpFindPart != null && dpFindPart.Visibility != DockVisibility.Hidden)
                  dpFindPart.Visibility = DockVisibility.Hidden;
            }
         }
         catch (Exception e)
         {
            Console.WriteLine(e);
         }
      }

      /// <summary>
      /// Builds the layers panel when the profile shows it; errors are printed to the console and
      /// swallowed.
      /// </summary>
      private void BuildLayersGridControl()
      {
         try
         {
            var curProfile = _profileService.CurrentProfile;
            if (curProfile.ShowLayersPanel)
            {
               _ctrLayers = new LayersGridControl
               {
                  Appearance = { Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))) },
                  Dock = DockStyle.Fill,
                  Location = new Point(0, 0),
                  MainForm = this,
                  Margin = new Padding(5, 4, 5, 4),
                  Name = "ctrLayers",
               };
               this._ctrLayers.Appearance.Options.UseFont = true;
               this.dpLayers.Controls.Add(this._ctrLayers);
               this.dpLayers.Tag = this.ckLayers;
               this.ckLayers.Tag = this.dpLayers;
            }
            else
            {
               // Only the toggle is disabled here; `ApplyProfile` hides `dpLayers` itself when the
               // profile turns the panel off.
               this.ckLayers.Checked = false;
               this.ckLayers.Enabled = false;
            }

         }
         catch (Exception e)
         {
            Console.WriteLine(e);
         }
      }

      /// <summary>
      /// Builds the console panel when the profile shows it. In silent sessions notifications are
      /// muted and no output is captured; otherwise the console control is asked to capture
      /// standard output and standard error.
      /// </summary>
      private void BuildConsoleControl()
      {
         var curProfile = _profileService.CurrentProfile;
         if (curProfile.ShowConsolePanel)
         {
            _ctrConsole = new ConsoleControl
            {
               Appearance = { Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))) },
               Dock = DockStyle.Fill,
               Location = new Point(0, 0),
               MainForm = this,
               Margin = new Padding(5, 4, 5, 4),
               Name = "ctrConsole",
               Size = new Size(1031, 132)
            };
            this._ctrConsole.Appearance.Options.UseFont = true;
            this.dpConsoleContainer.Controls.Add(this._ctrConsole);
            this.dpConsole.Tag = this.ckConsole;
            this.ckConsole.Tag = this.dpConsole;
            if (_sessionData.Silent)
            {
               NotificationsHelper.Muted = true;
               _ctrConsole.RedirectOutput(CaptureMode.None);
            }
            else
            {
               NotificationsHelper.Muted = false;
               _ctrConsole.RedirectOutput(CaptureMode.StandardOutput | CaptureMode.StandardError);
            }
         }
         else
         {
            this.ckConsole.Checked = false;
            this.ckConsole.Enabled = false;
         }
      }

      #region ProfileSet
      private void ShowHideRibbonPages(bool visible)
      {
         for (var i = 0; i < ribbonControl.Pages.Count; i++)
         {
            var page = ribbonControl.Pages[i];
            page.Visible = visible;
         }
      }

      /// <summary>
      /// Only entries that are `BarItemLink` are changed; their items are set to Always or Never
      /// visible.
      /// </summary>
      private void ShowHidePageHeaderItemLinks(bool visible)
      {
         for (var i = 0; i < ribbonControl.PageHeaderItemLinks.Count; i++)
         {
            var l = ribbonControl.PageHeaderItemLinks[i];
            if (l is BarItemLink)
            {
               ((BarItemLink)l).Item.Visibility = visible ? BarItemVisibility.Always : BarItemVisibility.Never;
            }
         }
      }

      /// <summary>
      /// Creates the profile service for the requested name and stores the name the service
      /// reports, not the argument, in session data.
      /// </summary>
      private void LoadProfile(string profileName)
      {
         _profileService = new ProfileService(profileName, this);
         _sessionData.ProfileName = _profileService.CurrentProfileName;
      }

      /// <summary>
      /// Null, empty or the default profile name count as the default profile, which is the only
      /// case that restores the saved dock layout. The panel controls are built here, so
      /// `LoadProfile` must already have run.
      /// </summary>
      private void ApplyProfile(string profileName)
      {
         var defaultProfile = string.IsNullOrEmpty(profileName) || profileName.Equals(ProfileService.DefaultProfile);
         _profileRibbonMenuState = _profileService.GetCurProfileRibbonMenuState();
         var curProfile = _profileService.CurrentProfile;
         _sessionData.ShowRibbons = curProfile.ShowRibbons;
         var headerItemLinks = curProfile.PageHeaderItemLinks;
         BuildCustomControls();
         
         TopMost = curProfile.Topmost;

         // The whole ribbon is hidden only when both pages and header links are off. With pages
         // off but header links on, the ribbon stays visible showing just the header buttons.
         if (!_sessionData.ShowRibbons && !headerItemLinks)
         {
            ribbonControl.Visible = false;
         }
         else
         {
            ShowHideRibbonPages(_sessionData.ShowRibbons);
            ShowHidePageHeaderItemLinks(headerItemLinks);
         }
         
         _sessionData.FastMode = curProfile.Fastmode;
         _sessionData.ForceZoomExtentsOnOpen = curProfile.ForceZoomExtentsOnOpen;
         
         if (_sessionData.FastMode) bbiSpotL.Visibility = BarItemVisibility.Never;
         if (!_sessionData.ShowRibbons) bbiSnap.Visibility = BarItemVisibility.Never;

         defaultLookAndFeel.LookAndFeel.SkinName = _profileService.GetCurProfileDedSkin();

         if (!curProfile.ShowLayersPanel) dpLayers.Visibility = DockVisibility.Hidden;
         if (!curProfile.ShowConsolePanel) dpConsole.Visibility = DockVisibility.Hidden;

         // The layout is saved to `_ogConfigFile` after the profile's panel changes but before any
         // user layout is restored, so that file holds the profile's own layout.
         dockManager1.SaveLayoutToXml(_ogConfigFile);
         if (defaultProfile && File.Exists(_configFile))
         {
            dockManager1.RestoreLayoutFromXml(_configFile);
            // After restoring a layout, each toggle is resynced from its panel's restored
            // visibility so checkboxes match what is on screen.
            this.ckStrutPart.Checked = dpStruttPart.Visibility != DockVisibility.Hidden;
            this.ckStrutPartFind.Checked = _ctrPartsTree != null && _ctrPartsTree.IsFindPanelVisible();
            this.ckAttributi.Checked = this.dpAttrib.Visibility != DockVisibility.Hidden;
            this.ckConsole.Checked = this.dpConsole.Visibility != DockVisibility.Hidden;
            this.ckLayers.Checked = this.dpLayers.Visibility != DockVisibility.Hidden;
         }
         
         // File drag-and-drop is enabled for every profile except `DedProfile`, including a null
         // name.
         if (profileName != ProfileService.DedProfile)
         {
            AllowDrop = true;
            DragEnter += (o, args) =>
            {
               if (args.Data.GetDataPresent(DataFormats.FileDrop))
                  args.Effect = DragDropEffects.Copy;
            };
            DragDrop += (o, args) =>
            {
               var files = (string[])args.Data.GetData(DataFormats.FileDrop);
               ActiveDwgForm.DisableInteraction();
               // Only the first dropped file is opened: the current drawing is closed first and
               // the loop breaks after one pass. Interaction is disabled around the open.
               foreach (var file in files)
               {
                  CloseCurrentDrawingIfAny();
                  OpenDwgFile(file);
                  break;
               }
               ActiveDwgForm.EnableInteraction();
            };
         }         
      }
      #endregion ProfileSet

      #region Initialize Helper
      /// <summary>
      /// Teardown runs roughly in reverse of InitializeQualenixServices. Snap, plot style services, part
      /// manager, database and host app are released before the database layer and core are
      /// uninitialised. The GC and finalizer pass then releases any managed wrappers that are still
      /// alive. Any exception is reported rather than thrown.
      /// </summary>
      private void TerminateQualenixServices()
      {
         try
         {
            TerminateSnapX();
            if(_psServices!=null) _psServices.Dispose();
            if (_prtman != null) _prtman.Dispose();
            if (_tdDatabase != null) _tdDatabase.Dispose();
            if (_hostApp != null) _hostApp.Dispose();
            // The database layer is uninitialised only if `_qualenixManager` was created, while
            // the core `odUninit` always runs.
            if (_qualenixManager != null) Teigha.TD.TD_Db.odUninitialize();
            Teigha.Core.Helpers.odUninit();
            GC.Collect();
            GC.WaitForPendingFinalizers();
         }
         catch (Exception ex)
         {
            NotificationsHelper.Alert(ex);
         }
      }

      /// <summary>
      /// Creates the host app from the settings' CAD config path and target, then the manager. It
      /// loads the plot style services module and wraps its pointer without taking ownership, so
      /// the module reference can be disposed after wrapping. Three more modules are loaded by name
      /// and their returned references disposed at once, and snapping starts last.
      /// </summary>
      private void InitializeQualenixServices()
      {
         try
         {
            _hostApp = new TeighaService { CadConfigPath = Settings.Default.CadConfigPath, CadConfigTarget = Settings.Default.CadConfigTarget };
            _hostApp.setMtMode(1);
            _qualenixManager = new QualenixManager();
            using (var serv = Globals.odrxDynamicLinker().loadApp("PlotStyleServices", false))
            {
               _psServices = new OdPsPlotStyleServices(OdRxModule.getCPtr(serv).Handle, false);
            }
            Globals.odrxDynamicLinker().loadApp("PlotSettingsValidator", false).Dispose();
            Globals.odrxDynamicLinker().loadApp("DbCommands", false).Dispose();
            Globals.odrxDynamicLinker().loadApp("GripPoints", false).Dispose();
            InitializeSnapX();
         }
         catch (OdError ex)
         {
            var outResult = ex.code();
            var outException = ex.description();
            Console.WriteLine(@"Error Code: " + outResult + Environment.NewLine + "Description: " + outException);
         }
         catch (Exception ex)
         {
            Console.WriteLine(ex.Message);
         }
      }
      #endregion
   }
}
