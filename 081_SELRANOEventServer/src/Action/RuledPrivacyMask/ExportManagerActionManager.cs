/*
 * Turns a rule action into export job notifications. The action offers two selections, cameras and
 * export profiles. When it fires, the selected items are resolved from the configuration, matched
 * to cached export profiles, and sent as one new job per profile on a separate thread. The profile
 * cache is read from the properties of the background plugin passed to the constructor, and it is
 * reloaded once whenever a selected profile is missing from it. Each job's time window comes from
 * the profile's minute offsets around the moment the job is sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using VideoOS.Platform;
using VideoOS.Platform.RuleAction;
using VideoOS.Platform.Data;
using SELRANO.ExportManager.Shared.Logging;
using SELRANO.EventServer.ExportManager.Action;
using SELRANO.EventServer.ExportManager.Background;
using SELRANO.EventServer.ExportManager;


namespace SELRANO.EventServer.Action.RuledPrivacyMask
{
    public class ExportManagerActionManager : ActionManager
    {
        private ExportManagerBackgroundPlugin _BackGroundPlugin = null;

        //for licensing
        private bool _LicenseOK = false;
        /// <summary>
        /// Set once in the constructor from the configured company folder name and passed unchanged
        /// with every job notification.
        /// </summary>
        private bool _IsCalbevia = true;

        /// <summary>
        /// Identifies the single action this manager defines; ExecuteAction2 ignores any other
        /// action id.
        /// </summary>
        private Guid SendActionExportAction = new Guid("{1BD14179-69EA-AC98-82C1-D20221D77D81}");
        /// <summary>
        /// Starts empty, so lookups return null when no profile list has been stored yet; a
        /// successful reload replaces it as a whole.
        /// </summary>
        private List<ExportManagerProfile> _ExportManagerProfiles = new List<ExportManagerProfile>();

        public ExportManagerActionManager(ExportManagerBackgroundPlugin backGroundPlugin)
        {

            // The option is lowercased first, so the match is case-insensitive; any other folder
            // name leaves _IsCalbevia true.
            if (EnvironmentManager.Instance.EnvironmentOptions["CompanyNameFolder"].ToLower().Equals("siemens"))
            {
                _IsCalbevia = false;
            }
            else
            {
                _IsCalbevia = true;
            }


            _BackGroundPlugin = backGroundPlugin;
            LoadExportManagerProfiles();
        }



        private void LoadExportManagerProfiles()
        {
            try
            {
                // Properties are loaded first and then the serialized list is read; if the
                // property is absent, or anything throws, the current cache is kept.
                _BackGroundPlugin.LoadProperties(false);
                string profiles = string.Empty;
                if (_BackGroundPlugin.GetProperty("ExportProfileList") != null)
                {
                    profiles = _BackGroundPlugin.GetProperty("ExportProfileList");

                    _ExportManagerProfiles = ExportManagerProfile.DeserializeList(profiles);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Defines one action with two item slots: the first accepts cameras and the second accepts
        /// export profile items. The two placeholders in DescriptionText stand for these selections
        /// in that order.
        /// </summary>
        public override System.Collections.ObjectModel.Collection<ActionDefinition> GetActionDefinitions()
        {
            return new System.Collections.ObjectModel.Collection<ActionDefinition>
            {
                new ActionDefinition
                {
                    Id = SendActionExportAction,
                    Name = "Add Export Job",
                    SelectionText = "Add Export Job for Camera(s)",
                    DescriptionText = "Add Export Job for {0} to Export Manager Profile {1}",
                    ActionItemKind = new ActionElement
                    {
                        DefaultText = "Camera(s)",
                        ItemKinds = new System.Collections.ObjectModel.Collection<Guid>
                        {
                            Kind.Camera
                        }
                    },
                    ActionItemKind2 = new ActionElement
                    {
                        DefaultText = "Export Profile",
                        ItemKinds = new System.Collections.ObjectModel.Collection<Guid>
                        {
                            ExportManagerDefinition.ExportManagerProfileKind
                        }
                    }
                }
            };
        }

        /// <summary>
        /// Does nothing; the action's work is done in ExecuteAction2, which also receives the
        /// profile items.
        /// </summary>
        public override void ExecuteAction(Guid actionId, System.Collections.ObjectModel.Collection<FQID> actionItems, BaseEvent sourceEvent)
        {
        }

        public override void ExecuteAction2(Guid actionId, System.Collections.ObjectModel.Collection<FQID> actionItems, System.Collections.ObjectModel.Collection<FQID> actionItems2, BaseEvent sourceEvent)
        {


            if (actionId == SendActionExportAction)
            {
                List<Item> camList;
                List<Item> exportProfileList;

                        camList = new List<Item>();
                        exportProfileList = new List<Item>();

                try
                {
                    // current connected site items
                    StringBuilder camInfo = new StringBuilder();
                    // Items that cannot be resolved in the current configuration are skipped; the
                    // camera names are collected only for the log line below.
                    foreach (FQID itemId in actionItems)
                    {
                        Item i = Configuration.Instance.GetItem(itemId);
                        if (i != null)
                        {
                            camList.Add(i);
                            camInfo.Append("[" + i.Name + "] ");
                        }
                    }

                    foreach (FQID itemId in actionItems2)
                    {
                        Item i = Configuration.Instance.GetItem(itemId);
                        if (i != null)
                        {
                            Logging.getLoggingInstance().printOut("Execute Export Profile trigger received for profile: " + i.Name + " Cameras " + camInfo.ToString(), false);
                            exportProfileList.Add(i);
                        }
                    }
                }
                catch (Exception ex)
                {
                   Logging.getLoggingInstance().printOut("Exception in Execute Export Profile received for camera:" + ex.Message, false);
                }


                // The lists go to the new thread even if the loop above threw part way, so items
                // resolved before the exception are still exported; the call returns without
                // waiting for the jobs.
                try
                {
                    System.Threading.Thread t = new System.Threading.Thread(() => executeSendExportJob(camList, exportProfileList));
                    t.Start();
                }
                catch (Exception ex)
                {
                }
            }
        }
        /// <summary>
        /// Resolves each profile item to its cached profile, then sends one notification per
        /// profile covering every selected camera. With two profiles and three cameras it sends two
        /// notifications, each with the same three camera ids and its own new job id.
        /// </summary>
        private void executeSendExportJob(List<Item> cameras, List<Item> exportProfileItems)
        {
            try
            {

                List<ExportManagerProfile> exportProfiles = new List<ExportManagerProfile>();

                foreach (Item exportProfileItem in exportProfileItems)
                {
                    ExportManagerProfile xportManagerProfile = getExportManagerProfileOfItem(exportProfileItem);
                    if (xportManagerProfile != null)
                    {
                        exportProfiles.Add(xportManagerProfile);
                    }
                    else
                    {
                        // A profile missing from the cache may have been stored after the last
                        // load, so the cache is reloaded and the lookup is tried once more before
                        // the profile is logged as not found.
                        LoadExportManagerProfiles();
                        xportManagerProfile = getExportManagerProfileOfItem(exportProfileItem);
                        if (xportManagerProfile != null)
                        {
                            exportProfiles.Add(xportManagerProfile);
                        }
                        else
                        {
                            Logging.getLoggingInstance().printOut("Export Profile not found: " + exportProfileItem.Name, false);
                        }
                    }
                }

                // Trigger Export
                foreach (ExportManagerProfile ep in exportProfiles)
                {
                    if (ep != null)
                    {
                        // All three times come from the clock at send time, not from the source
                        // event. With StartBeforeEvent 5 and EndAfterEvent 3 at 10:00, the values
                        // passed are 10:00, 09:55 and 10:03.
                        DateTime triggerDateTime = DateTime.Now;
                        DateTime endDateTime = DateTime.Now.AddMinutes(ep.StartBeforeEvent * -1);
                        DateTime eventDateTime = DateTime.Now.AddMinutes(ep.EndAfterEvent);

                        Guid endEventGuid = ep.EndEventId;

                        List<Guid> cameraIdList = new List<Guid>();
                        foreach (var cam in cameras)
                        {
                            cameraIdList.Add(cam.FQID.ObjectId);
                        }

                         SELRANO.ExportManager.Shared.Status.StatusMessage.sendNewExportJobNotification(Guid.NewGuid(), ep.Name ?? "", ep.Id, ep.ExportManagerServiceId, triggerDateTime, endDateTime, eventDateTime, endEventGuid, cameraIdList, true, false, ep.Encrypt, ep.Password, _IsCalbevia, 0);
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.getLoggingInstance().printOut("Exception in disabling Privacy Mask on Cameras  -> " + ex.Message, false);
            }
        }

        /// <summary>
        /// Searches the cache in order for the first profile whose Id equals the item's object id;
        /// returns null if none matches or the cache is empty.
        /// </summary>
        private ExportManagerProfile getExportManagerProfileOfItem(Item prof)
        {
            foreach (ExportManagerProfile exProf in _ExportManagerProfiles)
            {
                if (exProf.Id.Equals(prof.FQID.ObjectId))
                {
                    return exProf;
                }
            }

            return null;
        }
    }
}
