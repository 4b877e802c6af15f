/*
 * View models for the restricted media dialogs. RestrictedMediaListViewModel reads the
 * restrictions from RestrictedMediaStore and opens the create/edit dialog through
 * IRestrictedMediaDialogs. That dialog's view model carries an action command that validates the
 * input and builds a model. Every save or removal is wrapped in a progress view model whose
 * command runs the store call and records its result, and the list is read again from the store
 * afterwards. Property changes are reported through the base class's Set, and both command types
 * always execute whatever delegate they are given.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using VideoOS.RestrictedMedia.Plugin.SC.Models;
using VideoOS.RestrictedMedia.Plugin.SC.ViewModels.Create;
using VideoOS.RestrictedMedia.Plugin.SC.ViewModels.WindowCloser;

namespace VideoOS.RestrictedMedia.Plugin.SC.ViewModels
{
    /// <summary>What a restriction dialog does: create, edit or remove a playback or live restriction, or end a live one.</summary>
    public enum RestrictedMediaMode
    {
        CreatePlayback,
        EditPlayback,
        RemovePlayback,
        /// <summary>
        /// When there is no existing restriction, CreateLive is the only mode that DoAction treats
        /// as live.
        /// </summary>
        CreateLive,
        EditLive,
        RemoveLive,
        ExitLive
    }

    /// <summary>A command that runs the action it is given; the parameter is passed on.</summary>
    public class RestrictedMediaCommand : ICommand
    {
        private readonly Action<object> _execute;

        public RestrictedMediaCommand(Action<object> execute) { _execute = execute; }

        /// <summary>
        /// Handlers are dropped because CanExecute is always true, so there is nothing to query
        /// again.
        /// </summary>
        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => _execute(parameter);
    }

    /// <summary>A command whose work runs as a task, started with the dialog's mode.</summary>
    public class RestrictedMediaAsyncCommand
    {
        private readonly Func<RestrictedMediaMode, Task> _execute;

        public RestrictedMediaAsyncCommand(Func<RestrictedMediaMode, Task> execute) { _execute = execute; }

        /// <summary>
        /// The mode is handed to the function; the command built in RunWithProgress ignores it.
        /// </summary>
        public Task ExecuteAsync(RestrictedMediaMode mode) => _execute(mode);
    }

    public abstract class RestrictedMediaViewModelBase : INotifyPropertyChanged, ICloseWindows
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Close is set by whoever shows the dialog and may be null. FlowCompleted is set only by
        /// DoAction, after it has passed validation.
        /// </summary>
        public Action Close { get; set; }
        public bool FlowCompleted { get; set; }

        protected void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // The event is raised on every set, even when the value is unchanged; CallerMemberName
            // supplies the calling property's name.
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>The create/edit dialog's state: its mode, the chosen camera and the time span; "help" and the action are the caller's commands.</summary>
    public class RestrictedMediaCreateEditViewModelBase : RestrictedMediaViewModelBase
    {
        private DeviceModel _selectedCamera;
        private DateTime _startTime;
        private DateTime _endTime;
        private string _headline;
        private RestrictedMediaValidationState _validationState;

        public RestrictedMediaCreateEditViewModelBase(RestrictedMediaMode mode, ICommand restrictedMediaCommand, ICommand restrictedMediaDoActionCommand)
        {
            RestrictedMediaViewModelMode = mode;
            RestrictedMediaCommand = restrictedMediaCommand;
            RestrictedMediaDoActionCommand = restrictedMediaDoActionCommand;
        }

        public RestrictedMediaMode RestrictedMediaViewModelMode { get; }
        public ICommand RestrictedMediaCommand { get; }
        public ICommand RestrictedMediaDoActionCommand { get; }
        public DeviceModel SelectedCamera { get => _selectedCamera; set => Set(ref _selectedCamera, value); }
        public DateTime StartTime { get => _startTime; set => Set(ref _startTime, value); }
        public DateTime EndTime { get => _endTime; set => Set(ref _endTime, value); }
        public string Headline { get => _headline; set => Set(ref _headline, value); }
        /// <summary>
        /// Filled by OpenCreateOrEdit from the store before the dialog is shown; SelectedCamera is
        /// chosen from these instances.
        /// </summary>
        public ObservableCollection<DeviceModel> Cameras { get; } = new ObservableCollection<DeviceModel>();
        public RestrictedMediaValidationState ValidationState { get => _validationState; set => Set(ref _validationState, value); }
    }

    /// <summary>
    /// What the list needs from the client's windows: the create/edit and progress dialogs, and the
    /// remove-live question (null when cancelled, else whether a playback restriction is to be kept).
    /// </summary>
    public interface IRestrictedMediaDialogs
    {
        void ShowCreateOrEdit(RestrictedMediaCreateEditViewModelBase viewModel);
        void ShowProgress(RestrictedMediaProgressViewModel viewModel);
        bool? ShowRemoveLive(DateTime startTime);
    }

    /// <summary>
    /// The list dialog: the restrictions in the store, its "help" command, and create, edit and
    /// remove, each applied to the store through the progress dialog.
    /// </summary>
    public class RestrictedMediaListViewModel : RestrictedMediaViewModelBase
    {
        private readonly RestrictedMediaStore _store;
        private readonly IRestrictedMediaDialogs _dialogs;

        public RestrictedMediaListViewModel(RestrictedMediaCommand restrictedMediaListCommand, RestrictedMediaStore store, IRestrictedMediaDialogs dialogs)
        {
            RestrictedMediaListCommand = restrictedMediaListCommand;
            _store = store;
            _dialogs = dialogs;
            CreatePlaybackCommand = new RestrictedMediaCommand(_ => OpenCreateOrEdit(RestrictedMediaMode.CreatePlayback, null));
            CreateLiveCommand = new RestrictedMediaCommand(_ => OpenCreateOrEdit(RestrictedMediaMode.CreateLive, null));
            // Both commands cast their parameter to RestrictedMediaModel: a parameter of another
            // type throws InvalidCastException, and a null one fails when IsLive is read.
            EditCommand = new RestrictedMediaCommand(p => OpenCreateOrEdit(((RestrictedMediaModel)p).IsLive ? RestrictedMediaMode.EditLive : RestrictedMediaMode.EditPlayback, (RestrictedMediaModel)p));
            RemoveCommand = new RestrictedMediaCommand(p => Remove((RestrictedMediaModel)p));
            // The store is read once here, when the list is built, and after that only after each
            // action run through RunWithProgress.
            Refresh();
        }

        public RestrictedMediaCommand RestrictedMediaListCommand { get; }
        public RestrictedMediaCommand CreatePlaybackCommand { get; }
        public RestrictedMediaCommand CreateLiveCommand { get; }
        public RestrictedMediaCommand EditCommand { get; }
        public RestrictedMediaCommand RemoveCommand { get; }
        public ObservableCollection<IRestrictedMediaModel> RestrictedMediaItems { get; } = new ObservableCollection<IRestrictedMediaModel>();

        private void Refresh()
        {
            // Items are added in the order GetRestrictions returns them; no sorting happens here.
            RestrictedMediaItems.Clear();
            foreach (var model in _store.GetRestrictions())
            {
                RestrictedMediaItems.Add(model);
            }
        }

        /// <summary>A new restriction starts at the current time (playback: the last hour); an edited one shows its own values.</summary>
        private void OpenCreateOrEdit(RestrictedMediaMode mode, RestrictedMediaModel existing)
        {
            // Declared before it is assigned, so the action command's lambda can capture the
            // variable, which holds the view model by the time the command runs.
            RestrictedMediaCreateEditViewModelBase viewModel = null;
            viewModel = new RestrictedMediaCreateEditViewModelBase(mode, RestrictedMediaListCommand, new RestrictedMediaCommand(_ => DoAction(viewModel, existing)));
            foreach (var camera in _store.GetCameras())
            {
                viewModel.Cameras.Add(camera);
            }

            var now = DateTime.UtcNow;
            // For example, at 12:00 UTC a live restriction starts at 12:00 and a playback
            // restriction at 11:00, both ending at 12:00; an edit shows its stored times instead.
            viewModel.StartTime = existing?.StartTime ?? (mode == RestrictedMediaMode.CreateLive ? now : now.AddHours(-1));
            viewModel.EndTime = existing?.EndTime ?? now;
            viewModel.Headline = existing?.Headline;
            // The first camera in the list that the restriction also holds is selected; if none
            // matches, for example because the camera is gone, it stays null and validation fails.
            viewModel.SelectedCamera = existing == null ? null : viewModel.Cameras.FirstOrDefault(c => existing.Cameras.Any(x => x.Id == c.Id));
            _dialogs.ShowCreateOrEdit(viewModel);
        }

        private static RestrictedMediaValidationState Validate(RestrictedMediaCreateEditViewModelBase viewModel, bool isLive)
        {
            // A live restriction ignores EndTime. A playback restriction needs EndTime strictly
            // after StartTime, so equal times are an error.
            if (viewModel.SelectedCamera == null || (!isLive && viewModel.EndTime <= viewModel.StartTime))
            {
                return RestrictedMediaValidationState.Error;
            }
            return RestrictedMediaValidationState.Ok;
        }

        private void DoAction(RestrictedMediaCreateEditViewModelBase viewModel, RestrictedMediaModel existing)
        {
            // An edit keeps the existing restriction's live flag whatever the mode; a new
            // restriction is live only in CreateLive mode.
            var isLive = existing?.IsLive ?? viewModel.RestrictedMediaViewModelMode == RestrictedMediaMode.CreateLive;
            viewModel.ValidationState = Validate(viewModel, isLive);
            // On an error the dialog stays open, and ValidationState carries the error to it.
            if (viewModel.ValidationState != RestrictedMediaValidationState.Ok)
            {
                return;
            }

            // An edit keeps its Id and CreatedAt, so Save writes the same item again. A live
            // restriction gets DateTime.MaxValue as its end, and the model always holds exactly
            // one camera.
            var model = new RestrictedMediaModel
            {
                Id = existing?.Id ?? Guid.NewGuid(),
                CreatedAt = existing?.CreatedAt ?? DateTime.UtcNow,
                IsLive = isLive,
                Headline = viewModel.Headline,
                StartTime = viewModel.StartTime,
                EndTime = isLive ? DateTime.MaxValue : viewModel.EndTime,
                Cameras = { viewModel.SelectedCamera }
            };
            // The dialog is closed even if the save fails: RunWithProgress catches the error and
            // shows it as an Error line.
            RunWithProgress(viewModel.RestrictedMediaViewModelMode, model, _store.Save);
            viewModel.FlowCompleted = true;
            viewModel.Close?.Invoke();
        }

        /// <summary>A live restriction asks first, and may leave a playback restriction from its start until now.</summary>
        private void Remove(RestrictedMediaModel model)
        {
            // A playback restriction is removed without asking.
            if (!model.IsLive)
            {
                RunWithProgress(RestrictedMediaMode.RemovePlayback, model, _store.Remove);
                return;
            }

            var createPlayback = _dialogs.ShowRemoveLive(model.StartTime);
            if (createPlayback == null)
            {
                return;
            }

            // The live restriction is removed first; if that throws, no playback restriction is
            // saved. For example, a live restriction started at 08:00 and removed at 10:30 with
            // the keep option becomes a new playback restriction from 08:00 to 10:30, with a new
            // id and the same headline and cameras.
            RunWithProgress(RestrictedMediaMode.RemoveLive, model, m =>
            {
                _store.Remove(m);
                if (createPlayback.Value)
                {
                    _store.Save(new RestrictedMediaModel
                    {
                        Id = Guid.NewGuid(), CreatedAt = DateTime.UtcNow, Headline = m.Headline,
                        StartTime = m.StartTime, EndTime = DateTime.UtcNow, Cameras = m.Cameras
                    });
                }
            });
        }

        /// <summary>The progress dialog runs the action once it shows; the list is read again afterwards.</summary>
        private void RunWithProgress(RestrictedMediaMode mode, RestrictedMediaModel model, Action<RestrictedMediaModel> action)
        {
            RestrictedMediaProgressViewModel progress = null;
            progress = new RestrictedMediaProgressViewModel(mode, new RestrictedMediaAsyncCommand(_ =>
            {
                // The line shows the headline, or, when the headline is empty, the camera names
                // joined by ", ".
                var line = new RestrictedMediaProgressItem { Name = string.IsNullOrEmpty(model.Headline) ? model.CameraNames : model.Headline };
                try
                {
                    action(model);
                    line.Status = Result.Success;
                }
                catch (Exception ex)
                {
                    line.Status = Result.Error;
                    line.Message = ex.Message;
                    // On a failure the details are expanded so the user sees the message; the
                    // exception is not thrown on.
                    progress.AutoExpandProgressDetails = true;
                }
                progress.ProgressItems.Add(line);
                // Progress reaches 100 after the single action, whether it succeeded or failed.
                progress.Progress = 100;
                // The work has already run synchronously inside ExecuteAsync, so a completed task
                // is returned.
                return Task.CompletedTask;
            }));
            _dialogs.ShowProgress(progress);
            // Runs after ShowProgress returns, so the list shows the store as the action left it.
            Refresh();
        }
    }

    /// <summary>One camera's line in the progress details.</summary>
    public class RestrictedMediaProgressItem
    {
        public string Name { get; set; }
        public Result Status { get; set; }
        public string Message { get; set; }
    }

    /// <summary>The progress dialog's state; the work is the caller's command, run with Mode once the dialog shows.</summary>
    public class RestrictedMediaProgressViewModel : RestrictedMediaViewModelBase
    {
        private double _progress;

        public RestrictedMediaProgressViewModel(RestrictedMediaMode mode, RestrictedMediaAsyncCommand restrictedMediaProgressExecuteCommand)
        {
            Mode = mode;
            RestrictedMediaProgressExecuteCommand = restrictedMediaProgressExecuteCommand;
        }

        public RestrictedMediaMode Mode { get; }
        public RestrictedMediaAsyncCommand RestrictedMediaProgressExecuteCommand { get; }
        /// <summary>
        /// A plain property without change notification; the command sets it only when the action
        /// fails.
        /// </summary>
        public bool AutoExpandProgressDetails { get; set; }
        /// <summary>
        /// Only ever set to 100 here, once the action has run.
        /// </summary>
        public double Progress { get => _progress; set => Set(ref _progress, value); }
        public ObservableCollection<RestrictedMediaProgressItem> ProgressItems { get; } = new ObservableCollection<RestrictedMediaProgressItem>();
    }
}
