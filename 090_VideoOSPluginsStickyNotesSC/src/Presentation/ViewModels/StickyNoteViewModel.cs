using System;
using System.Drawing;
using System.Globalization;
using System.Windows;
using System.Windows.Input;
using VideoOS.Platform.Client;
using VideoOS.Plugins.Common.Platform;
using VideoOS.Plugins.StickyNotes.Common.Domain;
using VideoOS.Plugins.StickyNotes.SC.Domain.Interfaces;
using VideoOS.Plugins.StickyNotes.SC.Infrastructure.Interfaces;
using VideoOS.UI.Common.WPF.Annotations;
using VideoOS.UI.Common.WPF.Utils.MvvmHelpers;

namespace VideoOS.Plugins.StickyNotes.SC.Presentation.ViewModels
{
    /// <summary>
    /// Overlay model for one note on a camera view; it chooses what to show from the panel width,
    /// the collapsed state and the message length.
    /// </summary>
    internal sealed class StickyNoteViewModel : ViewModelBase
    {
        private readonly ImageViewerAddOn _imageViewerAddOn;

        private readonly IStickyNoteDialogProvider _dialogProvider;

        private readonly IPlatformProvider _platformProvider;

        private readonly IStickyNotesImportanceLevelProvider _importanceLevelProvider;

        private bool _isWideView = true;

        /// <summary>
        /// Panels this many pixels wide or less count as narrow, which hides the message unless
        /// maximized and hides the edit and shrink buttons.
        /// </summary>
        private const int WideViewWidthPixels = 300;
        private const int NeutralDefaultDpi = 96; // 96 is default neutral DPI value
        private const double DefaultCharToPixelFactor = 8.5;

        /// <summary>
        /// True if the entire text fits in the pixels the current panel gives
        /// </summary>
        private bool _entireMessageFits = true;

        public bool IsMaximized { get; private set; } = true;

        public DateTime LastUpdatedInScTime
        {
            get
            {
                return System.TimeZoneInfo.ConvertTimeFromUtc(Item.LastUpdated,
                        _platformProvider.ClientControl.SelectedTimeZoneInfo);
            }
        }

        public IStickyNote Item { get; private set; }

        public ImportanceLevel ImportanceLevel => _importanceLevelProvider.GetImportanceLevelById(Item.ImportanceLevelId);

        /// <summary>
        /// Tooltip text, for example "Check door - 5/3/2024 2:15 PM" in en-US.
        /// </summary>
        public string Tooltip => Item.Message + " - " + LastUpdatedInScTime.ToString("g", CultureInfo.CurrentCulture);

        /// <summary>
        /// True if the control is maximized or panel width is larger than threshold in pixels
        /// </summary>
        public bool ShowMessage => IsMaximized || _isWideView;

        /// <summary>
        /// True if panel width is larger than threshold in pixels and the control is maximized
        /// </summary>
        public bool ShowEditShrinkButtons => IsMaximized && _isWideView;

        /// <summary>
        /// True if panel width is larger than threshold in pixels and the control is maximized and entire message fits
        /// in the control
        /// </summary>
        public bool ShowLastUpdated => IsMaximized && _isWideView && _entireMessageFits;

        /// <summary>
        /// When the message is hidden, the importance button carries it as a tooltip instead.
        /// </summary>
        public string ImportanceButtonTooltip => ShowMessage ? string.Empty : Item.Message;

        public ICommand Edit => new DelegateCommand(OnEdit);

        public ICommand ExpandShrink => new DelegateCommand(OnExpandShrink);

        public FlowDirection FlowDirection
        {
            get
            {
                // Falls back to left-to-right when no client control is available.
                if (_platformProvider.ClientControl == null)
                    return FlowDirection.LeftToRight;
                return _platformProvider.ClientControl.FlowDirection;
            }
        }

        private static int WidthToPixels(int width)
        {
            using Graphics graphics = Graphics.FromHwnd(IntPtr.Zero);
            // Scales the width to the 96 DPI baseline: at 144 DPI a width of 450 gives 300. The
            // checked cast throws on overflow instead of wrapping.
            return checked((int)(width * NeutralDefaultDpi / graphics.DpiX));
        }

        private static double CharToPixel(string message)
        {
            //factor accounts for increasing inaccuracy of calculation due to
            //wide font like MS MINCHO that is used in some laguages like Japaneze or Korean
            double factor = 1;

            // The cases are checked in order, so lengths 50 and 100 take the earlier factor; 0.9
            // applies only from 51 up.
            int len = message.Length;
            switch (len)
            {
                // this factor adjustments were estimated independently by comparing WindowsFormsControl Size Width property with WPF Actual 
                // width of the control. In case of a message with length 238, the two calculated values were 2156 and 2157, and there for no
                // factor adjustement were required.
                case < 10: factor = 1.2; break;
                case >= 10 and <= 50: factor = 1.14; break;
                case >= 50 and <= 100: factor = 0.9; break;
                case >= 100 and <= 150: factor = 0.75; break;
                case > 150 and <= 200: factor = 0.71; break;
                case > 200: factor = 0.68; break;
            }

            // Example: 60 characters gives 60 * 8.5 * 0.9 = 459 pixels.
            return message.Length * DefaultCharToPixelFactor * factor;
        }


        public StickyNoteViewModel(
            [NotNull] IStickyNote item,
            [NotNull] IStickyNoteDialogProvider dialogProvider,
            [NotNull] ImageViewerAddOn imageViewerAddon,
            [NotNull] IStickyNotesImportanceLevelProvider importanceLevelProvider,
            IPlatformProvider platformProvider)
        {
            _dialogProvider = dialogProvider;
            Item = item;
            _imageViewerAddOn = imageViewerAddon;
            _importanceLevelProvider = importanceLevelProvider;
            _platformProvider = platformProvider;
            // The initial width class is set here, but whether the message fits is only known
            // after RefreshLayout runs.
            _isWideView = WidthToPixels(_imageViewerAddOn.Size.Width) > WideViewWidthPixels;
        }

        public void SetItem([NotNull] IStickyNote item)
        {
            Item = item;
            OnPropertyChanged(nameof(Item));
            OnPropertyChanged(nameof(Tooltip));
            OnPropertyChanged(nameof(ImportanceLevel));
            // A changed message can change whether it fits, so the layout is recomputed.
            RefreshLayout();
        }

        private void OnEdit(object obj)
        {
            _dialogProvider.ShowEditDialog(Item);
        }

        private void OnExpandShrink(object obj)
        {
            IsMaximized = !IsMaximized;
            OnPropertyChanged(nameof(IsMaximized));
            OnPropertyChanged(nameof(ShowMessage));
            RefreshLayout();
        }

        public void RefreshLayout()
        {
            int size = WidthToPixels(_imageViewerAddOn.Size.Width);
            _isWideView = size > WideViewWidthPixels;
            // The estimate must be strictly smaller than the panel width for the last-updated line
            // to show.
            _entireMessageFits = CharToPixel(Item.Message) < size;
            OnPropertyChanged(nameof(ShowMessage));
            OnPropertyChanged(nameof(ShowEditShrinkButtons));
            OnPropertyChanged(nameof(ShowLastUpdated));
            OnPropertyChanged(nameof(ImportanceButtonTooltip));
        }
    }
}
