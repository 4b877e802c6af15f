using System;
using System.Collections.ObjectModel;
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

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => _execute(parameter);
    }

    /// <summary>A command whose work runs as a task, started with the dialog's mode.</summary>
    public class RestrictedMediaAsyncCommand
    {
        private readonly Func<RestrictedMediaMode, Task> _execute;

        public RestrictedMediaAsyncCommand(Func<RestrictedMediaMode, Task> execute) { _execute = execute; }

        public Task ExecuteAsync(RestrictedMediaMode mode) => _execute(mode);
    }

    public abstract class RestrictedMediaViewModelBase : INotifyPropertyChanged, ICloseWindows
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public Action Close { get; set; }
        public bool FlowCompleted { get; set; }

        protected void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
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
    }

    /// <summary>The list dialog's restrictions and its command ("help").</summary>
    public class RestrictedMediaListViewModel : RestrictedMediaViewModelBase
    {
        public RestrictedMediaListViewModel(RestrictedMediaCommand restrictedMediaListCommand)
        {
            RestrictedMediaListCommand = restrictedMediaListCommand;
        }

        public RestrictedMediaCommand RestrictedMediaListCommand { get; }
        public ObservableCollection<IRestrictedMediaModel> RestrictedMediaItems { get; } = new ObservableCollection<IRestrictedMediaModel>();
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
        public bool AutoExpandProgressDetails { get; set; }
        public double Progress { get => _progress; set => Set(ref _progress, value); }
        public ObservableCollection<RestrictedMediaProgressItem> ProgressItems { get; } = new ObservableCollection<RestrictedMediaProgressItem>();
    }
}
