/*
 * Describes one importance level a note can carry: a fixed id, a display name, a color slot and an
 * enabled flag. The two built-in levels, General and Warning, have fixed ids and an empty stored
 * name, so Name falls back to localized text until a real name is set. GetDefaultImportanceLevels
 * builds fresh copies of both, which StickyNotesConfiguration uses when nothing is stored.
 */
using VideoOS.Plugins.StickyNotes.Common.Providers;
using VideoOS.Plugins.StickyNotes.Common.Resources;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace VideoOS.Plugins.StickyNotes.Common.Configuration
{
    [Serializable]
    public class ImportanceLevel
    {
        public static readonly Guid GeneralImportanceId = new Guid("26df1655-15a8-4a53-a8bc-33ca28b5c099");
        public static readonly Guid WarningImportanceId = new Guid("020f90f9-2963-4eba-8048-bead4bb659ea");
        private string _name;

        /// <summary>
        /// Each read builds a new instance, so changing the returned object never alters the
        /// default.
        /// </summary>
        public static ImportanceLevel DefaultGeneralImportanceLevel
        {
            get { return new ImportanceLevel(GeneralImportanceId, string.Empty, ImportanceColor.General, true); }
        }

        public static ImportanceLevel DefaultWarningImportanceLevel
        {
            get { return new ImportanceLevel(WarningImportanceId, string.Empty, ImportanceColor.Warning, true); }
        }

        public Guid Id { get; }

        public string Name
        {
            get
            {
                // Only a null or empty stored name falls back to the localized text; any other
                // name set on a built-in level is returned as is.
                if (Id == GeneralImportanceId && string.IsNullOrEmpty(_name))
                {
                    return CommonStrings.ImportanceLevelGeneral;
                }

                if (Id == WarningImportanceId && string.IsNullOrEmpty(_name))
                {
                    return CommonStrings.ImportanceLevelWarning;
                }

                return _name;
            }
            set { _name = value; }
        }

        public ImportanceColor Color { get; set; }
        public bool IsEnabled { get; set; }

        public ImportanceLevel(Guid id, string name, ImportanceColor color, bool isEnabled)
        {
            Id = id;
            Name = name;
            Color = color;
            IsEnabled = isEnabled;
        }

        /// <summary>
        /// Serialization reads the public properties, so Name here is the getter's result and not
        /// the raw field.
        /// </summary>
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }

        public enum ImportanceColor
        {
            General,
            Warning,
            Auxiliar1,
            Auxiliar2,
            Auxiliar3,
            Auxiliar4,
            Auxiliar5
        }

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
