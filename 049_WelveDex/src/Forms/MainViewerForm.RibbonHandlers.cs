/*
 * Ribbon, docking and form event handlers for the main viewer. They turn button clicks and
 * check-item changes into calls on the active drawing form, the CAD and spotlight services and Lua
 * globals, and they persist overrule choices in application settings. The spotlight popup and the
 * luminosity combo both write Settings.Default.OverrulesMode and then refresh each other. Both
 * read the shared _notUserEvent flag to ignore changes flagged as not coming from the user. Most
 * drawing commands first pass IsDrawingOpenMsg, which warns and stops when no drawing is open.
 * Full-screen mode saves the dock layout to a temp XML file and restores it on exit.
 */
#region Export
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using WelveDex.Constants;
using WelveDex.Properties;
using WelveDex.Services;
using GalriZa;
using Teigha.Core;
using Teigha.TD;
using MessageBox = System.Windows.Forms.MessageBox;
using Path = System.IO.Path;
#endregion

namespace WelveDex.Forms
{
    public partial class MainViewerForm : XtraForm
    {
        /// <summary>
        /// Handles a check item in the spotlight popup. It makes the checked item exclusive, maps
        /// it to an overrule mode plus a colour mode or fading level, saves the settings and then
        /// pushes the change to the luminosity combo and the CAD service.
        /// </summary>
        private void Spot_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Questo evento è alla creazione dell'interfaccia
            if (_notUserEvent) return;
            // Determini come è stato prodotto l'evento. Capiti quando hai cliccato su un bottone del bci?? 
            DevExpress.XtraBars.BarCheckItem bCheckItem = sender as DevExpress.XtraBars.BarCheckItem;
            // Events from anything other than a BarCheckItem are ignored silently.
            if (bCheckItem == null) return;
            // bbiSpotL. Gerarchia. Senza questa generi un'eccezione
            DevExpress.XtraBars.PopupMenu pop = bbiSpotL.DropDownControl as DevExpress.XtraBars.PopupMenu;
            // Without a PopupMenu behind bbiSpotL there is nothing to make exclusive, so the
            // handler stops before touching settings.
            if (pop == null) return;

            // The flag is raised while the other items are unchecked, so any handler reached by
            // those Checked changes returns at its first line instead of re-running this logic.
            _notUserEvent = true;
            // Cicli dentro il menu a tendina e se è stato prodotto dal bCheckItem  setti false gli altri se sono true
            foreach (DevExpress.XtraBars.BarCheckItemLink item in pop.ItemLinks)
            {
                // Links whose item is not a BarCheckItem are skipped; only checked items other
                // than the sender are cleared.
                DevExpress.XtraBars.BarCheckItem temp = item.Item as DevExpress.XtraBars.BarCheckItem;
                if (temp != null)
                    if (temp != bCheckItem && temp.Checked)
                        temp.Checked = false;
            }
            // The flag is lowered again before the mode is computed, so later genuine user clicks
            // are processed normally.
            _notUserEvent = false;

            // A questo punto qual è l'evento generato dai BarItemLink di nome bciOff/bciSp/bciFade?
            OverrulesModes oldOverrulesMode = Settings.Default.OverrulesMode;
            // Mapping: bciOff gives Disable, bciSpOn gives Spotlight with Mono colour,
            // bciSpOnChild gives Spotlight with Children colour. Any other item falls through to
            // Fading.
            OverrulesModes newOverrulesMode;
            if (bCheckItem == bciOff) newOverrulesMode = OverrulesModes.Disable; // disattivazione tutte le modalità
            else if (bCheckItem == bciSpOn || bCheckItem == bciSpOnChild)
            {
                newOverrulesMode = OverrulesModes.Spotlight;    // attivazione spotlight. Aggiorni il colore della spotlight
                if (bCheckItem == bciSpOn) Settings.Default.SpotlightColorMode = SpotlightColorMode.Mono;
                else Settings.Default.SpotlightColorMode = SpotlightColorMode.Children;
            }
            else // attivazione fading
            {
                // Within fading, bciFadeMin gives Minimum and bciFadeMid gives Medium. Every other
                // item, including any unrecognised one, ends up as Maximum.
                newOverrulesMode = OverrulesModes.Fading;
                // in base all'item generato setti il fadinglevel
                if (bCheckItem == bciFadeMin) Settings.Default.OverrulesFadingLevel = OverrulesFadingLevel.Minimum;
                else if (bCheckItem == bciFadeMid) Settings.Default.OverrulesFadingLevel = OverrulesFadingLevel.Medium;
                else Settings.Default.OverrulesFadingLevel = OverrulesFadingLevel.Maximum;
            }
            // Salva le nuove informazioni in memoria
            Settings.Default.OverrulesMode = newOverrulesMode;
            // Settings are saved before the UI and service updates, so the stored mode already
            // matches what those updates receive.
            Settings.Default.Save();
            // The combo is synchronised with the new mode, then the CAD service gets both old and
            // new modes. The true argument differs from the combo path, which passes false.
            UpdateCbLinLum(newOverrulesMode);
            UpdateCadServiceLinLum(oldOverrulesMode, newOverrulesMode, true);
        }

        #region TASTO DESTRO SUL MAIN
        /// <summary>
        /// After the main window finishes resizing, the active drawing form is told to adapt to its
        /// new size.
        /// </summary>
        private void MainViewerForm_ResizeEnd(object sender, EventArgs e)
        {
            ActiveDwgForm.Resized();
        }

        #endregion TASTO DESTRO SUL MAIN

        #region Evento Docking

        /// <summary>
        /// When a dock panel finishes resizing, the drawing area has changed size as well, so the
        /// active drawing form is notified.
        /// </summary>
        private void dockManager1_EndSizing(object sender, DevExpress.XtraBars.Docking.EndSizingEventArgs e)
        {
            ActiveDwgForm.Resized();
        }

        /// <summary>
        /// Stops the find-parts panel from being dragged smaller than the search control's minimum
        /// size. Other panels are not constrained.
        /// </summary>
        private void dockManager1_Sizing(object sender, DevExpress.XtraBars.Docking.SizingEventArgs e)
        {
            if (e.Panel.Name.Equals("dpFindPart"))
            {
                // Only shrinking is vetoed. For example, with a current width of 300 and a minimum
                // of 250, a new width of 240 is cancelled while 260 is allowed. A panel already
                // under the minimum may still grow.
                if (e.NewSize.Width < e.Panel.Size.Width && e.NewSize.Width < _ctrSearchParts.MinimumSize.Width)
                {
                    e.Cancel = true;
                }
                // Height is checked independently, so either dimension alone can cancel the
                // resize.
                if (e.NewSize.Height < e.Panel.Size.Height && e.NewSize.Height < _ctrSearchParts.MinimumSize.Height)
                {
                    e.Cancel = true;
                }
            }
        }

        #endregion
        #region Ribbon

        /// <summary>
        /// Applies the overrule mode chosen in the luminosity combo, then mirrors it into the
        /// spotlight popup.
        /// </summary>
        private void cbLinLum_EditValueChanged(object sender, EventArgs e)
        {
            // A raised flag marks this change as programmatic. The flag is cleared and this single
            // event is consumed, so only the next change is treated as user input.
            if (_notUserEvent)
            {
                _notUserEvent = false;
                return;
            }
            DevExpress.XtraBars.BarEditItem bc = sender as DevExpress.XtraBars.BarEditItem;
            if (bc == null) return;
            OverrulesModes oldOlModes = Settings.Default.OverrulesMode;
            string lum = bc.EditValue as string;
            // Empty text or text with no entry in OverrulesModesCbx leaves settings and services
            // untouched.
            if (string.IsNullOrEmpty(lum)
                || !SpotlightService.OverrulesModesCbx.ContainsKey(lum)) return;
            #region Aggiorna ComboBox LinLum
            // The old mode was read before this assignment, so UpdateCadServiceLinLum can compare
            // the previous and the new mode.
            Settings.Default.OverrulesMode = SpotlightService.OverrulesModesCbx[lum];
            Settings.Default.Save();
            UpdateCadServiceLinLum(oldOlModes, SpotlightService.OverrulesModesCbx[lum], false);
            // The popup is refreshed with the stored colour mode and fading level, since the combo
            // carries only the mode.
            UpdatePopLinLum(SpotlightService.OverrulesModesCbx[lum],
                Settings.Default.SpotlightColorMode,
                Settings.Default.OverrulesFadingLevel);
            #endregion Aggiorna ComboBox LinLum
        }

        #endregion Ribbon
        #region Events

        #region Bar

        /// <summary>
        /// Returns whether a drawing is open. When none is, the user gets a message box and callers
        /// are expected to abort.
        /// </summary>
        private bool IsDrawingOpenMsg()
        {
            if (!IsDrawingOpen)
            {
                MessageBox.Show(Resources.MainViewerForm_IsDrawingOpenMsg_No_opened_document_);
                return false;
            }
            return true;
        }

        #region Scripting

        /// <summary>
        /// Measurement and dimension commands run through the Lua service with SkipReColorSpLight
        /// raised for the duration of the call and lowered right after it.
        /// </summary>
        private void CmdMeasure_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (!IsDrawingOpenMsg()) return;
            CadService.SpotlightService.SkipReColorSpLight = true;
            LuaService.Measure();
            CadService.SpotlightService.SkipReColorSpLight = false;
        }

        private void CmdMeasureAng_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (!IsDrawingOpenMsg()) return;
            CadService.SpotlightService.SkipReColorSpLight = true;
            LuaService.MeasureAng();
            CadService.SpotlightService.SkipReColorSpLight = false;
        }

        private void CmdMeasureRadius_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (!IsDrawingOpenMsg()) return;
            CadService.SpotlightService.SkipReColorSpLight = true;
            LuaService.MeasureRadius();
            CadService.SpotlightService.SkipReColorSpLight = false;
        }

        private void CmdDimensionA_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (!IsDrawingOpenMsg()) return;
            CadService.SpotlightService.SkipReColorSpLight = true;
            LuaService.Dimension(true);
            CadService.SpotlightService.SkipReColorSpLight = false;
        }

        private void CmdDimensionL_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (!IsDrawingOpenMsg()) return;
            CadService.SpotlightService.SkipReColorSpLight = true;
            LuaService.Dimension(false);
            CadService.SpotlightService.SkipReColorSpLight = false;
        }

        /// <summary>
        /// Dimensions are deleted through DimensionService, and the drawing is regenerated before
        /// the recolour flag is lowered so the removal becomes visible.
        /// </summary>
        private void CmdDimensionDel_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (!IsDrawingOpenMsg()) return;
            CadService.SpotlightService.SkipReColorSpLight = true;
            DimensionService.DeleteAllDimension();
            ActiveDwgForm.Regen();
            CadService.SpotlightService.SkipReColorSpLight = false;
        }

        #endregion Scripting

        #region View

        /// <summary>
        /// Each shade button passes its own fixed mode number to the active drawing form, after the
        /// open-drawing check.
        /// </summary>
        private void CmdShadeWireframe2D_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (IsDrawingOpenMsg()) ActiveDwgForm.ShadeMode(0); //shading 0
        }

        private void CmdShadeWireframe3D_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (IsDrawingOpenMsg()) ActiveDwgForm.ShadeMode(1);//shading 1
        }

        private void CmdShadeHiddenLine_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (IsDrawingOpenMsg()) ActiveDwgForm.ShadeMode(2); //shading 2
        }

        private void CmdShadeGouraud_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (IsDrawingOpenMsg()) ActiveDwgForm.ShadeMode(4); //shading 4
        }

        private void CmdShadeGouraudWithWireframe_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (IsDrawingOpenMsg()) ActiveDwgForm.ShadeMode(6); //shading 6
        }

        private void CmdShadeFlatShadedWithWireframe_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (IsDrawingOpenMsg()) ActiveDwgForm.ShadeMode(5); //shading 5
        }

        private void CmdShadeFlatShaded_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (IsDrawingOpenMsg()) ActiveDwgForm.ShadeMode(3); //shading 3
        }

        /// <summary>
        /// Layers shown by the CAD service are regenerated first, then the view, so the redraw
        /// reflects the refreshed layers.
        /// </summary>
        private void CmdRedraw_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (IsDrawingOpenMsg())
            {
                CadService.RegenAllShowedLayers();
                ActiveDwgForm.Regen();
            }
        }

        /// <summary>
        /// Zoom commands wrap the active form call in the same SkipReColorSpLight raise-and-lower
        /// pair used by the measurement commands.
        /// </summary>
        private void CmdZoomWin_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (!IsDrawingOpenMsg()) return;
            CadService.SpotlightService.SkipReColorSpLight = true;
            ActiveDwgForm.ZoomWindow();
            CadService.SpotlightService.SkipReColorSpLight = false;
        }

        private void CmdZoomExt_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (!IsDrawingOpenMsg()) return;
            CadService.SpotlightService.SkipReColorSpLight = true;
            ActiveDwgForm.ZoomExtents();
            CadService.SpotlightService.SkipReColorSpLight = false;
        }

        private void CmdZoomIn_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (!IsDrawingOpenMsg()) return;
            CadService.SpotlightService.SkipReColorSpLight = true;
            ActiveDwgForm.ZoomIn();
            CadService.SpotlightService.SkipReColorSpLight = false;
        }

        private void CmdZoomOut_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (!IsDrawingOpenMsg()) return;
            CadService.SpotlightService.SkipReColorSpLight = true;
            ActiveDwgForm.ZoomOut();
            CadService.SpotlightService.SkipReColorSpLight = false;
        }

        /// <summary>
        /// Each view button sets one fixed ViewDirection on the active drawing form once a drawing
        /// is open.
        /// </summary>
        private void CmdViewTop_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (IsDrawingOpenMsg()) ActiveDwgForm.SetView(ViewDirection.Top);
        }

        private void CmdViewBottom_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (IsDrawingOpenMsg()) ActiveDwgForm.SetView(ViewDirection.Bottom);
        }

        private void CmdViewFront_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (IsDrawingOpenMsg()) ActiveDwgForm.SetView(ViewDirection.Front);
        }

        private void CmdViewBack_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (IsDrawingOpenMsg()) ActiveDwgForm.SetView(ViewDirection.Back);
        }

        private void CmdViewLeft_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (IsDrawingOpenMsg()) ActiveDwgForm.SetView(ViewDirection.Left);
        }

        private void CmdViewRight_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (IsDrawingOpenMsg()) ActiveDwgForm.SetView(ViewDirection.Right);
        }

        private void CmdViewNorthWest_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (IsDrawingOpenMsg()) ActiveDwgForm.SetView(ViewDirection.NorthWest);
        }

        private void CmdViewNorthEast_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (IsDrawingOpenMsg()) ActiveDwgForm.SetView(ViewDirection.NorthEast);
        }

        private void CmdViewSouthWest_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (IsDrawingOpenMsg()) ActiveDwgForm.SetView(ViewDirection.SouthWest);
        }

        private void CmdViewSouthEast_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (IsDrawingOpenMsg()) ActiveDwgForm.SetView(ViewDirection.SouthEast);
        }

        #endregion View

        #region Print

        /// <summary>
        /// Prints the current database. It temporarily removes the spotlight overrule when
        /// overruling is active, the print setting asks for it and the mode is not Disable.
        /// </summary>
        private void CmdPrint_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (!IsDrawingOpenMsg()) return;
            bool removedSpotlightOverrule = false;
            if (OdRxOverrule.isOverruling() &&
                Settings.Default.TurnOffSpotlightOnPrint
                && Settings.Default.OverrulesMode != OverrulesModes.Disable)
            {
                OdRxOverrule.removeOverrule(OdDbEntity.desc(), _spotlightService);
                // The flag records whether removal happened, so the overrule is added back only in
                // that case and never added twice.
                removedSpotlightOverrule = true;
            }
            Print(CadService.Database,
                true);
            if (removedSpotlightOverrule)
                OdRxOverrule.addOverrule(OdDbEntity.desc(), _spotlightService, false);
            // The view is regenerated after printing so the display matches the restored overrule
            // state.
            ActiveDwgForm.Regen();
        }

        #endregion Print
        #endregion Events

        /// <summary>
        /// Calls the global Lua function CmdDist when lua_getglobal reports it was found, with no
        /// arguments and no results expected. Otherwise the click does nothing.
        /// </summary>
        private void btBom_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (ApiLua.lua_getglobal("CmdDist"))
            {
                ApiLua.lua_call(0, 0);
            }
        }

        private void btUpdCart_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {

            // Same pattern for the Lua global CmdAggCartiglio: called with zero arguments and zero
            // results only if the lookup succeeds.
            if (ApiLua.lua_getglobal("CmdAggCartiglio"))
            {
                ApiLua.lua_call(0, 0);
            }
        }

        private void btRemSpotLight_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Runs the Lua global ViewerRemoveSpotlights, if present, in the same way as the other
            // script buttons.
            if (ApiLua.lua_getglobal("ViewerRemoveSpotlights"))
            {
                ApiLua.lua_call(0, 0);
            }
        }

        #region Ref Attr



        #endregion Ref Attr
        #endregion

        /// <summary>
        /// Mostra una panel
        /// </summary>
        public void ShowPanel(string panelName, bool visible)
        {
            // Only root panels are searched, and the name match ignores case; an unknown name
            // leaves every panel unchanged.
            var panel = this.dockManager1.RootPanels.FirstOrDefault(p => p.Name.Equals(panelName, StringComparison.InvariantCultureIgnoreCase));
            if (panel == null) return;
            if (visible)
                panel.Show();
            else
                panel.Hide();
        }

        /// <summary>
        /// Imposta la modalità Game Mode
        /// </summary>
        /// <param name="gameMode"></param>
        public bool SetGameMode(bool gameMode)
        {
            // The previous session value is returned so a caller can restore it later; the new
            // value is stored and forwarded to the active drawing form.
            var old = _sessionData.GameMode;
            _sessionData.GameMode = gameMode;
            ActiveDwgForm.SetGameMode(gameMode);
            return old;
        }

        /// <summary>
        /// Imposta la vista in modalità Prospettica
        /// </summary>
        /// <param name="perspective"></param>
        public bool SetViewPerspective(bool perspective)
        {
            // Same store-forward-return-previous pattern as SetGameMode, applied to perspective
            // view.
            var old = _sessionData.ViewPerspective;
            _sessionData.ViewPerspective = perspective;
            ActiveDwgForm.SetViewPerspective(perspective);
            return old;
        }

        /// <summary>
        /// Ritorna true se siamo in modalità FullScreen
        /// </summary>
        public bool IsFullScreen()
        {
            // Reads the flag kept in session data by SetFullScreen.
            return _sessionData.FullScreen;
        }

        /// <summary>
        /// Imposta la modalità a schermo intero
        /// </summary>
        public bool SetFullScreen(bool fullscreen)
        {
            // The layout file lives at a fixed name in the temp folder, so entering full screen
            // overwrites it and leaving full screen consumes it.
            var pathToTempFile = Path.GetTempPath();
            var fullScreenXml = Path.Combine(pathToTempFile, "fullscreen.xml");
            var old = _sessionData.FullScreen;
            _sessionData.FullScreen = fullscreen;
            if (fullscreen)
            {
                // The layout is saved before any panel is hidden, so the restore brings back the
                // pre-full-screen arrangement.
                dockManager1.SaveLayoutToXml(fullScreenXml);

                // Panels are collected first and hidden in a second pass, so RootPanels is not
                // enumerated while visibilities change. Any panel whose name matches the active
                // drawing form stays visible.
                var listTemp = new List<DevExpress.XtraBars.Docking.DockPanel>();
                foreach (DevExpress.XtraBars.Docking.DockPanel panel in dockManager1.RootPanels)
                {
                    if (panel.Name != this.ActiveDwgForm.Name)
                        listTemp.Add(panel);
                }
                foreach (DevExpress.XtraBars.Docking.DockPanel panel in listTemp)
                    panel.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
                ribbonControl.Minimized = true;
            }
            else
            {
                // Leaving full screen with no saved file only un-minimises the ribbon. After a
                // restore the file is deleted, so a repeated exit does not reapply an old layout.
                if (File.Exists(fullScreenXml))
                {
                    dockManager1.RestoreFromXml(fullScreenXml);
                    File.Delete(fullScreenXml);
                }
                ribbonControl.Minimized = false;
            }
            return old;
        }

        /// <summary>
        /// Controlla se sulla macchina è presente QsUpdater e nel caso chede di aggiornare
        /// </summary>
        private void CheckUpdateAndHotfix()
        {
            // Looks for an external updater through HKLM and starts it in check-only mode for
            // MajorVersion.
            const string installDir = "InstallDir";
            const string qsUpdaterExe = "QsUpdater.exe";
            string keyManager;

            // With _newManagement set, the presence of a control-panel registry key ends the
            // method without launching anything.
            if (_newManagement)
            {
                const string regSubKey = @"SOFTWARE\TorteLor\QsControlPanel\";
                RegistryKey key = Registry.LocalMachine.OpenSubKey(regSubKey, false);
                if (key != null) // Significa QsControlPanel è presente e notifica programma
                {
                    return;
                }
            }
            // The key path embeds MajorVersion, so each major version reads its own install
            // directory. For example, a MajorVersion of 5 makes the path end in 5 followed by a
            // backslash.
            keyManager = $@"SOFTWARE\TorteLor\QsUpdater{MajorVersion}\";
            var registryKey = Registry.LocalMachine.OpenSubKey(keyManager, false);
            if (registryKey == null) return;
            // A missing key, an empty InstallDir value or an absent executable each end the method
            // quietly.
            var fileExe = registryKey.GetValue(installDir)?.ToString();
            if (string.IsNullOrEmpty(fileExe)) return;
            fileExe = $@"{fileExe}\{qsUpdaterExe}";
            if (!File.Exists(fileExe)) return;
            // The same MajorVersion is passed as the first argument, followed by the client and
            // check-only switches.
            string args = $@"{MajorVersion} /client /onlycheck";

            var process = new System.Diagnostics.ProcessStartInfo(fileExe, args);
            System.Diagnostics.Process.Start(process);
        }

        /// <summary>
        /// On first show the drawing is regenerated. The update check is skipped when the profile
        /// name equals ProfileService.DedProfile, compared without regard to case via ToLower.
        /// </summary>
        private void MainViewerForm_Shown(object sender, EventArgs e)
        {
            ActiveDwgForm.Regen();
            if (_sessionData.ProfileName.ToLower() != ProfileService.DedProfile.ToLower()) CheckUpdateAndHotfix();
        }

        #region Panels

        #region eventi Panels

        private void dpFindPart_SizeChanged(object sender, EventArgs e)
        {
        }

        private void dpFindPart_Resize(object sender, EventArgs e)
        {
        }

        #endregion eventi Panels

        #region Metodi Panels
        /// <summary>
        /// Makes the find-parts panel visible, but only while the structure panel is visible;
        /// otherwise the call has no effect.
        /// </summary>
        public void SearchPartsPanel()
        {
            if (dpStruttPart.Visibility == DevExpress.XtraBars.Docking.DockVisibility.Visible)
            {
                dpFindPart.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
            }
        }

        #endregion Metodi Panels
        #endregion panels
        #region Events
        #region Ribbon
        #region Home
        #region Attributes
        private void btFind_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            SearchPartsPanel();
        }

        /// <summary>
        /// Restores the dock layout from _ogConfigFile when that file exists; otherwise the click
        /// is ignored.
        /// </summary>
        private void btResetPan_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (File.Exists(_ogConfigFile))
                dockManager1.RestoreLayoutFromXml(_ogConfigFile);
        }
        #endregion Attributes

        /// <summary>
        /// Serve a registrare il pannello appena si apre il documento
        /// </summary>
        private void dockManager1_LayoutUpgrade(object sender, DevExpress.Utils.LayoutUpgradeEventArgs e)
        {
            // Registers dpFindPart with dockManager1 whenever the dock manager raises its
            // layout-upgrade event.
            dpFindPart.Register(dockManager1);
        }
        #endregion Home

        #region Database

        #endregion Database
        #region Setting

        #endregion Setting
        #region Export
        private void barButtonItem3_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
        }

        private void barButtonItem4_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (!IsDrawingOpenMsg())
            {
                return;
            }
        }
        #endregion Export

        #endregion Ribbon
        #endregion Events

        #region Dispose
        /// <summary>
        /// Standard form disposal: owned components are disposed only on an explicit dispose, then
        /// the base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Dispose
    }
}
