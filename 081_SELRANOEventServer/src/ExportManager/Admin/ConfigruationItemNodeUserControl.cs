/*
 * Admin page for export profiles. Init loads the list from the background plugin's stored property
 * and fills the service and end event choices, and selecting a list entry shows that profile in
 * the fields. Save and Delete change the in-memory list, mirror the change on a configuration item
 * whose id is the profile id, then write the whole list back. The list box holds the same objects
 * as _Profiles, so saving a selected profile edits its list entry in place.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SELRANO.EventServer.ExportManager.Action;
using SELRANO.EventServer.ExportManager.Background;
using SELRANO.ExportManager.Shared;
using SELRANO.ExportManager.Shared.Configuration;
using VideoOS.Platform;
using VideoOS.Platform.Admin;

namespace SELRANO.EventServer.ExportManager.Admin
{
    /// <summary>
    /// Overview page of the export profiles. Each profile is an item of the profile kind (so rules
    /// can pick it) and an entry of the "ExportProfileList" property of the background plugin,
    /// which the rule action reads to build the export job.
    /// </summary>
    public class ConfigruationItemNodeUserControl : ItemNodeUserControl
    {
        private readonly ExportManagerBackgroundPlugin _BackGroundPlugin;
        private readonly ExportManagerProfileItemManager _ItemManager;
        /// <summary>
        /// Working copy of all profiles; it is replaced on each Init and serialized whole on every
        /// save or delete.
        /// </summary>
        private List<ExportManagerProfile> _Profiles = new List<ExportManagerProfile>();

        private readonly ListBox _LstProfiles = new ListBox { Name = "_LstProfiles", Location = new Point(10, 10), Size = new Size(200, 250) };
        private readonly TextBox _TxtName = new TextBox { Name = "_TxtName" };
        private readonly ComboBox _CmbServer = new ComboBox { Name = "_CmbServer", DropDownStyle = ComboBoxStyle.DropDownList };
        /// <summary>
        /// Minutes. The range 0 to 1440 covers up to a day, and ShowProfile throws if a stored
        /// value lies outside it.
        /// </summary>
        private readonly NumericUpDown _NumStartBefore = new NumericUpDown { Name = "_NumStartBefore", Maximum = 1440, Value = 5 };
        private readonly NumericUpDown _NumEndAfter = new NumericUpDown { Name = "_NumEndAfter", Maximum = 1440, Value = 5 };
        private readonly ComboBox _CmbEndEvent = new ComboBox { Name = "_CmbEndEvent", DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly CheckBox _ChkEncrypt = new CheckBox { Name = "_ChkEncrypt", Text = "Encrypt export" };
        private readonly TextBox _TxtPassword = new TextBox { Name = "_TxtPassword", UseSystemPasswordChar = true };

        public ConfigruationItemNodeUserControl(ExportManagerBackgroundPlugin backGroundPlugin, ExportManagerProfileItemManager itemManager)
        {
            _BackGroundPlugin = backGroundPlugin;
            _ItemManager = itemManager;
            Size = new Size(560, 300);
            Controls.Add(_LstProfiles);
            // Seven rows, 30 pixels apart from y = 10, leave y at 220 for the button row below the
            // last field.
            int y = 10;
            foreach (var row in new Tuple<string, Control>[] {
                Tuple.Create("Name", (Control)_TxtName), Tuple.Create("Export Manager Service", (Control)_CmbServer),
                Tuple.Create("Minutes before event", (Control)_NumStartBefore), Tuple.Create("Minutes after event", (Control)_NumEndAfter),
                Tuple.Create("End event", (Control)_CmbEndEvent), Tuple.Create("", (Control)_ChkEncrypt), Tuple.Create("Password", (Control)_TxtPassword) })
            {
                Controls.Add(new Label { Text = row.Item1, Location = new Point(220, y + 3), AutoSize = true });
                row.Item2.Location = new Point(370, y);
                row.Item2.Width = 180;
                Controls.Add(row.Item2);
                y += 30;
            }
            // Clearing the selection raises SelectedIndexChanged with no item, which ShowProfile
            // ignores. Only the name is blanked, and the other fields keep their values as
            // defaults for the next Save, which then creates a new profile.
            AddButton("_BtnNew", "New", 220, y, (s, e) => { _LstProfiles.ClearSelected(); _TxtName.Text = string.Empty; });
            AddButton("_BtnSave", "Save", 310, y, (s, e) => SaveProfile());
            AddButton("_BtnDelete", "Delete", 400, y, (s, e) => DeleteProfile());
            // Also raised when RefreshList sets SelectedItem, which loads that profile into the
            // fields.
            _LstProfiles.SelectedIndexChanged += (s, e) => ShowProfile(_LstProfiles.SelectedItem as ExportManagerProfile);
            _LstProfiles.DisplayMember = "Name";
        }

        private void AddButton(string name, string text, int x, int y, EventHandler click)
        {
            Button button = new Button { Name = name, Text = text, Location = new Point(x, y) };
            button.Click += click;
            Controls.Add(button);
        }

        /// <summary>Reads the stored profiles, the registered export manager services and the trigger events.</summary>
        public override void Init(Item item)
        {
            _BackGroundPlugin.LoadProperties(false);
            string stored = _BackGroundPlugin.GetProperty("ExportProfileList");
            // No stored property yet means an empty list.
            _Profiles = stored == null ? new List<ExportManagerProfile>() : ExportManagerProfile.DeserializeList(stored);

            _CmbServer.Items.Clear();
            foreach (ExportServerService server in ExportManagerConfiguration.Instance(false).ProcessingServerList)
            {
                // Only the server id is kept, as the FQID's ObjectId; ShowProfile and SaveProfile
                // match services by that id.
                _CmbServer.Items.Add(new TaggedItem(new Item(new FQID(null, Guid.Empty, server.ServerId, FolderType.No, Guid.Empty), server.Name)));
            }
            _CmbEndEvent.Items.Clear();
            // A null entry comes first; it stands for no end event and is read back as Guid.Empty.
            _CmbEndEvent.Items.Add(new TaggedItem(null));
            foreach (Item triggerEvent in Configuration.Instance.GetItemsByKind(Kind.TriggerEvent))
            {
                _CmbEndEvent.Items.Add(new TaggedItem(triggerEvent));
            }
            _CmbEndEvent.SelectedIndex = 0;
            RefreshList(null);
        }

        private void RefreshList(ExportManagerProfile selected)
        {
            _LstProfiles.Items.Clear();
            foreach (ExportManagerProfile profile in _Profiles)
            {
                _LstProfiles.Items.Add(profile);
            }
            // Pass an object from _Profiles so the same entry is reselected; null leaves nothing
            // selected.
            _LstProfiles.SelectedItem = selected;
        }

        private void ShowProfile(ExportManagerProfile profile)
        {
            // Null comes from a cleared selection, and the fields are left as they are.
            if (profile == null)
            {
                return;
            }
            _TxtName.Text = profile.Name;
            // If the profile's service is no longer registered, no entry matches and the combo
            // shows none; saving then stores Guid.Empty.
            _CmbServer.SelectedItem = _CmbServer.Items.Cast<TaggedItem>().FirstOrDefault(t => t.Value.FQID.ObjectId == profile.ExportManagerServiceId);
            _NumStartBefore.Value = profile.StartBeforeEvent;
            _NumEndAfter.Value = profile.EndAfterEvent;
            // Guid.Empty matches the null entry added in Init, so a profile without an end event
            // selects it.
            _CmbEndEvent.SelectedItem = _CmbEndEvent.Items.Cast<TaggedItem>().FirstOrDefault(t => (t.Value?.FQID.ObjectId ?? Guid.Empty) == profile.EndEventId);
            _ChkEncrypt.Checked = profile.Encrypt;
            _TxtPassword.Text = profile.Password;
        }

        /// <summary>Saves the profile shown: a new one when none is selected, else the selected one.</summary>
        private void SaveProfile()
        {
            ExportManagerProfile profile = _LstProfiles.SelectedItem as ExportManagerProfile;
            // No selection gives Guid.Empty for either id.
            Guid serviceId = (_CmbServer.SelectedItem as TaggedItem)?.Value?.FQID.ObjectId ?? Guid.Empty;
            Guid endEventId = (_CmbEndEvent.SelectedItem as TaggedItem)?.Value?.FQID.ObjectId ?? Guid.Empty;
            if (profile == null)
            {
                // The spin box values are decimals and are cast to whole minutes for the profile.
                profile = new ExportManagerProfile(Guid.NewGuid(), _TxtName.Text, serviceId, (long)_NumStartBefore.Value, (long)_NumEndAfter.Value, endEventId, _ChkEncrypt.Checked, _TxtPassword.Text);
                _Profiles.Add(profile);
                // The item's ObjectId is the profile id, which links it to the list entry; update
                // and delete look it up by the same id.
                _ItemManager.CreateItem(null, new FQID(EnvironmentManager.Instance.MasterSite.ServerId, Guid.Empty, profile.Id, FolderType.No, ExportManagerDefinition.ExportManagerProfileKind), profile.Name);
            }
            else
            {
                profile.Name = _TxtName.Text;
                profile.ExportManagerServiceId = serviceId;
                profile.StartBeforeEvent = (long)_NumStartBefore.Value;
                profile.EndAfterEvent = (long)_NumEndAfter.Value;
                profile.EndEventId = endEventId;
                profile.Encrypt = _ChkEncrypt.Checked;
                profile.Password = _TxtPassword.Text;
                _ItemManager.UpdateItem(_ItemManager.GetItem(new FQID(null, Guid.Empty, profile.Id, FolderType.No, ExportManagerDefinition.ExportManagerProfileKind)), profile.Name);
            }
            // Writes the whole list, then reselects the saved profile, which shows its values
            // again.
            StoreProfiles();
            RefreshList(profile);
        }

        private void DeleteProfile()
        {
            ExportManagerProfile profile = _LstProfiles.SelectedItem as ExportManagerProfile;
            if (profile == null)
            {
                return;
            }
            // The list entry and the configuration item with the same id are both removed before
            // the list is written back.
            _Profiles.Remove(profile);
            _ItemManager.DeleteItem(_ItemManager.GetItem(new FQID(null, Guid.Empty, profile.Id, FolderType.No, ExportManagerDefinition.ExportManagerProfileKind)));
            StoreProfiles();
            RefreshList(null);
        }

        private void StoreProfiles()
        {
            // The list is stored as one serialized string property and then saved. A failing save
            // leaves the in-memory list already changed.
            _BackGroundPlugin.SetProperty("ExportProfileList", ExportManagerProfile.SerializeList(_Profiles));
            _BackGroundPlugin.SaveProperties();
        }
    }
}
