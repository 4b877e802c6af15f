/*
 * Runs a four-page wizard that collects the settings for a new transaction source: the connector
 * with its name and properties, the definition, the associated cameras, and a completion page. On
 * each page change, the page being left copies its values into a private model, and the page being
 * opened may be filled from that model. The definition page receives a provisional item built from
 * the model so far. After the wizard completes, the caller calls GenerateTransactSourceItem to get
 * the final item, and closing posts tree refreshes for definitions and sources.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using VideoOS.Platform;
using VideoOS.Platform.Messaging;
using VideoOS.Platform.Transact;
using VideoOS.Platform.Transact.Connector.Property;
using VideoOS.Transact.AdminPlugin.Resources;
using VideoOS.Transact.AdminPlugin.Wizard.WizardPages;
using VideoOS.Transact.Common;
using VideoOS.Transact.Common.Configuration;
using VideoOS.Transact.Common.Licensing;
using VideoOS.Transact.Common.WCF;
using VideoOS.Transact.Common.WCF.Client;

namespace VideoOS.Transact.AdminPlugin.Wizard
{
    internal class AddTransactSourceWizard : WizardHandler
    {
        /// <summary>
        /// Accumulates values from the pages as they are left; each property stays at its default
        /// until its page has been left at least once.
        /// </summary>
        private class AddTransactSourceWizardModel
        {
            public string TransactSourceName { get; set; }

            public Guid TransactConnectorId { get; set; }

            public TransactSourceItem GenerateTransactSourceItem()
            {
                var serverId = Configuration.Instance.ServerFQID.ServerId;
                // Each call creates a new Guid, so the provisional item given to the definition
                // page and the final item have different ids.
                var transactSourceItem = new TransactSourceItem(serverId, Guid.NewGuid(), TransactSourceName, TransactConnectorId, null);
                // Stays Guid.Empty until the definition page has been left.
                transactSourceItem.TransactDefinitionId = ParseConfigurationId;
                // Cameras are set only after the cameras page has been left; before that, the item
                // gets no related cameras.
                if (AssociatedCameras != null)
                {
                    transactSourceItem.RelatedCameras = new ReadOnlyCollection<Guid>(AssociatedCameras);
                }

                // Every connector property gathered on the connector page is written into the new
                // item.
                ConnectorProperties.ForEach(cp => transactSourceItem.WriteConnectorProperty(cp));
                return transactSourceItem;
            }

            public Guid ParseConfigurationId { get; set; }

            public List<Guid> AssociatedCameras { get; set; }

            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
            public IEnumerable<ConnectorProperty> ConnectorProperties { get; set; }
        }

        private readonly AddTransactSourceWizardModel _model;

        public TransactSourceItem GenerateTransactSourceItem()
        {
            return _model.GenerateTransactSourceItem();
        }

        public AddTransactSourceWizard(ITransactSourceItemManager sourceItemManager, TransactAdminClient client, TransactDefinitionItemManagerAdmin transactDefinitionItemManager)
            : base(Strings.AddTransactSourceWizard_Title, new System.Windows.Size(600.0, 400.0))
        {
            _model = new AddTransactSourceWizardModel();

            //Populate wizard pages to handle data entry
            var wizardPages = new List<WizardPage>
            {
                new SelectTransactConnectorWizardPage(sourceItemManager, client),
                new SelectTransactDefinitionWizardPage(transactDefinitionItemManager, client, sourceItemManager),
                new SelectAssociatedCamerasWizardPage(),
                new AddTransactSourceCompleteWizardPage()
            };
            // The order of this list is the order of the pages; SetWizardPages rejects an empty
            // list.
            SetWizardPages(wizardPages);
        }

        //WizardHandler implementation
        public override void PageChanged(WizardPage oldWizardPage, WizardPage newWizardPage)
        {
            // The page being left is saved to the model before the new page is filled, so the new
            // page sees the values just entered; either page may be null at the ends of
            // navigation.
            if (oldWizardPage != null)
            {
                WizardPageToModel(oldWizardPage, _model);
            }

            if (newWizardPage != null)
            {
                ModelToWizardPage(_model, newWizardPage);
            }
        }

        private static void WizardPageToModel(WizardPage wizardPage, AddTransactSourceWizardModel model)
        {
            //Copy data from the different wizard pages to the model
            var selectTransactConnectorWizardPage = wizardPage as SelectTransactConnectorWizardPage;
            if (selectTransactConnectorWizardPage != null)
            {
                model.TransactSourceName = selectTransactConnectorWizardPage.TransactSourceName;
                model.TransactConnectorId = selectTransactConnectorWizardPage.TransactConnectorId;
                model.ConnectorProperties = selectTransactConnectorWizardPage.ConnectorProperties;
            }

            var selectTransactDefinitionWizardPage = wizardPage as SelectTransactDefinitionWizardPage;
            if (selectTransactDefinitionWizardPage != null)
            {
                model.ParseConfigurationId = selectTransactDefinitionWizardPage.TransactDefinitionId;
            }

            var selectAssociatedCamerasWizardPage = wizardPage as SelectAssociatedCamerasWizardPage;
            if (selectAssociatedCamerasWizardPage != null)
            {
                // ToList takes a snapshot, so the model does not follow later changes on the page.
                model.AssociatedCameras = selectAssociatedCamerasWizardPage.AssociatedCameras.ToList();
            }
        }

        private static void ModelToWizardPage(AddTransactSourceWizardModel model, WizardPage wizardPage)
        {
            //Update/configure the wizard pages as new pages open
            var selectTransactDefinitionWizardPage = wizardPage as SelectTransactDefinitionWizardPage;
            if (selectTransactDefinitionWizardPage != null)
            {
                //Initialize the wizard page with the current transact source item
                selectTransactDefinitionWizardPage.TransactSourceItem = model.GenerateTransactSourceItem();
            }
        }

        /// <summary>
        /// Refreshes both tree branches however the wizard ends, since a definition may have been
        /// created during the wizard.
        /// </summary>
        public override void OnClosing()
        {
            //Ensure iPS is updated with any new sources that is created
            EnvironmentManager.Instance.PostMessage(new Message(MessageId.System.ApplicationRefreshTreeViewCommand,
                TransactKind.TransactDefinition));
            EnvironmentManager.Instance.PostMessage(new Message(MessageId.System.ApplicationRefreshTreeViewCommand,
                TransactKind.TransactSource));
        }
    }
}
