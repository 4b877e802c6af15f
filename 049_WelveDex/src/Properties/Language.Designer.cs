namespace WelveDex.Properties {
    /// <summary>
    ///   The strongly-typed resource class over Language.resx: the texts the code reads by name.
    /// </summary>
    internal class Language {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("WelveDex.Properties.Language", typeof(Language).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string PdfService_ExportPdfDlg_Pick_first_point___ => ResourceManager.GetString("PdfService_ExportPdfDlg_Pick_first_point___", Culture);
        internal static string PdfService_ExportPdfDlg_Pick_second_point___ => ResourceManager.GetString("PdfService_ExportPdfDlg_Pick_second_point___", Culture);
        internal static string PdfService_ExportPdfDlg_Unable_to_find_the_CTB_files_folder___0_ => ResourceManager.GetString("PdfService_ExportPdfDlg_Unable_to_find_the_CTB_files_folder___0_", Culture);
        internal static string PdfService_ExportPdf_Unable_to_load_PDF_export_module__TD_PdfExport => ResourceManager.GetString("PdfService_ExportPdf_Unable_to_load_PDF_export_module__TD_PdfExport", Culture);
        internal static string PdfService_ProcessPdfError_Description___0_ => ResourceManager.GetString("PdfService_ProcessPdfError_Description___0_", Culture);
        internal static string PdfService_ProcessPdfError_Error_number___0_ => ResourceManager.GetString("PdfService_ProcessPdfError_Error_number___0_", Culture);
        internal static string PdfService_ProcessPdfError_Please_enable_Zoom_to_extents_check_box_or_define_page_parameters_for_layout_in_page_setup_dialog_ => ResourceManager.GetString("PdfService_ProcessPdfError_Please_enable_Zoom_to_extents_check_box_or_define_page_parameters_for_layout_in_page_setup_dialog_", Culture);
    }
}
