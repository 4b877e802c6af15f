/*
 * Reads, locks and unlocks layer table records, and forces entities on chosen layers to be
 * redrawn. RegenLayers ties these together. It unlocks the target layers through UnlockLayersList,
 * which records only those that were locked. It then marks every model-space entity on those
 * layers as graphically modified and relocks the recorded layers with LockLayer.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Teigha.Core;
using Teigha.TD;
using QualenixLib.Extensions;

namespace QualenixLib.Utils
{
    public static class QualenixLayer
    {
        public static string GetLayerName(OdDbObjectId idLayer)
        {
            OdDbLayerTableRecord pLayerTableRecord = QualenixExtensions.OpenAs<OdDbLayerTableRecord>(idLayer);
            string name = pLayerTableRecord.getName();
            pLayerTableRecord.Dispose();

            return name;
        }

        /// <summary>
        /// Locks a list of layers
        /// </summary>
        public static void LockLayer(OdDbObjectIdArray layersToLock)
        {
            if (!layersToLock.Any())
                return;

            // Each id is opened for write with safeOpenObject and locked; objects that do not cast
            // to a layer record are skipped.
            foreach (OdDbObjectId idLayer in layersToLock)
            {
                OdDbLayerTableRecord pLayerTableRecord = OdDbLayerTableRecord.cast(idLayer.safeOpenObject(OpenMode.kForWrite));

                if (null != pLayerTableRecord)
                {
                    pLayerTableRecord.setIsLocked(true);
                    pLayerTableRecord.Dispose();
                }
            }
        }

        /// <summary>
        /// Unlocks a specific set of layers and adds this layer to a list used for relock
        /// </summary>
        public static void UnlockLayersList(ICollection<OdDbObjectId> layersToUnlock, ref OdDbObjectIdArray layersToReLock)
        {
            // Without a relock array nothing is unlocked at all, so every layer unlocked here is
            // also recorded for relocking.
            if (null == layersToReLock)
                return;

            //scan all layers to unlock, unlock them and add to the layersToReLock
            foreach (OdDbObjectId idLayer in layersToUnlock)
            {
                // Null ids are skipped before any open is attempted.
                if (idLayer.Equals(OdDbObjectId.kNull))
                    continue;

                OdDbObject pObj = idLayer.safeOpenObject(OpenMode.kForRead);
                if (null == pObj)
                    continue;

                OdDbLayerTableRecord pLayerTableRecord = OdDbLayerTableRecord.cast(pObj);
                if (null == pLayerTableRecord)
                    continue;

                // Layers that are already unlocked are left alone and not added to the relock
                // list. The record is opened for read and upgraded to write only when a change is
                // needed.
                if (pLayerTableRecord.isLocked())
                {
                    // The id is recorded before the unlock, so the relock list holds exactly the
                    // layers this call changed.
                    layersToReLock.Add(pLayerTableRecord.objectId());

                    pLayerTableRecord.upgradeOpen();
                    pLayerTableRecord.setIsLocked(false);
                }
                pLayerTableRecord.Dispose();
            }
        }

        /// <summary>
        /// Regen a specific set of layers
        /// </summary>
        public static bool RegenLayers(ICollection<OdDbObjectId> lstLayersToRegen, OdDbDatabase db)
        {
            // Only model space is scanned; entities in layouts or block definitions are not
            // touched. The method returns false only when model space or its iterator cannot be
            // obtained.
            OdDbBlockTableRecord pSpace =
                OdDbBlockTableRecord.cast(db.getModelSpaceId().safeOpenObject(OpenMode.kForRead));

            if (null == pSpace)
                return false;

            OdDbObjectIterator pIter = pSpace.newIterator();
            if (null == pIter)
            {
                pSpace.Dispose();
                return false;
            }

            //create an array to add unlocked layers 
            //and relock them later (after the regen)
            OdDbObjectIdArray layersToReLock = new OdDbObjectIdArray();

            //unlock the layers to regen
            UnlockLayersList(lstLayersToRegen, ref layersToReLock);

            //wait for unlock
            Thread.Sleep(1000);

            for (pIter.start(); !pIter.done(); pIter.step())
            {
                OdDbEntity pEnt = pIter.entity();
                if (null == pEnt)
                    continue;

                OdDbObjectId idLayer = pEnt.layerId();

                // Membership uses the caller collection's own Contains, comparing OdDbObjectId
                // values.
                if (lstLayersToRegen.Contains(idLayer))
                {
                    // The layers were unlocked before this loop so these entities can be upgraded
                    // to write. recordGraphicsModified flags the entity for redraw, and
                    // downgradeOpen returns it to read before it is disposed.
                    pEnt.upgradeOpen();
                    pEnt.assertWriteEnabled();

                    if (pEnt.isWriteEnabled())
                    {
                        pEnt.recordGraphicsModified();
                        pEnt.downgradeOpen();
                    }
                }
                pEnt.Dispose();
            }

            //relock the layers
            LockLayer(layersToReLock);
            
            // Relocking ran just above, and only for layers UnlockLayersList found locked, so
            // layers that were unlocked on entry stay unlocked afterwards.
            layersToReLock.Dispose();

            pIter.Dispose();
            pSpace.Dispose();
            return true;
        }
    }
}
