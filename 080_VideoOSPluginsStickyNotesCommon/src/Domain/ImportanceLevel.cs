using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using VideoOS.Plugins.StickyNotes.Common.Resources;

namespace VideoOS.Plugins.StickyNotes.Common.Domain
{
    /// <summary>
    /// Class to handle the level of importance of the notes.
    /// </summary>
    [Serializable]
    public class ImportanceLevel
    {
        /// <summary>
        /// These fixed Guids identify the built-in levels in stored configuration. Changing them
        /// orphans saved data.
        /// </summary>
        public static readonly Guid GeneralImportanceId = Guid.Parse("26df1655-15a8-4a53-a8bc-33ca28b5c099");
        public static readonly Guid WarningImportanceId = Guid.Parse("020f90f9-2963-4eba-8048-bead4bb659ea");

        /// <summary>
        /// generic structure of the default level for importance.
        /// </summary>
        public static ImportanceLevel DefaultGeneralImportanceLevel =>
            new ImportanceLevel(
                GeneralImportanceId,
                string.Empty,
                ImportanceColor.General,
                true);

        /// <summary>
        /// generic structure of the default level for warning.
        /// </summary>
        public static ImportanceLevel DefaultWarningImportanceLevel =>
            new ImportanceLevel(
                WarningImportanceId,
                string.Empty,
                ImportanceColor.Warning,
                true);

        private string _name;

        /// <summary>
        /// Gets the unique identifier.
        /// </summary>
        public Guid Id { get; }

        /// <summary>
        /// Gets or sets the name. Return the localized name for default levels.
        /// </summary>
        public string Name
        {
            get
            {
                // A default level with no stored name shows the localized text. A custom name
                // overrides it.
                if (Id == GeneralImportanceId && string.IsNullOrEmpty(_name))
                    return CommonStrings.ImportanceLevelGeneral;

                if (Id == WarningImportanceId && string.IsNullOrEmpty(_name))
                    return CommonStrings.ImportanceLevelWarning;

                return _name;
            }
            // The raw value is stored as given, so a null name is kept as null.
            set => _name = value;
        }

        /// <summary>
        /// Gets or sets the color.
        /// </summary>
        public ImportanceColor Color { get; set; }

        /// <summary>
        /// Gets or sets if the task is enabled.
        /// </summary>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Creates a new instance of <see cref="ImportanceLevel"/>.
        /// </summary>
        /// <param name="id">ID of the category.</param>
        /// <param name="name">Name of the category.</param>
        /// <param name="color">RGB value for the category.</param>
        /// <param name="isEnabled">Indicates if the category should be available in the client.</param>
        public ImportanceLevel(Guid id, string name, ImportanceColor color, bool isEnabled)
        {
            Id = id;
            Name = name;
            Color = color;
            IsEnabled = isEnabled;
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            // Newtonsoft serializes through the Name getter, so a default level with no name is
            // written with its localized name.
            return JsonConvert.SerializeObject(this);
        }

        /// <summary>
        /// Levels of importance for each note
        /// </summary>
        public enum ImportanceColor
        {
            /// <summary>
            /// These numbers are stored in the configuration JSON. Renumbering them changes the
            /// color of saved levels.
            /// </summary>
            General = 0,
            Warning = 1,
            Auxiliar1 = 2,
            Auxiliar2 = 3,
            Auxiliar3 = 4,
            Auxiliar4 = 5,
            Auxiliar5 = 6
        }

        /// <summary>
        /// Get the list of default level
        /// </summary>
        public static List<ImportanceLevel> GetDefaultImportanceLevels()
        {
            return new List<ImportanceLevel>
            {
                DefaultGeneralImportanceLevel,
                DefaultWarningImportanceLevel
            };
        }
    }
}
