/*
 * Shows each of the list's dialogs modally over the one owner window given at construction. The
 * create/edit and progress views hand the window's Close to their view-model, so the view-model
 * can end its own dialog; ShowDialog blocks until the window shuts.
 */
using System;
using System.Windows;
using VideoOS.RestrictedMedia.Plugin.SC.ViewModels;

namespace VideoOS.RestrictedMedia.Plugin.SC.Views
{
    /// <summary>The list's dialogs as the client's windows, each modal over the list.</summary>
    internal class RestrictedMediaDialogs : IRestrictedMediaDialogs
    {
        private readonly Window _owner;

        public RestrictedMediaDialogs(Window owner)
        {
            _owner = owner;
        }

        public void ShowCreateOrEdit(RestrictedMediaCreateEditViewModelBase viewModel)
        {
            var view = new RestrictedMediaCreateOrEditView(_ => viewModel) { Owner = _owner };
            // Wired before ShowDialog, which blocks until the window closes.
            viewModel.Close = view.Close;
            view.ShowDialog();
        }

        public void ShowProgress(RestrictedMediaProgressViewModel viewModel)
        {
            var view = new RestrictedMediaProgressView { DataContext = viewModel, Owner = _owner };
            viewModel.Close = view.Close;
            view.ShowDialog();
        }

        public bool? ShowRemoveLive(DateTime startTime)
        {
            var view = new RestrictedMediaRemoveLiveMessageBoxView(startTime) { Owner = _owner };
            view.ShowDialog();
            // Null when the view left RemoveLiveResult unset; otherwise the choice whether to
            // create a playback restriction.
            return view.RemoveLiveResult?.CreatePlaybackRestriction;
        }
    }
}
