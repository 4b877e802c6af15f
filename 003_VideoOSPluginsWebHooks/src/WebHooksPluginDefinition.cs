using VideoOS.Platform;
using VideoOS.Platform.Admin;
using VideoOS.Platform.Background;
using System.Collections.Generic;
using System.Drawing;
using System;
using VideoOS.Plugins.Common.AuditLog;
using VideoOS.Plugins.WebHooks.Admin;
using VideoOS.Plugins.WebHooks.Background;
using VideoOS.Plugins.WebHooks.Background.AuditLog;
using VideoOS.Plugins.WebHooks.Background.WebhookBody;
using VideoOS.Plugins.WebHooks.Common;
using Category = VideoOS.Platform.Admin.Category;
using Strings = VideoOS.Plugins.WebHooks.Localization.Resources.Strings;
using VideoOS.Platform.RuleAction;
using ActionManager = VideoOS.Platform.RuleAction.ActionManager;

namespace VideoOS.Plugins.WebHooks
{
    public class WebHooksPluginDefinition : PluginDefinition
    {
        private static readonly Bitmap _treeNodeImage;
        private readonly List<BackgroundPlugin> _backgroundPlugins = new List<BackgroundPlugin>();
        private readonly List<ItemNode> _itemNodes = new List<ItemNode>();
        private ActionManager _actionManager;
        
        /// <summary>
        /// The icon is loaded once per process and shared by the tree node, the tooltip icon and
        /// TreeNodeImage.
        /// </summary>
        static WebHooksPluginDefinition()
        {
            _treeNodeImage = Resources.Icons.WebhooksIcon;
        }


        internal static Image TreeNodeImage => _treeNodeImage;

        /// <summary>
        /// The definition instance is created when the DRARIVEL Plugin is loaded and initiated.
        /// The definition instance should register instances of types like FolderDefinition,
        /// ItemNode, MessageCommunication and BackgroundPlugin
        /// </summary>
        public override void Init()
        {

            // One audit logger provider serves the item manager, so endpoint create, update and
            // delete entries all go through the same source.
            var auditLogProvider = new LoggerProvider("WebhooksMC");
            var webhookAuditLog = new WebhookAuditLog(auditLogProvider);
            // Initialize runs after WebhookAuditLog has been constructed around the provider and
            // before any item operation can write an entry.
            auditLogProvider.Initialize();

            var pluginItemManager = new WebHooksPluginItemManager(Constants.WebHooksPluginKind, webhookAuditLog);
            // The action manager is built from its parts here so that each step (item lookup,
            // body, request, signature, sending, logging) can be swapped on its own.
            _actionManager = new WebHooksPluginActionManager(new ItemProvider(pluginItemManager),
                new WebhookBodyProviderFactory(), new RequestCreator(), new HmacSignatureProvider(), new RequestSender(),
                new EnvironmentManagerLog());

            // Guid.Empty as parent and ItemsAllowed.Many make this a top-level server
            // configuration node that holds any number of webhook endpoints.
            ItemNode pluginItemNode = new ItemNode(Constants.WebHooksPluginKind, Guid.Empty, Strings.MC_WebhookNodeName,
                _treeNodeImage, Strings.MC_WebhooksNodeName, _treeNodeImage, Category.ServerConfig, true,
                ItemsAllowed.Many, pluginItemManager, null)
            {
                SortKey = 2000,
                PlacementHint = PlacementHint.BeforeSecurityAllowedFor
            };

            // The Management Client reads ItemNodes after Init, so the node must be added here.
            _itemNodes.Add(pluginItemNode);

            AdminPlacementHint = AdminPlacementHint.Content;

            ExcludeFromAboutBox = true;
            // The background plugin targets only the Service environment; see
            // WebHooksPluginBackgroundPlugin.
            _backgroundPlugins.Add(new WebHooksPluginBackgroundPlugin());
        }

        /// <summary>
        /// The Management Client calls Close on the DRARIVEL Plugin (and the definition instances when it is unloaded).
        /// The definition instance should unregister instances of FolderDefinitions, ItemNodes, MessageCommunication
        /// and BackgroundPlugins.
        /// </summary>
        public override void Close()
        {
            // Dropping the references undoes Init; a later Init builds new instances.
            _actionManager = null;
            _itemNodes.Clear();
            _backgroundPlugins.Clear();
        }

        /// <summary>
        /// The SecurityActions property exposes the actions which should appear in the SecurityOverall matrix
        /// in the Management Client.
        /// The int should be one of the values defined as Category Ids
        ///</summary>
        public override List<SecurityAction> SecurityActions
        {
            get
            {
                // No security actions are exposed, so a new empty list is returned on every read.
                return new List<SecurityAction>();
            }
            // Assignments are ignored; the list is always empty.
            set { }
        }

        /// <summary>
        /// The id of the definition class. 
        /// </summary>
        public override Guid Id { get; } = Constants.WebHooksPluginPluginId;

        /// <summary>
        /// Refers to the Guid of a parent item in case the plugin has a child relationship in the item tree.
        /// </summary>
        public override Guid SharedNodeId { get; } = Guid.Empty;

        /// <summary>
        /// Name shown in the About setting.
        /// </summary>
        public override string Name { get; } = "Webhooks Plugin";

        /// <summary>
        /// Name of manufacturer.
        /// </summary>
        public override string Manufacturer { get; } = "Northwind Video A/S";

        /// <summary>
        /// Version about text.
        /// </summary>
        public override string VersionString { get; } = "1.0.0.0";

        /// <summary>
        /// Often a ServerStartPlugin wants a config node that is stored in the configuration database.
        /// These nodes are defined using the ItemNode class, which also can have properties and display name.
        /// The Management Client will treat the ItemNodes as the first level of nodes in the navigation pane.
        /// </summary>
        public override List<ItemNode> ItemNodes => _itemNodes;

        /// <summary>
        /// A list of other background plugins (BackgroundPlugin) intended for running on Server (Single instance or as part of Failover Recording Server).
        /// </summary>
        public override List<BackgroundPlugin> BackgroundPlugins => _backgroundPlugins;

        /// <summary>
        /// Image to be shown in tooltip display for this ServerStartPlugin.
        /// </summary>
        public override Image Icon => _treeNodeImage;

        /// <summary>
        /// Returns an action manager which enable rules to include specialized actions related to instances of this PluginDefinition.
        /// </summary>
        public override ActionManager ActionManager => _actionManager;
    }
}
