/*
 * Registers grip-point extensions and draw overrules for eleven Teigha entity classes, and removes
 * them again. It keeps the spotlight/fading mode in step across a combo box, a popup menu and the
 * CAD service. It also loads the object-snap check items from the saved snap mask, and builds
 * default-value views of the application settings for a property editor. The Initialize and
 * Terminate methods work in pairs and must cover the same entity classes. UpdateCbLinLum,
 * UpdatePopLinLum and UpdateCadServiceLinLum are three separate views of one mode, so a mode
 * change has to reach each of them.
 */
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraPrinting;
using DevExpress.XtraTreeList;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.Utils.Serializing;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;
using Newtonsoft.Json;
using WelveDex.Constants;
using WelveDex.CustomProperties;
using WelveDex.cUtils;
using WelveDex.EntityDataSources;
using WelveDex.Extensions;
using WelveDex.Helpers;
using WelveDex.Parts;
using WelveDex.Properties;
using WelveDex.Serialize;
using WelveDex.Services;
using WelveDex.Snap;

using WelveDex.Snap.Overrules;
using WelveDex.UserControls;
using WelveDex.Various;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using PropertyAttributes = WelveDex.CustomProperties.PropertyAttributes;
using System.Windows.Forms;
using Teigha.Core;
using Teigha.TD;
using ICSharpCode.SharpZipLib.BZip2;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Tar;
using ICSharpCode.SharpZipLib.Zip;
using System.Globalization;
using QualenixLib;
using QualenixLib.Extensions;
using QualenixLib.Utils;
using TopNet;
using System.Management;

namespace WelveDex.Forms
{
  public partial class MainViewerForm : XtraForm
  {
    /// <summary>
    /// Attaches each grip-point implementation to its entity class as an OdDbGripPointsPE protocol
    /// extension, so Teigha asks these objects for grip points. The class list must match
    /// TerminateSnapX one for one, or an extension stays attached after shutdown.
    /// </summary>
    private static void InitializeSnapX()
    {
      OdDbLine.desc().addX(OdDbGripPointsPE.desc(), LineGripPoints.GripPoints);
      OdDbCircle.desc().addX(OdDbGripPointsPE.desc(), CircleGripPoints.GripPoints);
      OdDbPoint.desc().addX(OdDbGripPointsPE.desc(), PointGripPoints.GripPoints);
      OdDbEllipse.desc().addX(OdDbGripPointsPE.desc(), EllipseGripPoints.GripPoints);
      OdDbSpline.desc().addX(OdDbGripPointsPE.desc(), SplineGripPoints.GripPoints);
      OdDbPolyline.desc().addX(OdDbGripPointsPE.desc(), PolylineGripPoints.GripPoints);
      OdDbFace.desc().addX(OdDbGripPointsPE.desc(), FaceGripPoints.GripPoints);
      OdDbRegion.desc().addX(OdDbGripPointsPE.desc(), RegionGripPoints.GripPoints);
      OdDb3dSolid.desc().addX(OdDbGripPointsPE.desc(), Solid3DGripPoints.GripPoints);
      OdDbPolyFaceMesh.desc().addX(OdDbGripPointsPE.desc(), PolyFaceMeshGripPoints.GripPoints);
      OdDbArc.desc().addX(OdDbGripPointsPE.desc(), ArcGripPoints.GripPoints);
    }

    /// <summary>
    /// Detaches the OdDbGripPointsPE extension from the same eleven classes that InitializeSnapX
    /// extended.
    /// </summary>
    private static void TerminateSnapX()
    {
      OdDbLine.desc().delX(OdDbGripPointsPE.desc());
      OdDbCircle.desc().delX(OdDbGripPointsPE.desc());
      OdDbPoint.desc().delX(OdDbGripPointsPE.desc());
      OdDbEllipse.desc().delX(OdDbGripPointsPE.desc());
      OdDbSpline.desc().delX(OdDbGripPointsPE.desc());
      OdDbPolyline.desc().delX(OdDbGripPointsPE.desc());
      OdDbFace.desc().delX(OdDbGripPointsPE.desc());
      OdDbRegion.desc().delX(OdDbGripPointsPE.desc());
      OdDb3dSolid.desc().delX(OdDbGripPointsPE.desc());
      OdDbPolyFaceMesh.desc().delX(OdDbGripPointsPE.desc());
      OdDbArc.desc().delX(OdDbGripPointsPE.desc());
    }

    /// <summary>
    /// Turns on Teigha's global overruling switch first, then registers one overrule per entity
    /// class. Without that switch the registered overrules stay inactive.
    /// </summary>
    private static void InitializeSnapOverruling()
    {
      OdRxOverrule.setIsOverruling(true);
      OdRxOverrule.addOverrule(OdDbLine.desc(), LineOverrule.Overrule);
      OdRxOverrule.addOverrule(OdDbCircle.desc(), CircleOverrule.Overrule);
      OdRxOverrule.addOverrule(OdDbPoint.desc(), PointOverrule.Overrule);
      OdRxOverrule.addOverrule(OdDbEllipse.desc(), EllipseOverrule.Overrule);
      OdRxOverrule.addOverrule(OdDbSpline.desc(), SplineOverrule.Overrule);
      OdRxOverrule.addOverrule(OdDbPolyline.desc(), PolylineOverrule.Overrule);
      OdRxOverrule.addOverrule(OdDbFace.desc(), FaceOverrule.Overrule);
      OdRxOverrule.addOverrule(OdDbRegion.desc(), RegionOverrule.Overrule);
      OdRxOverrule.addOverrule(OdDb3dSolid.desc(), Solid3DOverrule.Overrule);
      OdRxOverrule.addOverrule(OdDbPolyFaceMesh.desc(), PolyFaceMeshOverrule.Overrule);
      OdRxOverrule.addOverrule(OdDbArc.desc(), ArcOverrule.Overrule);
    }

    /// <summary>
    /// Removes the overrules in the reverse order of registration, and only then turns off the
    /// global overruling switch.
    /// </summary>
    private static void TerminateSnapOverruling()
    {
      OdRxOverrule.removeOverrule(OdDbArc.desc(), ArcOverrule.Overrule);
      OdRxOverrule.removeOverrule(OdDbPolyFaceMesh.desc(), PolyFaceMeshOverrule.Overrule);
      OdRxOverrule.removeOverrule(OdDb3dSolid.desc(), Solid3DOverrule.Overrule);
      OdRxOverrule.removeOverrule(OdDbRegion.desc(), RegionOverrule.Overrule);
      OdRxOverrule.removeOverrule(OdDbFace.desc(), FaceOverrule.Overrule);
      OdRxOverrule.removeOverrule(OdDbPolyline.desc(), PolylineOverrule.Overrule);
      OdRxOverrule.removeOverrule(OdDbSpline.desc(), SplineOverrule.Overrule);
      OdRxOverrule.removeOverrule(OdDbEllipse.desc(), EllipseOverrule.Overrule);
      OdRxOverrule.removeOverrule(OdDbPoint.desc(), PointOverrule.Overrule);
      OdRxOverrule.removeOverrule(OdDbCircle.desc(), CircleOverrule.Overrule);
      OdRxOverrule.removeOverrule(OdDbLine.desc(), LineOverrule.Overrule);

      OdRxOverrule.setIsOverruling(false);
    }

    /// <summary>
    /// Searches every child control of the form for a ToolStrip whose Tag text equals menuName,
    /// ignoring case. Returns null when no strip matches or no strip has a Tag.
    /// </summary>
    private ToolStrip LookForToolstrip(string menuName)
    {
      return ControlsHelper.GetAllChildren(this).OfType<ToolStrip>().FirstOrDefault(ts =>
      {
        return ts.Tag != null && ts.Tag.ToString().Equals(menuName, StringComparison.InvariantCultureIgnoreCase);
      });
    }

    /// <summary>
    /// Looks up the combo box caption for a mode by searching the caption-to-mode map by value. An
    /// unmapped mode yields a null key and leaves the combo box unchanged.
    /// </summary>
    private void UpdateCbLinLum(OverrulesModes om)
    {
      var modeName = SpotlightService.OverrulesModesCbx.FirstOrDefault(x => x.Value == om).Key;
      if (!string.IsNullOrEmpty(modeName))
      {
        // The value is written, and _notUserEvent raised, only when the caption actually differs,
        // so re-applying the current mode changes nothing.
        if (cbLinLum.EditValue == null || modeName != (cbLinLum.EditValue as string))
        {
          _notUserEvent = true;
          cbLinLum.EditValue = modeName;
        }
      }
    }

    /// <summary>
    /// Does nothing until a drawing database is loaded. Switching to Disable turns the spotlight
    /// off, highlights the current layer and regenerates the view. Switching away from Disable
    /// turns the overrules back on. Moving between two enabled modes does neither, and only
    /// refreshes the view.
    /// </summary>
    private void UpdateCadServiceLinLum(OverrulesModes oldVal, OverrulesModes newVal, bool forceUpdate = false)
    {
      if (CadService.Database != null)
      {
        CadService.SpotlightService.NotifySettingsChanged();
        CadService.SpotLightUpdate(null, null, false);
        if (newVal == OverrulesModes.Disable)
        {
          CadService.DisableSpotLight(_spotlightService);
          // Uses the database's own layer highlight until the service's layer-to-entity map is
          // filled, then uses the service's version.
          if (!CadService.IsLayEntsMapFilled)
            _tdDatabase.HilightLayer(_tdDatabase.getCLAYER());
          else
            CadService.HilightLayer(_tdDatabase.getCLAYER());

          CadService.SpotLightUpdateForced(null, null);
          ActiveDwgForm.Regen();
        }
        else if (oldVal == OverrulesModes.Disable)
        {
          CadService.ActivateOverrules(_spotlightService);
        }
        // These refresh steps run for every mode change, including Fading to Spotlight, so the
        // active part and the view pick up the new settings.
        LuaService.Redraw();
        var CurPart = CadService.Parts.ActivePart;
        PartViewerUtils.PartDwgActivated(CurPart, null, _tdDatabase, CadService, false);

        ActiveDwgForm.Regen3();
      }
    }

    /// <summary>aggiorna i pulsanti del popmenu</summary>
    private void UpdatePopLinLum(OverrulesModes om, SpotlightColorMode osm, OverrulesFadingLevel ofl)
    {
      // The flag is raised for the whole loop and cleared at the end, so the Checked changes made
      // here can be told apart from user clicks.
      _notUserEvent = true;

      if (!(bbiSpotL.DropDownControl is DevExpress.XtraBars.PopupMenu popmenu)) return;

      // The foreach casts every link of the popup to BarCheckItemLink, so the menu is expected to
      // hold only check-item links.
      foreach (BarCheckItemLink itm in popmenu.ItemLinks)
      {
        var mtItm = itm.Item as BarCheckItem;
        if (mtItm != null)
        {
          // At most one item ends up checked. For example, mode Fading with level Medium checks
          // only bciFadeMid and clears Off, both spotlight items and the other two fade items.
          var checkStatus = false;
          // Mode value 0 checks the Off item.
          if (om == OverrulesModes.Disable && mtItm == bciOff)
            checkStatus = true;
          else if (om == OverrulesModes.Spotlight)
          {
            if (osm == SpotlightColorMode.Mono && mtItm == bciSpOn)
              checkStatus = true;

            if (osm == SpotlightColorMode.Children && mtItm == bciSpOnChild)
              checkStatus = true;
          }
          else if (om == OverrulesModes.Fading)
          {
            if (ofl == OverrulesFadingLevel.Minimum && mtItm == bciFadeMin)
              checkStatus = true;

            if (ofl == OverrulesFadingLevel.Medium && mtItm == bciFadeMid)
              checkStatus = true;

            if (ofl == OverrulesFadingLevel.Maximum && mtItm == bciFadeMax)
              checkStatus = true;
          }

          // Checked is assigned only when it differs, which avoids raising a change for items
          // already in the right state.
          if (mtItm.Checked != checkStatus)
            mtItm.Checked = checkStatus;
        }
      }
      _notUserEvent = false;
    }

    internal PartsTreeControl GetPartsTreeControl()
    {
      return _ctrPartsTree;
    }

    /// <summary>
    /// Passes the text to the Lua service as a script. RunCommand below passes it as a native
    /// command instead.
    /// </summary>
    internal void RunLua(string luastr)
    {
      LuaService.ExecuteLua(luastr);
    }

    internal void RunCommand(string cmd)
    {
      LuaService.ExecuteNativeCommand(cmd);
    }

    /// <summary>
    /// Mirrors the saved snap mask onto the nine supported snap check items. The five items after
    /// them are always cleared, whatever bits the saved mask holds.
    /// </summary>
    private void InitializeSnaps()
    {
      int osmode = Settings.Default.Osmode;
      var intValue = QualenixOsnap.IntToSnapMode(osmode);
      bciEndPoint.Checked = intValue.HasFlag(SnapMode.kEndPoint);         // 1
      bciMidpoint.Checked = intValue.HasFlag(SnapMode.kMidPoint);         // 2
      bciCenter.Checked = intValue.HasFlag(SnapMode.kCenter);             // 4
      bciNode.Checked = intValue.HasFlag(SnapMode.kNode);                 // 8
      bciQuadrant.Checked = intValue.HasFlag(SnapMode.kQuadrant);         // 16
      bciIntersection.Checked = intValue.HasFlag(SnapMode.kIntersection); // 32
      bciPerpendicular.Checked = intValue.HasFlag(SnapMode.kPerpendicular); // 128
      bciTangent.Checked = intValue.HasFlag(SnapMode.kTangent);           // 256
      bciNearest.Checked = intValue.HasFlag(SnapMode.kNearest);           // 512

      bciInsertion.Checked = false;            // 64
      bciGeometricCenter.Checked = false;      // 1024
      bciApparentIntersection.Checked = false; // 2048
      bciExtension.Checked = false;            // 4096
      bciParallel.Checked = false;             // 8192
    }

    /// <summary>
    /// Restores every user setting to its default value. The form's controls are not refreshed
    /// here.
    /// </summary>
    public void ResetAllOpt()
    {
      Settings.Default.Reset();
    }

    private void grpOpzioni_CaptionButtonClick(object sender, DevExpress.XtraBars.Ribbon.RibbonPageGroupEventArgs e)
    {
      popupMenu1.ShowPopup(Control.MousePosition);
    }

    private void PartsTreeControl_SelectedPartsChanged(PartsTreeControl partsTree, SelectedPartsChangedEventArgs e)
    {
      if (_ctrAttributes != null)
      {
        _ctrAttributes.SelectedParts = e.SelectedParts;
      }
    }

    private void btApri_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      OpenFile();
    }

    private void btSfondoNero_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      // The button's Down state is the source of truth: it goes into the session data, not the
      // saved settings, and the background is then repainted.
      _sessionData.UseDarkBackground = ((BarButtonItem)e.Item).Down;
      ActiveDwgForm.UpdateBackground();
    }

    private void btMiniViewWidget_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      // Unlike the background toggle, this choice is saved in the persistent settings before being
      // applied to the active drawing.
      Settings.Default.ViewWidget = ((BarButtonItem)e.Item).Down;
      ActiveDwgForm.SetViewWidget(Settings.Default.ViewWidget);
    }

    private void beMiniUcsIcon_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (sender is ImageComboBoxEdit cb)
      {
        if (cb.SelectedItem is ImageComboBoxItem item)
        {
          // Only an item value boxed as short is applied. Items of any other value type are
          // ignored and the setting stays as it was.
          if (item.Value is short ivalue)
          {
            Settings.Default.UcsIcon = ivalue;
            ActiveDwgForm.SetUcsIcon(Settings.Default.UcsIcon);
          }
        }
      }
    }

    private void btHelp_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      var helper = Path.Combine(Program.ApplicationFolder, "WelveDex.pdf");
      // The manual is opened through the shell only if it exists in the application folder.
      // Otherwise the click does nothing.
      if (File.Exists(helper))
        System.Diagnostics.Process.Start(helper);
    }

    private void btAbout_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      var frm = new AboutForm();
      frm.ShowDialog();
    }

    /// <summary>
    /// Returns the text of the DescriptionAttribute on the enum member. It returns null when the
    /// value is not a single named member, such as a combination of flags, or when the member has
    /// no such attribute.
    /// </summary>
    public static string GetDescription(Enum value)
    {
      Type type = value.GetType();
      string name = Enum.GetName(type, value);
      if (name != null)
      {
        FieldInfo field = type.GetField(name);
        if (field != null)
        {
          if (Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) is DescriptionAttribute attr)
          {
            return attr.Description;
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Converts a setting's stored default text into a value of the setting's type. Enums are
    /// parsed by name, doubles by culture, and other types by their TypeConverter. Comma-separated
    /// colours are handled after a conversion failure. Anything left over becomes a new instance of
    /// the type.
    /// </summary>
    private object GetDefaultValue(System.Configuration.SettingsProperty setting)
    {
      if (setting.PropertyType.IsEnum)
        return Enum.Parse(setting.PropertyType, setting.DefaultValue.ToString());

      if (setting.DefaultValue != null)
      {
        var defVal = setting.DefaultValue.ToString();
        try
        {
          if (setting.PropertyType == typeof(double))
          {
            var culture = CultureInfo.CurrentCulture;
            double d = 0.0d;
            // Doubles are tried in the current culture first, then in English. For example, "0.5"
            // under an Italian culture fails because '.' is not the decimal separator there, and
            // the English retry then yields 0.5. If both attempts fail, the result is zero.
            var ok = double.TryParse(defVal, NumberStyles.Float, culture.GetFormat(typeof(NumberFormatInfo)) as NumberFormatInfo, out d);
            if (ok)
              return d;

            culture = new CultureInfo("en");
            ok = double.TryParse(defVal, NumberStyles.Float, culture.GetFormat(typeof(NumberFormatInfo)) as NumberFormatInfo, out d);
            if (ok)
              return d;

            return 0;
          }

          TypeConverter converter = TypeDescriptor.GetConverter(setting.PropertyType);
          return converter.ConvertFromString(defVal);
        }
        catch (Exception ex)
        {
          // A colour that the converter rejects, such as "255,128,0", is split into red, green and
          // blue and becomes Color.FromArgb(255, 128, 0). Any other exception is swallowed, and
          // control falls through to the default instance below.
          if (setting.PropertyType == typeof(Color) && defVal.Contains(','))
          {
            var strChannels = defVal.Split(',');
            var channels = strChannels.Select(item => int.Parse(item)).ToArray();
            return Color.FromArgb(channels[0], channels[1], channels[2]);
          }
        }
      }

      return Activator.CreateInstance(setting.PropertyType);
    }

    /// <summary>
    /// For each key in props, returns the default value shown in the editor. The defaults for all
    /// settings are converted once and then cached in _defaultPropsOrigValues. Keys with no
    /// matching setting keep the value passed in, so the result always has the same keys as props.
    /// </summary>
    private Dictionary<string, object> DefaultPropertiesValues(Dictionary<string, object> props)
    {
      var ret = new Dictionary<string, object>();
      if (_defaultPropsOrigValues == null)
      {
        var settings = Settings.Default.Properties;
        _defaultPropsOrigValues = new Dictionary<string, object>();
        foreach (System.Configuration.SettingsProperty setting in settings)
        {
          // The cache keeps the converted default, so later lookups compare and return typed
          // values.
          var defVal = GetDefaultValue(setting);
          _defaultPropsOrigValues.Add(setting.Name, defVal);
        }
      }
      foreach (var item in props)
      {
        if (_defaultPropsOrigValues.ContainsKey(item.Key))
        {
          var oldVal = _defaultPropsOrigValues[item.Key];
          // An Unknown default for CadConfigTarget is shown as Custom. The fading level is shown
          // by its description text, and every other enum by its member name.
          if (item.Key.Equals("CadConfigTarget") && oldVal.ToString() == CadConfigTarget.Unknown.ToString())
            ret.Add(item.Key, CadConfigTarget.Custom.ToString());
          else if (item.Key.Equals(nameof(Settings.Default.OverrulesFadingLevel)) && oldVal is Enum)
          {
            var desc = GetDescription(oldVal as Enum);
            ret.Add(item.Key, desc);
          } else if (oldVal is Enum)
            ret.Add(item.Key, oldVal.ToString());
          else
            ret.Add(item.Key, oldVal);
        }
        else
          ret.Add(item.Key, item.Value);
      }
      return ret;
    }

    /// <summary>
    /// Builds a list of cloned attributes whose read-only flags reflect the values in props. For
    /// each parent that has a ChildrenReadOnlyCondition, each named child becomes read-only when
    /// the parent's value is among that child's listed values, and editable otherwise.
    /// </summary>
    private BindingList<PropertyAttributes> DefaultPropertiesAttributesValues(Dictionary<string, object> props, BindingList<PropertyAttributes> propsAttrs)
    {
      var ret = new BindingList<PropertyAttributes>();
      foreach (PropertyAttributes item in propsAttrs.ToList())
      {
        var newItem = item.Clone() as PropertyAttributes;
        ret.Add(newItem);
      }

      foreach (var item in ret)
      {
        var dic = item.ChildrenReadOnlyCondition;
        if (dic != null)
        {
          foreach (var childName in dic.Keys)
          {
            var childProp = ret.FirstOrDefault(pa => pa.Name.Equals(childName, StringComparison.InvariantCultureIgnoreCase));
            // For example, a condition mapping "Child" to a list holding false makes Child
            // read-only when props holds false for the parent. props must contain every parent's
            // name, and each child name must match an attribute in the list.
            if (dic[childName].Contains(props[item.Name]))
              childProp.IsReadOnly = true;
            else
              childProp.IsReadOnly = false;
          }
        }
      }
      return ret;
    }
  }
}
