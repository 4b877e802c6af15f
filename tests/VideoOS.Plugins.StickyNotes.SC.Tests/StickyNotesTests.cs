using System;
using System.Linq;
using VideoOS.Platform;
using VideoOS.Platform.Admin;
using VideoOS.Plugins.Common.AuditLog;
using VideoOS.Plugins.Common.Permission;
using VideoOS.Plugins.Common.Platform;
using VideoOS.Plugins.StickyNotes.Common.Core;
using VideoOS.Plugins.StickyNotes.Common.Domain;
using VideoOS.Plugins.StickyNotes.Common.Infrastructure;
using VideoOS.Plugins.StickyNotes.Common.Presentation.ViewModels;
using VideoOS.Plugins.StickyNotes.MC.Infrastructure;
using VideoOS.Plugins.StickyNotes.MC.Presentation.ViewModels;
using VideoOS.Plugins.StickyNotes.SC.Application;
using VideoOS.Plugins.StickyNotes.SC.Domain;
using VideoOS.Plugins.StickyNotes.SC.Infrastructure;
using VideoOS.Plugins.StickyNotes.SC.Infrastructure.Providers;
using Xunit;

namespace VideoOS.Plugins.StickyNotes.SC.Tests
{
    // The tests share the host stand-in's singletons (configuration, roles), so they run one at a time.
    [CollectionDefinition("host", DisableParallelization = true)]
    public class HostCollection { }

    [Collection("host")]
    public class StickyNotesTests
    {
        private static readonly Guid BundleId = Guid.NewGuid();
        private static readonly LoggerProvider Logger = new LoggerProvider("StickyNotesTests");

        private static StickyNotesConfigurationViewModel AdminPage()
        {
            var repository = new StickyNotesConfigurationRepository(BundleId);
            var viewModel = new StickyNotesConfigurationViewModel((StickyNotesConfiguration)repository.Get(), repository, new StickyNotesAuditLogger(Logger));
            // Fill loads the stored levels into ImportanceLevelsSetting, which the tests read
            // right after.
            viewModel.Fill();
            return viewModel;
        }

        private static StickyNotesRepository Notes(StickyNotesMessageCommunicationManager messages)
        {
            var platform = new PlatformProvider();
            var levels = new StickyNotesImportanceLevelProvider(new StickyNotesConfigurationProvider());
            // Write access is decided through RolePermissionProvider for the plugin id, which the
            // last test revokes on SecurityAccess.
            return new StickyNotesRepository(platform, new StickyNotesAuditLogger(Logger), messages,
                new RolePermissionProvider(StickyNotesPlugin.PluginId, new SecurityAccessWrapper(), platform), levels);
        }

        [Fact]
        public void AdminAddsAnImportanceLevelAndItIsStoredAfterTheDefaults()
        {
            Configuration.Instance = new Configuration();
            var page = AdminPage();
            // A fresh configuration yields the two default levels, General then Warning.
            Assert.Equal(new[] { ImportanceLevel.GeneralImportanceId, ImportanceLevel.WarningImportanceId }, page.ImportanceLevelsSetting.Select(x => x.Id));

            var dialog = new StickyNotesConfigurationDialogViewModel(page);
            Assert.False(dialog.CanSave); // no name and no colour yet
            dialog.Name = "Infection risk";
            dialog.Color = ImportanceLevel.ImportanceColor.Warning;
            Assert.Contains(ImportanceLevel.ImportanceColor.Warning, dialog.UsedColors); // already taken by Warning
            // The level is added directly on the page with Auxiliar1, a colour not yet used; the
            // dialog is only probed for its checks.
            page.AddImportanceLevel(new ImportanceLevelViewModel(Guid.NewGuid(), dialog.Name, ImportanceLevel.ImportanceColor.Auxiliar1, true));
            Assert.True(page.Save());

            var stored = (StickyNotesConfiguration)new StickyNotesConfigurationRepository(BundleId).Get();
            Assert.Equal(new[] { "General", "Warning", "Infection risk" }, stored.ImportanceLevels.Select(x => x.Name));
        }

        [Fact]
        public void AdminPageIsDirtyOnlyWhileItsLevelsDifferFromTheStoredOnes()
        {
            Configuration.Instance = new Configuration();
            var page = AdminPage();
            Assert.False(page.HasChanges);

            var warning = page.ImportanceLevelsSetting[1];
            // Renaming Warning to Urgent, keeping id, colour and enabled flag, is enough to make
            // the page dirty.
            page.UpdateImportanceLevel(new ImportanceLevelViewModel(warning.Id, "Urgent", warning.Color, warning.IsEnabled));
            Assert.True(page.HasChanges);
            // After saving, the stored levels equal the page's again, so HasChanges drops back to
            // false.
            Assert.True(page.Save());
            Assert.False(page.HasChanges);
        }

        [Fact]
        public void StoredLevelsWithoutGeneralGetItBackFirst()
        {
            Configuration.Instance = new Configuration();
            var configuration = (StickyNotesConfiguration)new StickyNotesConfigurationRepository(BundleId).Get();
            // A list without General is stored directly, bypassing the admin page.
            configuration.ImportanceLevels = configuration.ImportanceLevels.Where(x => x.Id != ImportanceLevel.GeneralImportanceId).ToList();
            new StickyNotesConfigurationRepository(BundleId).Save(configuration);

            var reread = (StickyNotesConfiguration)new StickyNotesConfigurationRepository(BundleId).Get();
            // On Get the repository puts General back at the front of the list.
            Assert.Equal(ImportanceLevel.GeneralImportanceId, reread.ImportanceLevels.First().Id);
        }

        [Fact]
        public void NotesAreCreatedEditedFoundByCameraAndDeletedThroughTheHostConfiguration()
        {
            Configuration.Instance = new Configuration();
            // Built only so that Get and Fill run against the fresh configuration; the page itself
            // is not used.
            AdminPage();
            var camera = Guid.NewGuid();
            // The camera is registered as a system item in the host configuration before any note
            // refers to it.
            Configuration.Instance.AddSystemItem(new Item(new FQID(new ServerId(), Guid.Empty, camera, FolderType.No, Kind.Camera), "Ward 3 bed 2"));
            var messages = new StickyNotesMessageCommunicationManager();
            messages.Init();
            var notes = Notes(messages);
            notes.Init();

            // A note is found by its camera; GetByDevice returns null for a camera without one.
            Assert.True(notes.Create(new StickyNotesItem("Patient at risk of falling", ImportanceLevel.WarningImportanceId, camera)));
            var note = notes.GetByDevice(camera);
            Assert.Equal("Patient at risk of falling", note.Message);
            Assert.Null(notes.GetByDevice(Guid.NewGuid()));

            // Edit changes message and level on the note, and Update stores them, as the level
            // read back through GetByDevice confirms.
            note.Edit("Fall risk: keep rails up", ImportanceLevel.GeneralImportanceId);
            Assert.True(notes.Update(note));
            Assert.Equal(ImportanceLevel.GeneralImportanceId, notes.GetByDevice(camera).ImportanceLevelId);

            Assert.True(notes.Delete(notes.GetByDevice(camera)));
            Assert.Null(notes.GetByDevice(camera));
            notes.Close();
            messages.Close();
        }

        [Fact]
        public void UserWithoutManageRightCannotWriteNotes()
        {
            Configuration.Instance = new Configuration();
            AdminPage();
            var messages = new StickyNotesMessageCommunicationManager();
            messages.Init();
            // Removes GENERIC_WRITE from the shared SecurityAccess; the finally block gives it
            // back so later tests in the collection can write.
            SecurityAccess.Revoke(StickyNotesPlugin.PluginId, "GENERIC_WRITE");
            try
            {
                var notes = Notes(messages);
                var camera = Guid.NewGuid();
                // Create reports failure instead of throwing, and nothing is stored.
                Assert.False(notes.Create(new StickyNotesItem("Visitor", ImportanceLevel.GeneralImportanceId, camera)));
                Assert.Null(notes.GetByDevice(camera));
            }
            finally
            {
                SecurityAccess.Revoke(StickyNotesPlugin.PluginId, "GENERIC_WRITE", false);
                messages.Close();
            }
        }
    }
}
