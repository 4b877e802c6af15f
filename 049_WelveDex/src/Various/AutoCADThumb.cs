/*
 * Passes the file path straight to AcadThumbnailReader.GetThumbnail and returns its image
 * unchanged.
 */
using System.Drawing;
using WelveDex.Interfaces;

namespace WelveDex.Various {
    class AutoCADThumb : IThumbnailExtractor {
        public Image ExtractThumbnail(string autocadfile) {
            return AcadThumbnailReader.GetThumbnail(autocadfile);
        }
    }
}
