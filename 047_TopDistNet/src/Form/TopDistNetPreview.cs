using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace TopDistNet.Form
{
    /// <summary>
    /// Shows the preview image whose path the script's TopDistOnPreviewClick handler gives back
    /// for a row (the same file the picture column loads with Image.FromFile).
    /// </summary>
    public class TopDistNetPreview : XtraForm
    {
        public TopDistNetPreview(string path)
        {
            Size = new Size(400, 400);
            StartPosition = FormStartPosition.CenterScreen;
            var picture = new PictureEdit { Dock = DockStyle.Fill };
            picture.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            picture.Image = Image.FromFile(path);
            Controls.Add(picture);
        }
    }
}
