/*
 * Registers the plugin with the platform. It declares the plugin and item kind ids, and Init
 * builds the admin item node for export profiles, the background plugin and the action manager.
 * One background plugin instance is created and shared by the profile item manager, the background
 * plugin list and the action manager. As a result, the action manager reads stored profiles from
 * the same instance that tracks job status.
 */
#region Import directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using VideoOS.Platform;
using VideoOS.Platform.Admin;
using VideoOS.Platform.Background;
using VideoOS.Platform.RuleAction;
using VideoOS.Platform.Messaging;
using VideoOS.Platform.Data;

using SELRANO.EventServer.ExportManager.Background;
using SELRANO.EventServer.ExportManager.Admin;
using SELRANO.EventServer.ExportManager.Action;
using SELRANO.EventServer.ExportManager.Properties;
using SELRANO.EventServer.Action.RuledPrivacyMask;
using SELRANO.Generic.Util.Licensing;
using SELRANO.ExportManager.Shared.Logging;

#endregion

namespace SELRANO.EventServer.ExportManager
{
    public class ExportManagerDefinition : PluginDefinition
    {
        private List<SecurityAction> _securityActions = new List<SecurityAction>();
        private List<BackgroundPlugin> _backgroundPlugins = new List<BackgroundPlugin>();
        private List<ItemNode> _itemNodes = new List<ItemNode>();

        /// <summary>
        /// Product Definition
        /// </summary>
        public static ProductDefinition ExportManagerProduct = new ProductDefinition("3fSmart Export Manager", "smartexport", "smartexportlic", string.Empty, new Guid("A8556BCD-E179-EEDD-A5F9-ED32E3A19FAA"));

        internal static Guid ExportManagerPluginId = new Guid("{BAD6C863-1AEE-AB85-B421-6ED415232B86}");
        internal static Guid ExportManagerActionKind = new Guid("{BDCC7C90-88E3-CD64-BD00-F0EFD4DB6E23}");
        internal static Guid ExportManagerBackgroundPlugin = new Guid("{AF4B5714-AF2B-42EC-8FCF-9A7087C67968}");
          /// <summary>
          /// Kind of the export profile items; the action definition's second slot accepts only
          /// this kind, and the item node below is created for it.
          /// </summary>
          internal static Guid ExportManagerProfileKind = new Guid("{125F774F-8175-4308-8FBB-9F3D04A8795F}");

        private ActionManager _actionManager = null;
        private static Image _treeNodeImage = Resources.exporter;

        static Image _topTreeNodeImage = Resources.exporter;

        private UserControl _treeNodeInofUserControl = null;
        private ExportManagerBackgroundPlugin _BackGroundPlugin;


        public override System.Drawing.Image Icon
        {
            get { return _treeNodeImage; }
        }

        /// <summary>
        /// Gets the tree node image.
        /// </summary>
        /// <value>The tree node image.</value>
        internal static Image TreeNodeImage
        {
            get { return _treeNodeImage; }
        }


        public override void Init()
        {
            // Two security actions, manage and read, which are attached to the profile item node.
            _securityActions = new List<SecurityAction>
            {
                new SecurityAction("GENERIC_WRITE", "Manage"),
                new SecurityAction("GENERIC_READ", "Read")
            };


            // Created before the item manager and the action manager because both constructors
            // take it; the action manager's constructor loads the profile list from it straight
            // away.
            _BackGroundPlugin = new ExportManagerBackgroundPlugin();

            ExportManagerProfileItemManager itemManager = new ExportManagerProfileItemManager(ExportManagerProfileKind, _BackGroundPlugin);

            // One node for the profile kind that allows many items and is placed at the bottom of
            // the admin tree.
            _itemNodes.Add(new ItemNode(ExportManagerProfileKind, Guid.Empty, "Smart Export Manager", _treeNodeImage, "Smart Export Manager", _treeNodeImage, Category.AdminTask, true, ItemsAllowed.Many, itemManager, null, _securityActions) { PlacementHint = PlacementHint.Bottom  });
            AdminPlacementHint = AdminPlacementHint.AtEnd;

            _backgroundPlugins.Add(_BackGroundPlugin);

            _actionManager = new ExportManagerActionManager(_BackGroundPlugin);
        }

        public override void Close()
        {
            // Only the item nodes are cleared; the background plugin and action manager fields
            // keep their instances.
            _itemNodes.Clear();
        }

        public override Guid Id
        {
            get { return ExportManagerPluginId; }
        }

        public override string Name
        {
            get { return "Smart Export Manager"; }
        }

        public override string Manufacturer
        {
            get { return "Northwind Systems"; }
        }

        public override string VersionString
        {
            // The reported version is read from the executing assembly, so it follows the
            // assembly's version.
            get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }

        public override List<ItemNode> ItemNodes
        {
            get { return _itemNodes; }
        }

      

        public override bool UserControlFillEntirePanel
        {
            get { return false; }
        }

        public override List<BackgroundPlugin> BackgroundPlugins
        {
            get { return _backgroundPlugins; }
        }

        public override ActionManager ActionManager
        {
            get { return _actionManager; }
        }
    }
}
