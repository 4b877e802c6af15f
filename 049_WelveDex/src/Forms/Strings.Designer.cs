namespace WelveDex.Forms {
    /// <summary>
    ///   The strongly-typed resource class over Strings.resx: the texts the code reads by name.
    /// </summary>
    internal class Strings {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("WelveDex.Forms.Strings", typeof(Strings).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string LuaService_RegisterLuaCadFunctions_Paper_space_not_yet_supported => ResourceManager.GetString("LuaService_RegisterLuaCadFunctions_Paper_space_not_yet_supported", Culture);
        internal static string MainViewerForm_OpenDwgFile_File_not_opened_properly____0_ => ResourceManager.GetString("MainViewerForm_OpenDwgFile_File_not_opened_properly____0_", Culture);
        internal static string MainViewerForm_OpenDwgFile_File_opened_properly => ResourceManager.GetString("MainViewerForm_OpenDwgFile_File_opened_properly", Culture);
        internal static string MainViewerForm_OpenDwgFile_File_opened_with_issues___The_number_of_parts_in_the_dwg_doesn_t_match_and_hasn_t_been_restored_from_file_prt_ => ResourceManager.GetString("MainViewerForm_OpenDwgFile_File_opened_with_issues___The_number_of_parts_in_the_dwg_doesn_t_match_and_hasn_t_been_restored_from_file_prt_", Culture);
        internal static string MainViewerForm_OpenDwgFile_File_without_parts => ResourceManager.GetString("MainViewerForm_OpenDwgFile_File_without_parts", Culture);
        internal static string MainViewerForm_OpenDwgFile_Opening____ => ResourceManager.GetString("MainViewerForm_OpenDwgFile_Opening____", Culture);
        internal static string MainViewerForm_SetViewTarget_Variable_setting_error____0_ => ResourceManager.GetString("MainViewerForm_SetViewTarget_Variable_setting_error____0_", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_ => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Activation_Mode => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Activation_Mode", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Always_on_top => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Always_on_top", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Always_show_the_viewer_on_top_of_other_windows => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Always_show_the_viewer_on_top_of_other_windows", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Attribute_used_for_balloon_count__enumeration__table_and_BOM_ => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Attribute_used_for_balloon_count__enumeration__table_and_BOM_", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Ballooning => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Ballooning", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_CadConfig => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_CadConfig", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_CadConfig_Directory => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_CadConfig_Directory", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_CadConfig_Target => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_CadConfig_Target", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Category_Cursor => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Category_Cursor", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Choose_color_for_all_parts => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Choose_color_for_all_parts", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Choose_color_for_children_parts__according_to_overrules_spotlight_mode_ => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Choose_color_for_children_parts__according_to_overrules_spotlight_mode_", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Choose_the_engine_for_dwg_rendering__restart_required_ => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Choose_the_engine_for_dwg_rendering__restart_required_", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Controls_display_of_the_view_widget => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Controls_display_of_the_view_widget", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Drawing => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Drawing", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Enable_and_choose_fading_level_for_parts_spotlight__automatically_disable_spotlight_coloration_ => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Enable_and_choose_fading_level_for_parts_spotlight__automatically_disable_spotlight_coloration_", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Enable_and_choose_spotlight_mode => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Enable_and_choose_spotlight_mode", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Enable_spotlight_coloration_of_annotation_objects => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Enable_spotlight_coloration_of_annotation_objects", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Enable_transparency_on_parts_not_active_ => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Enable_transparency_on_parts_not_active_", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Entity_Snap => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Entity_Snap", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Entity_Snap_color => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Entity_Snap_color", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Entity_Snap_mode => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Entity_Snap_mode", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Entity_Snap_sensibility => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Entity_Snap_sensibility", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Entity_Snap_size => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Entity_Snap_size", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Execute_a_zoom_extents_on_open_ => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Execute_a_zoom_extents_on_open_", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Fading___Brightness => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Fading___Brightness", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_File_Prt => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_File_Prt", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Graphics => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Graphics", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Graphics_engine => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Graphics_engine", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Highlight_entities_under_the_mouse_and_shows_a_label_that_indicates_its_part_name => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Highlight_entities_under_the_mouse_and_shows_a_label_that_indicates_its_part_name", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Mask_used_to_define_the_custom_tooltip_format => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Mask_used_to_define_the_custom_tooltip_format", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Mouse_Wheel_Scaling_Factor => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Mouse_Wheel_Scaling_Factor", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Moves_the_view_to_origin_ => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Moves_the_view_to_origin_", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Need_restart => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Need_restart", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Number_of_decimals => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Number_of_decimals", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Number_of_decimals_showed_by_measure_commands => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Number_of_decimals_showed_by_measure_commands", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Opening => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Opening", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Partial_Load => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Partial_Load", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Path_Top_Environment => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Path_Top_Environment", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Plug_in_di_pubblicazione => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Plug_in_di_pubblicazione", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Range_of_value__0___1 => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Range_of_value__0___1", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Read_Part_From_Prt => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Read_Part_From_Prt", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Read_parts_structure_from_file__prt => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Read_parts_structure_from_file__prt", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Reference_Attribute => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Reference_Attribute", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Remove_all_invisible_entities_from_the_drawing__Invisible_entities_affect_the_print_ => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Remove_all_invisible_entities_from_the_drawing__Invisible_entities_affect_the_print_", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Remove_hidden_geometries => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Remove_hidden_geometries", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Remove_spotlights_on_open => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Remove_spotlights_on_open", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Remove_the_purple_blue_colors_used_in_Top_spotlights_ => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Remove_the_purple_blue_colors_used_in_Top_spotlights_", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Save_Part_To_Dwg => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Save_Part_To_Dwg", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Save_Part_To_Prt => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Save_Part_To_Prt", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Save_parts_structure_to_file_Dwg => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Save_parts_structure_to_file_Dwg", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Save_parts_structure_to_file__prt => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Save_parts_structure_to_file__prt", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Scaling_Factor_of_the_mouse_wheel_ => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Scaling_Factor_of_the_mouse_wheel_", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Sets_selection_area_for_snapping_to_entities__Aperture__ => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Sets_selection_area_for_snapping_to_entities__Aperture__", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Sets_the_color_of_the_snap_glyphs_ => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Sets_the_color_of_the_snap_glyphs_", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Sets_the_size_of_the_snap_glyphs__AutoSnapSize__ => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Sets_the_size_of_the_snap_glyphs__AutoSnapSize__", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Spotlight => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Spotlight", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Spotlight___Color_Mode => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Spotlight___Color_Mode", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Spotlight___Color_for_all_parts => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Spotlight___Color_for_all_parts", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Spotlight___Color_for_children => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Spotlight___Color_for_children", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Spotlight___Coloration_of_annotation => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Spotlight___Coloration_of_annotation", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Spotlight___Print => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Spotlight___Print", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Spotlight___Transparency => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Spotlight___Transparency", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_The_entity_snap_mode__osmode_ => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_The_entity_snap_mode__osmode_", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Tooltip_mask => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Tooltip_mask", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Tooltip_value => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Tooltip_value", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Top_Environment => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Top_Environment", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Turn_off_layer__Hide_commands_ => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Turn_off_layer__Hide_commands_", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Turn_off_layer_during__Hide_parts__commands_instead_of_freezing_them_ => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Turn_off_layer_during__Hide_parts__commands_instead_of_freezing_them_", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Turn_off_spotlight_on_print => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Turn_off_spotlight_on_print", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_UCS_Icon => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_UCS_Icon", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Update_the_title_block_attributes_when_opening_the_file__TOP_drawings_only_ => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Update_the_title_block_attributes_when_opening_the_file__TOP_drawings_only_", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Update_title_block_on_open => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Update_title_block_on_open", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Use_dark_background => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Use_dark_background", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Use_the_dark_background_for_drawing_visualization => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Use_the_dark_background_for_drawing_visualization", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Used_only_with_CadConfig_set_to_Custom => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Used_only_with_CadConfig_set_to_Custom", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_User_Interface => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_User_Interface", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Value_used_when_the_tooltip_is_displayed => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Value_used_when_the_tooltip_is_displayed", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Versione_Dxf => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Versione_Dxf", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Versione_di_esportazione_del_file_dxf => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Versione_di_esportazione_del_file_dxf", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_View_Widget => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_View_Widget", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Zoom_extents_on_open => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Zoom_extents_on_open", Culture);
        internal static string MainViewerForm_btOptions_ItemClick_Zoom_to_center_on_open => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick_Zoom_to_center_on_open", Culture);
        internal static string MainViewerForm_btOptions_ItemClick__Mouse_Over_Entity__Interaction => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick__Mouse_Over_Entity__Interaction", Culture);
        internal static string MainViewerForm_btOptions_ItemClick__Partial_Load__will_make_opening_dwg_files_quicker_but_it_will_keep_them_under_use_ => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick__Partial_Load__will_make_opening_dwg_files_quicker_but_it_will_keep_them_under_use_", Culture);
        internal static string MainViewerForm_btOptions_ItemClick__Turn_off__is_faster_but_by_default_it_doesn_t_hide_block_subentities_on_a_different_layer_ => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick__Turn_off__is_faster_but_by_default_it_doesn_t_hide_block_subentities_on_a_different_layer_", Culture);
        internal static string MainViewerForm_btOptions_ItemClick___Restart_required_ => ResourceManager.GetString("MainViewerForm_btOptions_ItemClick___Restart_required_", Culture);
    }
}
