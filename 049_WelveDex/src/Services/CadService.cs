/*
 * Finds title frames, refreshes the graphics of chosen layers for a spotlight overrule, and keeps
 * an index from layer ids to model-space entity ids for a Teigha drawing database. Frames are
 * found from the part tree: parts named ".cart" give layer names, and block references on those
 * layers count as frames, found either by scanning model space or through the index. RegenLayers
 * picks the index path when IsLayEntsMapFilled is true; otherwise it rebuilds the index while it
 * scans. In both cases the target layers are unlocked first and relocked afterwards. The index is
 * static and starts null, so InitLayEntsMap, CreateEntLayMap or a regen must run before the
 * Add/Remove/Hilight methods are used.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using DwgParts;
using QualenixLib.Extensions;
using QualenixLib.Utils;
using WelveDex.Constants;
using WelveDex.Helpers;
using Teigha.Core;
using Teigha.TD;
using TopNet;
using OpenMode = Teigha.TD.OpenMode;

namespace WelveDex.Services
{
    /// <summary>
    /// Holds the current database, part manager and spotlight service, plus the host application
    /// used to find files and get the plot settings validator.
    /// </summary>
    public class CadService
    {
        /// <summary>
        /// Layer object id mapped to the ids of model-space entities on that layer. It is static,
        /// so every CadService instance shares one index, and it stays null until InitLayEntsMap
        /// runs.
        /// </summary>
        private static Dictionary<OdDbObjectId, OdDbObjectIdArray> _layEntsMap = null;

        /// <summary>
        /// Descriptor fetched once and passed to isKindOf, which also matches classes derived from
        /// block reference.
        /// </summary>
        private static readonly OdRxClass BlockReferenceDesc = OdDbBlockReference.desc();
        public TeighaService HostApp;

        public OdDbDatabase Database { get; private set; }

        public PartManager Parts { get; private set; }


        public SpotlightService SpotlightService { get; private set; }

        /// <summary>
        /// True only after a full model-space pass has filled the index; RegenLayers and
        /// GetFrameWindow read it to choose the index path over a scan.
        /// </summary>
        public bool IsLayEntsMapFilled { get; set; }
        /// <summary>
        /// When set, the next RegenLayersWithMap call pauses one second and then clears it.
        /// </summary>
        public bool IsOpeningNewDWg { get; set; }

        public string CurrentFileName => Database.GetDwgName();


        public CadService(OdDbDatabase tdDatabase, PartManager prtman, SpotlightService spotlightService,
            TeighaService hostApp)
        {
            HostApp = hostApp;
            AttachDrawing(tdDatabase, prtman, spotlightService);

            // Dropping the shared index here means the first RegenLayers call on this instance
            // rebuilds it by scanning model space.
            _layEntsMap = null;
            IsLayEntsMapFilled = false;
            IsOpeningNewDWg = false;
        }

        /// <summary>
        /// Swaps only the references; the layer index and IsLayEntsMapFilled are left as they are
        /// until ClearLayEntsMap or CreateEntLayMap runs.
        /// </summary>
        public void AttachDrawing(OdDbDatabase tdDatabase, PartManager prtman, SpotlightService spotlightService)
        {
            Database = tdDatabase;
            Parts = prtman;
            SpotlightService = spotlightService;
        }

        internal OdDbBlockTableRecord GetModelSpace()
        {
            return Database.GetModelSpace();
        }

        /// <summary>
        /// Opens every model-space entity for write and clears its highlight. A null model space
        /// leaves nothing to reset.
        /// </summary>
        internal void ResetSelection()
        {
            using (var pModelSpace = GetModelSpace())
            {
                if (pModelSpace == null)
                    return;

                using (var pBTRIterator = pModelSpace.newIterator())
                {
                    pBTRIterator.start();
                    while (!pBTRIterator.done())
                    {
                        using (var pEnt = pBTRIterator.entity(OpenMode.kForWrite))
                        {
                            pEnt.highlight(false);
                        }

                        pBTRIterator.step();
                    }
                }
            }
        }

        /// <summary>
        /// Matches on the block definition name, ignoring case, so "Frame" matches a definition
        /// named "FRAME". Returns the first match or null, and the caller must dispose it.
        /// </summary>
        public OdDbBlockReference FindFrameByName(OdDbBlockTableRecord pModelSpace, string blkName)
        {
            var refName = blkName.ToLowerInvariant();
            OdDbBlockReference ret = null;
            var pModelSpaceIterator = pModelSpace.newIterator();
            pModelSpaceIterator.start();
            while (!pModelSpaceIterator.done())
            {
                using (var pEnt = pModelSpaceIterator.entity())
                {
                    if (pEnt.isKindOf(BlockReferenceDesc))
                    {
                        var pBlk = (OdDbBlockReference)pEnt;
                        // The definition is opened only to read its name and is disposed at once.
                        var pRecord = (OdDbBlockTableRecord)pBlk.blockTableRecord().safeOpenObject();
                        var recName = pRecord.getName();
                        pRecord.Dispose();
                        if (recName.ToLowerInvariant() == refName)
                        {
                            // The match is reopened by id because pEnt is disposed when the using
                            // block ends, while the returned reference must outlive it.
                            ret = (OdDbBlockReference)pBlk.objectId().safeOpenObject();
                            break;
                        }
                    }
                }

                pModelSpaceIterator.step();
            }
            pModelSpaceIterator.Dispose();

            return ret;
        }

        /// <summary>
        /// Succeeds only when exactly one frame is found. Zero frames, or two or more, raise an
        /// alert and return false with all outputs at 0. For example, two frames give "2 frames
        /// were found", and both references are disposed.
        /// </summary>
        public bool GetFrameWindow(out double xmin, out double ymin, out double xmax, out double ymax)
        {
            xmin = 0.0;
            xmax = 0.0;
            ymin = 0.0;
            ymax = 0.0;

            List<OdDbBlockReference> frames;
            // The index path avoids a model-space scan. The scan path opens model space itself and
            // disposes it after the search.
            if (IsLayEntsMapFilled)
            {
                frames = FindTopFrames();
            }
            else
            {
                var pModelSpace = GetModelSpace();
                if (pModelSpace == null)
                    return false;
                frames = FindTopFrames(pModelSpace);
                pModelSpace.Dispose();
            }

            if (frames.Count == 0)
            {
                NotificationsHelper.Alert("Frame not found", MessageBoxIcon.None);
                return false;
            }

            if (frames.Count > 1)
            {
                NotificationsHelper.Alert(string.Format("{0} frames were found", frames.Count), MessageBoxIcon.None);
                foreach (var frame in frames)
                    frame.Dispose();
                return false;
            }

            var pFrameBlk = frames[0];
            var data = GetFrameData(pFrameBlk);
            // If the extents could not be read, the outputs keep their zero values and the method
            // still returns true.
            if (data.IsValid)
            {
                xmin = data.PointLowLeft.x;
                ymin = data.PointLowLeft.y;

                xmax = data.PointTopRight.x;
                ymax = data.PointTopRight.y;
            }

            pFrameBlk.Dispose();
            return true;
        }

        /// <summary>
        /// Returns a new PrintWindow whose window is set only when getGeomExtents succeeds.
        /// Otherwise it stays as constructed, which is why callers check IsValid.
        /// </summary>
        public static PrintWindow GetFrameData(OdDbBlockReference pFrameBlk)
        {
            var result = new PrintWindow();
            var ext = new OdGeExtents3d();

            if (pFrameBlk.getGeomExtents(ext) != OdResult.eOk)
                return result;

            result.SetWindow(ext.minPoint(), ext.maxPoint());
            return result;
        }

        /// <summary>
        /// Resolves the .ctb name through the host. A null or empty result returns eInvalidInput
        /// before any layout is opened. The validator lists are refreshed before the style sheet is
        /// set by the name passed in, not by the resolved path.
        /// </summary>
        public OdResult ApplyPlotStyle(string ctbFileName)
        {
            var strPlotStyleFilePath = HostApp.findFile(ctbFileName);
            if (string.IsNullOrEmpty(strPlotStyleFilePath))
                return OdResult.eInvalidInput;
            var styleSheetName = ctbFileName;

            var id = Database.currentLayoutId();
            var pLayout = (OdDbLayout) id.safeOpenObject(OpenMode.kForWrite);
            // The current layout is reopened by its own id as plot settings, because the validator
            // calls take an OdDbPlotSettings.
            var pLayoutSettings = (OdDbPlotSettings) pLayout.objectId().safeOpenObject(OpenMode.kForWrite);
            var opsv = HostApp.plotSettingsValidator();
            {
                opsv.refreshLists(pLayoutSettings);
                using (var pStyles = new OdStringArray())
                {
                    opsv.plotStyleSheetList(pStyles);
                }
            }

            return opsv.setCurrentStyleSheet(pLayoutSettings, styleSheetName);
        }

        /// <summary>
        /// With bAllLayouts set, the layout bound to model space is inserted at index 0, and each
        /// paper layout is appended only if its block record holds at least one entity. For
        /// example, Model, an empty Layout1 and a populated Layout2 give ["Model", "Layout2"].
        /// Without the flag, only the active layout's name is added.
        /// </summary>
        internal void FillLayoutList(OdStringArray aLayouts, bool bAllLayouts)
        {
            if (bAllLayouts)
            {
                var pLayoutDict = (OdDbDictionary) Database.getLayoutDictionaryId().safeOpenObject();
                var pLayoutDictIterator = pLayoutDict.newIterator();

                while (!pLayoutDictIterator.done())
                {
                    using (var pLayout = (OdDbLayout) pLayoutDictIterator.getObject())
                    {
                        if (pLayout != null)
                        {
                            var strName = pLayout.getLayoutName();
                            if (pLayout.getBlockTableRecordId().Equals(Database.getModelSpaceId()))
                            {
                                aLayouts.Insert(0, strName);
                            }
                            else
                            {
                                var pBTR = (OdDbBlockTableRecord) pLayout.getBlockTableRecordId().safeOpenObject();
                                var it = pBTR.newIterator();
                                // A fresh iterator is already done only when the block record has
                                // no entities.
                                if (!it.done())
                                {
                                    aLayouts.Add(strName);
                                }
                            }
                        }
                    }

                    pLayoutDictIterator.next();
                }
            }
            else
            {
                using (var pBTR = (OdDbBlockTableRecord) Database.getActiveLayoutBTRId().safeOpenObject())
                {
                    using (var pLayout = (OdDbLayout) pBTR.getLayoutId().safeOpenObject())
                    {
                        var strName = pLayout.getLayoutName();
                        aLayouts.Add(strName);
                    }
                }
            }
        }


        public void GetBlockFrameInfo(OdDbBlockReference pBlock)
        {
            var point = pBlock.position();
            var scale = pBlock.scaleFactors();
            var angle = pBlock.rotation();

            using (var box = new OdGeExtents3d())
            {
                var res = pBlock.geomExtentsBestFit(box);
                if (res == OdResult.eOk)
                {
                    var ptLowLeft = box.minPoint();
                    var ptTopRight = box.maxPoint();
                }
            }
        }

        /// <summary>
        /// Walks the part tree breadth-first from the top part and keeps parts named ".cart" in any
        /// case, in traversal order.
        /// </summary>
        public List<Part> FindTopFrameParts()
        {
            var root = Parts.TopPrt;

            var frames = (from part in root.BreadthFirstTopDownTraversal()
                where part.Name.Equals(".cart", StringComparison.InvariantCultureIgnoreCase)
                select part).ToList();
            return frames;
        }

        /// <summary>
        /// Gives one layer name per frame part in the same order, keeping duplicates.
        /// </summary>
        public List<string> FindTopFrameLayers()
        {
            var layers = (from p in FindTopFrameParts()
                select p.GetLayer()).ToList();
            return layers;
        }

        /// <summary>
        /// Scans model space for block references whose layer is one of the frame layers. Each
        /// match is reopened by id and owned by the caller. The result is empty when no frame parts
        /// exist.
        /// </summary>
        public List<OdDbBlockReference> FindTopFrames(OdDbBlockTableRecord pModelSpace)
        {
            var lst = new List<OdDbBlockReference>();

            var frameLayers = FindTopFrameLayers();
            if (frameLayers.Count == 0)
                return lst;

            // Both sides are lowercased, so a layer "CART_1" matches a part layer "cart_1".
            var refLayer = (from string layerName in frameLayers
                select layerName.ToLowerInvariant()).ToList();

            var pModelSpaceIterator = pModelSpace.newIterator();
            pModelSpaceIterator.start();
            while (!pModelSpaceIterator.done())
            {
                using (var pEnt = pModelSpaceIterator.entity())
                {
                    if (pEnt.isKindOf(BlockReferenceDesc))
                    {
                        if (refLayer.Contains(pEnt.layer().ToLowerInvariant()))
                            lst.Add((OdDbBlockReference) pEnt.objectId().safeOpenObject());
                    }
                }

                pModelSpaceIterator.step();
            }
            pModelSpaceIterator.Dispose();


            return lst;
        }

        /// <summary>
        /// Index-based variant and a precondition of GetFrameWindow's filled branch. Because the
        /// map is keyed by layer id, each frame layer name is found by opening every key's layer
        /// record and comparing names. Repeated frame layer names add the same references again.
        /// </summary>
        public List<OdDbBlockReference> FindTopFrames()
        {
            var lst = new List<OdDbBlockReference>();

            var frameLayers = FindTopFrameLayers();
            if (frameLayers.Count == 0)
                return lst;

            var refLayer = (from string layerName in frameLayers
                select layerName.ToLowerInvariant()).ToList();

            foreach (var lay in refLayer)
            {
                OdDbObjectIdArray entsOfLay = null;
                foreach (var pair in _layEntsMap)
                {
                    // cast yields null for a key that is not a layer record, and that case is
                    // skipped.
                    using (var layer = OdDbLayerTableRecord.cast(pair.Key.safeOpenObject()))
                    {
                        if (layer != null)
                            if (layer.getName().ToLowerInvariant().Equals(lay.ToLowerInvariant()))
                            {
                                _layEntsMap.TryGetValue(pair.Key, out entsOfLay);
                                break;
                            }
                    }
                }

                if (entsOfLay == null)
                    continue;
                foreach (var ei in entsOfLay)
                {
                    using (var pEnt = OdDbEntity.cast(ei.safeOpenObject()))
                    {
                        if (!pEnt.isKindOf(BlockReferenceDesc))
                            continue;
                        // The entity is reopened as a block reference so the returned object
                        // survives the using that disposes pEnt.
                        lst.Add((OdDbBlockReference) ei.safeOpenObject());
                    }
                }
            }

            return lst;
        }

        /// <summary>
        /// The xdata chain for application "TOP" starts with the application-name entry, so next()
        /// is the first data value, read as an Int32 color. -1 marks "none": a chain [TOP, 3] gives
        /// color 3 and true, while a missing chain or value returns false.
        /// </summary>
        internal static bool GetXDataColor(OdDbObject pEnt, out int color)
        {
            color = -1;
            var xData = pEnt.xData("TOP");
            if (xData != null)
            {
                var resbuf = xData.next();
                if (resbuf != null)
                    color = resbuf.getInt32();
            }

            return color != -1;
        }

        /// <summary>
        /// Does nothing unless spotlight overrules are active. Collects the part's layer and, when
        /// subparts is set, the layer of every part its traversal yields, then regenerates them.
        /// </summary>
        public void RegenLayerForSpotlight(Part prt, bool subparts = true)
        {
            if (prt == null)
                return;
            if (!SpotlightService.IsOverrulesActive())
                return;

            var outp = new OdDbObjectIdArray();
            var lay = PartDwgService.FindPrtLayer(prt, Database);
            outp.Add(lay);
            if (subparts)
                foreach (var colPart in prt.BreadthFirstTopDownTraversal())
                    outp.Add(PartDwgService.FindPrtLayer(colPart, Database));

            RegenLayers(outp);
            outp.Dispose();
        }

        /// <summary>
        /// Adds the layers of both ends plus the parts under prtFrom that lie off prtTo's subtree.
        /// For example, if A has children B and D and B has child C, then going from A to C adds A,
        /// C, B and D, and nothing below C.
        /// </summary>
        private static void AddBranchPartsLayersToList(Part prtFrom, Part prtTo, ref HashSet<OdDbObjectId> outp,
            OdDbDatabase db)
        {
            if (prtFrom == null || prtTo == null)
                return;

            outp.Add(PartDwgService.FindPrtLayer(prtFrom, db));
            outp.Add(PartDwgService.FindPrtLayer(prtTo, db));

            AddBranchPartsLayersToListInternal(prtFrom, prtTo, ref outp, db);
        }

        private static void AddBranchPartsLayersToListInternal(Part prtFrom, Part prtTo, ref HashSet<OdDbObjectId> outp,
            OdDbDatabase db)
        {
            // Skipping prtTo stops the recursion there, so its descendants are never visited. The
            // HashSet absorbs any repeated layer ids.
            foreach (var child in prtFrom.Children)
            {
                if (child.Equals(prtTo) || child.IsChildOf(prtTo))
                    continue;
                outp.Add(PartDwgService.FindPrtLayer(child, db));
                AddBranchPartsLayersToListInternal(child, prtTo, ref outp, db);
            }
        }

        /// <summary>
        /// Adds the part's layer and those of every part its traversal yields. If the traversal
        /// includes prt itself, the set stores its layer once.
        /// </summary>
        private static void AddChildPartsLayersToList(Part prt, ref HashSet<OdDbObjectId> outp, OdDbDatabase db)
        {
            if (prt == null)
                return;
            outp.Add(PartDwgService.FindPrtLayer(prt, db));
            foreach (var colPart in prt.BreadthFirstTopDownTraversal())
                outp.Add(PartDwgService.FindPrtLayer(colPart, db));
        }

        /// <summary>
        /// Builds a rectangle centred on the active view position with the view's field size, at z
        /// = 0. For example, position (100,50) with width 40 and height 20 gives corners (80,40)
        /// and (120,60). It selects entities in that window, collects their distinct layer ids, and
        /// regenerates them. It returns false when nothing is selected.
        /// </summary>
        public bool RegenAllShowedLayers()
        {
            var pViewportTable = (OdDbViewportTable) Database.getViewportTableId().safeOpenObject();
            var pActiveView = (OdDbViewportTableRecord) pViewportTable.getActiveViewportId().safeOpenObject();

            var idActiveView = pViewportTable.getActiveViewportId();
            var pView = pActiveView.gsView();
            var pos = pView.position();
            var target = pView.target();
            var width = pView.fieldWidth();
            var height = pView.fieldHeight();

            var coords = new OdGePoint3d[2];
            coords[0] = new OdGePoint3d(pos.x - width / 2, pos.y - height / 2, 0);
            coords[1] = new OdGePoint3d(pos.x + width / 2, pos.y + height / 2, 0);
            var ids = OdDbSelectionSet.select(idActiveView, coords);
            var idsArr = ids.objectIdArray();
            var layers = new OdDbObjectIdArray();
            foreach (OdDbObjectId id in idsArr)
            {
                var ent = (OdDbEntity) id.safeOpenObject();
                var layid = ent.layerId();
                if (!layers.Contains(layid)) layers.Add(layid);
                ent.Dispose();
            }

            var res = false;
            if (layers.Any())
                res = RegenLayers(layers);
            return res;
        }

        /// <summary>
        /// Picks the layers whose look changes when the active part moves from oldp to newp. With
        /// both null, every part's layer is picked. In Mono mode only the two parts' layers are
        /// picked, and in Children mode whole subtrees are. When forced with overrules off, the
        /// last branch is skipped, so only the skip and locked layers are gathered.
        /// </summary>
        public bool RegenLayersPostActivate(Part oldp, Part newp, bool forced = false)
        {
            if (!SpotlightService.IsOverrulesActive() && !forced)
                return false;

            var outp = new HashSet<OdDbObjectId>();
            if (oldp == null && newp == null)
            {
                foreach (var colPart in Parts.TopPrt.BreadthFirstTopDownTraversal())
                    outp.Add(PartDwgService.FindPrtLayer(colPart, Database));
            }
            else if (SpotlightService.GetSpotlightColorMode() == SpotlightColorMode.Mono)
            {
                if (newp != null)
                    outp.Add(PartDwgService.FindPrtLayer(newp, Database));
                if (oldp != null)
                    outp.Add(PartDwgService.FindPrtLayer(oldp, Database));
            }
            else if (SpotlightService.GetSpotlightColorMode() == SpotlightColorMode.Children)
            {
                if (oldp != null && newp != null)
                {
                    // oldp lies below newp, so the branch from newp down to oldp is regenerated
                    // without oldp's own subtree.
                    if (oldp.IsChildOf(newp))
                    {
                        AddBranchPartsLayersToList(newp, oldp, ref outp, Database);
                    }
                    else if (newp.IsChildOf(oldp))
                    {
                        AddBranchPartsLayersToList(oldp, newp, ref outp, Database);
                    }
                    else
                    {
                        // For unrelated parts both subtrees are refreshed. The Equals test avoids
                        // walking the same subtree twice when oldp and newp are the same part.
                        AddChildPartsLayersToList(newp, ref outp, Database);
                        if (!oldp.Equals(newp))
                            AddChildPartsLayersToList(oldp, ref outp, Database);
                    }
                }
                else
                {
                    if (newp != null)
                        AddChildPartsLayersToList(newp, ref outp, Database);
                    if (oldp != null)
                        AddChildPartsLayersToList(oldp, ref outp, Database);
                }
            }
            else if (SpotlightService.IsOverrulesActive())
            {
                if (newp != null)
                    outp.Add(PartDwgService.FindPrtLayer(newp, Database));
                if (oldp != null)
                    outp.Add(PartDwgService.FindPrtLayer(oldp, Database));
            }

            // add layers to skip
            foreach (var lay in SpotlightService.LayersToSkip)
                outp.Add(lay);
            // Locked layers can still be regenerated, because RegenLayers passes the list to
            // QualenixLayer.UnlockLayersList and later relocks the ids that call reports.
            foreach (var lay in SpotlightService.LayersLocked)
                outp.Add(lay);

            var res = false;
            if (outp.Any())
                res = RegenLayers(outp);

            return res;
        }

        /// <summary>
        /// Restores the color index stored in each entity's "TOP" xdata, then recurses into the
        /// definition of every block reference. A definition shared by several references is
        /// visited once per reference.
        /// </summary>
        internal static void RemoveSpotlightsRecursive(OdDbBlockTableRecord pBlkRecord)
        {
            using (var pModelSpaceIterator = pBlkRecord.newIterator())
            {
                pModelSpaceIterator.start();
                while (!pModelSpaceIterator.done())
                {
                    using (var pEnt = pModelSpaceIterator.entity())
                    {
                        if (GetXDataColor(pEnt, out var col))
                        {
                            // The iterator opens entities for read, so write access is requested
                            // before the color is changed.
                            pEnt.upgradeOpen();
                            pEnt.setColorIndex((ushort) col);
                        }

                        if (pEnt.isKindOf(BlockReferenceDesc))
                        {
                            var pBlk = OdDbBlockReference.cast(pEnt);
                            using (var pRecord = (OdDbBlockTableRecord) pBlk.blockTableRecord().safeOpenObject())
                            {
                                RemoveSpotlightsRecursive(pRecord);
                            }
                        }
                    }

                    pModelSpaceIterator.step();
                }
            }
        }

        /// <summary>
        /// Shows a wait indicator and resets the spotlight cache before the regen, so regenerated
        /// entities are drawn from fresh spotlight state. It returns RegenLayersPostActivate's
        /// result.
        /// </summary>
        public bool SpotLightUpdate(Part oldp, Part newp, bool forced = false)
        {
            ControlsHelper.StartWait(Resources.CadService_SpotLightUpdate_Updating_spotlights, "Top Viewer");


            SpotlightService.ResetCache();
            var res = RegenLayersPostActivate(oldp, newp, forced);

            ControlsHelper.StopWait();

            return res;
        }

        public bool SpotLightUpdateForced(Part oldp, Part newp)
        {
            return SpotLightUpdate(oldp, newp, true);
        }

        /// <summary>
        /// Restores the stored colors across model space and every nested block it references.
        /// </summary>
        public void RemoveSpotlights()
        {
            RemoveSpotlightsRecursive(GetModelSpace());
        }

        /// <summary>
        /// Registering on OdDbEntity makes the spotlight service apply to every entity class
        /// derived from it.
        /// </summary>
        public void ActivateSpotLight(SpotlightService spotlightService)
        {
            var res = OdRxOverrule.addOverrule(OdDbEntity.desc(), spotlightService, false);
        }

        public void DisableSpotLight(SpotlightService spotlightService)
        {
            var res = OdRxOverrule.removeOverrule(OdDbEntity.desc(), spotlightService);
        }

        /// <summary>
        /// Turns global overruling on before registering the service. A null service leaves both
        /// unchanged.
        /// </summary>
        public void ActivateOverrules(SpotlightService spotlightService)
        {
            if (spotlightService == null)
                return;
            OdRxOverrule.setIsOverruling(true);
            ActivateSpotLight(spotlightService);
        }

        public void DisableOverrules(SpotlightService spotlightService)
        {
            OdRxOverrule.setIsOverruling(false);
            DisableSpotLight(spotlightService);
        }

        /// <summary>
        /// Builds a selection filter with DXF group 0 = "MTEXT" and group 8 = the part's layer
        /// name. It returns true at the first matching MText carrying "TOP_ETICH" xdata. For
        /// example, a part on layer "P12" is only checked against MText on "P12".
        /// </summary>
        public bool IsPrtEtic(Part prt)
        {
            var etic = false;
            var resbuf = OdResBuf.newRb(0);
            resbuf.setString("MTEXT");
            resbuf.setNext(OdResBuf.newRb(8));
            var layerBuf = resbuf.next();
            layerBuf.setString(prt.GetLayer());
            var selSet = OdDbSelectionSet.select(Database, resbuf);
            var ids = selSet.objectIdArray();
            foreach (OdDbObjectId id in ids)
            {
                var ent = (OdDbEntity) id.safeOpenObject();
                var xdata = ent.xData("TOP_ETICH");
                if (xdata != null)
                {
                    etic = true;
                    ent.Dispose();
                    break;
                }

                ent.Dispose();
            }

            return etic;
        }

        /// <summary>
        /// Replaces the map with an empty one without disposing the old arrays, so CreateEntLayMap
        /// and RegenLayersFillingMap call ClearLayEntsMap first.
        /// </summary>
        public void InitLayEntsMap()
        {
            _layEntsMap = new Dictionary<OdDbObjectId, OdDbObjectIdArray>();
        }

        /// <summary>
        /// Disposes every id array, nulls the map and resets the filled flag. A second call only
        /// resets the flag.
        /// </summary>
        public void ClearLayEntsMap()
        {
            if (_layEntsMap != null)
            {
                foreach (var pair in _layEntsMap)
                {
                    pair.Value.Dispose();
                }

                _layEntsMap.Clear();
                _layEntsMap = null;
            }

            IsLayEntsMapFilled = false;
        }

        /// <summary>
        /// Groups the entity's id under its current layer id and creates the array on first use.
        /// Adding the same entity twice stores its id twice.
        /// </summary>
        public void AddToLayEntsMap(OdDbEntity pEnt)
        {
            if (pEnt == null)
                return;
            var layId = pEnt.layerId();
            if (_layEntsMap.ContainsKey(layId))
                _layEntsMap[layId].Add(pEnt.objectId());
            else
            {
                var ids = new OdDbObjectIdArray();
                ids.Add(pEnt.objectId());
                _layEntsMap.Add(layId, ids);
            }
        }

        /// <summary>
        /// Each entity is opened for write. A failing open is logged and skipped, so one bad id
        /// does not stop the remaining ones.
        /// </summary>
        public void AddToLayEntsMap(OdDbObjectIdArray pEnts)
        {
            foreach (var objectId in pEnts)
            {
                try
                {
                    using (var ent = (OdDbEntity) objectId.safeOpenObject(OpenMode.kForWrite))
                    {
                        AddToLayEntsMap(ent);
                    }
                }
                catch (Exception e)
                {
                    Debug.WriteLine(e.Message);
                }
            }
        }

        /// <summary>
        /// Looks the id up under the entity's current layer, so an entity whose layer changed after
        /// indexing stays listed under its old layer.
        /// </summary>
        public void RemoveFromLayEntsMap(OdDbEntity pEnt)
        {
            if (pEnt == null)
                return;
            var layId = pEnt.layerId();
            if (_layEntsMap.ContainsKey(layId))
            {
                var idEntToRem = pEnt.objectId();
                if (_layEntsMap[layId].Contains(idEntToRem))
                    _layEntsMap[layId].Remove(idEntToRem);
            }
        }

        /// <summary>
        /// Unlike the add overload, a failing open here is not caught and ends the loop.
        /// </summary>
        public void RemoveFromLayEntsMap(OdDbObjectIdArray pEnts)
        {
            foreach (var objectId in pEnts)
            {
                using (var ent = (OdDbEntity) objectId.safeOpenObject(OpenMode.kForWrite))
                {
                    RemoveFromLayEntsMap(ent);
                }
            }
        }

        /// <summary>
        /// The index entry is removed while the entity is still open, then the entity is erased, so
        /// later regens through the index no longer open it.
        /// </summary>
        public void RemoveFromDwgAndLayEntsMap(OdDbObjectIdArray pEnts)
        {
            foreach (var objectId in pEnts)
            {
                using (var ent = (OdDbEntity) objectId.safeOpenObject(OpenMode.kForWrite))
                {
                    RemoveFromLayEntsMap(ent);
                    ent.erase();
                }
            }
        }

        /// <summary>
        /// Rebuilds the index from scratch. The flag is set only after the full scan, so an early
        /// return on a null iterator leaves an empty map with the flag false.
        /// </summary>
        public void CreateEntLayMap()
        {
            ClearLayEntsMap();
            InitLayEntsMap();

            using (var pModelSpace = OdDbBlockTableRecord.cast(Database.getModelSpaceId().safeOpenObject()))
            {
                using (var pModelSpaceIterator = pModelSpace.newIterator())
                {
                    if (pModelSpaceIterator == null)
                        return;
                    pModelSpaceIterator.start();
                    while (!pModelSpaceIterator.done())
                    {
                        using (var pEnt = pModelSpaceIterator.entity())
                        {
                            AddToLayEntsMap(pEnt);
                        }

                        pModelSpaceIterator.step();
                    }
                }
            }

            IsLayEntsMapFilled = true;
        }

        /// <summary>
        /// Regenerates only the entities the index lists under each requested layer; layers with no
        /// entry are skipped. It always returns true.
        /// </summary>
        public bool RegenLayersWithMap(ICollection<OdDbObjectId> lstLayersToRegen)
        {
            if (IsOpeningNewDWg)
            {
                // suspending 1000 miliseconds just after opening new file
                System.Threading.Thread.Sleep(1000);
                IsOpeningNewDWg = false;
            }
            // loops thru entities of specified layer and regenerates them
            var resIds = new OdDbObjectIdArray();

            QualenixLayer.UnlockLayersList(lstLayersToRegen, ref resIds);

            foreach (var lay in lstLayersToRegen)
            {
                OdDbObjectIdArray entsOfLay = null;
                // TryGetValue leaves entsOfLay null when the layer has no indexed entities.
                _layEntsMap.TryGetValue(lay, out entsOfLay);
                if (entsOfLay == null)
                    continue;

                foreach (var ei in entsOfLay)
                {
                    using (var pEnt = OdDbEntity.cast(ei.safeOpenObject()))
                    {
                        // Write access is needed for recordGraphicsModified, and entities on
                        // locked layers cannot be opened for write, which is why the layers were
                        // unlocked above.
                        pEnt.upgradeOpen();
                        pEnt.assertWriteEnabled();
                        if (pEnt.isWriteEnabled())
                        {
                            // Marking the graphics modified makes the views redraw the entity, so
                            // the spotlight overrule is applied again. The entity then returns to
                            // read mode.
                            pEnt.recordGraphicsModified();
                            pEnt.downgradeOpen();
                        }
                    }
                }
            }

            QualenixLayer.LockLayer(resIds);
            resIds.Dispose();

            return true;
        }

        /// <summary>
        /// A single model-space pass both rebuilds the index and regenerates entities on the
        /// requested layers. A null model space or iterator returns false, leaving an empty map
        /// with the flag false.
        /// </summary>
        public bool RegenLayersFillingMap(ICollection<OdDbObjectId> lstLayersToRegen)
        {
            // cleares old ents map ref
            ClearLayEntsMap();
            InitLayEntsMap();

            // if no map just loop thru all ents
            using (var pModelSpace = OdDbBlockTableRecord.cast(Database.getModelSpaceId().safeOpenObject()))
            {
                if (pModelSpace == null)
                    return false;
                using (var pModelSpaceIterator = pModelSpace.newIterator())
                {
                    if (pModelSpaceIterator == null)
                        return false;
                    var resIds = new OdDbObjectIdArray();
                    QualenixLayer.UnlockLayersList(lstLayersToRegen, ref resIds);

                    pModelSpaceIterator.start();
                    while (!pModelSpaceIterator.done())
                    {
                        using (var pEnt = pModelSpaceIterator.entity())
                        {
                            if (pEnt != null)
                            {
                                AddToLayEntsMap(pEnt);
                                var layId = pEnt.layerId();
                                // Contains costs a hash lookup for a HashSet argument but a linear
                                // search for an OdDbObjectIdArray.
                                if (lstLayersToRegen.Contains(layId))
                                {
                                    pEnt.upgradeOpen();
                                    pEnt.assertWriteEnabled();
                                    if (pEnt.isWriteEnabled())
                                    {
                                        pEnt.recordGraphicsModified();
                                        pEnt.downgradeOpen();
                                    }
                                }
                            }
                        }

                        pModelSpaceIterator.step();
                    }

                    QualenixLayer.LockLayer(resIds);
                    resIds.Dispose();
                }
            }

            IsLayEntsMapFilled = true;

            return true;
        }

        /// <summary>
        /// The first call after the index is cleared scans model space and fills it; later calls
        /// use the index alone.
        /// </summary>
        public bool RegenLayers(ICollection<OdDbObjectId> lstLayersToRegen)
        {
            // if map filled just loop thru all the ents in it
            if (IsLayEntsMapFilled)
                return RegenLayersWithMap(lstLayersToRegen);
            return RegenLayersFillingMap(lstLayersToRegen);
        }

        /// <summary>
        /// Highlights the entities indexed under the given layer. One that has since moved to
        /// another layer is un-highlighted instead. Highlights on other layers are left as they
        /// are, since ResetSelection is what clears them.
        /// </summary>
        public void HilightLayer(OdDbObjectId hilightLayer)
        {
            OdDbObjectIdArray entids = null;
            _layEntsMap.TryGetValue(hilightLayer, out entids);
            if (entids == null)
                return;

            foreach (var eid in entids)
            {
                using (var ent = OdDbEntity.cast(eid.safeOpenObject(OpenMode.kForWrite)))
                {
                    var layid = ent.layerId();
                    ent.highlight(layid.Equals(hilightLayer));
                }
            }
        }
    }
}
