using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;
using VideoOS.Platform;
using VideoOS.Transact.AdminPlugin.Resources;
using VideoOS.Transact.Common;
using VideoOS.Transact.Common.Configuration;
using VideoOS.Transact.Common.WCF.Client;

namespace VideoOS.Transact.AdminPlugin.ItemNodeUI.TransactSourceDetails
{
    /// <summary>
    /// Implements the tab control to select the cameras associated with a transact source in the details sources view.
    /// </summary>
    internal partial class AssociatedCamerasTabUserControl : UserControl, IInternalTransactSourceTabControl
    {
        private TransactSourceItem _transactSourceItem;

        /// <summary>
        /// Gets the UserControl to show in the tab page.
        /// </summary>
        public UserControl WpfUserControl { get { return this; } }

        /// <summary>
        /// Gets or sets a value indicating whether configuration changes were made but not yet saved.
        /// </summary>
        public bool ConfigurationChangesPending { get; set; }

        /// <summary>
        /// The event that must be fired when the configuration is changed by user actions.
        /// </summary>
        public event EventHandler ConfigurationChangedByUser = delegate { };

        /// <summary>
        /// The event that must be fired to force saving of the configuration.
        /// This is used for instance for fire&action, for where changes for the content of the tab control must
        /// be saved before leaving the tab control, otherwise the rest API would fail.
        /// </summary>
        public event EventHandler ForceSaveConfiguration = delegate { };

        public AssociatedCamerasTabUserControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes the control with the current Transact source item.
        /// </summary>
        /// <param name="transactSourceItem">The Transact source item.</param>
        public void Init(TransactSourceItem transactSourceItem, TransactAdminClient client, TransactDefinitionItemManagerAdmin transactDefinitionItemManager, ITransactSourceItemManager transactSourceItemManager)
        {
            // With a null item the selection is left as it was and the item is never set, so
            // ApplyConfigurationToTransactSourceItem would fail until a non-null item is given.
            if (transactSourceItem != null)
            {
                _transactSourceItem = transactSourceItem;
                SetPreselectedCameras();
            }
            // The handler is added on every call to Init, so calling Init more than once forwards
            // each selection change that many times.
            _relatedCamerasControl.ItemsSelectedChangedEvent += (sender, args) =>
            {
                ConfigurationChangedByUser(sender, args);
            };
        }

        /// <summary>
        /// Closes the control and clears references to the current Transact source item.
        /// </summary>
        /// <returns>Returns <c>null</c>.</returns>
        public object Close()
        {
            // The selection control is not cleared here; the next Init with an item replaces its
            // selection.
            _transactSourceItem = null;
            return null;
        }

        /// <summary>
        /// Copies the current values to the underlying <see cref="TransactSourceItem"/>.
        /// </summary>
        public void ApplyConfigurationToTransactSourceItem()
        {
            // The selection order becomes the stored order; placeholders keep their original
            // ObjectId, so unknown cameras round-trip unchanged.
            _transactSourceItem.RelatedCameras = new ReadOnlyCollection<Guid>(_relatedCamerasControl.SelectedCameras.Select(c => c.FQID.ObjectId).ToList());
        }

        /// <summary>
        /// Validates the current user input.
        /// </summary>
        /// <returns>Returns <c>true</c>, if everything is valid and operation can proceed.</returns>
        public bool ValidateConfiguration()
        {
            //No server validation necessary as there are no arbitrary settings of cameras.
            return true;
        }

        private void SetPreselectedCameras()
        {
            var list = new List<Item>();

            foreach (var relatedCameraId in _transactSourceItem.RelatedCameras)
            {
                // Returns null when the camera is not in the configuration, for instance when it
                // was deleted or is not visible to the current user.
                var camera = Configuration.Instance.GetItem(relatedCameraId, Kind.Camera); ;
                if (camera == null)
                {
                    // A placeholder keeps the stored id in the list, so an unknown camera is still
                    // shown and survives the next save instead of being dropped silently.
                    camera = new Item(EnvironmentManager.Instance.MasterSite.ServerId, Guid.Empty, relatedCameraId,
                            Strings.ConfigTab_UnknownCamera, FolderType.No, Kind.Camera);
                }
                list.Add(camera);
            }

            _relatedCamerasControl.SelectedCameras = new ReadOnlyCollection<Item>(list);
        }
    }
}
