/*
 * Loads a DWG drawing into the viewer and keeps the parts tree, the layers panel and the drawing
 * in step while the drawing is open. Opening a file closes the previous drawing first, then a part
 * manager reads the file and supplies the database. That database feeds the spotlight service, the
 * views, the side panels and a single pass over model space. Part and layer events are routed so
 * that each change reaches the sides that did not raise it. The open database, part manager,
 * spotlight service and file name are fields shared by all of these paths, and the close step
 * disposes them. Object-snap toggles are kept as a bitmask in the application settings.
 */
using DevExpress.XtraBars;
using DevExpress.XtraEditors.ViewInfo;
using DwgParts;
using static DwgParts.DwgSession;
using QualenixLib.Extensions;
using QualenixLib.Utils;
using WelveDex.Extensions;
using WelveDex.Helpers;
using WelveDex.Parts;
using WelveDex.Properties;
using WelveDex.Services;
using WelveDex.UserControls;
using WelveDex.UserData;
using WelveDex.Various;
using GalriZa;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Teigha.Core;
using Teigha.TD;
using TopNet;
using Point = System.Drawing.Point;

namespace WelveDex.Forms
{
    public partial class MainViewerForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Mirrors a dock panel's visibility onto the menu check item stored in the panel's Tag.
        /// Panels without such an item, and items whose own Tag is null, are ignored. Every state
        /// other than Hidden, such as auto-hide, counts as checked.
        /// </summary>
        private void DockPanel_VisibilityChanged(object sender, DevExpress.XtraBars.Docking.VisibilityChangedEventArgs e)
        {
            var panel = sender as DevExpress.XtraBars.Docking.DockPanel;
            if (!(panel.Tag is BarCheckItem cki)) return;
            if (cki.Tag == null) return;
            cki.Checked = panel.Visibility != DevExpress.XtraBars.Docking.DockVisibility.Hidden;
        }

        /// <summary>
        /// Applies a check item's state to the dock panel stored in its Tag. Visibility is written
        /// only when it actually differs, so the handler above does not flip the check item back
        /// and forth.
        /// </summary>
        private void CheckBox_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            var sl = sender as BarCheckItem;
            if (!(sl.Tag is DevExpress.XtraBars.Docking.DockPanel panel)) return;
            if (sl.Checked)
            {
                if (panel.Visibility == DevExpress.XtraBars.Docking.DockVisibility.Hidden)
                {
                    panel.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
                }
            }
            else
            {
                if (panel.Visibility != DevExpress.XtraBars.Docking.DockVisibility.Hidden)
                {
                    panel.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
                    // Whichever panel is hidden here, the find-part panel is hidden along with it.
                    if (dpFindPart.Visibility != DevExpress.XtraBars.Docking.DockVisibility.Hidden) dpFindPart.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
                }
            }
        }

        public void CheckCkStrutPartFind(bool check)
        {
            if (ckStrutPartFind != null)
                ckStrutPartFind.Checked = check;
        }

        /// <summary>
        /// The item's Tag carries the parts tree, and its checked state is passed straight to
        /// ShowFindPanels.
        /// </summary>
        private void ckStrutPartFind_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            var sl = sender as BarCheckItem;
            if (!(sl.Tag is PartsTreeControl ptree)) return;
            if (sl.Checked)
                ptree.ShowFindPanels(true);
            else
                ptree.ShowFindPanels(false);
        }

        private void OpenFile()
        {
            // The file name is cleared so that a previous choice is not pre-filled; a cancelled
            // dialog leaves the current drawing untouched.
            openFileDialog1.Filter = "DWG files (*.dwg)|*.dwg|All files (*.*)|*.*";
            openFileDialog1.Title = "Select DWG file";
            openFileDialog1.FileName = string.Empty;
            DialogResult ret = openFileDialog1.ShowDialog();
            if (ret != DialogResult.OK)
                return;

            // Interaction stays disabled while the old drawing is closed and the new one opened.
            // OpenDwgFile traps its own exceptions, so interaction is re-enabled after a failed
            // open as well.
            ActiveDwgForm.DisableInteraction();
            CloseCurrentDrawingIfAny();
            OpenDwgFile(openFileDialog1.FileName);
            ActiveDwgForm.EnableInteraction();
        }

        /// <summary>
        /// DimensionService is told about the new drawing even when nothing is loaded. Teardown
        /// then runs in dependency order: overrules are disabled before the spotlight service is
        /// terminated and disposed. Views and the part manager are released before the database,
        /// because the views are created from it and the manager hands it out.
        /// </summary>
        public void CloseCurrentDrawingIfAny()
        {
            DimensionService.OpeningNewDrawing();
            if (_tdDatabase == null)
                return;
            if (_spotlightService != null)
            {
                CadService.DisableOverrules(_spotlightService);

                _spotlightService.Terminate();
                _spotlightService.Dispose();
                _spotlightService = null;
            }

            ActiveDwgForm?.DeleteViews();
            _prtman?.Dispose();
            _prtman = null;

            if (_tdDatabase != null)
                _tdDatabase.Dispose();
            _tdDatabase = null;

            _dwgFileName = string.Empty;
        }

        /// <summary>
        /// Resets and refills CadService's layer-to-entity map from every model-space entity,
        /// optionally erasing invisible ones on the way. IsLayEntsMapFilled and the dimension set
        /// are published only after the loop completes. A null iterator returns early and leaves
        /// both of them as they were.
        /// </summary>
        public void ModelSpaceEntCycling(OdDbBlockTableRecord pModelSpace)
        {
            CadService.IsOpeningNewDWg = true;
            CadService.ClearLayEntsMap();
            CadService.InitLayEntsMap();

            var dimEnts = new HashSet<OdDbObjectId>();

            // pModelSpace is a block table record for model space
            using (OdDbObjectIterator spaceIter = pModelSpace.newIterator())
            {
                if (spaceIter == null) return;

                for (spaceIter.start(); !spaceIter.done(); spaceIter.step())
                {
                    using (OdDbEntity ent = spaceIter.entity())
                    {
                        if (ent == null) continue;

                        // Hidden geometry is erased only outside fast mode and only when the
                        // setting asks for it. The iterator opens entities for reading, so the
                        // open is upgraded before erase. Erased entities never reach the map or
                        // the dimension set.
                        if (!_sessionData.FastMode && Settings.Default.RemoveHiddenGeometries)
                        {
                            if (ent.visibility() == Visibility.kInvisible)
                            {
                                ent.upgradeOpen();
                                ent.erase();
                                continue;
                            }
                        }

                        OdDbDimension odDim;

                        // Each dimension contributes the id of its dimension block, and the
                        // HashSet drops duplicates. The whole set is handed to the spotlight
                        // service at the end.
                        if ((odDim = ent as OdDbDimension) != null)
                            dimEnts.Add(odDim.dimBlockId());

                        CadService.AddToLayEntsMap(ent);
                    }
                }
            }
            CadService.IsLayEntsMapFilled = true;
            CadService.SpotlightService.Dimensions = dimEnts;
        }

        /// <summary>
        /// Opens a drawing through the part manager and wires it into every service and panel. The
        /// file name is stored first so the manager can be built from it. Any exception is written
        /// to the console, and state assigned before the failing step stays assigned. The finally
        /// block always ends the opening phase, clears SkipReColorSpLight, regenerates the view,
        /// shows the file name and restores the cursor.
        /// </summary>
        public void OpenDwgFile(string dwgpath)
        {
            _dwgFileName = dwgpath;
            var prevCursor = Cursor.Current;

            Console.WriteLine(Strings.MainViewerForm_OpenDwgFile_Opening____);
            try
            {
                _prtman = QualenixManager.PartManager(_dwgFileName);
                _prtman.DwgSessionPartialLoad = Settings.Default.PartialLoad;
                // Reading parts from the DWG is the negation of btReadPartPRT's pressed state,
                // while the two save options follow their buttons directly.
                _prtman.ReadPrtFromDwg = !btReadPartPRT.Down;
                _prtman.StorePrtInDwg = btSavePartDWG.Down;
                _prtman.WritePrtFile = btSavePartPRT.Down;
                Cursor.Current = Cursors.WaitCursor;


                // The returned count only picks the final console message: -1 reports a part-count
                // mismatch, 0 reports a file without parts, and any other value reports a proper
                // open.
                int partsPart = _prtman.Read();


                _tdDatabase = _prtman.DwgDb();

                // A false TILEMODE means a paper-space layout is active. Paper space is not
                // supported, so the drawing is switched to model space.
                if (!_tdDatabase.getTILEMODE())
                {
                    Console.WriteLine(Strings.LuaService_RegisterLuaCadFunctions_Paper_space_not_yet_supported);
                    _tdDatabase.setTILEMODE(true);
                }

                _tdDatabase.FillLayerIdCache();

                _spotlightService = new SpotlightService(_tdDatabase, _prtman, true);

                CadService.AttachDrawing(_tdDatabase, _prtman, _spotlightService);
                // Spotlight recolouring stays suppressed for the whole opening sequence and is
                // switched back on in the finally block.
                CadService.SpotlightService.SkipReColorSpLight = true;

                ActiveDwgForm.CreateViews(_tdDatabase, _sessionData);

                ActiveDwgForm.StartOpening();

                ActiveDwgForm.SetUcsIcon(Settings.Default.UcsIcon);
                ActiveDwgForm.SetViewWidget(Settings.Default.ViewWidget);
                // The viewport target is reset only after the views exist, so the reset applies to
                // the drawing now on screen.
                if (Settings.Default.ZoomToZero)
                    SetViewTarget();

                Part topPrt = _prtman.TopPrt;

                // When the manager has no active part, the top part becomes active and is stored
                // back. If there is no top part either, activePart stays null and the activation
                // step at the end is skipped.
                Part activePart = _prtman.ActivePart;
                if (activePart == null)
                {
                    activePart = _prtman.TopPrt;
                    if (activePart != null)
                        _prtman.ActivePart = activePart;
                }

                if (_ctrPartsTree != null)
                {
                    _ctrPartsTree.InitPartStructure(_prtman);
                }

                if (_ctrPartsTree != null)
                {
                    _ctrSearchParts.BindPartsControls(_prtman, _ctrPartsTree);
                }

                if (_ctrLayers != null)
                {
                    _ctrLayers.Populate(_prtman.GetAllLayers());
                }
                
                // Model space is walked after the panels are populated and before the form
                // receives the top part.
                ModelSpaceEntCycling(CadService.GetModelSpace());

                ActiveDwgForm.InitPartStructure(topPrt);
                ActiveDwgForm.SetPartsTreeControl(_ctrPartsTree);

                // For example, a Read result of 3 selects the "opened properly" message.
                var msg = partsPart == -1
                    ? Strings.MainViewerForm_OpenDwgFile_File_opened_with_issues___The_number_of_parts_in_the_dwg_doesn_t_match_and_hasn_t_been_restored_from_file_prt_
                    : partsPart == 0
                        ? Strings.MainViewerForm_OpenDwgFile_File_without_parts
                        : Strings.MainViewerForm_OpenDwgFile_File_opened_properly;
                Console.WriteLine(msg);

                if (!_sessionData.FastMode && Settings.Default.UpdateTitleblockOnOpen)
                {
                    // The Lua function is called with no arguments and no results, and only when
                    // the global is defined.
                    if (GalriZa.ApiLua.lua_getglobal("CmdAggCartiglio"))
                    {
                        GalriZa.ApiLua.lua_call(0, 0);
                    }
                }


                // Together with the block below, RemoveSpotlights runs at most once per open.
                // Either the setting removes spotlights here, or the active-overrules branch
                // removes them. In fast mode, neither block runs.
                if (!_sessionData.FastMode && Settings.Default.RemoveSpotlightOnOpen)
                {
                    CadService.RemoveSpotlights();
                }

                if (!_sessionData.FastMode)
                {
                    // Inactive overrules are explicitly disabled in CadService. Active ones are
                    // reapplied only after any existing spotlights have been cleared.
                    if (!_spotlightService.IsOverrulesActive())
                    {
                        CadService.DisableOverrules(_spotlightService);
                    }
                    else
                    {
                        if (!Settings.Default.RemoveSpotlightOnOpen)
                        {
                            CadService.RemoveSpotlights();
                        }
                        CadService.ActivateOverrules(_spotlightService);
                    }
                }

                // The active part is applied to the drawing with no previous part, then the
                // spotlight is refreshed with null arguments and the view regenerated.
                if (activePart != null)
                {
                    PartViewerUtils.PartDwgActivated(activePart, null, _tdDatabase, CadService);
                    CadService.SpotLightUpdate(null, null);
                    ActiveDwgForm.Regen();
                }
            }
            catch (Exception ex)
            {
                string exc = ExceptionsHelper.ExceptionToString(ex);
                Console.WriteLine(Strings.MainViewerForm_OpenDwgFile_File_not_opened_properly____0_, exc);
            }
            finally
            {
                // EndOpening runs on every path, including a failed open.
                ActiveDwgForm.EndOpening();
                // A failed open never reaches AttachDrawing, so there is no spotlight service then.
                if (CadService.SpotlightService != null)
                    CadService.SpotlightService.SkipReColorSpLight = false;
                ActiveDwgForm.Regen();
                string drawingName = Path.GetFileName(dwgpath);

                grpPrev.Text = $@"{drawingName}";
                Cursor.Current = prevCursor;
            }
        }

        /// <summary>
        /// Moves the target and centre of the active viewport record to the origin. Only the record
        /// whose id equals the database's active viewport id is changed; all others are stepped
        /// over. Errors are logged rather than propagated.
        /// </summary>
        private void SetViewTarget()
        {
            try
            {
                OdDbObjectId vptbId = _tdDatabase.getViewportTableId();
                if (!vptbId.isValid())
                    return;

                OdDbViewportTable vptb = vptbId.safeOpenObject(OpenMode.kForWrite) as OdDbViewportTable;
                if (vptb == null)
                    return;

                OdDbSymbolTableIterator it = vptb.newIterator();
                it.start();
                while (!it.done())
                {
                    OdDbObjectId vpId = it.getRecordId();
                    if (!vpId.Equals(_tdDatabase.activeViewportId()))
                    {
                        // The iterator must be stepped before continue, or the loop would revisit
                        // the same record forever.
                        it.step();
                        continue;
                    }

                    OdDbViewportTableRecord vp = vpId.safeOpenObject(OpenMode.kForWrite) as OdDbViewportTableRecord;
                    if (vp == null)
                        return;

                    var zero = new OdGePoint3d(0, 0, 0);
                    vp.setTarget(zero);

                    var pointD = new OdGePoint2d(0, 0);
                    vp.setCenterPoint(pointD);
                    vp.Dispose(); 
                    it.step();
                }
                vptb.Dispose();
            }
            catch (Exception ex)
            {
                string exc = ExceptionsHelper.ExceptionToString(ex);
                Console.WriteLine(Strings.MainViewerForm_SetViewTarget_Variable_setting_error____0_, exc);
            }
        }

        /// <summary>
        /// Spotlight handling after a delete or explode. A missing or null SkipSpotLightUpdate
        /// defaults to true here, so a refresh happens only when the caller passes false and also
        /// supplies ActivePart. With overrules off, the new active part's layer is highlighted
        /// instead. For example, SkipSpotLightUpdate false with overrules active calls
        /// SpotLightUpdate(prt, newActpart) and regenerates.
        /// </summary>
        private void ManageSpotLightUpdate(Part prt, Dictionary<string, object> actionData)
        {
            bool skipsplight = true;
            if (actionData.ContainsKey("SkipSpotLightUpdate") && actionData["SkipSpotLightUpdate"] != null)
                skipsplight = (bool)actionData["SkipSpotLightUpdate"];

            if (!skipsplight && actionData.ContainsKey("ActivePart"))
            {
                Part newActpart = actionData["ActivePart"] as Part;
                if (!CadService.SpotlightService.IsOverrulesActive())
                {
                    if (PartViewerUtils.LayerIdFromPrt(newActpart, _tdDatabase, out OdDbObjectId lid))
                        _tdDatabase.HilightLayer(lid);
                }
                else
                    CadService.SpotLightUpdate(prt, newActpart);
                ActiveDwgForm.Regen();
            }
        }

        /// <summary>
        /// Routes a part action to the parts tree and to the drawing. The tree side is skipped when
        /// the event came from the tree, and the drawing side is skipped when it came from the
        /// drawing, so a change is never echoed back to its origin. Several branches index
        /// actionData directly, so their keys must be present.
        /// </summary>
        public void PartStatusChanged(ActionPartEventArgs e)
        {
            Part prt = e.TargetPart;
            Dictionary<string, object> actionData = e.ActionData;
            
            if (e.Action == PartAction.Activate)
            {
                // ActivePart must be present, since the dictionary indexer throws on a missing
                // key. Here, a missing SkipSpotLightUpdate defaults to false, the opposite of
                // ManageSpotLightUpdate.
                Part activePart = actionData[@"ActivePart"] as Part;
                bool skipsplight = false;
                if (actionData.ContainsKey("SkipSpotLightUpdate") && actionData["SkipSpotLightUpdate"] != null)
                    skipsplight = (bool)actionData["SkipSpotLightUpdate"];

                if (e.EventSource != PartEventSource.TreeView)
                {
                    if (_ctrPartsTree != null)
                    {
                        _ctrPartsTree.PartActivated(prt, activePart);
                        // Activation from outside the tree also replaces the tree selection with
                        // just this part.
                        _ctrPartsTree.SelectedParts = new[] { prt };
                    }
                }

                if (e.EventSource != PartEventSource.Drawing)
                {
                    PartViewerUtils.PartDwgActivated(prt, activePart, _tdDatabase, CadService, skipsplight);
                }

                // The view is regenerated only when the spotlight was not skipped.
                if (!skipsplight)
                    ActiveDwgForm.Regen();
            }
            else if (e.Action == PartAction.Create)
            {
                if (e.EventSource != PartEventSource.TreeView)
                {
                    _ctrPartsTree?.PartCreated(prt);
                }
                
                if (e.EventSource != PartEventSource.Drawing)
                {
                    PartViewerUtils.PartDwgCreated(prt, _tdDatabase);
                }
            }
            else if (e.Action == PartAction.Delete)
            {
                if (e.EventSource != PartEventSource.TreeView)
                {
                    // WithChildren defaults to true. With false, the tree explodes the part
                    // instead of deleting it, so its children stay.
                    bool withChildren = true;
                    if (actionData.ContainsKey("withChildren") && actionData["withChildren"] != null)
                        withChildren = (bool)actionData["withChildren"];

                    if (withChildren)
                        _ctrPartsTree.PartDeleted(prt);
                    else
                        _ctrPartsTree.PartExploded(prt);
                }

                if (e.EventSource != PartEventSource.Drawing)
                {
                    PartViewerUtils.PartDwgDeleted(prt, _tdDatabase, CadService);
                }

                // The spotlight update follows ManageSpotLightUpdate's default-to-skip rule.
                ManageSpotLightUpdate(prt, actionData);
            }
            else if (e.Action == PartAction.Explode)
            {
                if (e.EventSource != PartEventSource.TreeView)
                {
                    _ctrPartsTree.PartExploded(prt);
                }
                
                if (e.EventSource != PartEventSource.Drawing)
                {
                    PartViewerUtils.PartDwgExploded(prt, _tdDatabase, CadService);
                }

                ManageSpotLightUpdate(prt, actionData);
            }
            else if (e.Action == PartAction.Hide)
            {
                // Hide and Show first update the model, tree and drawing, then the layers panel.
                // Both paths unbox WithChildren, so it must be present as a bool.
                SetPrtVisibility(prt, false, actionData);
                SetLayerVisibilityPanel(prt, false, actionData);
            }
            else if (e.Action == PartAction.Show)
            {
                SetPrtVisibility(prt, true, actionData);
                SetLayerVisibilityPanel(prt, true, actionData);
            }
            else if (e.Action == PartAction.Rename)
            {
                // The old name goes to both sides so that each can find the entry still filed
                // under it.
                string oldName = actionData["OldName"] as string;

                if (e.EventSource != PartEventSource.TreeView)
                {
                    _ctrPartsTree.PartRenamed(prt, oldName);
                }
                
                if (e.EventSource != PartEventSource.Drawing)
                {
                    PartViewerUtils.PartDwgRenamed(prt, oldName, _tdDatabase);
                }
            }
            else if (e.Action == PartAction.AttributeChange)
            {
                string attName = actionData["AttrName"] as string;
                string oldValue = actionData["OldValue"] as string;

                if (e.EventSource != PartEventSource.TreeView)
                {
                    _ctrPartsTree.PartAttributeChanged(prt, attName, oldValue);
                }

                // The attributes panel is refreshed whatever the event source, but only when the
                // changed part is among its selected parts.
                if (_ctrAttributes.SelectedParts.Contains(prt))
                    _ctrAttributes.UpdateAttributes();

                if (e.EventSource != PartEventSource.Drawing)
                {
                    PartViewerUtils.PartDwgAttributeChanged(prt, attName, oldValue, _tdDatabase);
                }
            }
            else if (e.Action == PartAction.NodeSelection)
            {
                // Only selections made in the navigator move the tree's focus. ResetSelection
                // defaults to true when it is not a bool.
                if (e.EventSource == PartEventSource.Navigator)
                {
                    bool resetSelection = true;
                    if (actionData[@"ResetSelection"] is bool)
                        resetSelection = (bool)actionData[@"ResetSelection"];

                    _ctrPartsTree.PartFocused(prt, resetSelection);
                }
            }
            else if (e.Action == PartAction.Join)
            {
                ActiveDwgForm.Regen();
            }
            else if (e.Action == PartAction.SetParent)
            {
                if (e.EventSource != PartEventSource.TreeView)
                {
                    _ctrPartsTree.PartParentSetted(prt);
                }
                
                if (e.EventSource != PartEventSource.Drawing)
                {
                    PartViewerUtils.PartParentSetted(prt, _tdDatabase, CadService);
                }

                // After reparenting, the spotlight is refreshed for prt unless the caller asks to
                // skip it. The view is regenerated in either case.
                bool skipsplight = false;
                if (actionData.ContainsKey("SkipSpotLightUpdate") && actionData["SkipSpotLightUpdate"] != null)
                    skipsplight = (bool)actionData["SkipSpotLightUpdate"];

                if (!skipsplight)
                    CadService.SpotLightUpdate(null, prt);

                ActiveDwgForm.Regen();
            }
            else if (e.Action == PartAction.UpdateLayView)
            {
                // Only Lua-originated layer updates are handled. Action must be a boxed double,
                // and only 0.0 changes anything, but the view is regenerated for every Lua event.
                // When layers are frozen rather than turned off, parts on those layers also get
                // Visible set and are updated in the tree. Layers without a part are skipped.
                if (e.EventSource == PartEventSource.Lua)
                {
                    double action = (double)actionData["Action"];
                    var layList = (List<string>)actionData["LayList"];
                    var visible = (bool)actionData["Visible"];

                    if (action == 0.0)
                    {
                        _ctrLayers.SetPartsThaw(layList, visible);

                        if (!PartDwgService.TurnOffLayer)
                        {
                            var prts = new List<Part>();
                            foreach (string l in layList)
                            {
                                Part p = _prtman.PartFromLayer(l);
                                if (p != null)
                                {
                                    prts.Add(p);
                                    p.Visible = visible;
                                }
                            }
                            _ctrPartsTree.SetPartsVisibility(prts, visible);
                        }

                    }

                    ActiveDwgForm.Regen();
                }
            }
        }

        /// <summary>
        /// Sets visibility on the given parts and, when WithChildren is true, on every part their
        /// traversals return. The flag is set on the part objects first, then in the tree, then in
        /// the drawing. Regeneration can be deferred by callers that batch several changes.
        /// </summary>
        private void SetPrtVisibility(List<Part> prts, bool visible, IDictionary<string, object> actionData, bool regen = true)
        {
            bool wch = (bool)actionData["WithChildren"];

            var prts2 = new List<Part>();
            prts2.AddRange(prts);

            if (wch)
            {
                foreach (Part p in prts)
                    prts2.AddRange(p.BreadthFirstTopDownTraversal());
            }

            foreach (Part p in prts2)
                p.Visible = visible;

            _ctrPartsTree.SetPartsVisibility(prts2, visible);

            PartDwgService.SetPartsVisibility(prts2, visible, _tdDatabase);

            if (regen)
                ActiveDwgForm.Regen();
        }

        private void SetPrtVisibility(Part prt, bool visible, IDictionary<string, object> actionData)
        {
            SetPrtVisibility(new List<Part> { prt }, visible, actionData);
        }

        /// <summary>
        /// Splits layer names into those owned by a part and the rest. Owned layers change through
        /// part visibility, and the rest are thawed or frozen directly. For example, ["A", "B"],
        /// where only A belongs to a part, hides A's part and freezes layer B. Regeneration
        /// defaults to off so that the caller can regenerate once.
        /// </summary>
        private void TrySetPrtVisibility(List<string> layers, bool visible, IDictionary<string, object> actionData, bool regen = false)
        {
            var prts = new List<Part>();
            var lyrs = new List<string>();

            foreach (string l in layers)
            {
                Part p = _prtman.PartFromLayer(l);
                if (p != null)
                    prts.Add(p);
                else
                    lyrs.Add(l);
            }

            if (prts.Count > 0) SetPrtVisibility(prts, visible, actionData, regen);
            if (lyrs.Count > 0) PartDwgService.SetLayersThawnFrozen(lyrs, visible, _tdDatabase);
        }


        /// <summary>
        /// Applies a batch of layer events with one regeneration at the end; actions other than the
        /// four listed are ignored. Which actions go through parts depends on TurnOffLayer. When it
        /// is set, Show/Hide become part visibility and Thaw/Freeze act on layers. Otherwise
        /// Show/Hide switch layers on or off and Thaw/Freeze go through parts. Part visibility here
        /// never includes children.
        /// </summary>
        public void LayerStatusChanged(List<ActionLayerEventArgs> eList)
        {
            List<string> visible = new List<string>();
            List<string> hide = new List<string>();
            List<string> thaw = new List<string>();
            List<string> freeze = new List<string>();

            foreach (ActionLayerEventArgs e in eList)
            {
                switch (e.Action)
                {
                    case LayerAction.Show:
                        visible.Add(e.TargetLayer.Name);
                        break;
                    case LayerAction.Hide:
                        hide.Add(e.TargetLayer.Name);
                        break;
                    case LayerAction.Thaw:
                        thaw.Add(e.TargetLayer.Name);
                        break;
                    case LayerAction.Freeze:
                        freeze.Add(e.TargetLayer.Name);
                        break;
                }
            }

            if (PartDwgService.TurnOffLayer)
            {

            TrySetPrtVisibility(visible, true,
                                new Dictionary<string, object> { ["WithChildren"] = false },
                                false);
            TrySetPrtVisibility(hide, false,
                                new Dictionary<string, object> { ["WithChildren"] = false },
                                false);
            
                PartDwgService.SetLayersThawnFrozen(thaw, true, _tdDatabase);
                PartDwgService.SetLayersThawnFrozen(freeze, false, _tdDatabase);
            }
            else
            {
                PartDwgService.SetLayersOnOff(visible, true, _tdDatabase);
                PartDwgService.SetLayersOnOff(hide, false, _tdDatabase);

                TrySetPrtVisibility(thaw, true,
                                    new Dictionary<string, object> { ["WithChildren"] = false },
                                    false);
                TrySetPrtVisibility(freeze, false,
                                    new Dictionary<string, object> { ["WithChildren"] = false },
                                    false);  
            }

            ActiveDwgForm.Regen();
        }

        /// <summary>
        /// A single event is treated as a batch of one, so it follows the same routing and single
        /// regeneration.
        /// </summary>
        public void LayerStatusChanged(ActionLayerEventArgs e)
        {
            LayerStatusChanged(new List<ActionLayerEventArgs> { e });
        }


        /// <summary>
        /// Switches one layer on or off in the database. actionData is not read.
        /// </summary>
        private void SetLayerVisibility(LayerInfo layer, bool visible, IDictionary<string, object> actionData)
        {
            var layers = new List<string> { layer.Name };
            PartDwgService.SetLayersOnOff(layers, visible, _tdDatabase);
        }

        /// <summary>
        /// Updates only the layers panel for the given parts' layers, plus their descendants'
        /// layers when WithChildren is true. The same TurnOffLayer switch picks the panel's visible
        /// state or its thaw state, mirroring the drawing-side routing in LayerStatusChanged.
        /// </summary>
        private void SetLayerVisibilityPanel(List<Part> prts, bool visible, IDictionary<string, object> actionData)
        {
            bool wch = (bool)actionData["WithChildren"];

            var layers = new List<string>();
            foreach (Part p in prts)
            {
                layers.Add(p.GetLayer());
                if (wch)
                {
                    var wchildren = p.BreadthFirstTopDownTraversal();
                    foreach (Part c in wchildren)
                    {
                        layers.Add(c.GetLayer());
                    }
                }
            }

            if (PartDwgService.TurnOffLayer)
            {
                _ctrLayers.SetPartsVisible(layers, visible);
            }
            else
            {
                _ctrLayers.SetPartsThaw(layers, visible);
            }
        }
        private void SetLayerVisibilityPanel(Part prt, bool visible, IDictionary<string, object> actionData)
        {
            SetLayerVisibilityPanel(new List<Part> { prt }, visible, actionData);
        }

        public void EnsurePartVisibleInTree(Part prt)
        {
            if (_ctrPartsTree != null)
            {
                _ctrPartsTree.EnsurePartVisibleInTree(prt);
            }
        }

        /// <summary>
        /// Needs an open drawing, since the part manager is null after a close.
        /// </summary>
        public void NewTopPart(Part top)
        {
            _prtman.TopPrt = top;
        }

        /// <summary>
        /// Opens the plot dialog for the active view through a PrintService built on CadService,
        /// passing the form's TopMost flag.
        /// </summary>
        public void Print(OdDbDatabase db, bool bPreview)
        {
            PrintService printSvc = new PrintService(CadService);
            printSvc.PlotDlg(ActiveDwgForm.GetActiveView(), TopMost);
        }

        /// <summary>
        /// Copies the current view into the active viewport, so page setup starts from what is on
        /// screen. The layout dialog then runs inside a database transaction. OK commits the
        /// transaction and any other result aborts it, discarding the dialog's changes to the
        /// layout.
        /// </summary>
        public void PageSetup(OdDbDatabase db, bool bPreview)
        {
            OdDbObjectId vpid = Aux.active_viewport_id(db);
            using (OdDbObject obj = vpid.safeOpenObject(OpenMode.kForWrite))
            {
                using (OdDbAbstractViewportData avp = OdDbAbstractViewportData.cast(obj))
                {
                    if (avp != null)
                    {
                        avp.setView(obj, ActiveDwgForm.GetView(0));
                    }
                }
            }

            // AutoCAD starts transaction manager. We'll start transaction and commit it in the end
            _tdDatabase.startTransaction();

            using (var activeLayout = (OdDbBlockTableRecord)_tdDatabase.getActiveLayoutBTRId().safeOpenObject())
            {
                using (OdDbLayout layout = (OdDbLayout)activeLayout.getLayoutId().safeOpenObject(OpenMode.kForWrite))
                {
                    PageSetup frm = new PageSetup(_hostApp, layout, ShowPrintDialogMode.PageSetup);
                    DialogResult res = frm.ShowDialog();

                    if (res == DialogResult.OK)
                    {
                        _tdDatabase.endTransaction();
                    }
                    else
                    {
                        // Aborting transaction
                        _tdDatabase.abortTransaction();
                    }
                }
            }
        }

        #region Snapping

        /// <summary>
        /// Read-modify-write of the Osmode bitmask in settings. For example, with End and Mid set,
        /// clearing Mid leaves only End, and setting an already-set flag changes nothing.
        /// </summary>
        private static void SetFlag(SnapMode snap, bool set)
        {
            int os = Settings.Default.Osmode;
            var sm = QualenixOsnap.IntToSnapMode(os);
            if (set)
                sm |= snap;
            else
                sm &= ~snap;

            Settings.Default.Osmode = (int)sm;
        }

        /// <summary>
        /// Each snap check item maps to exactly one flag. An unrecognised item changes no flag, but
        /// the form still reloads the snap mode.
        /// </summary>
        private void Snap_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            var ck = sender as BarCheckItem;
            if (ck == null) return;

            if (ck == bciEndPoint) SetFlag(SnapMode.kOsModeEnd, ck.Checked);
            else if (ck == bciMidpoint) SetFlag(SnapMode.kOsModeMid, ck.Checked);
            else if (ck == bciCenter) SetFlag(SnapMode.kOsModeCen, ck.Checked);
            else if (ck == bciNode) SetFlag(SnapMode.kOsModeNode, ck.Checked);
            else if (ck == bciQuadrant) SetFlag(SnapMode.kOsModeQuad, ck.Checked);
            else if (ck == bciIntersection) SetFlag(SnapMode.kOsModeInters, ck.Checked);
            else if (ck == bciInsertion) SetFlag(SnapMode.kOsModeInsert, ck.Checked);
            else if (ck == bciPerpendicular) SetFlag(SnapMode.kOsModePerp, ck.Checked);
            else if (ck == bciTangent) SetFlag(SnapMode.kOsModeTan, ck.Checked);
            else if (ck == bciNearest) SetFlag(SnapMode.kOsModeNear, ck.Checked);
            else if (ck == bciGeometricCenter) SetFlag(SnapMode.kOsModeGeom, ck.Checked);
            else if (ck == bciApparentIntersection) SetFlag(SnapMode.kOsModeApp, ck.Checked);
            else if (ck == bciExtension) SetFlag(SnapMode.kOsModeExt, ck.Checked);
            else if (ck == bciParallel) SetFlag(SnapMode.kOsModePara, ck.Checked);

            ActiveDwgForm.UpdateSnapMode();
        }

        #endregion Snapping
    }
}
