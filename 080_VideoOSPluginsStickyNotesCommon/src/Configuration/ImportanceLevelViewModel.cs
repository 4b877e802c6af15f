/*
 * Wraps an importance level for editing: setting IsEnabled, Name or Color marks HasChanged, and
 * setting IsEnabled also raises IsEnabledHasChanged afterwards.
 */
using System;

namespace VideoOS.Plugins.StickyNotes.Common.Configuration
{
    public sealed class ImportanceLevelViewModel : ImportanceLevel
    {
        public event EventHandler IsEnabledHasChanged;
        public bool HasChanged { get; private set; }

        /// <summary>
        /// Declared with new, so the flag and event only fire through this type; setting it through
        /// an ImportanceLevel reference bypasses both.
        /// </summary>
        public new bool IsEnabled
        {
            get { return base.IsEnabled; }
            set
            {
                HasChanged = true;
                base.IsEnabled = value;
                IsEnabledHasChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public new string Name
        {
            get { return base.Name; }
            set
            {
                HasChanged = true;
                base.Name = value;
            }
        }

        public new ImportanceColor Color
        {
            get { return base.Color; }
            set
            {
                HasChanged = true;
                base.Color = value;
            }
        }

        public bool IsLastRow { get; set; }
        /// <summary>
        /// False only for the General level, matching StickyNotesConfiguration forcing that level
        /// enabled on load.
        /// </summary>
        public bool IsEnabledModifiable { get { return Id != GeneralImportanceId; } }

        public ImportanceLevelViewModel(Guid id, string name, ImportanceColor color, bool isEnabled)
            : base(id, name, color, isEnabled)
        {
        }
    }
}
