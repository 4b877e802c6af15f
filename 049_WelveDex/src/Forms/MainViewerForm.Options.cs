/*
 * Builds the options dialog from the stored application settings, shows it modally, and on OK
 * writes the edited values back and applies them to the running viewer. Each setting is added
 * under one string key to a value dictionary and, under the same key, to a list of display
 * attributes (category, caption, description, editor type, read-only flag, choice list). The
 * dialog receives both collections plus default copies of them. After OK, the returned dictionary
 * is read with the same keys, some values are clamped, and the results are saved to Settings. The
 * active drawing form, toolbar toggles, print-style path and spotlight state are then refreshed.
 */
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using WelveDex.CustomProperties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Timers;
using System.Windows.Forms;
using Timer = System.Timers.Timer;

namespace WelveDex.Forms
{
    public partial class MainViewerForm : XtraForm
    {
		/// <summary>
		/// Handles the options toolbar button and works in two phases: it fills the dialog, then
		/// applies the results only when the dialog closes with OK. The key strings used below must
		/// match in three places: the properties dictionary, the PropertyAttributes constructor,
		/// and the prop[...] reads in the OK branch. A key renamed in only one place causes a
		/// dictionary lookup failure after OK.
		/// </summary>
		private void btOptions_ItemClick(object sender, ItemClickEventArgs e)
		{
            #region Dictionaries
            // The dialog object is created up front, but nothing is passed to it until every
            // dictionary and attribute list below has been built.
            CustomSettingsForm form = new CustomSettingsForm();
            // Maps each setting key to its current value. Enum settings are stored here as display
            // strings rather than enum values, so the OK branch has to map those strings back to
            // enums.
            Dictionary<string, object> properties = new Dictionary<string, object>();
			// Holds one attribute entry per setting, in the order the entries are added. Each
			// entry carries the dialog's category, caption, description and, where set, the editor
			// type, choice list and read-only flag.
			BindingList<PropertyAttributes> PropertiesAttributes = new BindingList<PropertyAttributes>();

			// Appearances
			properties["UseDarkBackground"] = _sessionData.UseDarkBackground;
			// Unlike most entries, this value comes from _sessionData. On OK, both _sessionData
			// and Settings receive the new value.
			PropertiesAttributes.Add(new PropertyAttributes("UseDarkBackground")
			{
				Category = Strings.MainViewerForm_btOptions_ItemClick_User_Interface,
				DisplayName = Strings.MainViewerForm_btOptions_ItemClick_Use_dark_background,
				Description = Strings.MainViewerForm_btOptions_ItemClick_Use_the_dark_background_for_drawing_visualization
			});

			// The current value is read from the form's own TopMost rather than from Settings. On
			// OK, the edited value is applied to the form first and then stored.
			properties["TopMost"] = base.TopMost;
			PropertiesAttributes.Add(new PropertyAttributes("TopMost")
			{
				Category = Strings.MainViewerForm_btOptions_ItemClick_User_Interface,
				DisplayName = Strings.MainViewerForm_btOptions_ItemClick_Always_on_top,
				Description = Strings.MainViewerForm_btOptions_ItemClick_Always_show_the_viewer_on_top_of_other_windows
			});

			// The editor accepts any number here. On OK the value is clamped to the range 0 to 2
			// before it is stored.
			properties["UcsIcon"] = Properties.Settings.Default.UcsIcon;
			PropertiesAttributes.Add(new PropertyAttributes("UcsIcon")
			{
				Category = Strings.MainViewerForm_btOptions_ItemClick_User_Interface,
				DisplayName = Strings.MainViewerForm_btOptions_ItemClick_UCS_Icon,
				Description = Strings.MainViewerForm_btOptions_ItemClick_
			});

			// On OK this flag is stored and also pushed straight to the active drawing form.
			properties["ViewWidget"] = Properties.Settings.Default.ViewWidget;
			PropertiesAttributes.Add(new PropertyAttributes("ViewWidget")
			{
				Category = Strings.MainViewerForm_btOptions_ItemClick_User_Interface,
				DisplayName = Strings.MainViewerForm_btOptions_ItemClick_View_Widget,
				Description = Strings.MainViewerForm_btOptions_ItemClick_Controls_display_of_the_view_widget
			});

			// The description tells the user the range is 0 to 1. The OK branch enforces that
			// range by clamping the value.
			properties["MouseWheelScaleFactor"] = Properties.Settings.Default.MouseWheelScaleFactor;
			PropertiesAttributes.Add(new PropertyAttributes("MouseWheelScaleFactor")
			{
				Category = Strings.MainViewerForm_btOptions_ItemClick_User_Interface,
				DisplayName = Strings.MainViewerForm_btOptions_ItemClick_Mouse_Wheel_Scaling_Factor,
				Description = Strings.MainViewerForm_btOptions_ItemClick_Scaling_Factor_of_the_mouse_wheel_ +
							Environment.NewLine + Strings.MainViewerForm_btOptions_ItemClick_Range_of_value__0___1
			});

			// Only a lower bound is enforced on OK: a negative count is raised to 0, and larger
			// counts are kept as entered.
			properties["MeasureDecimal"] = Properties.Settings.Default.MeasureDecimal;
			PropertiesAttributes.Add(new PropertyAttributes("MeasureDecimal")
			{
				Category = Strings.MainViewerForm_btOptions_ItemClick_User_Interface,
				DisplayName = Strings.MainViewerForm_btOptions_ItemClick_Number_of_decimals,
				Description = Strings.MainViewerForm_btOptions_ItemClick_Number_of_decimals_showed_by_measure_commands
			});

			// Graphics
			properties["GraphicsDevice"] = Properties.Settings.Default.GraphicsDevice;
			// The "GenericListEditor" control type, combined with the "ListValues" custom
			// property, presents the setting as a fixed choice list. The chosen string is what
			// comes back in the result.
			PropertyAttributes pa = new PropertyAttributes("GraphicsDevice")
			{
				Category = Strings.MainViewerForm_btOptions_ItemClick_Graphics,
				DisplayName = Strings.MainViewerForm_btOptions_ItemClick_Graphics_engine,
				Description = Strings.MainViewerForm_btOptions_ItemClick_Choose_the_engine_for_dwg_rendering__restart_required_,
				ControlType = "GenericListEditor"
			};
			// These four names are the only choices offered for the engine. The selected string is
			// saved to GraphicsDevice exactly as it appears here.
			pa.SetCustomProperty("ListValues", new List<string> { "WinGDI", "WinGLES2", "WinOpenGL", "WinDirectX" });
			PropertiesAttributes.Add(pa);

			// File 
			properties["RemoveHiddenGeometries"] = Properties.Settings.Default.RemoveHiddenGeometries;
			// This setting and TurnOffLayer are only stored on OK. Nothing in this method applies
			// them to the open drawing.
			PropertiesAttributes.Add(new PropertyAttributes("RemoveHiddenGeometries")
			{
				Category = Strings.MainViewerForm_btOptions_ItemClick_Drawing,
				DisplayName = Strings.MainViewerForm_btOptions_ItemClick_Remove_hidden_geometries,
				Description = Strings.MainViewerForm_btOptions_ItemClick_Remove_all_invisible_entities_from_the_drawing__Invisible_entities_affect_the_print_
			});

			properties["TurnOffLayer"] = Properties.Settings.Default.TurnOffLayer;
			PropertiesAttributes.Add(new PropertyAttributes("TurnOffLayer")
			{
				Category = Strings.MainViewerForm_btOptions_ItemClick_Drawing,
				DisplayName = Strings.MainViewerForm_btOptions_ItemClick_Turn_off_layer__Hide_commands_,
				Description = Strings.MainViewerForm_btOptions_ItemClick_Turn_off_layer_during__Hide_parts__commands_instead_of_freezing_them_ +
							Environment.NewLine + Strings.MainViewerForm_btOptions_ItemClick__Turn_off__is_faster_but_by_default_it_doesn_t_hide_block_subentities_on_a_different_layer_ +
							Environment.NewLine + Strings.MainViewerForm_btOptions_ItemClick___Restart_required_
			});

			// Opening
			properties["UpdateTitleblockOnOpen"] = Properties.Settings.Default.UpdateTitleblockOnOpen;
			// The five opening options are stored on OK. Of them, only PartialLoad is also pushed
			// to a live object, and only when _prtman exists.
			PropertiesAttributes.Add(new PropertyAttributes("UpdateTitleblockOnOpen")
			{
				Category = Strings.MainViewerForm_btOptions_ItemClick_Opening,
				DisplayName = Strings.MainViewerForm_btOptions_ItemClick_Update_title_block_on_open,
				Description = Strings.MainViewerForm_btOptions_ItemClick_Update_the_title_block_attributes_when_opening_the_file__TOP_drawings_only_
			});

			properties["RemoveSpotlightOnOpen"] = Properties.Settings.Default.RemoveSpotlightOnOpen;
			PropertiesAttributes.Add(new PropertyAttributes("RemoveSpotlightOnOpen")
			{
				Category = Strings.MainViewerForm_btOptions_ItemClick_Opening,
				DisplayName = Strings.MainViewerForm_btOptions_ItemClick_Remove_spotlights_on_open,
				Description = Strings.MainViewerForm_btOptions_ItemClick_Remove_the_purple_blue_colors_used_in_Top_spotlights_
			});

			properties["ZoomExtentsOnOpen"] = Properties.Settings.Default.ZoomExtentsOnOpen;
			PropertiesAttributes.Add(new PropertyAttributes("ZoomExtentsOnOpen")
			{
				Category = Strings.MainViewerForm_btOptions_ItemClick_Opening,
				DisplayName = Strings.MainViewerForm_btOptions_ItemClick_Zoom_extents_on_open,
				Description = Strings.MainViewerForm_btOptions_ItemClick_Execute_a_zoom_extents_on_open_
			});

			properties["ZoomToZero"] = Properties.Settings.Default.ZoomToZero;
			PropertiesAttributes.Add(new PropertyAttributes("ZoomToZero")
			{
				Category = Strings.MainViewerForm_btOptions_ItemClick_Opening,
				DisplayName = Strings.MainViewerForm_btOptions_ItemClick_Zoom_to_center_on_open,
				Description = Strings.MainViewerForm_btOptions_ItemClick_Moves_the_view_to_origin_
			});

			properties["PartialLoad"] = Properties.Settings.Default.PartialLoad;
			PropertiesAttributes.Add(new PropertyAttributes("PartialLoad")
			{
				Category = Strings.MainViewerForm_btOptions_ItemClick_Opening,
				DisplayName = Strings.MainViewerForm_btOptions_ItemClick_Partial_Load,
				Description = Strings.MainViewerForm_btOptions_ItemClick__Partial_Load__will_make_opening_dwg_files_quicker_but_it_will_keep_them_under_use_
			});

			// File Part
			properties["SavePartPrt"] = Properties.Settings.Default.SavePartPrt;
			// All three part-file settings take their read-only flag from the single
			// PartSettingReadOnly setting, so they are either all locked or all editable.
			PropertiesAttributes.Add(new PropertyAttributes("SavePartPrt")
			{
				Category = Strings.MainViewerForm_btOptions_ItemClick_File_Prt,
				DisplayName = Strings.MainViewerForm_btOptions_ItemClick_Save_Part_To_Prt,
				Description = Strings.MainViewerForm_btOptions_ItemClick_Save_parts_structure_to_file__prt,
				IsReadOnly = Properties.Settings.Default.PartSettingReadOnly
			});

			properties["ReadPartPrt"] = Properties.Settings.Default.ReadPartPrt;
			PropertiesAttributes.Add(new PropertyAttributes("ReadPartPrt")
			{
				Category = Strings.MainViewerForm_btOptions_ItemClick_File_Prt,
				DisplayName = Strings.MainViewerForm_btOptions_ItemClick_Read_Part_From_Prt,
				Description = Strings.MainViewerForm_btOptions_ItemClick_Read_parts_structure_from_file__prt,
				IsReadOnly = Properties.Settings.Default.PartSettingReadOnly
			});

			properties["SavePartDwg"] = Properties.Settings.Default.SavePartDwg;
			PropertiesAttributes.Add(new PropertyAttributes("SavePartDwg")
			{
				Category = Strings.MainViewerForm_btOptions_ItemClick_File_Prt,
				DisplayName = Strings.MainViewerForm_btOptions_ItemClick_Save_Part_To_Dwg,
				Description = Strings.MainViewerForm_btOptions_ItemClick_Save_parts_structure_to_file_Dwg,
				IsReadOnly = Properties.Settings.Default.PartSettingReadOnly
			});

			// TOP
			properties["TopEnvPath"] = Properties.Settings.Default.TopEnvPath;
			// The path is stored as plain text on OK. Nothing here checks that the path exists.
			PropertiesAttributes.Add(new PropertyAttributes("TopEnvPath")
			{
				Category = Strings.MainViewerForm_btOptions_ItemClick_Top_Environment,
				DisplayName = Strings.MainViewerForm_btOptions_ItemClick_Top_Environment,
				Description = Strings.MainViewerForm_btOptions_ItemClick_Path_Top_Environment
			});

			// On OK the chosen attribute name is assigned to the form's PosAttr member as well as
			// to Settings.
			properties["PosAttr"] = Properties.Settings.Default.PosAttr;
			PropertiesAttributes.Add(new PropertyAttributes("PosAttr")
			{
				Category = Strings.MainViewerForm_btOptions_ItemClick_Ballooning,
				DisplayName = Strings.MainViewerForm_btOptions_ItemClick_Reference_Attribute,
				Description = Strings.MainViewerForm_btOptions_ItemClick_Attribute_used_for_balloon_count__enumeration__table_and_BOM_
			});

			// Spotlight
			properties["OverrulesMode"] = Properties.Settings.Default.OverrulesMode.ToString();
			// The mode is shown as its enum name. On OK, the name's position in lv is cast back to
			// the enum. This relies on the enum values being 0 to n-1 in the order Enum.GetValues
			// returns them.
			pa = new PropertyAttributes("OverrulesMode")
			{
				Category = Strings.MainViewerForm_btOptions_ItemClick_Spotlight,
				DisplayName = Strings.MainViewerForm_btOptions_ItemClick_Activation_Mode,
				Description = Strings.MainViewerForm_btOptions_ItemClick_Enable_and_choose_spotlight_mode,
				ControlType = "GenericListEditor"
			};
			// Each AddChild call links a dependent setting to a list of mode names. For the three
			// color settings the list is Disable and Fading, which are exactly the modes where
			// their IsReadOnly expression (mode != Spotlight) is true.
			List<object> ol = new List<object> { Constants.OverrulesModes.Disable.ToString(), Constants.OverrulesModes.Fading.ToString() };
			pa.AddChild("SpotlightColorMode", ol);
			pa.AddChild("SpotlightColorParent", ol);
			pa.AddChild("SpotlightColorChildren", ol);
			// The fading level gets Disable and Spotlight, which matches its IsReadOnly rule
			// further down (mode != Fading).
			ol = new List<object> { Constants.OverrulesModes.Disable.ToString(), Constants.OverrulesModes.Spotlight.ToString() };
			pa.AddChild("OverrulesFadingLevel", ol);
			// Annotation coloration and transparency are read-only only when the mode is Disable,
			// so their list names only that mode.
			ol = new List<object> { Constants.OverrulesModes.Disable.ToString()};
			pa.AddChild("OverrulesOnAnnotation", ol);
			pa.AddChild("OverrulesTransparencyLevel", ol);
			// lv is kept after the dialog closes. The OK branch uses IndexOf on it to turn the
			// returned mode name back into an enum value.
			List<string> lv = new List<string>();
			foreach (Constants.OverrulesModes idx in Enum.GetValues(typeof(Constants.OverrulesModes)))
				lv.Add(idx.ToString());
			pa.SetCustomProperty("ListValues", lv);
			PropertiesAttributes.Add(pa);

			// The fading level is shown through GetDescription rather than ToString, and lvFading
			// is built with the same function. This keeps the displayed value identical to one of
			// the list entries, so IndexOf can find it on OK.
			properties["OverrulesFadingLevel"] = GetDescription(Properties.Settings.Default.OverrulesFadingLevel);
			pa = new PropertyAttributes("OverrulesFadingLevel")
			{
				Category = Strings.MainViewerForm_btOptions_ItemClick_Spotlight,
				DisplayName = Strings.MainViewerForm_btOptions_ItemClick_Fading___Brightness,
				Description = Strings.MainViewerForm_btOptions_ItemClick_Enable_and_choose_fading_level_for_parts_spotlight__automatically_disable_spotlight_coloration_,
				ControlType = "GenericListEditor",
				IsReadOnly = Properties.Settings.Default.OverrulesMode != Constants.OverrulesModes.Fading
			};
			// The list follows Enum.GetValues order. For example, if the user picks the third
			// description, IndexOf returns 2, and the OK branch casts that to the enum value 2.
			List<string> lvFading = new List<string>();
			foreach (Constants.OverrulesFadingLevel idx in Enum.GetValues(typeof(Constants.OverrulesFadingLevel)))
				lvFading.Add(GetDescription(idx));
			pa.SetCustomProperty("ListValues", lvFading);
			PropertiesAttributes.Add(pa);

			// The current color mode is shown with ToString, and lvColorMode is built with
			// ToString too. The OK branch maps the returned name back through its position in
			// lvColorMode.
			properties["SpotlightColorMode"] = Properties.Settings.Default.SpotlightColorMode.ToString();
			pa = new PropertyAttributes("SpotlightColorMode")
			{
				Category = Strings.MainViewerForm_btOptions_ItemClick_Spotlight,
				DisplayName = Strings.MainViewerForm_btOptions_ItemClick_Spotlight___Color_Mode,
				Description = Strings.MainViewerForm_btOptions_ItemClick_Enable_and_choose_spotlight_mode,
				ControlType = "GenericListEditor",
				IsReadOnly = Properties.Settings.Default.OverrulesMode != Constants.OverrulesModes.Spotlight
			};
			// lvColorMode stays in scope for the OK branch, where a change of index sets
			// updateFadingColor.
			List<string> lvColorMode = new List<string>();
			foreach (Constants.SpotlightColorMode idx in Enum.GetValues(typeof(Constants.SpotlightColorMode)))
				lvColorMode.Add(idx.ToString());
			pa.SetCustomProperty("ListValues", lvColorMode);
			PropertiesAttributes.Add(pa);

			// Colors are passed as values rather than strings. On OK they are cast straight back
			// to Color.
			properties["SpotlightColorParent"] = Properties.Settings.Default.SpotlightColorParent;
			PropertiesAttributes.Add(new PropertyAttributes("SpotlightColorParent")
			{
				Category = Strings.MainViewerForm_btOptions_ItemClick_Spotlight,
				DisplayName = Strings.MainViewerForm_btOptions_ItemClick_Spotlight___Color_for_all_parts,
				Description = Strings.MainViewerForm_btOptions_ItemClick_Choose_color_for_all_parts,
				IsReadOnly = Properties.Settings.Default.OverrulesMode != Constants.OverrulesModes.Spotlight
			});

			properties["SpotlightColorChildren"] = Properties.Settings.Default.SpotlightColorChildren;
			PropertiesAttributes.Add(new PropertyAttributes("SpotlightColorChildren")
			{
				Category = Strings.MainViewerForm_btOptions_ItemClick_Spotlight,
				DisplayName = Strings.MainViewerForm_btOptions_ItemClick_Spotlight___Color_for_children,
				Description = Strings.MainViewerForm_btOptions_ItemClick_Choose_color_for_children_parts__according_to_overrules_spotlight_mode_,
				IsReadOnly = Properties.Settings.Default.OverrulesMode != Constants.OverrulesModes.Spotlight
			});

			// This entry and the transparency entry are editable in both the Fading and Spotlight
			// modes; only Disable locks them.
			properties["OverrulesOnAnnotation"] = Properties.Settings.Default.OverrulesOnAnnotation;
			PropertiesAttributes.Add(new PropertyAttributes("OverrulesOnAnnotation")
			{
				Category = Strings.MainViewerForm_btOptions_ItemClick_Spotlight,
				DisplayName = Strings.MainViewerForm_btOptions_ItemClick_Spotlight___Coloration_of_annotation,
				Description = Strings.MainViewerForm_btOptions_ItemClick_Enable_spotlight_coloration_of_annotation_objects,
				IsReadOnly = Properties.Settings.Default.OverrulesMode == Constants.OverrulesModes.Disable
			});

			properties["OverrulesTransparencyLevel"] = Properties.Settings.Default.OverrulesTransparencyLevel;
			PropertiesAttributes.Add(new PropertyAttributes("OverrulesTransparencyLevel")
			{
				Category = Strings.MainViewerForm_btOptions_ItemClick_Spotlight,
				DisplayName = Strings.MainViewerForm_btOptions_ItemClick_Spotlight___Transparency,
				Description = Strings.MainViewerForm_btOptions_ItemClick_Enable_transparency_on_parts_not_active_,
				IsReadOnly = Properties.Settings.Default.OverrulesMode == Constants.OverrulesModes.Disable
			});

			// The description is left empty, so the dialog shows only the caption for this entry.
			properties["TurnOffSpotlightOnPrint"] = Properties.Settings.Default.TurnOffSpotlightOnPrint;
			PropertiesAttributes.Add(new PropertyAttributes("TurnOffSpotlightOnPrint")
			{
				Category = Strings.MainViewerForm_btOptions_ItemClick_Spotlight___Print,
				DisplayName = Strings.MainViewerForm_btOptions_ItemClick_Turn_off_spotlight_on_print,
				Description = ""
			});

			// CadConfig
			properties["CadConfigTarget"] = Properties.Settings.Default.CadConfigTarget.ToString();
			// The target is shown by name. On OK, the name's position in lvCadConfig is both
			// compared with (int)CadConfigTarget and cast to CadConfigTarget. This relies on each
			// listed member's index in lvCadConfig equaling its numeric value.
			pa = new PropertyAttributes("CadConfigTarget")
			{
				Category = Strings.MainViewerForm_btOptions_ItemClick_CadConfig,
				DisplayName = Strings.MainViewerForm_btOptions_ItemClick_CadConfig_Target,
				Description = Strings.MainViewerForm_btOptions_ItemClick_Need_restart,
				ControlType = "GenericListEditor"
			};
			ol = new List<object> { };
			List<string> lvCadConfig = new List<string>();
			foreach (Constants.CadConfigTarget idx in Enum.GetValues(typeof(Constants.CadConfigTarget)))
			{
				// Unknown is never offered as a choice, while Default is. Every target other than
				// Unknown and Default is also collected into ol.
				if(idx != Constants.CadConfigTarget.Unknown)
				{
					lvCadConfig.Add(idx.ToString());
					if(idx != Constants.CadConfigTarget.Default)
						ol.Add(idx.ToString());
				}
			}
			// lvCadConfig is kept for the OK branch, where IndexOf returns -1 if the returned text
			// is not in the list.
			pa.SetCustomProperty("ListValues", lvCadConfig);
			PropertiesAttributes.Add(pa);

			// The description says this directory applies only with the Custom target. On OK, a
			// changed path is passed to _hostApp before the printer style directory is looked up
			// again.
			properties["CadConfigPath"] = Properties.Settings.Default.CadConfigPath;
			PropertiesAttributes.Add(new PropertyAttributes("CadConfigPath")
			{
				Category = Strings.MainViewerForm_btOptions_ItemClick_CadConfig,
				DisplayName = Strings.MainViewerForm_btOptions_ItemClick_CadConfig_Directory,
				Description = Strings.MainViewerForm_btOptions_ItemClick_Used_only_with_CadConfig_set_to_Custom
			});

			// Snap
			properties["Osmode"] = Properties.Settings.Default.Osmode;
			// The snap mode, aperture and snap size are plain numbers. On OK they are converted
			// with Convert.ToInt32, which throws if the value cannot be converted.
			PropertiesAttributes.Add(new PropertyAttributes("Osmode")
			{
				Category = Strings.MainViewerForm_btOptions_ItemClick_Entity_Snap,
				DisplayName = Strings.MainViewerForm_btOptions_ItemClick_Entity_Snap_mode,
				Description = Strings.MainViewerForm_btOptions_ItemClick_The_entity_snap_mode__osmode_
			});
			properties["Aperture"] = Properties.Settings.Default.Aperture;
			PropertiesAttributes.Add(new PropertyAttributes("Aperture")
			{
				Category = Strings.MainViewerForm_btOptions_ItemClick_Entity_Snap,
				DisplayName = Strings.MainViewerForm_btOptions_ItemClick_Entity_Snap_sensibility,
				Description = Strings.MainViewerForm_btOptions_ItemClick_Sets_selection_area_for_snapping_to_entities__Aperture__
			});
			properties["AutoSnapSize"] = Properties.Settings.Default.AutoSnapSize;
			PropertiesAttributes.Add(new PropertyAttributes("AutoSnapSize")
			{
				Category = Strings.MainViewerForm_btOptions_ItemClick_Entity_Snap,
				DisplayName = Strings.MainViewerForm_btOptions_ItemClick_Entity_Snap_size,
				Description = Strings.MainViewerForm_btOptions_ItemClick_Sets_the_size_of_the_snap_glyphs__AutoSnapSize__
			});
			properties["AutoSnapColor"] = Properties.Settings.Default.AutoSnapColor;
			PropertiesAttributes.Add(new PropertyAttributes("AutoSnapColor")
			{
				Category = Strings.MainViewerForm_btOptions_ItemClick_Entity_Snap,
				DisplayName = Strings.MainViewerForm_btOptions_ItemClick_Entity_Snap_color,
				Description = Strings.MainViewerForm_btOptions_ItemClick_Sets_the_color_of_the_snap_glyphs_
			});
            properties["AutoSnapColor"] = Properties.Settings.Default.AutoSnapColor;
            PropertiesAttributes.Add(new PropertyAttributes("AutoSnapColor")
            {
                Category = Strings.MainViewerForm_btOptions_ItemClick_Entity_Snap,
                DisplayName = Strings.MainViewerForm_btOptions_ItemClick_Entity_Snap_color,
                Description = Strings.MainViewerForm_btOptions_ItemClick_Sets_the_color_of_the_snap_glyphs_
            });

            // plugin di pubblicazione
            properties["PubDxfVersion"] = Properties.Settings.Default.PubDxfVersion;
            // The choices come from the Tag of each entry in DwgService.DxfFormats, so the list
            // follows whatever formats that collection holds. The chosen tag is saved as a string.
            pa = new PropertyAttributes("PubDxfVersion")
            {
                Category = Strings.MainViewerForm_btOptions_ItemClick_Plug_in_di_pubblicazione,
                DisplayName = Strings.MainViewerForm_btOptions_ItemClick_Versione_Dxf,
                Description = Strings.MainViewerForm_btOptions_ItemClick_Versione_di_esportazione_del_file_dxf,
                ControlType = "GenericListEditor"
            };
            // lvDxf is used only as the choice list. Unlike the enum lists, it is not used to map
            // the result back on OK.
            List<string> lvDxf = new List<string>();
            foreach (var fd in Services.DwgService.DxfFormats)
                lvDxf.Add(fd.Tag);
            pa.SetCustomProperty("ListValues", lvDxf);
            PropertiesAttributes.Add(pa);

            // On OK this flag is stored and then passed to the active drawing form through
            // UpdateUnderMouseCheck, which reads it there.
            properties["UnderMouseCheck"] = Properties.Settings.Default.UnderMouseCheck;
			PropertiesAttributes.Add(new PropertyAttributes("UnderMouseCheck")
			{
				Category = Strings.MainViewerForm_btOptions_ItemClick_Category_Cursor,
				DisplayName = Strings.MainViewerForm_btOptions_ItemClick__Mouse_Over_Entity__Interaction,
				Description = Strings.MainViewerForm_btOptions_ItemClick_Highlight_entities_under_the_mouse_and_shows_a_label_that_indicates_its_part_name
			});

			// The tooltip value is shown by description, and the TooltipMask child is linked to
			// the PartName description. That link matches the mask's IsReadOnly rule, which is
			// true only for PartName.
			properties["TooltipValue"] = GetDescription(Properties.Settings.Default.TooltipValue);
			pa = new PropertyAttributes("TooltipValue")
			{
				Category = Strings.MainViewerForm_btOptions_ItemClick_Category_Cursor,
				DisplayName = Strings.MainViewerForm_btOptions_ItemClick_Tooltip_value,
				Description = Strings.MainViewerForm_btOptions_ItemClick_Value_used_when_the_tooltip_is_displayed,
				ControlType = "GenericListEditor"
			};
			ol = new List<object> { GetDescription(Constants.TooltipValue.PartName) };
			pa.AddChild("TooltipMask", ol);
			// lvTooltip is built with GetDescription in Enum.GetValues order. On OK its IndexOf
			// result is cast back to TooltipValue.
			List<string> lvTooltip = new List<string>();
			foreach (Constants.TooltipValue idx in Enum.GetValues(typeof(Constants.TooltipValue)))
				lvTooltip.Add(GetDescription(idx));
			pa.SetCustomProperty("ListValues", lvTooltip);
			PropertiesAttributes.Add(pa);

			// The mask is free text and is saved as returned. It starts read-only when the tooltip
			// value is PartName.
			properties["TooltipMask"] = Properties.Settings.Default.TooltipMask;
			pa = new PropertyAttributes("TooltipMask")
			{
				Category = Strings.MainViewerForm_btOptions_ItemClick_Category_Cursor,
				DisplayName = Strings.MainViewerForm_btOptions_ItemClick_Tooltip_mask,
				Description = Strings.MainViewerForm_btOptions_ItemClick_Mask_used_to_define_the_custom_tooltip_format,
				IsReadOnly = Properties.Settings.Default.TooltipValue == Constants.TooltipValue.PartName
			};
			PropertiesAttributes.Add(pa);

			// The default values are derived from the fully built properties dictionary, and the
			// default attributes are derived from those defaults plus the attribute list. Both
			// calls must therefore come after every entry above has been added.
			Dictionary<string, object> defaultProperties = DefaultPropertiesValues(properties);
			BindingList<PropertyAttributes> defaultPropertiesAttributes = DefaultPropertiesAttributesValues(defaultProperties, PropertiesAttributes);
            #endregion

			// CustomForm
			form.TopMost = TopMost;
			// recupera tutte le impostazioni utente correnti e aggiorna la tabella dei parametri di configurazione
			form.SetProperties(properties);
			// aggiornaciona gli attributi
			form.SetPropertiesAttributes(PropertiesAttributes);
			// valorizza i valori default dei parametri
			form.SetDefaultProperties(defaultProperties);
			// assegna gli attributi relativi ai valori default
			form.SetDefaultPropertiesAttributes(defaultPropertiesAttributes);

			// The dialog is shown modally with this form as its owner. Any result other than OK
			// leaves Settings, _sessionData and the UI unchanged.
			DialogResult res = form.ShowDialog(this);
			// l'utente ha cliccato il pulsante di conferma della selezione
			if(res == DialogResult.OK)
			{
				// The casts below unbox values of the type each entry was given above. A bool
				// entry that came back with another type would throw InvalidCastException.
				Dictionary<string, object> prop = form.GetProperties();
				// Dark background
				_sessionData.UseDarkBackground = (bool)prop["UseDarkBackground"];
				// The new value is written to Settings before the toggle button is compared with
				// it. Reversing these steps would stop the background redraw from firing.
				Properties.Settings.Default.UseDarkBackground = _sessionData.UseDarkBackground;
				// The background is redrawn only when the toolbar toggle differs from the new
				// value. The toggle is then synced, so applying an unchanged value does no redraw.
				if (btSfondoNero.Down != Properties.Settings.Default.UseDarkBackground)
					ActiveDwgForm.UpdateBackground();
				btSfondoNero.Down = Properties.Settings.Default.UseDarkBackground;

				// Top Most
				TopMost = (bool)prop["TopMost"];
				// The form's TopMost is set first, then copied to Settings. This is the same value
				// the dialog received through form.TopMost earlier.
				Properties.Settings.Default.TopMost = TopMost;

				//Graphics
				Properties.Settings.Default.GraphicsDevice = (string)prop["GraphicsDevice"];

				// File
				Properties.Settings.Default.RemoveHiddenGeometries = (bool)prop["RemoveHiddenGeometries"];
				// These options are only stored here. Nothing in this method re-applies them to
				// the drawing already open.
				Properties.Settings.Default.TurnOffLayer = (bool)prop["TurnOffLayer"];

				// Opening
				Properties.Settings.Default.UpdateTitleblockOnOpen = (bool)prop["UpdateTitleblockOnOpen"];
				Properties.Settings.Default.RemoveSpotlightOnOpen = (bool)prop["RemoveSpotlightOnOpen"];
				Properties.Settings.Default.ZoomExtentsOnOpen = (bool)prop["ZoomExtentsOnOpen"];
				Properties.Settings.Default.ZoomToZero = (bool)prop["ZoomToZero"];
				Properties.Settings.Default.PartialLoad = (bool)prop["PartialLoad"];
				// When no part manager exists, the partial-load setting is only stored. When one
				// exists, it also receives the value right away.
				if (null != _prtman)
					_prtman.DwgSessionPartialLoad = Properties.Settings.Default.PartialLoad;

				// TOP
				Properties.Settings.Default.TopEnvPath = (string)prop["TopEnvPath"];
				// PosAttr is updated on the form as well as in Settings, so code reading the
				// member sees the change without reloading Settings.
				PosAttr = (string)prop["PosAttr"];
				Properties.Settings.Default.PosAttr = PosAttr;

				// Cad Config
				int idx = lvCadConfig.IndexOf((string)prop["CadConfigTarget"]);
				// Both values are read before the comparisons below. Settings still holds the old
				// target and path at this point.
				string cadConfigPath = (string)prop["CadConfigPath"];
				// The print style refresh runs only when the returned name was found in
				// lvCadConfig. Even then, it runs only if the target index or the path text
				// differs from the stored one.
				if(idx != -1)
				{
					// se la directory è cambiata o il percorso visualizzato non corrisponde al settato, aggiorna gli stili di stampa
					if (idx != (int)Properties.Settings.Default.CadConfigTarget || !cadConfigPath.Equals(Properties.Settings.Default.CadConfigPath))
					{
						// la directory del percorso del CadConfig è stata cambiata
						if (!cadConfigPath.Equals(Properties.Settings.Default.CadConfigPath))
						{
							// The host application receives the new directory only when the path
							// text changed. This happens before FindPrinterStyleDir, so the lookup
							// uses the new directory.
							_hostApp.CadConfigPath = cadConfigPath;
						}

						// carica gli stili di stampa di default o dalla custom directory
						string tt = _hostApp.FindPrinterStyleDir();
						// DDPLOTSTYLEPATHS is set for the current process only, pointing plot
						// style lookups at the directory just found.
						Environment.SetEnvironmentVariable("DDPLOTSTYLEPATHS", tt);
					}
				}
				// The new target and path are stored only after the comparisons above, because
				// those comparisons need the old stored values.
				Properties.Settings.Default.CadConfigTarget = (Constants.CadConfigTarget)idx;
				Properties.Settings.Default.CadConfigPath = (string)prop["CadConfigPath"];

				// File part
				Properties.Settings.Default.ReadPartPrt = (bool)prop["ReadPartPrt"];
				Properties.Settings.Default.SavePartPrt = (bool)prop["SavePartPrt"];
				Properties.Settings.Default.SavePartDwg = (bool)prop["SavePartDwg"];
				// The three part-file toolbar toggles are synced to the new settings, so the
				// buttons match what the dialog saved.
				btReadPartPRT.Down = Properties.Settings.Default.ReadPartPrt;
				btSavePartPRT.Down = Properties.Settings.Default.SavePartPrt;
				btSavePartDWG.Down = Properties.Settings.Default.SavePartDwg;

				// UI
				int ucsIcon = Convert.ToInt32(prop["UcsIcon"]);
				ucsIcon = ucsIcon < 0 ? 0 : ucsIcon > 2 ? 2 : ucsIcon;
				Properties.Settings.Default.UcsIcon = ucsIcon;
				ActiveDwgForm.SetUcsIcon(Properties.Settings.Default.UcsIcon);

				// The view widget flag is stored first and then applied to the active drawing form
				// from Settings.
				Properties.Settings.Default.ViewWidget = (bool)prop["ViewWidget"];
				ActiveDwgForm.SetViewWidget(Properties.Settings.Default.ViewWidget);

				// UpdateUnderMouseCheck is called after the setting is stored.
				Properties.Settings.Default.UnderMouseCheck = (bool)prop["UnderMouseCheck"];
				ActiveDwgForm.UpdateUnderMouseCheck();

				// The factor is clamped to the range 0 to 1. For example, 1.5 becomes 1 and -0.2
				// becomes 0, and the result is stored and assigned to the active drawing form
				// directly.
				double mwsf = Convert.ToDouble(prop["MouseWheelScaleFactor"]);
				if (mwsf > 1) mwsf = 1;
				else if (mwsf < 0) mwsf = 0;
				Properties.Settings.Default.MouseWheelScaleFactor = mwsf;
				ActiveDwgForm.MouseWheelScaleFactor = mwsf; // Aggiorna direttamente

				// A negative count such as -3 is stored as 0. Positive counts are stored
				// unchanged.
				int mDecimal = Convert.ToInt32(prop["MeasureDecimal"]);
				if (mDecimal < 0) mDecimal = 0;
				Properties.Settings.Default.MeasureDecimal = mDecimal;

				// Spotlight
				Constants.OverrulesModes oldOverrules = Properties.Settings.Default.OverrulesMode;
				// The old mode was captured before this overwrite, so the calls after Save can
				// tell whether the mode changed.
				int idx3 = lv.IndexOf((string)prop["OverrulesMode"]);
				Constants.OverrulesModes newOverrules = (Constants.OverrulesModes)idx3;
				Properties.Settings.Default.OverrulesMode = newOverrules;
				Properties.Settings.Default.TurnOffSpotlightOnPrint = (bool)prop["TurnOffSpotlightOnPrint"];

				// Set to true when the fading level or the color mode differs from its stored
				// value. It is passed on only when the mode itself also changed.
				bool updateFadingColor = false;
				idx3 = lvFading.IndexOf((string)prop["OverrulesFadingLevel"]);
				Constants.OverrulesFadingLevel OFL = (Constants.OverrulesFadingLevel)idx3;
				// The comparison runs before the assignment below, because afterwards the stored
				// value would already equal OFL.
				if (Properties.Settings.Default.OverrulesFadingLevel != OFL)
					updateFadingColor = true;
				Properties.Settings.Default.OverrulesFadingLevel = OFL;
				Properties.Settings.Default.OverrulesOnAnnotation = (bool)prop["OverrulesOnAnnotation"];

				idx3 = lvColorMode.IndexOf((string)prop["SpotlightColorMode"]);
				Constants.SpotlightColorMode SCM = (Constants.SpotlightColorMode)idx3;
				// This is the same order as for the fading level: compare with the stored mode
				// first, then store SCM.
				if (Properties.Settings.Default.SpotlightColorMode != SCM)
					updateFadingColor = true;
				Properties.Settings.Default.SpotlightColorMode = SCM;

				// The child and parent colors are cast back from the values the dialog returned.
				Properties.Settings.Default.SpotlightColorChildren = (Color)prop["SpotlightColorChildren"];
				Properties.Settings.Default.SpotlightColorParent = (Color)prop["SpotlightColorParent"];

				// The transparency level is stored with Convert.ToInt32. No range clamp is
				// applied, unlike the UCS icon and the wheel factor.
				Properties.Settings.Default.OverrulesTransparencyLevel = Convert.ToInt32(prop["OverrulesTransparencyLevel"]);

				// Snap
				Properties.Settings.Default.Osmode = Convert.ToInt32(prop["Osmode"]);
				// Aperture and snap size are stored as integers without a range check. The snap
				// color is cast back to Color.
				Properties.Settings.Default.Aperture = Convert.ToInt32(prop["Aperture"]);
				Properties.Settings.Default.AutoSnapSize = Convert.ToInt32(prop["AutoSnapSize"]);
				Properties.Settings.Default.AutoSnapColor = (Color)prop["AutoSnapColor"];

                // plugin di pubblicazione
                Properties.Settings.Default.PubDxfVersion = (string)prop["PubDxfVersion"];

                // UpdateSettings is cleared, and Save writes to disk every setting assigned above
                // in this branch.
                Properties.Settings.Default.UpdateSettings = false;
				Properties.Settings.Default.Save();

				// Aggiorna eventuale comando in esecuzione
				UpdateCbLinLum(newOverrules);
				// The CAD service update runs only when the mode changed. UpdatePopLinLum runs
				// every time with the new mode, color mode and fading level. When the mode
				// switches to or from Disable, SpotLightUpdate is also called with null arguments
				// to reset the spotlight.
				if(oldOverrules != newOverrules)
					UpdateCadServiceLinLum(oldOverrules, newOverrules, updateFadingColor);
				UpdatePopLinLum(newOverrules, SCM, OFL);

				// ripulisce le entità eventualmente lasciate in spotlight
				if(oldOverrules != newOverrules && (oldOverrules == Constants.OverrulesModes.Disable || newOverrules == Constants.OverrulesModes.Disable))
					CadService.SpotLightUpdate(null, null, false);

				// TooltipValue
				int idx1 = lvTooltip.IndexOf((string)prop["TooltipValue"]);
				// The index of the returned description in lvTooltip is cast to TooltipValue. For
				// example, if the second description is chosen, the index is 1 and the stored
				// value is the enum value 1.
				Constants.TooltipValue TV = (Constants.TooltipValue)idx1;
				Properties.Settings.Default.TooltipValue = TV;
				Properties.Settings.Default.TooltipMask = (string)prop["TooltipMask"];
			}
		}
    }
}
