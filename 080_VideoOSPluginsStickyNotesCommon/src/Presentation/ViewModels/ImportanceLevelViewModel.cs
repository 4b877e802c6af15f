using System;
using VideoOS.Plugins.StickyNotes.Common.Domain;

namespace VideoOS.Plugins.StickyNotes.Common.Presentation.ViewModels
{
    /// <summary>
    /// Viewmodel for importance levels.
    /// </summary>
    public sealed class ImportanceLevelViewModel : ImportanceLevel
    {
        /// <summary>
        /// Event to handle if the level is enabled or disabled.
        /// </summary>
        public event EventHandler IsEnabledHasChanged;

        /// <summary>
        /// Indicates if the item has any changed property.
        /// </summary>
        public bool HasChanged { get; private set; }

        /// <summary>
        /// Gets or sets if the Level is enabled for usage.
        /// </summary>
        public new bool IsEnabled
        {
            // Reads and writes go through the base property, so the base class and this view model
            // always see the same value.
            get => base.IsEnabled;
            set
            {
                // Any assignment marks the item as changed, even when the new value equals the old
                // one.
                HasChanged = true;
                base.IsEnabled = value;
                // The event is raised after the base value is stored, so handlers read the new
                // state.
                this.IsEnabledHasChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        
        /// <summary>
        /// Gets or sets the name given to the level.
        /// </summary>
        public new string Name
        {
            get => base.Name;
            set
            {
                // Setting an empty name on a default level makes the base getter return the
                // localized default name again.
                HasChanged = true;
                base.Name = value;
            }
        }

        /// <summary>
        /// Color related to the level.
        /// </summary>
        public new ImportanceColor Color
        {
            get => base.Color;
            set
            {
                // The color is only marked as changed here. A brush is picked from it later by
                // ImportanceColorProvider.
                HasChanged = true;
                base.Color = value;
            }
        }

        /// <summary>
        /// Indicates if the item is the last row in the collection.
        /// </summary>
        public bool IsLastRow { get; set; }

        /// <summary>
        /// Indicates if the usage state or enabled property can be changed from the UI level.
        /// </summary>
        public bool IsEnabledModifiable => Id != ImportanceLevel.GeneralImportanceId;

        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="id"><see cref="Guid"/> for the level.</param>
        /// <param name="name">Name given to the level.</param>
        /// <param name="color">Color to identify the level.</param>
        /// <param name="isEnabled">Indicates if the level is enabled or disabled.</param>
        public ImportanceLevelViewModel(
            Guid id,
            string name,
            ImportanceColor color,
            bool isEnabled)
            : base(id, name, color, isEnabled)
        {
        }
    }
}
