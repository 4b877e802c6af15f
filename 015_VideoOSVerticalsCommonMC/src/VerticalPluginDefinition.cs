/*
 * Abstract plugin definition for a vertical. A derived class supplies the vertical through
 * GetVertical, along with a logger name. This base passes the vertical's identity to the platform
 * and reports license requests for all bundles. At Init it builds tree nodes for each licensed
 * bundle through BundleItemManager, and Close later closes every node's item manager.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using VideoOS.Plugins.Common.MC.License;
using VideoOS.Plugins.Common.AuditLog;
using VideoOS.Platform;
using VideoOS.Platform.Admin;
using VideoOS.Platform.License;
using VideoOS.Verticals.Common.MC.License;

namespace VideoOS.Verticals.Common.MC
{
    public abstract class VerticalPluginDefinition : PluginDefinition
    {
        #region Private fields

        /// <summary>
        /// Filled only by CreateBundleNodes during Init, and it stays empty when Init returns
        /// early.
        /// </summary>
        private readonly List<ItemNode> _itemNodes = new List<ItemNode>();
        protected readonly LoggerProvider _loggerProvider;

        #endregion

        #region Private properties

        private IVerticalAdmin Vertical { get; }

        private VerticalLicenseManager LicenseManager { get; }

        #endregion

        #region PluginDefinition implementation

        /// <summary>
        /// Gets the Vertical solution identifier defined in a child class.
        /// </summary>
        public override Guid Id
        {
            get
            {
                return Vertical.Id;
            }
        }

        /// <summary>
        /// Gets the Vertical solution name defined in a child class.
        /// </summary>
        public override string Name
        {
            get
            {
                return Vertical.Name;
            }
        }

        /// <summary>
        /// Gets the shared vertical name defined in a child class.
        /// </summary>
        public override string SharedNodeName
        {
            get
            {
                return Vertical.NodeName;
            }
        }

        public override string CustomLicenseType
        {
            get
            {
                return Vertical.CustomLicenseType;
            }
        }

        /// <summary>
        /// Gets the Vertical solution icon defined in a child class.
        /// </summary>
        public override Image Icon
        {
            get
            {
                return Vertical.Icon;
            }
        }

        /// <summary>
        /// Gets a <see cref="ItemNode"/> collection.
        /// </summary>
        public override List<ItemNode> ItemNodes
        {
            get
            {
                return _itemNodes;
            }
        }

        /// <summary>
        /// Gets a license information for all bundles.
        /// </summary>
        public override Collection<LicenseInformation> PluginLicenseRequest
        {
            // A new collection is built on each read, gathered from the plugins of every bundle.
            get { return LicenseManager.GetLicenseRequests(); }
        }
        #endregion

        #region Constructors

        protected VerticalPluginDefinition()
        {
            // LoggerName and GetVertical are abstract members called from the base constructor.
            // Derived implementations therefore run before the derived constructor body and must
            // not depend on state it sets.
            _loggerProvider = new LoggerProvider(LoggerName);
            Vertical = GetVertical();
            LicenseManager = new VerticalLicenseManager(Vertical);
        }

        #endregion

        #region Public methods

        /// <inheritdoc/>
        public override void Init()
        {
            // Outside a Normal environment, or when the vertical is unlicensed, no nodes are
            // created and the logger is not initialized.
            if (EnvironmentManager.Instance.EnvironmentType != EnvironmentType.Normal)
            {
                return;
            }
            // A vertical with no bundles counts as licensed here.
            if (!LicenseManager.IsLicensed)
            {
                return;
            }
            AdminPlacementHint = AdminPlacementHint.VideoOSAll;
            ExcludeFromAboutBox = true;
            CreateBundleNodes();
            _loggerProvider.Initialize();
        }

        /// <inheritdoc/>
        public override void Close()
        {
            // Closes the manager of every node created in CreateBundleNodes, skipping any node
            // that has none.
            foreach (var itemNode in _itemNodes)
            {
                if (itemNode.ItemManager != null)
                {
                    itemNode.ItemManager.Close();
                }
            }
        }

        /// <summary>
        /// Gets the vertical for the derived class.
        /// </summary>
        /// <returns><see cref="IVerticalAdmin"/> that this plugin represents</returns>
        protected abstract IVerticalAdmin GetVertical();

        /// <summary>
        /// Read once, in the constructor, to create the LoggerProvider.
        /// </summary>
        protected abstract string LoggerName { get; }

        #endregion

        private void CreateBundleNodes()
        {
            foreach (var bundle in Vertical.Bundles)
            {
                // Unlicensed bundles are skipped entirely, so none of their nodes reach the tree.
                if (LicenseManager.IsBundleLicensed(bundle.Id))
                {
                    // Looked up after the license check, so it is not null for a bundle of this
                    // vertical.
                    var licenseManager = LicenseManager.GetBundleLicenseManager(bundle.Id);
                    var bundleItemManager = new Plugins.BundleItemManager(bundle, licenseManager, _loggerProvider);
                    var nodes = bundleItemManager.GenerateItemNodes();
                    _itemNodes.AddRange(nodes);
                }
            }
        }
    }
}
