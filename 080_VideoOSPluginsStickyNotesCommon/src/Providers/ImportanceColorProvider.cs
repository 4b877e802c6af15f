/*
 * Maps each importance color slot to one shared WPF brush. The static constructor builds all seven
 * brushes once from hex strings and freezes them, and GetByImportance returns the matching one,
 * falling back to the General brush. ImportanceColorConverter calls it from bindings.
 */
using VideoOS.Plugins.StickyNotes.Common.Configuration;
using System.Windows.Media;

namespace VideoOS.Plugins.StickyNotes.Common.Providers
{
    public sealed class ImportanceColorProvider
    {
        /// <summary>
        /// Frozen below, so changing a returned brush throws instead of altering it for every
        /// caller.
        /// </summary>
        private static readonly SolidColorBrush _warningColor;
        private static readonly SolidColorBrush _generalColor;
        private static readonly SolidColorBrush _auxiliar1Color;
        private static readonly SolidColorBrush _auxiliar2Color;
        private static readonly SolidColorBrush _auxiliar3Color;
        private static readonly SolidColorBrush _auxiliar4Color;
        private static readonly SolidColorBrush _auxiliar5Color;

        static ImportanceColorProvider()
        {
            // BrushConverter parses #RRGGBB strings into SolidColorBrush; with no alpha part each
            // brush is fully opaque.
            var brushConverter = new BrushConverter();
            _generalColor = (SolidColorBrush)brushConverter.ConvertFrom("#FFFFFF");
            _warningColor = (SolidColorBrush)brushConverter.ConvertFrom("#F3EA0A");
            _auxiliar1Color = (SolidColorBrush)brushConverter.ConvertFrom("#FF955C");
            _auxiliar2Color = (SolidColorBrush)brushConverter.ConvertFrom("#F96767");
            _auxiliar3Color = (SolidColorBrush)brushConverter.ConvertFrom("#ED74DA");
            _auxiliar4Color = (SolidColorBrush)brushConverter.ConvertFrom("#96DFFF");
            _auxiliar5Color = (SolidColorBrush)brushConverter.ConvertFrom("#B8DA58");
            // Freezing makes each brush read-only and usable from any thread, which a static brush
            // shared across UI elements needs.
            _generalColor.Freeze();
            _warningColor.Freeze();
            _auxiliar1Color.Freeze();
            _auxiliar2Color.Freeze();
            _auxiliar3Color.Freeze();
            _auxiliar4Color.Freeze();
            _auxiliar5Color.Freeze();
        }

        public static SolidColorBrush GetByImportance(ImportanceLevel.ImportanceColor importance)
        {
            switch (importance)
            {
                case ImportanceLevel.ImportanceColor.General:
                    return _generalColor;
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
                // Catches values outside the seven named members, for example an integer 9 cast to
                // the enum, and shows them as General.
                default:
                    return _generalColor;
            }
        }
    }
}
