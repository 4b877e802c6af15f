/*
 * Static helpers that keep a drawing database in step with changes to a Part tree. Visibility,
 * exploding, re-parenting, deletion and activation each use PartDwgService to turn a Part into its
 * entity ids or its layer. The helper then updates that database or CadService's layer-to-entity
 * map. ActionPartEventArgs carries the part, action and source of such a change to event handlers.
 */
using WelveDex.Services;
using Teigha.Core;
using Teigha.TD;
using TopNet;
using QualenixLib.Extensions;
using DwgParts;

namespace WelveDex.Parts
{
    using System;
    using System.Collections.Generic;

    public static class PartViewerUtils
    {
        public static void SetDwgPartVisibility(Part prt, bool visible, bool withChildren, OdDbDatabase db)
        {
            // The set holds the part and, when asked, every descendant from
            // DepthFirstTopDownTraversal, with duplicates collapsed. The in-memory flags are set
            // before PartDwgService applies the same visibility to the drawing.
            var allPrts = new HashSet<Part> { prt };
            if (withChildren)
                foreach (var child in prt.DepthFirstTopDownTraversal())
                    allPrts.Add(child);

            foreach (var child in allPrts)
                child.Visible = visible;

            PartDwgService.SetPartsVisibility(allPrts, visible, db);
        }

        public static void PartDwgExploded(Part prt, OdDbDatabase tdDatabase, CadService cadService)
        {
            // The part's entities are collected, aggregated into its parent, and then recorded in
            // CadService's map.
            var entIds = PartDwgService.GetEntities(prt, false, tdDatabase);
            PartDwgService.Aggregate(prt.Parent, entIds, tdDatabase);
            cadService.AddToLayEntsMap(entIds);
        }

        public static void PartParentSetted(Part prt, OdDbDatabase tdDatabase, CadService cadService)
        {
            var entIds = PartDwgService.GetEntities(prt, false, tdDatabase);
            // Removing and re-adding the same ids refreshes their map entries after the parent
            // change.
            cadService.RemoveFromLayEntsMap(entIds);
            cadService.AddToLayEntsMap(entIds);
        }

        public static void PartDwgDeleted(Part prt, OdDbDatabase tdDatabase, CadService cadService)
        {
            var entIds = PartDwgService.GetEntities(prt, false, tdDatabase);
            cadService.RemoveFromDwgAndLayEntsMap(entIds);
        }

        public static void PartDwgCreated(Part prt, OdDbDatabase tdDatabase)
        {
        }

        public static bool LayerIdFromPrt(Part prt, OdDbDatabase tdDatabase, out OdDbObjectId layerId)
        {
            // Looks the layer up first and creates it only when none is found; false means neither
            // step produced a layer.
            layerId = PartDwgService.FindPrtLayer(prt, tdDatabase);
            if (layerId.isNull())
                layerId = PartDwgService.EnsurePartLayer(prt, tdDatabase);
            if (layerId.isNull()) return false;

            return true;
        }

        public static void PartDwgActivated(Part prt, Part oldPrt, OdDbDatabase tdDatabase, CadService cadService, bool skipSpotLightUpdate = false)
        {
            OdDbObjectId layerId;

            if (!LayerIdFromPrt(prt, tdDatabase, out layerId))
                return;
            
            var curPrt = PartDwgService.GetTopPart(prt);
            // Without an explicit previous part, this falls back to the current part found from
            // the top-level part. If the new part is already current, CLAYER and highlighting stay
            // unchanged.
            var oldCurPrt = oldPrt ?? PartDwgService.GetCurPrt(curPrt, tdDatabase);

            if (prt.Equals(oldCurPrt))
                return;

            tdDatabase.setCLAYER(layerId);

            if (skipSpotLightUpdate)
                return;

            // With spotlight overrules inactive, the layer is highlighted directly; otherwise the
            // spotlight moves from the old part to the new one.
            if (!cadService.SpotlightService.IsOverrulesActive())
                tdDatabase.HilightLayer(layerId);
            else
                cadService.SpotLightUpdate(oldCurPrt, prt, false);
        }

        public static void PartDwgRenamed(Part prt, string oldName, OdDbDatabase tdDatabase)
        {
        }

        public static void PartDwgAttributeChanged(Part prt, object attrName, object oldValue, OdDbDatabase tdDatabase)
        {
        }
    }

    public class ActionPartEventArgs : EventArgs
    {
        public Part TargetPart { get; }

        public PartEventSource EventSource { get; }

        public PartAction Action { get; }

        public Dictionary<string, object> ActionData { get; set; }

        public ActionPartEventArgs(Part targetPart, PartAction action, PartEventSource eventSource)
        {
            TargetPart = targetPart;
            Action = action;
            EventSource = eventSource;
            // Starts empty rather than null so handlers can add entries directly.
            ActionData = new Dictionary<string, object>();
        }
    }
}
