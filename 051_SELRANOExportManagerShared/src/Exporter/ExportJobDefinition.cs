/*
 * Pairs a target export path with the job message that describes the export. It turns the
 * message's camera GUIDs into platform camera items the first time they are read.
 */
using SELRANO.ExportManager.Shared.Status;
using System;
using System.Collections.Generic;
using VideoOS.Platform;

namespace SELRANO.ExportManager.Shared.Exporter
{
    public class ExportJobDefinition
    {
        private NewExportJobMessageData _NewExportJobMessage;
        private string _ExportPath;
        public string ExportPath
        {
            get
            {
                return _ExportPath;
            }
            set
            {
                _ExportPath = value;
            }
        }

        private List<Item> cameraItems = new List<Item>();

        public List<Item> CameraItemList
        {
            get
            {
                // Resolution runs while the cache is empty. GUIDs with no camera in the
                // configuration are skipped, and if none resolve, the lookup repeats on every
                // read. Once the list is filled, it is not rebuilt when NewExportJobMessage is
                // replaced.
                if (cameraItems.Count == 0)
                {
                    foreach (Guid itemId in _NewExportJobMessage.CameraList)
                    {
                        Item cameraItem = VideoOS.Platform.Configuration.Instance.GetItem(itemId, Kind.Camera);
                        if (cameraItem != null)
                        {
                            cameraItems.Add(cameraItem);
                        }
                    }
                }
                return cameraItems;
            }
        }

        public ExportJobDefinition(string exportPath, NewExportJobMessageData newExportJobMessge)
        {
            this._ExportPath = exportPath;
            this._NewExportJobMessage = newExportJobMessge;
        }

        public NewExportJobMessageData NewExportJobMessage
        {
            get
            {
                return _NewExportJobMessage;
            }

            set
            {
                _NewExportJobMessage = value;
            }
        }
    }
}
