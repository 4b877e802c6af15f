using System;

namespace WelveDex.Services
{
    /// <summary>Raised by PdfService when a PDF has been published.</summary>
    public delegate void PublishPdfEventHandler(object sender, EventArgs e);
}
