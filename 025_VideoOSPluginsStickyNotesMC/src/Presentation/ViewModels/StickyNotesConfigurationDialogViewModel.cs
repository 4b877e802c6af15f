using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using VideoOS.Plugins.StickyNotes.Common.Domain;
using VideoOS.Plugins.StickyNotes.Common.Presentation.ViewModels;
using VideoOS.Plugins.StickyNotes.Common.Resources;
using VideoOS.Plugins.StickyNotes.MC.Presentation.Interfaces;
using VideoOS.UI.Common.WPF.Utils.MvvmHelpers;

namespace VideoOS.Plugins.StickyNotes.MC.Presentation.ViewModels;

public sealed class StickyNotesConfigurationDialogViewModel : ViewModelBase, IStickyNotesConfigurationDialogViewModel
{
    /// <summary>
    /// Decides whether Save adds a new level or updates the one with _id, and picks the title and
    /// button texts to match.
    /// </summary>
    private readonly bool _isAdd = true;

    private readonly IStickyNotesConfigurationViewModel _configurationViewModel;
    private Guid _id;
    /// <summary>
    /// Carried through unchanged so editing name or colour keeps the level's enabled state; new
    /// levels start enabled.
    /// </summary>
    private readonly bool _isEnabled;

    private string _name;
    private ImportanceLevel.ImportanceColor? _color;
    public string SaveButtonText => _isAdd ? MCStrings.StickyNotesConfigurationDialogAddSaveButtonText : MCStrings.StickyNotesConfigurationDialogEditSaveButtonText;
    public static string CancelButtonText => MCStrings.StickyNotesConfigurationDialogCancelButtonText;
    public string DialogTitle => _isAdd ? MCStrings.StickyNotesConfigurationDialogAddTitle : MCStrings.StickyNotesConfigurationDialogEditTitle;

    public string Name
    {
        get => _name;
        set
        {
            _name = value;
            OnPropertyChanged(nameof(Name));
            // CanSave depends on Name, so its change must be raised too or the Save control keeps
            // its old state.
            OnPropertyChanged(nameof(CanSave));
        }
    }

    public ImportanceLevel.ImportanceColor? Color
    {
        get => _color;
        set
        {
            _color = value;
            OnPropertyChanged(nameof(Color));
            // Same reason as for Name: CanSave also reads Color.
            OnPropertyChanged(nameof(CanSave));
        }
    }

    public static IEnumerable<ImportanceLevel.ImportanceColor> ImportanceColorValues => Enum.GetValues(typeof(ImportanceLevel.ImportanceColor)).Cast<ImportanceLevel.ImportanceColor>();

    /// <summary>
    /// Throws if Name is null; both constructors pass a non-null name, and the Add path starts with
    /// an empty one, so saving stays disabled until text is entered.
    /// </summary>
    public bool CanSave => Name.Length > 0 && Color != null;

    /// <summary>
    /// Excludes the level being edited so its own colour is not reported as taken; when adding, the
    /// fresh id matches no existing level, so every colour in use is listed.
    /// </summary>
    public IEnumerable<ImportanceLevel.ImportanceColor> UsedColors => _configurationViewModel.ImportanceLevelsSetting.Where(x => x.Id != _id).Select(x => x.Color);

    /// <summary>
    /// A new command instance is built on each read; binding reads it once, so this has no effect
    /// on behaviour.
    /// </summary>
    public ICommand Save => new DelegateCommand(OnSave);
    public ICommand Close => new DelegateCommand(OnClose);

    /// <summary>
    ///     Used when pressing "Add" in the Sticky Notes setup dialog
    /// </summary>
    public StickyNotesConfigurationDialogViewModel(IStickyNotesConfigurationViewModel configurationViewModel)
        : this(configurationViewModel, true, Guid.NewGuid(), string.Empty, null, true)
    { }

    /// <summary>
    ///     Used when editing an existing Important level in the Sticky Notes setup dialog
    /// </summary>
    public StickyNotesConfigurationDialogViewModel(IStickyNotesConfigurationViewModel configurationViewModel, ImportanceLevelViewModel viewModel)
        : this(configurationViewModel, false, viewModel.Id, viewModel.Name, viewModel.Color, viewModel.IsEnabled)
    { }

    private StickyNotesConfigurationDialogViewModel(IStickyNotesConfigurationViewModel configurationViewModel, bool isAdd, Guid id, string name,
                                                    ImportanceLevel.ImportanceColor? color, bool isEnabled)
    {
        _isAdd = isAdd;
        _id = id;
        _name = name;
        _color = color;
        _isEnabled = isEnabled;

        _configurationViewModel = configurationViewModel;
    }

    /// <summary>
    ///     Defines the command containing the logic used when clicking the 'Save' button on the Sticky Notes setup dialog.
    /// </summary>
    /// <param name="obj">Represents the <see cref="Window" /> to close</param>
    private void OnSave(object obj)
    {
        // Color.Value throws if no colour is set, so this relies on the Save control being enabled
        // only while CanSave is true.
        var viewModel = new ImportanceLevelViewModel(_id, Name, Color.Value, _isEnabled);

        if (_isAdd)
        {
            _configurationViewModel.AddImportanceLevel(viewModel);
        }
        else
        {
            _configurationViewModel.UpdateImportanceLevel(viewModel);
        }

        (obj as Window)?.Close();
    }

    /// <summary>
    ///     Defines the command containing the logic used when clicking the 'Close' button on the Sticky Notes setup dialog.
    /// </summary>
    /// <param name="obj">Represents the <see cref="Window" /> to close</param>
    private void OnClose(object obj)
    {
        (obj as Window)?.Close();
    }
}
