namespace WelveDex.Properties {
    /// <summary>
    ///   The strongly-typed resource class over Resources.resx: the texts the code reads by name.
    /// </summary>
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("WelveDex.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string AttributesGridControl_ReadAttribTxt_File_attrib_txt_does_not_exist => ResourceManager.GetString("AttributesGridControl_ReadAttribTxt_File_attrib_txt_does_not_exist", Culture);
        internal static string CustomPropertiesControl_InitializePropertyGrid_Unable_to_assign_a_null_value_to___0___Please_set_a_valid_value_ => ResourceManager.GetString("CustomPropertiesControl_InitializePropertyGrid_Unable_to_assign_a_null_value_to___0___Please_set_a_valid_value_", Culture);
        internal static string DebugHelper_ValidateResult_Error__0___file___1___line___2___method___3__ => ResourceManager.GetString("DebugHelper_ValidateResult_Error__0___file___1___line___2___method___3__", Culture);
        internal static string DwfService_ExportDwf_Unable_to_load_DWF_export_module__TD_Dwf7Export => ResourceManager.GetString("DwfService_ExportDwf_Unable_to_load_DWF_export_module__TD_Dwf7Export", Culture);
        internal static string DwfService_ImportDwf_DWF_import_error => ResourceManager.GetString("DwfService_ImportDwf_DWF_import_error", Culture);
        internal static string DwfService_ImportDwf_bad_database => ResourceManager.GetString("DwfService_ImportDwf_bad_database", Culture);
        internal static string DwfService_ImportDwf_bad_file => ResourceManager.GetString("DwfService_ImportDwf_bad_file", Culture);
        internal static string DwfService_ImportDwf_bad_password => ResourceManager.GetString("DwfService_ImportDwf_bad_password", Culture);
        internal static string DwfService_ImportDwf_encrypted_file => ResourceManager.GetString("DwfService_ImportDwf_encrypted_file", Culture);
        internal static string DwfService_ImportDwf_other_failure => ResourceManager.GetString("DwfService_ImportDwf_other_failure", Culture);
        internal static string DwfService_ImportDwf_unknown_failure => ResourceManager.GetString("DwfService_ImportDwf_unknown_failure", Culture);
        internal static string DwfService_SelectDwfFile_Export_to_DWF => ResourceManager.GetString("DwfService_SelectDwfFile_Export_to_DWF", Culture);
        internal static string ExceptionsHelper_ParseExceptionChain_QUALENIX_Exception__0___Description___1_ => ResourceManager.GetString("ExceptionsHelper_ParseExceptionChain_QUALENIX_Exception__0___Description___1_", Culture);
        internal static string LuaService_CreateSelsetFakeClass_First_parameter_is_wrong__Expected_Lua_table_ => ResourceManager.GetString("LuaService_CreateSelsetFakeClass_First_parameter_is_wrong__Expected_Lua_table_", Culture);
        internal static string LuaService_ExecuteNativeCommand_Undefined_command___0_ => ResourceManager.GetString("LuaService_ExecuteNativeCommand_Undefined_command___0_", Culture);
        internal static string LuaService_Plot_Unable_to_print__reason___0_ => ResourceManager.GetString("LuaService_Plot_Unable_to_print__reason___0_", Culture);
        internal static string LuaService_RegisterLuaCadFunctions_First_parameter_is_wrong__Expected_string_ => ResourceManager.GetString("LuaService_RegisterLuaCadFunctions_First_parameter_is_wrong__Expected_string_", Culture);
        internal static string LuaService_RegisterLuaCadFunctions_First_parameter_is_wrong__Expected_table_ => ResourceManager.GetString("LuaService_RegisterLuaCadFunctions_First_parameter_is_wrong__Expected_table_", Culture);
        internal static string LuaService_RegisterLuaCadFunctions_Paper_space_not_yet_supported => ResourceManager.GetString("LuaService_RegisterLuaCadFunctions_Paper_space_not_yet_supported", Culture);
        internal static string LuaService_RegisterLuaCadFunctions_Pick_point___ => ResourceManager.GetString("LuaService_RegisterLuaCadFunctions_Pick_point___", Culture);
        internal static string LuaService_RegisterLuaCadFunctions_Plugin_di_stampa_non_caricato => ResourceManager.GetString("LuaService_RegisterLuaCadFunctions_Plugin_di_stampa_non_caricato", Culture);
        internal static string LuaService_RegisterLuaCadFunctions_Second_parameter_is_wrong__Expected_function_ => ResourceManager.GetString("LuaService_RegisterLuaCadFunctions_Second_parameter_is_wrong__Expected_function_", Culture);
        internal static string LuaService_RegisterLuaCadFunctions_Second_parameter_is_wrong__Expected_number_ => ResourceManager.GetString("LuaService_RegisterLuaCadFunctions_Second_parameter_is_wrong__Expected_number_", Culture);
        internal static string LuaService_RegisterLuaCadFunctions_Second_parameter_is_wrong__Expected_string_ => ResourceManager.GetString("LuaService_RegisterLuaCadFunctions_Second_parameter_is_wrong__Expected_string_", Culture);
        internal static string LuaService_RegisterLuaCadFunctions_Select_entity_ => ResourceManager.GetString("LuaService_RegisterLuaCadFunctions_Select_entity_", Culture);
        internal static string LuaService_RegisterLuaCadFunctions_The_DWG_database_is_null => ResourceManager.GetString("LuaService_RegisterLuaCadFunctions_The_DWG_database_is_null", Culture);
        internal static string LuaService_RegisterLuaCadFunctions_The_command_name_is_not_defined => ResourceManager.GetString("LuaService_RegisterLuaCadFunctions_The_command_name_is_not_defined", Culture);
        internal static string LuaService_RegisterStdCommandsTranslations_Activate => ResourceManager.GetString("LuaService_RegisterStdCommandsTranslations_Activate", Culture);
        internal static string LuaService_RegisterStdCommandsTranslations_Activate_Father => ResourceManager.GetString("LuaService_RegisterStdCommandsTranslations_Activate_Father", Culture);
        internal static string LuaService_RegisterStdCommandsTranslations_Activate_the_parent_of_the_current_part => ResourceManager.GetString("LuaService_RegisterStdCommandsTranslations_Activate_the_parent_of_the_current_part", Culture);
        internal static string LuaService_RegisterStdCommandsTranslations_Activate_the_part => ResourceManager.GetString("LuaService_RegisterStdCommandsTranslations_Activate_the_part", Culture);
        internal static string LuaService_RegisterStdCommandsTranslations_Alphabetical_Order => ResourceManager.GetString("LuaService_RegisterStdCommandsTranslations_Alphabetical_Order", Culture);
        internal static string LuaService_RegisterStdCommandsTranslations_Find___ => ResourceManager.GetString("LuaService_RegisterStdCommandsTranslations_Find___", Culture);
        internal static string LuaService_RegisterStdCommandsTranslations_Find_parts_dialog => ResourceManager.GetString("LuaService_RegisterStdCommandsTranslations_Find_parts_dialog", Culture);
        internal static string LuaService_RegisterStdCommandsTranslations_Frame_update_completed__r_n => ResourceManager.GetString("LuaService_RegisterStdCommandsTranslations_Frame_update_completed__r_n", Culture);
        internal static string LuaService_RegisterStdCommandsTranslations_Hide => ResourceManager.GetString("LuaService_RegisterStdCommandsTranslations_Hide", Culture);
        internal static string LuaService_RegisterStdCommandsTranslations_Hide_all_parts_but_the_selected => ResourceManager.GetString("LuaService_RegisterStdCommandsTranslations_Hide_all_parts_but_the_selected", Culture);
        internal static string LuaService_RegisterStdCommandsTranslations_Hide_all_parts_but_the_selected_and_its_children => ResourceManager.GetString("LuaService_RegisterStdCommandsTranslations_Hide_all_parts_but_the_selected_and_its_children", Culture);
        internal static string LuaService_RegisterStdCommandsTranslations_Hide_selected_part => ResourceManager.GetString("LuaService_RegisterStdCommandsTranslations_Hide_selected_part", Culture);
        internal static string LuaService_RegisterStdCommandsTranslations_Isolate => ResourceManager.GetString("LuaService_RegisterStdCommandsTranslations_Isolate", Culture);
        internal static string LuaService_RegisterStdCommandsTranslations_Isolate_Part_and_Children => ResourceManager.GetString("LuaService_RegisterStdCommandsTranslations_Isolate_Part_and_Children", Culture);
        internal static string LuaService_RegisterStdCommandsTranslations_No_opened_document_ => ResourceManager.GetString("LuaService_RegisterStdCommandsTranslations_No_opened_document_", Culture);
        internal static string LuaService_RegisterStdCommandsTranslations_No_selected_part_ => ResourceManager.GetString("LuaService_RegisterStdCommandsTranslations_No_selected_part_", Culture);
        internal static string LuaService_RegisterStdCommandsTranslations_Other => ResourceManager.GetString("LuaService_RegisterStdCommandsTranslations_Other", Culture);
        internal static string LuaService_RegisterStdCommandsTranslations_Part_Zoom => ResourceManager.GetString("LuaService_RegisterStdCommandsTranslations_Part_Zoom", Culture);
        internal static string LuaService_RegisterStdCommandsTranslations_Remove_spotlight_from_TOP_drawings => ResourceManager.GetString("LuaService_RegisterStdCommandsTranslations_Remove_spotlight_from_TOP_drawings", Culture);
        internal static string LuaService_RegisterStdCommandsTranslations_Reverse_all => ResourceManager.GetString("LuaService_RegisterStdCommandsTranslations_Reverse_all", Culture);
        internal static string LuaService_RegisterStdCommandsTranslations_Reverse_all_parts => ResourceManager.GetString("LuaService_RegisterStdCommandsTranslations_Reverse_all_parts", Culture);
        internal static string LuaService_RegisterStdCommandsTranslations_Show => ResourceManager.GetString("LuaService_RegisterStdCommandsTranslations_Show", Culture);
        internal static string LuaService_RegisterStdCommandsTranslations_Show_All => ResourceManager.GetString("LuaService_RegisterStdCommandsTranslations_Show_All", Culture);
        internal static string LuaService_RegisterStdCommandsTranslations_Show_all_parts => ResourceManager.GetString("LuaService_RegisterStdCommandsTranslations_Show_all_parts", Culture);
        internal static string LuaService_RegisterStdCommandsTranslations_Show_selected_part => ResourceManager.GetString("LuaService_RegisterStdCommandsTranslations_Show_selected_part", Culture);
        internal static string LuaService_RegisterStdCommandsTranslations_Show_the_parts_tree_in_alphabetical_order => ResourceManager.GetString("LuaService_RegisterStdCommandsTranslations_Show_the_parts_tree_in_alphabetical_order", Culture);
        internal static string LuaService_RegisterStdCommandsTranslations_TOPBOM_ini_not_found => ResourceManager.GetString("LuaService_RegisterStdCommandsTranslations_TOPBOM_ini_not_found", Culture);
        internal static string LuaService_RegisterStdCommandsTranslations_TopEnv_not_set => ResourceManager.GetString("LuaService_RegisterStdCommandsTranslations_TopEnv_not_set", Culture);
        internal static string LuaService_RegisterStdCommandsTranslations_Update_BOM_attributs_using_data_from_part__Top_ => ResourceManager.GetString("LuaService_RegisterStdCommandsTranslations_Update_BOM_attributs_using_data_from_part__Top_", Culture);
        internal static string LuaService_RegisterStdCommandsTranslations_View => ResourceManager.GetString("LuaService_RegisterStdCommandsTranslations_View", Culture);
        internal static string LuaService_RegisterStdCommandsTranslations_You_must_select_only_1_part_ => ResourceManager.GetString("LuaService_RegisterStdCommandsTranslations_You_must_select_only_1_part_", Culture);
        internal static string LuaService_RegisterStdCommandsTranslations_Zoom_to_the_selected_part => ResourceManager.GetString("LuaService_RegisterStdCommandsTranslations_Zoom_to_the_selected_part", Culture);
        internal static string LuaService_RegisterViewerOnlyFunction_Pick_first_point___ => ResourceManager.GetString("LuaService_RegisterViewerOnlyFunction_Pick_first_point___", Culture);
        internal static string LuaService_RegisterViewerOnlyFunction_Pick_second_point___ => ResourceManager.GetString("LuaService_RegisterViewerOnlyFunction_Pick_second_point___", Culture);
        internal static string MainViewerForm_ActivatePlugins_Loading_plugin___0_ => ResourceManager.GetString("MainViewerForm_ActivatePlugins_Loading_plugin___0_", Culture);
        internal static string MainViewerForm_BuildAttributesGridControl_Top_Environment_does_not_exist => ResourceManager.GetString("MainViewerForm_BuildAttributesGridControl_Top_Environment_does_not_exist", Culture);
        internal static string MainViewerForm_BuildAttributesGridControl_Top_Environment_does_not_exist__ => ResourceManager.GetString("MainViewerForm_BuildAttributesGridControl_Top_Environment_does_not_exist__", Culture);
        internal static string MainViewerForm_LoadPlugins_Loading_plugins_in___0_ => ResourceManager.GetString("MainViewerForm_LoadPlugins_Loading_plugins_in___0_", Culture);
        internal static string MainViewerForm_MainViewerForm_FormClosing_ => ResourceManager.GetString("MainViewerForm_MainViewerForm_FormClosing_", Culture);
        internal static string MainViewerForm_MainViewerForm_Load_Viewer_ready_ => ResourceManager.GetString("MainViewerForm_MainViewerForm_Load_Viewer_ready_", Culture);
        internal static string PrintService_PreparePlotstyles_File__0__doesn_t_exist_ => ResourceManager.GetString("PrintService_PreparePlotstyles_File__0__doesn_t_exist_", Culture);
        internal static string PrintService_PreparePlotstyles_PsFile_is_null => ResourceManager.GetString("PrintService_PreparePlotstyles_PsFile_is_null", Culture);
        internal static string PrintService_UpdatePrintDocumentFromLayout_Invalid_Printer => ResourceManager.GetString("PrintService_UpdatePrintDocumentFromLayout_Invalid_Printer", Culture);
        internal static string PrintService_UpdatePrintDocumentFromLayout_Invalid_PrinterSettings => ResourceManager.GetString("PrintService_UpdatePrintDocumentFromLayout_Invalid_PrinterSettings", Culture);
        internal static string PrintService_UpdatePrintDocumentFromLayout_Invalid_printer_ => ResourceManager.GetString("PrintService_UpdatePrintDocumentFromLayout_Invalid_printer_", Culture);
        internal static string PrinterSettings_Non_Validi_La_Stampa_Verrà_Annullata => ResourceManager.GetString("PrinterSettings_Non_Validi_La_Stampa_Verrà_Annullata", Culture);
        internal static string PrintService_UpdatePrintDocumentFromLayout_Invalid_printer_settings => ResourceManager.GetString("PrintService_UpdatePrintDocumentFromLayout_Invalid_printer_settings", Culture);
        internal static string PrintService_UpdatePrintDocumentFromLayout_It_will_be_used => ResourceManager.GetString("PrintService_UpdatePrintDocumentFromLayout_It_will_be_used", Culture);
        internal static string PrintService_UpdatePrintDocumentFromLayout_PaperSize_retrieved_from_printer => ResourceManager.GetString("PrintService_UpdatePrintDocumentFromLayout_PaperSize_retrieved_from_printer", Culture);
        internal static global::System.Drawing.Bitmap SplashScreen => (global::System.Drawing.Bitmap)ResourceManager.GetObject("SplashScreen", Culture);
        internal static string SpotlightService_OverrulesModesCbx_Fading => ResourceManager.GetString("SpotlightService_OverrulesModesCbx_Fading", Culture);
        internal static string SpotlightService_OverrulesModesCbx_Off => ResourceManager.GetString("SpotlightService_OverrulesModesCbx_Off", Culture);
        internal static string SpotlightService_OverrulesModesCbx_On => ResourceManager.GetString("SpotlightService_OverrulesModesCbx_On", Culture);
        internal static string TeighaService_FindFileInternal_File_not_found___0_ => ResourceManager.GetString("TeighaService_FindFileInternal_File_not_found___0_", Culture);
        internal static string TeighaService_findFile_Unable_to_resolve___0__ => ResourceManager.GetString("TeighaService_findFile_Unable_to_resolve___0__", Culture);
        internal static string ResourcesService_ExtractZipFile_Unrecognized_resource___0_ => ResourceManager.GetString("ResourcesService_ExtractZipFile_Unrecognized_resource___0_", Culture);
        internal static string CadService_SpotLightUpdate_Updating_spotlights => ResourceManager.GetString("CadService_SpotLightUpdate_Updating_spotlights", Culture);
        internal static string MainViewerForm_IsDrawingOpenMsg_No_opened_document_ => ResourceManager.GetString("MainViewerForm_IsDrawingOpenMsg_No_opened_document_", Culture);
    }
}
