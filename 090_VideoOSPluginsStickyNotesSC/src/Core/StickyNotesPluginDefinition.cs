/*
 * Builds the Smart Client side of the sticky notes plugin and controls its lifetime. The
 * constructor creates one instance of each part: platform provider, permission providers, logger,
 * message manager, importance provider, repository, dialog provider and view handler. It passes
 * those same instances to every consumer, so all parts share one repository and one message
 * channel. Init starts the parts in a fixed order, but only after the license and read permission
 * checks pass. Close stops the view handler, the repository and the message manager.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using VideoOS.Platform;
using VideoOS.Platform.Client;
using VideoOS.Plugins.Common.AuditLog;
using VideoOS.Plugins.Common.License;
using VideoOS.Plugins.Common.OEM;
using VideoOS.Plugins.Common.Permission;
using ILicensePermissionProvider = VideoOS.Plugins.Common.Permission.ILicensePermissionProvider;
using VideoOS.Plugins.Common.Platform;
using VideoOS.Plugins.StickyNotes.Common.Core;
using VideoOS.Plugins.StickyNotes.Common.Infrastructure;
using VideoOS.Plugins.StickyNotes.SC.Application;
using VideoOS.Plugins.StickyNotes.SC.Infrastructure;
using VideoOS.Plugins.StickyNotes.SC.Infrastructure.Providers;

namespace VideoOS.Plugins.StickyNotes.SC.Core
{
    public sealed class StickyNotesPluginDefinition : PluginDefinition
    {
        private readonly ILicensePermissionProvider _licensePermissionProvider;
        private readonly RolePermissionProvider _rolePermissionProvider;
        private readonly LoggerProvider _loggerProvider;

        private const string LoggerName = "StickyNotesSC";
        private readonly StickyNotesRepository _stickyNotesRepository;
        private readonly StickyNoteViewsHandler _stickyNotesViewHandler;
        private readonly StickyNotesMessageCommunicationManager _stickyNotesMessageCommunicationManager;
        private readonly OemResourcesController _oemResourcesController = new OemResourcesController();

        #region Public Properties

        public override Guid Id => StickyNotesPlugin.PluginId;

        public override string Name => nameof(StickyNotesPluginDefinition);

        public override Image Icon => null;

        public override bool ExcludeFromAboutBox => true;

        public override string Manufacturer => _oemResourcesController.ManufacturerName;
        public override List<ViewItemToolbarPlugin> ViewItemToolbarPlugins { get; }

        #endregion

        #region Constructor

        public StickyNotesPluginDefinition()
        {
            var platformProvider = new PlatformProvider();
            // The license reader is keyed on the same Id that this definition reports to the
            // platform, so license lookups and plugin identity stay tied together.
            _licensePermissionProvider = new PluginLicenseReader(Id, "XPSN", new LicenseWrapper(platformProvider), platformProvider);
            _rolePermissionProvider = new RolePermissionProvider(StickyNotesPlugin.PluginId, new SecurityAccessWrapper(), platformProvider);
            _loggerProvider = new LoggerProvider(LoggerName);
            var auditLogger = new StickyNotesAuditLogger(_loggerProvider);
            _stickyNotesMessageCommunicationManager = new StickyNotesMessageCommunicationManager();

            // One importance provider instance is shared by the repository, the dialogs and the
            // view handler, so the levels it caches on first read are the same in all of them.
            var stickyNotesImportanceLevelProvider = new StickyNotesImportanceLevelProvider(new StickyNotesConfigurationProvider());

            _stickyNotesRepository = new StickyNotesRepository(platformProvider, auditLogger, _stickyNotesMessageCommunicationManager, _rolePermissionProvider, stickyNotesImportanceLevelProvider);

            var stickyNoteDialogProvider = new StickyNoteDialogProvider(_stickyNotesRepository, stickyNotesImportanceLevelProvider, _rolePermissionProvider, new MessageBoxProvider(), new DialogUserControlProvider(), platformProvider);

            _stickyNotesViewHandler = new StickyNoteViewsHandler(_stickyNotesRepository, platformProvider, stickyNoteDialogProvider, _licensePermissionProvider, stickyNotesImportanceLevelProvider);

            // The toolbar plugin list is built once here and returned as is by the property; Init
            // later calls Init on each entry in it.
            ViewItemToolbarPlugins = new List<ViewItemToolbarPlugin> { new ToolBarStickyNotesPlugin(_rolePermissionProvider, _licensePermissionProvider, stickyNoteDialogProvider, platformProvider, _stickyNotesMessageCommunicationManager, _stickyNotesRepository) };
        }

        #endregion

        #region Methods

        public override void Init()
        {
            // There are three gates: the plugin must be licensed, at least one device must be
            // licensed, and the user's role must allow reading. If any one fails, Close runs and
            // every Init call below is skipped.
            if (!_licensePermissionProvider.IsLicensed || !_licensePermissionProvider.IsAnyDeviceLicensed(false) || !_rolePermissionProvider.IsAllowedToRead(false))
            {
                Close();
                return;
            }
            // The message manager is initialized before the repository, whose Init subscribes to
            // the manager's StickyNoteChanged and StickyNoteDeleted events.
            ViewItemToolbarPlugins.ForEach(plugin => plugin.Init());
            _stickyNotesMessageCommunicationManager.Init();
            _stickyNotesRepository.Init();
            _stickyNotesViewHandler.Init();
            _loggerProvider.Initialize();
        }

        /// <summary>
        /// Stops the view handler first, then removes the repository's message subscriptions, then
        /// closes the message manager, which reverses the order in which Init started these three.
        /// </summary>
        public override void Close()
        {
            _stickyNotesViewHandler.Close();
            _stickyNotesRepository.Close();
            _stickyNotesMessageCommunicationManager.Close();
        }

        #endregion
    }
}
