/*
 * Drives the Smart Client restricted media plug-in through its list view model, with no user
 * interface. Dialogs answers every dialog the view model opens: it fills the create or edit view
 * model, runs its action command, and waits for the progress command to finish. Each list command
 * therefore completes before the assertions run. OpenList registers a camera item once in the
 * shared Configuration and empties the store, because restrictions stay stored across store
 * instances.
 */
using System;
using System.Linq;
using VideoOS.Platform;
using VideoOS.Platform.Client;
using VideoOS.RestrictedMedia.Plugin.SC.Models;
using VideoOS.RestrictedMedia.Plugin.SC.ViewModels;
using VideoOS.RestrictedMedia.Plugin.SC.ViewModels.Create;
using Xunit;

namespace VideoOS.RestrictedMedia.Plugin.SC.Tests
{
    public class RestrictedMediaTests
    {
        private static readonly Guid CameraId = new Guid("3f1c9a52-8d0e-4b7a-a6c2-51e9d8b0f413");

        /// <summary>Plays the user at the client's dialogs: fills the create/edit dialog and presses its button, lets the progress dialog run.</summary>
        private class Dialogs : IRestrictedMediaDialogs
        {
            /// <summary>
            /// Sets the dialog's fields; the default leaves them as the view model opened them.
            /// </summary>
            public Action<RestrictedMediaCreateEditViewModelBase> Fill = _ => { };
            /// <summary>
            /// Answer for the remove-live dialog; null leaves the live restriction in place.
            /// </summary>
            public bool? RemoveLiveAnswer;
            public bool Closed;
            public RestrictedMediaProgressViewModel LastProgress;

            public void ShowCreateOrEdit(RestrictedMediaCreateEditViewModelBase viewModel)
            {
                // Closed becomes true only if the view model calls Close, which the validation
                // test expects not to happen.
                viewModel.Close = () => Closed = true;
                Fill(viewModel);
                viewModel.RestrictedMediaDoActionCommand.Execute(null);
            }

            public void ShowProgress(RestrictedMediaProgressViewModel viewModel)
            {
                LastProgress = viewModel;
                // Waits on the command, so the store holds the result by the time the list command
                // returns.
                viewModel.RestrictedMediaProgressExecuteCommand.ExecuteAsync(viewModel.Mode).Wait();
            }

            public bool? ShowRemoveLive(DateTime startTime) => RemoveLiveAnswer;
        }

        private static RestrictedMediaListViewModel OpenList(Dialogs dialogs)
        {
            var store = new RestrictedMediaStore();
            // Configuration.Instance outlives each test, so the camera is added only if an earlier
            // test did not add it.
            if (Configuration.Instance.GetItem(CameraId, Kind.Camera) == null)
            {
                Configuration.Instance.AddSystemItem(new Item(new FQID(new ServerId(), Guid.Empty, CameraId, FolderType.No, Kind.Camera), "Ward 3"));
            }
            foreach (var old in store.GetRestrictions())
            {
                store.Remove(old);
            }
            return new RestrictedMediaListViewModel(new RestrictedMediaCommand(_ => { }), store, dialogs);
        }

        [Fact]
        public void ToolbarButtonIsPlacedOnCamerasInLiveAndPlayback()
        {
            // The definition offers a single toolbar plug-in, and its place is read after Init.
            var toolbar = new RestrictedMediaPluginDefinition().ViewItemToolbarPlugins.Single();
            toolbar.Init();
            var place = toolbar.ViewItemToolbarPlaceDefinition;
            Assert.Equal(new[] { ViewAndLayoutItem.CameraBuiltinId }, place.ViewItemIds);
            Assert.Equal(new[] { ClientControl.LiveBuildInWorkSpaceId, ClientControl.PlaybackBuildInWorkSpaceId }, place.WorkSpaceIds);
            Assert.Equal(WorkSpaceState.Normal, Assert.Single(place.WorkSpaceStates));
        }

        [Fact]
        public void PlaybackRestrictionIsCreatedEditedAndRemovedFromTheList()
        {
            var dialogs = new Dialogs { Fill = vm => { vm.Headline = "Incident 7"; vm.SelectedCamera = vm.Cameras.Single(c => c.Id == CameraId); } };
            var list = OpenList(dialogs);

            list.CreatePlaybackCommand.Execute(null);
            var created = (RestrictedMediaModel)list.RestrictedMediaItems.Single();
            Assert.Equal("Incident 7", created.Headline);
            Assert.False(created.IsLive);
            // Camera names come from the configuration item's name.
            Assert.Equal("Ward 3", created.CameraNames);
            Assert.Equal(Result.Success, dialogs.LastProgress.ProgressItems.Single().Status);
            Assert.Equal(100, dialogs.LastProgress.Progress);
            Assert.True(dialogs.Closed);

            // Editing opens in EditPlayback mode with the stored camera already selected.
            dialogs.Fill = vm => { Assert.Equal(RestrictedMediaMode.EditPlayback, vm.RestrictedMediaViewModelMode); Assert.Equal(CameraId, vm.SelectedCamera.Id); vm.Headline = "Incident 7b"; };
            list.EditCommand.Execute(created);
            // A second list over a new store reads the same stored data, so the edit was saved
            // with the same id and start time.
            var edited = (RestrictedMediaModel)new RestrictedMediaListViewModel(null, new RestrictedMediaStore(), dialogs).RestrictedMediaItems.Single();
            Assert.Equal(created.Id, edited.Id);
            Assert.Equal("Incident 7b", edited.Headline);
            Assert.Equal(created.StartTime, edited.StartTime);

            list.RemoveCommand.Execute(edited);
            Assert.Empty(list.RestrictedMediaItems);
        }

        [Fact]
        public void RemovingALiveRestrictionCanKeepAPlaybackRestrictionFromItsStart()
        {
            var dialogs = new Dialogs { Fill = vm => vm.SelectedCamera = vm.Cameras.Single(c => c.Id == CameraId) };
            var list = OpenList(dialogs);
            list.CreateLiveCommand.Execute(null);
            var live = (RestrictedMediaModel)list.RestrictedMediaItems.Single();
            Assert.True(live.IsLive);

            dialogs.RemoveLiveAnswer = null;
            list.RemoveCommand.Execute(live);
            // A null answer cancels, and the same instance stays in the list.
            Assert.Same(live, list.RestrictedMediaItems.Single());

            // Answering true replaces the live restriction with a playback restriction on the same
            // camera and start time, under a new id.
            dialogs.RemoveLiveAnswer = true;
            list.RemoveCommand.Execute(live);
            var kept = (RestrictedMediaModel)list.RestrictedMediaItems.Single();
            Assert.False(kept.IsLive);
            Assert.NotEqual(live.Id, kept.Id);
            Assert.Equal(live.StartTime, kept.StartTime);
            Assert.Equal(CameraId, kept.Cameras.Single().Id);
        }

        [Fact]
        public void NoCameraOrAnEmptySpanIsRefusedAndNothingIsStored()
        {
            RestrictedMediaCreateEditViewModelBase shown = null;
            var dialogs = new Dialogs { Fill = vm => shown = vm };
            var list = OpenList(dialogs);
            list.CreatePlaybackCommand.Execute(null);
            // Validation fails when no camera is selected.
            Assert.Equal(RestrictedMediaValidationState.Error, shown.ValidationState);

            // An end time equal to the start time is an empty span and also fails validation.
            dialogs.Fill = vm => { shown = vm; vm.SelectedCamera = vm.Cameras.Single(c => c.Id == CameraId); vm.EndTime = vm.StartTime; };
            list.CreatePlaybackCommand.Execute(null);
            Assert.Equal(RestrictedMediaValidationState.Error, shown.ValidationState);
            Assert.Empty(list.RestrictedMediaItems);
            // Close was never called, so the dialog would stay open.
            Assert.False(dialogs.Closed);
        }
    }
}
