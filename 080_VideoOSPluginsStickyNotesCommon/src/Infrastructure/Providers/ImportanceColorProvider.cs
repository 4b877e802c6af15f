/*
 * Maps a note's importance color value to a shared WPF brush. The seven brushes are built once in
 * the static constructor from hex strings and frozen, so GetByImportance hands out the same
 * instances on every call without allocating. Values with no case of their own get the general
 * brush.
 */
using System.Windows.Media;
using VideoOS.Plugins.StickyNotes.Common.Domain;

namespace VideoOS.Plugins.StickyNotes.Common.Infrastructure.Providers
{
    /// <summary>
    /// A class to handle all the color creation from a given name
    /// </summary>
    public sealed class ImportanceColorProvider
    {
        private static readonly SolidColorBrush _warningColor;
        private static readonly SolidColorBrush _generalColor;
        private static readonly SolidColorBrush _auxiliar1Color;
        private static readonly SolidColorBrush _auxiliar2Color;
        private static readonly SolidColorBrush _auxiliar3Color;
        private static readonly SolidColorBrush _auxiliar4Color;
        private static readonly SolidColorBrush _auxiliar5Color;

        /// <summary>
        /// Runs once, before the first use of the class. Freezing makes each brush read-only and
        /// usable from any thread, which matters because every caller shares these instances and
        /// none may change them.
        /// </summary>
        static ImportanceColorProvider()
        {
            var converter = new BrushConverter();

            // ConvertFrom returns object, so each result is cast; a six-digit "#RRGGBB" string
            // yields a fully opaque SolidColorBrush.
            _generalColor = (SolidColorBrush)converter.ConvertFrom("#FFFFFF");
            _warningColor = (SolidColorBrush)converter.ConvertFrom("#F3EA0A");
            _auxiliar1Color = (SolidColorBrush)converter.ConvertFrom("#FF955C");
            _auxiliar2Color = (SolidColorBrush)converter.ConvertFrom("#F96767");
            _auxiliar3Color = (SolidColorBrush)converter.ConvertFrom("#ED74DA");
            _auxiliar4Color = (SolidColorBrush)converter.ConvertFrom("#96DFFF");
            _auxiliar5Color = (SolidColorBrush)converter.ConvertFrom("#B8DA58");
            _generalColor.Freeze();
            _warningColor.Freeze();
            _auxiliar1Color.Freeze();
            _auxiliar2Color.Freeze();
            _auxiliar3Color.Freeze();
            _auxiliar4Color.Freeze();
            _auxiliar5Color.Freeze();
        }

        /// <summary>
        /// Provides the color used for the given Importance level
        /// </summary>
        /// <param name="importance">importance of the sticky note.</param>
        /// <returns>returns corresponding color.</returns>
        public static SolidColorBrush GetByImportance(ImportanceLevel.ImportanceColor importance)
        {
            switch (importance)
            {
                case ImportanceLevel.ImportanceColor.Warning:
                    return _warningColor;
                case ImportanceLevel.ImportanceColor.Auxiliar1:
                    return _auxiliar1Color;
                case ImportanceLevel.ImportanceColor.Auxiliar2:
                    return _auxiliar2Color;
                case ImportanceLevel.ImportanceColor.Auxiliar3:
                    return _auxiliar3Color;
                case ImportanceLevel.ImportanceColor.Auxiliar4:
                    return _auxiliar4Color;
                case ImportanceLevel.ImportanceColor.Auxiliar5:
                    return _auxiliar5Color;
                // General shares the default branch, so an undefined value such as
                // (ImportanceLevel.ImportanceColor)7 returns the general brush rather than null.
                case ImportanceLevel.ImportanceColor.General:
                default:
                    return _generalColor;
            }
        }
    }
}
