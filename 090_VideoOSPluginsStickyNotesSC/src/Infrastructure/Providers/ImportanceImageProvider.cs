/*
 * Maps an importance color to one of seven icon images bundled as resources in this assembly. The
 * static constructor builds a pack URI to the Presentation/Resources/Images folder from the
 * executing assembly's name. It creates each BitmapImage once, so every caller of GetByImportance
 * receives the same shared image instances.
 */
using System.Reflection;
using System.Windows.Media.Imaging;
using VideoOS.Plugins.StickyNotes.Common.Domain;

namespace VideoOS.Plugins.StickyNotes.SC.Infrastructure.Providers
{
    internal sealed class ImportanceImageProvider
    {
        static ImportanceImageProvider()
        {
            var currentAssembly = Assembly.GetExecutingAssembly().GetName().Name;
            // The pack URI names the assembly read at run time, so the images resolve from this
            // plugin's assembly rather than from the host application.
            string pathResources = $"pack://application:,,,/{currentAssembly};component/Presentation/Resources/Images/";
            _generalImage = new BitmapImage(new System.Uri(pathResources + "note-importance-general-icon.png"));
            _warningImage = new BitmapImage(new System.Uri(pathResources + "note-importance-warning-icon.png"));
            _auxiliar1Image = new BitmapImage(new System.Uri(pathResources + "note-importance-auxiliar1-icon.png"));
            _auxiliar2Image = new BitmapImage(new System.Uri(pathResources + "note-importance-auxiliar2-icon.png"));
            _auxiliar3Image = new BitmapImage(new System.Uri(pathResources + "note-importance-auxiliar3-icon.png"));
            _auxiliar4Image = new BitmapImage(new System.Uri(pathResources + "note-importance-auxiliar4-icon.png"));
            _auxiliar5Image = new BitmapImage(new System.Uri(pathResources + "note-importance-auxiliar5-icon.png"));
        }

        /// <summary>
        /// These readonly fields are already assigned on first use, because the static constructor
        /// runs before any static member is accessed.
        /// </summary>
        private static readonly BitmapImage _warningImage;
        private static readonly BitmapImage _generalImage;
        private static readonly BitmapImage _auxiliar1Image;
        private static readonly BitmapImage _auxiliar2Image;
        private static readonly BitmapImage _auxiliar3Image;
        private static readonly BitmapImage _auxiliar4Image;
        private static readonly BitmapImage _auxiliar5Image;

        public static BitmapImage GetByImportance(ImportanceLevel.ImportanceColor importanceColor)
        {
            switch (importanceColor)
            {
                case ImportanceLevel.ImportanceColor.Warning:
                    return _warningImage;
                case ImportanceLevel.ImportanceColor.Auxiliar1:
                    return _auxiliar1Image;
                case ImportanceLevel.ImportanceColor.Auxiliar2:
                    return _auxiliar2Image;
                case ImportanceLevel.ImportanceColor.Auxiliar3:
                    return _auxiliar3Image;
                case ImportanceLevel.ImportanceColor.Auxiliar4:
                    return _auxiliar4Image;
                case ImportanceLevel.ImportanceColor.Auxiliar5:
                    return _auxiliar5Image;
                // Warning and Auxiliar1 through Auxiliar5 each have their own image; the general
                // image covers General and any other enum value.
                default:
                    return _generalImage;
            }
        }
    }
}
