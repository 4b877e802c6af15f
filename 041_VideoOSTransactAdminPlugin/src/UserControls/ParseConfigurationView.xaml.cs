/*
 * Lets a user capture raw bytes from a transaction source or a capture file, shows them as decoded
 * text in a sample box and a preview box, and applies the view model's filters and start/stop
 * patterns to both. A click on the sample button asks whether to keep existing data, picks a
 * source if none is set, and starts interception with retries. After that, a one-second timer
 * polls for intercepted bytes and appends them until an error occurs or the size cap is passed,
 * then sampling stops. Every byte chunk is kept in arrival order so the text can be re-decoded
 * when the encoding changes and written back to a file unchanged. `Init` must run before anything
 * else, because almost every member dereferences the view model and client it supplies.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using VideoOS.Platform;
using VideoOS.Platform.Transact;
using VideoOS.Platform.Transact.Services.Exceptions;
using VideoOS.Platform.UI;
using VideoOS.Transact.AdminPlugin.Resources;
using VideoOS.Transact.AdminPlugin.UserControls.HexEditor;
using VideoOS.Transact.AdminPlugin.UserControls.ViewModels;
using VideoOS.Transact.Common.Configuration;
using VideoOS.Transact.Common.Utilities;
using VideoOS.Transact.Common.WCF.Client;
using VideoOS.Transact.Common.WCF.DataContracts;

namespace VideoOS.Transact.AdminPlugin.UserControls
{
    /// <summary>
    /// Interaction logic for ParseConfiguration.xaml
    /// </summary>
    internal partial class ParseConfigurationView : UserControl, IDisposable
    {
        /// <summary>
        /// Used to start, poll and stop data interception for the chosen source; set only by
        /// `Init`.
        /// </summary>
        private TransactAdminClient _client;
        private ParseConfigurationViewModel _viewModel;
        /// <summary>
        /// Number of start attempts, one second apart, so a source that never starts costs about
        /// ten seconds.
        /// </summary>
        private const int _samplingStartRetries = 10;
        /// <summary>
        /// Cap on the decoded sample text in characters. It is checked after each chunk is
        /// appended, so the text can end up longer by up to one chunk.
        /// </summary>
        private const int MaxSampleSize = 100000;
        private readonly System.Windows.Forms.Timer _sampleRecordingTimer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Byte chunks in arrival or load order. They are the basis for re-decoding and saving, and
        /// are emptied by `Clear` and when `AskOverwriteData` returns No.
        /// </summary>
        private readonly List<byte[]> _rawData = new List<byte[]>();
        private readonly ISpecialCharacterRetriever _specialCharacterRetriever;

        /// <summary>
        /// Starts with an empty handler so it can be raised without a null check.
        /// </summary>
        internal event EventHandler ConfigurationChangedByUser = (c, e) => { };

        /// <summary>
        /// Source being sampled. It stays null until the user picks one, then is reused for later
        /// samplings until `Clear` resets it.
        /// </summary>
        public TransactSourceItem TransactSourceItem { private get; set; }

        public ParseConfigurationView()
        {
            InitializeComponent();
            _specialCharacterRetriever = new SpecialCharacterRetriever();
            _sampleRecordingTimer.Interval = 1000;
            _sampleRecordingTimer.Tick += _sampleRecordingTimer_Tick;
        }

        /// <summary>
        /// Subscribes to the view model's filter and omit-control-character notifications; `Close`
        /// removes the same handlers.
        /// </summary>
        public void Init(ParseConfigurationViewModel viewModel, TransactAdminClient client)
        {
            DataContext = viewModel;
            _viewModel = viewModel;
            _client = client;
            _viewModel.FiltersChangedEvent += ViewModelFiltersChangedEvent;
            _viewModel.OnOmitRemainingControlCharacters += OmitRemainingControlCharacters;
        }

        /// <summary>
        /// `async void`, so callers cannot await it. Handlers are removed only after the stop
        /// request has finished.
        /// </summary>
        public async void Close()
        {
            await StopSampling();
            if (_viewModel != null)
            {
                _viewModel.FiltersChangedEvent -= ViewModelFiltersChangedEvent;
                _viewModel.OnOmitRemainingControlCharacters -= OmitRemainingControlCharacters;
            }
        }

        private async Task StartSampling()
        {
            try
            {
                // Counts down once per failed attempt; only running out of attempts leaves it at
                // 0. If interception starts on the tenth attempt, the break leaves it at 1, which
                // is not a failure.
                var retry = _samplingStartRetries;

                using (new WaitCursor())
                {
                    while (retry > 0)
                    {
                        var result = await _client.StartSourceDataInterceptionAsync(new StartSourceDataInterceptionParameters() { SourceId = TransactSourceItem.FQID.ObjectId });
                        if (result.InterceptionStarted)
                        {
                            break;
                        }

                        // One-second pause between start attempts.
                        await Task.Delay(1000);
                        retry--;
                    }
                }

                // On failure only the error text changes; the button label, the collecting flag
                // and the timer stay in their idle state.
                if(retry == 0)
                {
                    _viewModel.ErrorText = Strings.ParseConfigurationView_ErrorGetSampledData;
                    return;
                }

                _sampleDataButton.Content = Strings.ParseConfigurationView_RecordSampleDataButtonStop;
                _viewModel.IsCollectingData = true;
                // From here the timer tick does the polling.
                _sampleRecordingTimer.Start();
            }
            catch (TransactServiceException te)
            {
                // A service error while starting leaves the control idle. Other exception types
                // are not caught here.
                _viewModel.ErrorText = Strings.ParseConfigurationView_ErrorGetSampledData;
                EnvironmentManager.Instance.Log(true, GetType().Name, "Failed to get sampled data. Exception: " + te);
                // We couldn't start sampling for this source. We will just let it stop.
            }
        }

        private async Task StopSampling()
        {
            // Does nothing unless collecting, so `Close`, `Clear` and the timer can call it at any
            // time.
            if (_viewModel.IsCollectingData)
            {
                // The timer is stopped before the stop request is awaited so no further tick polls
                // in the meantime.
                _sampleRecordingTimer.Stop();
                try
                {
                    // The result is not used, and a failed stop is ignored so the UI still returns
                    // to its idle state.
                    var result = await _client.StopSourceDataInterceptionAsync(new StopSourceDataInterceptionParameters() { SourceId = TransactSourceItem.FQID.ObjectId });
                }
                catch (TransactServiceException)
                {
                    //nothing to do if stop fail
                }
                _sampleDataButton.Content = Strings.ParseConfigurationView_RecordSampleDataButton;
                // The preview receives the sampled text only when sampling ends; while collecting,
                // only the sample box grows.
                _previewBox.DataString = _sampleBox.DataString;
                _viewModel.IsCollectingData = false;
            }
        }

        private void SetSourceItem()
        {
            // Prompts only when no source is set.
            if (TransactSourceItem == null)
            {
                using (var ip = new ItemPickerForm())
                {
                    ip.IsItemVisibleEvent += (e) =>
                    {
                        var item = e.Item as TransactSourceItem;
                        // Items that are not transaction sources stay visible; transaction sources
                        // are shown only when licensed.
                        e.Visible = item != null ? item.IsLicensed : true;
                    };
                    ip.ShowIcon = false;
                    ip.Text = Strings.ItemPicker_SelectTransactionSource;
                    ip.KindFilter = TransactKind.TransactSource;
                    ip.AutoAccept = true;
                    ip.ShowDisabledItems = true;
                    ip.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                    ip.Init(Configuration.Instance.GetItems());
                    // If the dialog is cancelled the source stays null, which the caller reports
                    // as "no source".
                    if (ip.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        TransactSourceItem = ip.SelectedItem as TransactSourceItem;
                    }
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only the timer is disposed here.
                _sampleRecordingTimer.Dispose();
            }
        }

        /// <summary>
        /// Stops any sampling first, then empties both boxes, their filters, the stored bytes and
        /// the chosen source.
        /// </summary>
        public async void Clear()
        {
            await StopSampling();

            TransactSourceItem = null;
            _sampleBox.DataString = string.Empty;
            _sampleBox.ReplaceAllFilters(new HexEditFilter[] { });
            _previewBox.DataString = string.Empty;
            _previewBox.ReplaceAllFilters(new HexEditFilter[] { });
            _rawData.Clear();
        }

        /// <summary>
        /// Rebuilds the full filter list from the view model. Unlike
        /// `OmitRemainingControlCharacters`, it leaves the boxes' filter comparers unchanged.
        /// </summary>
        private void SetAllFilters()
        {
            // Add user filters
            var allFilters = GetUserFilters().ToList();

            // If user chose to omit remaining control characters...
            if (_viewModel != null && _viewModel.OmitRemainingControlCharacters && _viewModel.Encoding != null)
            {
                // Retrieve control characters and add them as a filter with no replacement.
                var specialCharacterFilters = _specialCharacterRetriever.Retrieve()
                    .Select(t => new HexEditFilter(t.ToHexEditString(_viewModel.Encoding), null, false)).ToList();
                allFilters.AddRange(specialCharacterFilters);
            }

            // Apply filters
            ApplyFilters(allFilters);
        }

        /// <summary>
        /// Filter rows with empty text are skipped; such rows exist because the add button adds a
        /// blank row when nothing is selected. Each row is converted using the current encoding.
        /// </summary>
        private IEnumerable<HexEditFilter> GetUserFilters()
        {
            return _viewModel.Filters
                .Where(f => !string.IsNullOrEmpty(f.FilterText))
                .Select(f => f.ToHexEditFilter(_viewModel.Encoding));
        }

        /// <summary>
        /// The same filter list goes to both boxes, after their filter encoding has been set. Start
        /// and end patterns apply only to the preview. An empty pattern becomes an empty
        /// collection; otherwise the pattern is turned into one regex according to the match type.
        /// </summary>
        private void ApplyFilters(IEnumerable<HexEditFilter> hexFilters)
        {
            _sampleBox.FilterEncoding = _viewModel.Encoding;
            _previewBox.FilterEncoding = _viewModel.Encoding;
            _sampleBox.ReplaceAllFilters(hexFilters);
            _previewBox.ReplaceAllFilters(hexFilters);
            _previewBox.StartPatterns = string.IsNullOrEmpty(_viewModel.StartPattern)
                ? new Collection<Regex>()
                : new Collection<Regex>
                {
                    RegularExpressionHelper.PatternToRegularExpression(_viewModel.MatchType, _viewModel.StartPattern)
                };
            _previewBox.EndPatterns = string.IsNullOrEmpty(_viewModel.StopPattern)
                ? new Collection<Regex>()
                : new Collection<Regex>
                {
                    RegularExpressionHelper.PatternToRegularExpression(_viewModel.MatchType, _viewModel.StopPattern)
                };
        }

        /// <summary>
        /// Returns No without asking when the sample box is empty. On No, whether answered or
        /// defaulted, the sample text and stored bytes are wiped, so new data starts fresh. On Yes
        /// they are kept and new data is appended. The preview box is not touched here.
        /// </summary>
        private MessageBoxResult AskOverwriteData()
        {
            MessageBoxResult result = MessageBoxResult.No;
            if (!string.IsNullOrEmpty(_sampleBox.DataString))
            {
                result = MessageBox.Show(Strings.ParseConfigurationView_ExistingDataWarning, Strings.ParseConfigurationView_ExistingDataWarningHeader, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
            }
            if(result == MessageBoxResult.No)
            {
                _sampleBox.DataString = string.Empty;
                _rawData.Clear();
            }
            return result;
        }

        internal void CommitPendingFilterChanges()
        {
            // Commits an in-progress row edit in the filter grid so pending text reaches the view
            // model.
            _filterGrid.CommitEdit(DataGridEditingUnit.Row, true);
        }

        private async void _sampleDataButton_Click(object sender, RoutedEventArgs e)
        {
            _viewModel.ErrorText = string.Empty;
            // Disabled while start or stop is awaited so a second click cannot overlap. Every path
            // below re-enables it.
            _sampleDataButton.IsEnabled = false;
            if (_viewModel.IsCollectingData)
            {
                await StopSampling();
            }
            else
            {
                // Cancel leaves everything as it is; Yes and No both continue to source selection.
                if (AskOverwriteData() != MessageBoxResult.Cancel)
                {
                    SetSourceItem();
                    if (TransactSourceItem == null)
                    {
                        _viewModel.ErrorText = Strings.ParseConfigurationView_ErrorNoSource;
                        _sampleDataButton.IsEnabled = true;
                        return;
                    }
                    await StartSampling();
                }
            }
            _sampleDataButton.IsEnabled = true;
        }

        /// <summary>
        /// Returns true only when a chunk was decoded and appended and the text is still within the
        /// cap. Null data, or a missing view model or encoding, returns false, which stops
        /// sampling. Example: 99,990 characters plus a 20-character chunk gives 100,010, so the
        /// chunk is kept, the cap error is shown and false is returned.
        /// </summary>
        private bool AppendInterceptedData(byte[] data)
        {
            // Check for errors and end sampling.
            if (data == null)
            {
                _viewModel.ErrorText = Strings.ParseConfigurationView_ErrorGetSampledData;
            }
            else if (_viewModel != null && _viewModel.Encoding != null)
            {
                _sampleBox.DataString += _viewModel.Encoding.GetString(data);
                _rawData.Add(data);

                if (_sampleBox.DataString.Length <= MaxSampleSize)
                {
                    return true;
                }
                _viewModel.ErrorText = Strings.ParseConfigurationView_ErrorMaxSampleSizeExceeded;
            }
            return false;
        }

        /// <summary>
        /// While collecting, fetches whatever the source intercepted since the last poll. A false
        /// result or a service error stops sampling.
        /// </summary>
        private async void _sampleRecordingTimer_Tick(object sender, EventArgs e)
        {
            if (_viewModel.IsCollectingData)
            {
                var shouldContinueSampling = false;
                try
                {
                    // Only `TransactServiceException` is caught around this call.
                    var result = await _client.GetInterceptedSourceDataAsync(new GetInterceptedSourceDataParameters() { SourceId = TransactSourceItem.FQID.ObjectId });
                    shouldContinueSampling = AppendInterceptedData(result.InterceptedData);
                }
                catch (TransactServiceException te)//timeout exception
                {
                    _viewModel.ErrorText = Strings.ParseConfigurationView_ErrorGetSampledData;
                    EnvironmentManager.Instance.Log(true, GetType().Name, "Failed to get sampled data. Exception: " + te);
                    shouldContinueSampling = false;
                }
                if (!shouldContinueSampling)
                {
                    await StopSampling();
                }
            }
        }

        /// <summary>
        /// Cancel in the overwrite prompt aborts before the file dialog opens. After Yes, the
        /// file's bytes are appended to the existing sample.
        /// </summary>
        private void _loadDataButton_Click(object sender, RoutedEventArgs e)
        {
            if (AskOverwriteData() == MessageBoxResult.Cancel)
                return;
            _viewModel.ErrorText = string.Empty;
            using (var open = new System.Windows.Forms.OpenFileDialog())
            {
                open.Filter = string.Format(CultureInfo.CurrentCulture, "{0} (*.capture)|*.capture|{1} (*.*)|*.*", Strings.ParseConfigurationView_CaptureFilesExtensionFilter, Strings.ParseConfigurationView_AllFilesExtensionFilter);
                open.CheckFileExists = true;
                open.CheckPathExists = true;
                if (open.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    try
                    {
                        using (System.IO.Stream stream = new FileStream(open.FileName, FileMode.Open, FileAccess.Read))
                        {
                            // The whole file is read as one chunk and decoded with the current
                            // encoding.
                            var length = (int)stream.Length;
                            var data = new byte[length];
                            stream.Read(data, 0, length);
                            _sampleBox.DataString += _viewModel.Encoding.GetString(data);
                            // Unlike sampling, loading updates the preview immediately.
                            _previewBox.DataString = _sampleBox.DataString;
                            // Stored as a single chunk so a later encoding change or save uses the
                            // original bytes.
                            _rawData.Add(data);
                        }
                    }
                    catch
                    {
                        // Any exception while opening or reading the file ends here with the same
                        // message.
                        _viewModel.ErrorText = Strings.ParseConfigurationView_CaptureFileOpenError;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the stored byte chunks back to back rather than the decoded text, so loading the
        /// saved file restores the same bytes. `FileMode.Create` overwrites an existing file.
        /// </summary>
        private void _saveDataButton_Click(object sender, RoutedEventArgs e)
        {
            using (var open = new System.Windows.Forms.SaveFileDialog())
            {
                open.Filter = string.Format(CultureInfo.CurrentCulture, "{0} (*.capture)|*.capture|{1} (*.*)|*.*", Strings.ParseConfigurationView_CaptureFilesExtensionFilter, Strings.ParseConfigurationView_AllFilesExtensionFilter);
                if (open.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    try
                    {
                        using (System.IO.Stream stream = new FileStream(open.FileName, FileMode.Create, FileAccess.Write))
                        {
                            foreach (var arr in _rawData)
                            {
                                stream.Write(arr, 0, arr.Length);
                            }
                        }
                    }
                    catch
                    {
                        _viewModel.ErrorText = Strings.ParseConfigurationView_CaptureFileSaveError;
                    }
                }
            }
        }

        /// <summary>
        /// Selecting a filter highlight in the sample box selects the matching grid row, converting
        /// the hex-edit string back to text in the current encoding.
        /// </summary>
        private void _sampleBox_SelectedFilterChange(object sender, EventArgs e)
        {
            var hf = _sampleBox.SelectedFilter;
            if (hf != null)
            {
                _viewModel.SelectFilter(TransactFilter.FromHexEditString(hf.Filter, _viewModel.Encoding));
            }
        }

        /// <summary>
        /// Turns the current selection in the sample box, or an empty string when nothing is
        /// selected, into a new filter with no action.
        /// </summary>
        private void _addFilterButton_Click(object sender, RoutedEventArgs e)
        {
            _viewModel.ErrorText = string.Empty;
            // Have the viewmodel convert it to a filter
            var newFilter = new FilterViewModel(_viewModel, _sampleBox.SelectedString ?? string.Empty, FilterAction.None, string.Empty, _viewModel.Encoding);
            var newHexFilter = newFilter.ToHexEditFilter(_viewModel.Encoding);

            // An empty filter is added as a blank grid row without touching the boxes. A non-empty
            // filter is added only if the sample box accepts it; a rejected one is reported as
            // already existing.
            if (string.IsNullOrEmpty(newFilter.FilterText) || _sampleBox.AddFilter(newHexFilter))
            {
                _viewModel.Filters.Add(newFilter);
                _viewModel.SelectFilter(newFilter.FilterText);

                // Clears the selection so the next add does not reuse it.
                _sampleBox.SelectedStart = -1;
                _sampleBox.SelectedEnd = -1;

                if (!string.IsNullOrEmpty(newFilter.FilterText))
                {
                    _previewBox.AddFilter(newHexFilter);
                    _sampleBox.SelectedFilter = newHexFilter;
                }

                // Moves the grid's current cell to the view model's current filter while keeping
                // the same column.
                if (_filterGrid.CurrentColumn != null)
                {
                    _filterGrid.CurrentCell = new DataGridCellInfo(_viewModel.CurrentFilter, _filterGrid.CurrentColumn);
                }
                ConfigurationChangedByUser(sender, e);
            }
            else
            {
                _viewModel.ErrorText = Strings.ParseConfigurationView_ErrorFilterExists;
                _viewModel.SelectFilter(newFilter.FilterText);
            }
        }

        #region Sync Scroll Positions

        /// <summary>
        /// Raised by the view model when its filters change; rebuilds every filter in both boxes
        /// and reports a user change.
        /// </summary>
        private void ViewModelFiltersChangedEvent(object sender, EventArgs e)
        {
            _viewModel.ErrorText = string.Empty;
            SetAllFilters();
            ConfigurationChangedByUser(sender, e);
        }

        /// <summary>
        /// Each box copies the other's scroll position so both always show the same region.
        /// </summary>
        private void SampleBoxScrollChange(object sender, EventArgs e)
        {
            _previewBox.ScrollPosition = _sampleBox.ScrollPosition;
        }
        private void PreviewBoxScrollChange(object sender, EventArgs e)
        {
            _sampleBox.ScrollPosition = _previewBox.ScrollPosition;
        }

        #endregion

        /// <summary>
        /// Re-decodes every stored chunk with the newly selected encoding, one chunk at a time, and
        /// replaces both boxes' text.
        /// </summary>
        private void EncodingBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _sampleBox.DataString = string.Empty;
            foreach (var arr in _rawData)
            {
                _sampleBox.DataString += _viewModel.Encoding.GetString(arr);
            }
            _previewBox.DataString = _sampleBox.DataString;
        }

        /// <summary>
        /// Comparer restored when the omit option is switched off.
        /// </summary>
        private readonly IComparer<HexEditFilter> _defaultHexFilterComparer = new FilterComparer();

        /// <summary>
        /// Same filter set as `SetAllFilters`, but it also switches both boxes to a comparer that
        /// knows the control-character filters when the option is on, and restores the default
        /// comparer when it is off. If the option is on but no encoding is set, only the user
        /// filters are applied and the comparer is left as it was.
        /// </summary>
        private void OmitRemainingControlCharacters(object sender, EventArgs e)
        {
            // Add user filters
            var allFilters = GetUserFilters().ToList();

            // If user chose to omit special characters...
            if (_viewModel.OmitRemainingControlCharacters)
            {
                if (_viewModel != null && _viewModel.Encoding != null)
                {
                    // Add special character filters
                    var specialCharacters = _specialCharacterRetriever.Retrieve().ToList();
                    var omitFilters = new List<HexEditFilter>();
                    foreach (var c in specialCharacters)
                    {
                        var hf = new HexEditFilter(c.ToHexEditString(_viewModel.Encoding), null, false);
                        omitFilters.Add(hf);
                        allFilters.Add(hf);
                    }

                    // Set up comparer with special character filters (for drawing)
                    IComparer<HexEditFilter> omitFilterComparer = new OmitControlsFilterComparer(omitFilters);
                    _sampleBox.FilterComparer = omitFilterComparer;
                    _previewBox.FilterComparer = omitFilterComparer;
                }
            }
            else
            {
                _sampleBox.FilterComparer = _defaultHexFilterComparer;
                _previewBox.FilterComparer = _defaultHexFilterComparer;
            }
            ApplyFilters(allFilters);
            ConfigurationChangedByUser(sender, e);
        }
    }
}
