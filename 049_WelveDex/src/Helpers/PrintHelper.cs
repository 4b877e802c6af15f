/*
 * Maps paper names and orientations to ISO 216 A-series sizes in millimetres, edits and reads the
 * plot settings of a Teigha drawing database, and lists the paper sizes of the system printer.
 * SetPrintParameter and SetPrintDefault both open the active layout for write and fetch its DXF
 * record chain with oddbEntGet. They walk to the AcDbPlotSettings subclass marker, change records
 * up to the next marker, and hand the whole chain back through oddbEntMod. DumpPlotSettings reads
 * the same settings through the plot settings validator into a name-to-value dictionary, which the
 * Dump extensions sort and show in a message box. SetPlotCfgName2Validator assigns a device and
 * media, with two fallbacks.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Globalization;
using System.Linq;
using System.Text;
using WelveDex;
using Teigha.Core;
using Teigha.TD;

namespace WelveDex.Helpers
{
    // Хелпер для печати
    public static class PrintHelper
    {
        /// <summary>
        /// Paper formats known by name. A0 to A6 carry the numbers 1 to 7, Custom is 0 and
        /// Undefined is -1. GuessPaperFormat turns a string into one of these, and ParsePageSize
        /// gives millimetre sizes only for the A members.
        /// </summary>
        public enum PaperFormat
        {
            Undefined = -1,
            Custom = 0,
            A0 = 1,
            A1 = 2,
            A2 = 3,
            A3 = 4,
            A4 = 5,
            A5 = 6,
            A6 = 7
        }

        /// <summary>
        /// Undefined can come back from GuessPaperOrientation when the text "Undefined" is parsed.
        /// ParsePageSize swaps width and height only for Landscape, so Undefined sizes come out as
        /// portrait.
        /// </summary>
        public enum PaperOrientation
        {
            Undefined = -1,
            Portrait = 0,
            Landscape = 1,
        }

        /// <summary>
        /// Each value is a DXF group code as it appears as restype in the layout's record chain
        /// after the AcDbPlotSettings marker. SetPrintParameter compares records against these
        /// numbers, so a value must match its group code exactly. Code 100, the subclass marker
        /// that bounds the section, is deliberately not a member.
        /// </summary>
        public enum PlotSettingDxfCode
        {
            PageSetupName = 1,
            PlotDevice = 2,
            PaperSize = 4,
            PlotViewName = 6,
            PageMarginLeft = 40,
            PageMarginBottom = 41,
            PageMarginRight = 42,
            PageMarginTop = 43,
            PageWidth = 44,
            PageHeight = 45,
            OriginX = 46,
            OriginY = 47,
            PlotWinLowLeftX = 48,
            PlotWinLowLeftY = 49,
            PlotWinTopRightX = 140,
            PlotWinTopRightY = 141,
            CustomScaleNum = 142,
            CustomScaleDen = 143,
            PlotLayoutFlag = 70,
            PlotPaperUnits = 72,
            PlotRotation = 73,
            PlotType = 74,
            PlotStyleSheet = 7,
            PlotScaleType = 75,
            ShadePlotMode = 76,
            ShadePlotResolution = 77,
            ShadePlotDpi = 78,
            PlotScaleValue = 147,
            PaperImageOriginX = 148,
            PaperImageOriginY = 149,
            ShadePlotId = 333,
        }


        /// <summary>
        /// Returns every member name in declaration order, including "Undefined" and "Custom",
        /// which makes nine entries.
        /// </summary>
        public static List<string> GetPaperFormats()
        {
            return Enum.GetNames(typeof(PaperFormat)).ToList();
        }

        /// <summary>
        /// Enum.Parse ignores case here, so "a4" gives PaperFormat.A4. A numeric string such as "5"
        /// also parses, to the member with that number or to an unnamed value. A name that matches
        /// no member throws ArgumentException.
        /// </summary>
        public static T ParseEnum<T>(string value)
        {
            return (T)Enum.Parse(typeof(T), value, true);
        }

        /// <summary>
        /// Any text that fails to parse, null included, ends up as PaperFormat.Custom instead of an
        /// exception. For example, "A3" gives A3 and "Letter" gives Custom.
        /// </summary>
        public static PaperFormat GuessPaperFormat(string s)
        {
            try
            {
                return ParseEnum<PaperFormat>(s);
            }
            catch (Exception e)
            {
                // The exception is only written to the console and is not rethrown, so control
                // falls through to the Custom result.
                Console.WriteLine(e);
            }
            return PaperFormat.Custom;
        }

        /// <summary>
        /// The single letters and underscore-prefixed letters are matched exactly before falling
        /// back to enum parsing. V and P mean portrait, while O and L mean landscape.
        /// </summary>
        public static PaperOrientation GuessPaperOrientation(string s)
        {
            if (s == "P" || s == "p" || s == "_P" || s == "_p" || s == "V" || s == "v")
                return PaperOrientation.Portrait;
            if (s == "L" || s == "l" || s == "_L" || s == "_l" || s == "O" || s == "o")
                return PaperOrientation.Landscape;

            // Other text, such as "landscape" in any case, goes through ParseEnum. Text that is
            // not a member name or a number throws ArgumentException, because there is no catch
            // here, unlike GuessPaperFormat.
            return ParseEnum<PaperOrientation>(s);
        }

        /// <summary>
        /// Sizes are in millimetres. The name must match exactly and is case-sensitive: an A-format
        /// followed by V gives the portrait size and by O the landscape size. For example, "A3O"
        /// yields w = 420 and h = 297, while "a3o" yields false with both sizes 0.
        /// </summary>
        public static bool ParsePageSize(string page, out double w, out double h)
        {
            // Only the default branch clears this, so the returned flag tells the caller whether w
            // and h hold a real size.
            var result = true;
            switch (page)
            {
                case "A0V":
                    w = 841;
                    h = 1189;
                    break;
                case "A1V":
                    w = 594;
                    h = 841;
                    break;
                case "A2V":
                    w = 420;
                    h = 594;
                    break;
                case "A3V":
                    w = 297;
                    h = 420;
                    break;
                case "A4V":
                    w = 210;
                    h = 297;
                    break;
                case "A5V":
                    w = 148;
                    h = 210;
                    break;
                case "A6V":
                    w = 105;
                    h = 148;
                    break;
                case "A0O":
                    h = 841;
                    w = 1189;
                    break;
                case "A1O":
                    h = 594;
                    w = 841;
                    break;
                case "A2O":
                    h = 420;
                    w = 594;
                    break;
                case "A3O":
                    h = 297;
                    w = 420;
                    break;
                case "A4O":
                    h = 210;
                    w = 297;
                    break;
                case "A5O":
                    h = 148;
                    w = 210;
                    break;
                case "A6O":
                    h = 105;
                    w = 148;
                    break;
                // Both out parameters must be assigned on every path, so an unknown name yields 0
                // x 0 together with false.
                default:
                    h = 0;
                    w = 0;
                    result = false;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Works like the string overload, but takes the format and orientation separately. Custom
        /// and Undefined formats give false and 0 x 0.
        /// </summary>
        public static bool ParsePageSize(PaperFormat pf, PaperOrientation po, out double w, out double h)
        {
            var result = true;
            switch (pf)
            {
                case PaperFormat.A0:
                    w = 841;
                    h = 1189;
                    break;
                case PaperFormat.A1:
                    w = 594;
                    h = 841;
                    break;
                case PaperFormat.A2:
                    w = 420;
                    h = 594;
                    break;
                case PaperFormat.A3:
                    w = 297;
                    h = 420;
                    break;
                case PaperFormat.A4:
                    w = 210;
                    h = 297;
                    break;
                case PaperFormat.A5:
                    w = 148;
                    h = 210;
                    break;
                case PaperFormat.A6:
                    w = 105;
                    h = 148;
                    break;
                default:
                    h = 0;
                    w = 0;
                    result = false;
                    break;
            }
            // The table holds portrait sizes, so landscape swaps them. For example, A4 with
            // Landscape gives w = 297 and h = 210. A failed lookup still swaps, but both values
            // are 0, so the result is unchanged.
            if (po == PaperOrientation.Landscape)
            {
                var t = h;
                h = w;
                w = t;
            }
            return result;
        }

        /// <summary>
        /// Writes val into every record whose group code equals dxfcode within the AcDbPlotSettings
        /// section of the active layout. It returns the result of oddbEntMod. val must be
        /// convertible to the record's kind: strings take val.ToString(), doubles and shorts go
        /// through Convert, and ShadePlotId needs a boxed OdDbObjectId. For example, PlotRotation
        /// with 1 finds the record with code 73 and calls setInt16(1).
        /// </summary>
        internal static OdResult SetPrintParameter(OdDbDatabase pDb, PlotSettingDxfCode dxfcode, object val)
        {
            OdResult res;
            // The layout must be opened for write because oddbEntMod changes it. Both using blocks
            // dispose the objects only after the write-back below has run.
            using (var pBTR = (OdDbBlockTableRecord)pDb.getActiveLayoutBTRId().safeOpenObject())
            using (var pLayout = (OdDbLayout)pBTR.getLayoutId().safeOpenObject(OpenMode.kForWrite))
            {
                // The head of the chain is kept in pRbOrig because pRb advances, and oddbEntMod
                // needs the complete chain, not the part after the marker.
                var pRb = TD_Db.oddbEntGet(pLayout);
                var pRbOrig = pRb;
                // Looks for the subclass marker with code 100 whose string is AcDbPlotSettings.
                // The type check makes sure getString is called only on a string-typed record.
                while (pRb != null)
                {
                    var rType = pRb.restype();
                    if (rType == 100 &&
                        OdDxfCode._getType(rType) == OdDxfCode.Type.String &&
                        pRb.getString() == "AcDbPlotSettings")
                    {
                        break;
                    }
                    pRb = pRb.next();
                }
                // Moves past the marker itself. If no marker was found, pRb stays null, the loop
                // below does nothing, and the unchanged chain is still written back.
                if (pRb != null)
                    pRb = pRb.next();
                // The scan stops at the next subclass marker, so records in subclasses that
                // follow, such as AcDbLayout, are left alone.
                for (; pRb != null && pRb.restype() != 100; pRb = pRb.next())
                {
                    var draggingType = pRb.restype();
                    // Only records whose code equals the requested one are changed. If the section
                    // holds that code more than once, each of those records gets the same value.
                    if ((int)dxfcode != draggingType)
                    {
                        continue;
                    }
                    switch (draggingType)
                    {
                        case 100:
                            break;
                        case (int)PlotSettingDxfCode.PageSetupName:
                            // val.ToString() throws NullReferenceException on a null val. The
                            // string-valued codes 1, 2, 4 and 6 all store the text unchanged.
                            pRb.setString(val.ToString());
                            break;
                        case (int)PlotSettingDxfCode.PlotDevice:
                            pRb.setString(val.ToString());
                            break;
                        case (int)PlotSettingDxfCode.PaperSize:
                            pRb.setString(val.ToString());
                            break;
                        case (int)PlotSettingDxfCode.PlotViewName:
                            pRb.setString(val.ToString());
                            break;
                        case (int)PlotSettingDxfCode.PageMarginLeft:
                            pRb.setDouble(Convert.ToDouble(val));
                            break;
                        case (int)PlotSettingDxfCode.PageMarginBottom:
                            pRb.setDouble(Convert.ToDouble(val));
                            break;
                        case (int)PlotSettingDxfCode.PageMarginRight:
                            pRb.setDouble(Convert.ToDouble(val));
                            break;
                        case (int)PlotSettingDxfCode.PageMarginTop:
                            pRb.setDouble(Convert.ToDouble(val));
                            break;
                        case (int)PlotSettingDxfCode.PageWidth:
                            pRb.setDouble(Convert.ToDouble(val));
                            break;
                        case (int)PlotSettingDxfCode.PageHeight:
                            pRb.setDouble(Convert.ToDouble(val));
                            break;
                        case (int)PlotSettingDxfCode.OriginX:
                            pRb.setDouble(Convert.ToDouble(val));
                            break;
                        case (int)PlotSettingDxfCode.OriginY:
                            pRb.setDouble(Convert.ToDouble(val));
                            break;
                        case (int)PlotSettingDxfCode.PlotWinLowLeftX:
                            pRb.setDouble(Convert.ToDouble(val));
                            break;
                        case (int)PlotSettingDxfCode.PlotWinLowLeftY:
                            pRb.setDouble(Convert.ToDouble(val));
                            break;
                        case (int)PlotSettingDxfCode.PlotWinTopRightX:
                            pRb.setDouble(Convert.ToDouble(val));
                            break;
                        case (int)PlotSettingDxfCode.PlotWinTopRightY:
                            pRb.setDouble(Convert.ToDouble(val));
                            break;
                        case (int)PlotSettingDxfCode.CustomScaleNum:
                            pRb.setDouble(Convert.ToDouble(val));
                            break;
                        case (int)PlotSettingDxfCode.CustomScaleDen:
                            pRb.setDouble(Convert.ToDouble(val));
                            break;
                        case (int)PlotSettingDxfCode.PlotLayoutFlag:
                            // Convert.ToInt16 throws OverflowException for values outside the
                            // 16-bit range, such as 40000.
                            pRb.setInt16(Convert.ToInt16(val));
                            break;
                        case (int)PlotSettingDxfCode.PlotPaperUnits:
                            pRb.setInt16(Convert.ToInt16(val));
                            break;
                        case (int)PlotSettingDxfCode.PlotRotation:
                            pRb.setInt16(Convert.ToInt16(val));
                            break;
                        case (int)PlotSettingDxfCode.PlotType:
                            pRb.setInt16(Convert.ToInt16(val));
                            break;
                        case (int)PlotSettingDxfCode.PlotStyleSheet:
                            pRb.setString(Convert.ToString(val));
                            break;
                        case (int)PlotSettingDxfCode.PlotScaleType:
                            pRb.setInt16(Convert.ToInt16(val));
                            break;
                        case (int)PlotSettingDxfCode.ShadePlotMode:
                            pRb.setInt16(Convert.ToInt16(val));
                            break;
                        case (int)PlotSettingDxfCode.ShadePlotResolution:
                            pRb.setInt16(Convert.ToInt16(val));
                            break;
                        case (int)PlotSettingDxfCode.ShadePlotDpi:
                            pRb.setInt16(Convert.ToInt16(val));
                            break;
                        case (int)PlotSettingDxfCode.PlotScaleValue:
                            pRb.setDouble(Convert.ToDouble(val));
                            break;
                        case (int)PlotSettingDxfCode.PaperImageOriginX:
                            pRb.setDouble(Convert.ToDouble(val));
                            break;
                        case (int)PlotSettingDxfCode.PaperImageOriginY:
                            pRb.setDouble(Convert.ToDouble(val));
                            break;
                        case (int)PlotSettingDxfCode.ShadePlotId:
                            // The cast unboxes directly, so val must already be an OdDbObjectId,
                            // or an InvalidCastException is thrown.
                            pRb.setObjectId((OdDbObjectId)val);
                            break;
                    }
                }
                // The modified chain is applied to the layout as a whole. Its result is what this
                // method returns, so a failed write shows up only in this value.
                res = TD_Db.oddbEntMod(pLayout, pRbOrig);
            }
            return res;
        }

        /// <summary>
        /// This resets every plot-setting field after the AcDbPlotSettings marker to fixed values.
        /// It uses the same chain walk and write-back as SetPrintParameter, but without filtering
        /// by code, and it also stops at the next subclass marker.
        /// </summary>
        internal static OdResult SetPrintDefault(OdDbDatabase pDb)
        {
            OdResult res;
            using (var pBTR = (OdDbBlockTableRecord)pDb.getActiveLayoutBTRId().safeOpenObject())
            using (var pLayout = (OdDbLayout)pBTR.getLayoutId().safeOpenObject(OpenMode.kForWrite))
            {
                // The same head-keeping pattern as SetPrintParameter: the whole chain starting at
                // pRbOrig is passed to oddbEntMod at the end.
                var pRb = TD_Db.oddbEntGet(pLayout);
                var pRbOrig = pRb;
                while (pRb != null)
                {
                    var currentType = pRb.restype();
                    if (currentType == 100 &&
                        OdDxfCode._getType(currentType) == OdDxfCode.Type.String &&
                        pRb.getString() == "AcDbPlotSettings")
                    {
                        break;
                    }
                    pRb = pRb.next();
                }
                // Skips the AcDbPlotSettings marker. Without one, nothing is reset, but the chain
                // is still written back.
                if (pRb != null)
                    pRb = pRb.next();
                for (; pRb != null && pRb.restype() != 100; pRb = pRb.next())
                {
                    var draggingType = pRb.restype();
                    // Every record in the section whose code is an enum member gets the fixed
                    // value below. Records with other codes pass through the switch untouched.
                    switch (draggingType)
                    {
                        case 100:
                            break;
                        case (int)PlotSettingDxfCode.PageSetupName:
                            pRb.setString("");
                            break;
                        case (int)PlotSettingDxfCode.PlotDevice:
                            pRb.setString("none_device");
                            break;
                        case (int)PlotSettingDxfCode.PaperSize:
                            pRb.setString("none_user_media");
                            break;
                        case (int)PlotSettingDxfCode.PlotViewName:
                            pRb.setString("");
                            break;
                        case (int)PlotSettingDxfCode.PageMarginLeft:
                            pRb.setDouble(0);
                            break;
                        case (int)PlotSettingDxfCode.PageMarginBottom:
                            pRb.setDouble(0);
                            break;
                        case (int)PlotSettingDxfCode.PageMarginRight:
                            pRb.setDouble(0);
                            break;
                        case (int)PlotSettingDxfCode.PageMarginTop:
                            pRb.setDouble(0);
                            break;
                        case (int)PlotSettingDxfCode.PageWidth:
                            pRb.setDouble(1000);
                            break;
                        case (int)PlotSettingDxfCode.PageHeight:
                            pRb.setDouble(2000);
                            break;
                        case (int)PlotSettingDxfCode.OriginX:
                            pRb.setDouble(0);
                            break;
                        case (int)PlotSettingDxfCode.OriginY:
                            pRb.setDouble(0);
                            break;
                        case (int)PlotSettingDxfCode.PlotWinLowLeftX:
                            pRb.setDouble(0);
                            break;
                        case (int)PlotSettingDxfCode.PlotWinLowLeftY:
                            pRb.setDouble(0);
                            break;
                        case (int)PlotSettingDxfCode.PlotWinTopRightX:
                            pRb.setDouble(0);
                            break;
                        case (int)PlotSettingDxfCode.PlotWinTopRightY:
                            pRb.setDouble(0);
                            break;
                        case (int)PlotSettingDxfCode.CustomScaleNum:
                            pRb.setDouble(1);
                            break;
                        case (int)PlotSettingDxfCode.CustomScaleDen:
                            pRb.setDouble(1);
                            break;
                        case (int)PlotSettingDxfCode.PlotLayoutFlag:
                            pRb.setInt16(16);
                            break;
                        case (int)PlotSettingDxfCode.PlotPaperUnits:
                            pRb.setInt16(1);
                            break;
                        case (int)PlotSettingDxfCode.PlotRotation:
                            pRb.setInt16(0);
                            break;
                        case (int)PlotSettingDxfCode.PlotType:
                            pRb.setInt16(1);
                            break;
                        case (int)PlotSettingDxfCode.PlotStyleSheet:
                            pRb.setString("");
                            break;
                        case (int)PlotSettingDxfCode.PlotScaleType:
                            pRb.setInt16(16);
                            break;
                        case (int)PlotSettingDxfCode.ShadePlotMode:
                            pRb.setInt16(0);
                            break;
                        case (int)PlotSettingDxfCode.ShadePlotResolution:
                            pRb.setInt16(0);
                            break;
                        case (int)PlotSettingDxfCode.ShadePlotDpi:
                            pRb.setInt16(100);
                            break;
                        case (int)PlotSettingDxfCode.PlotScaleValue:
                            pRb.setDouble(1);
                            break;
                        case (int)PlotSettingDxfCode.PaperImageOriginX:
                            pRb.setDouble(0);
                            break;
                        case (int)PlotSettingDxfCode.PaperImageOriginY:
                            pRb.setDouble(0);
                            break;
                        case (int)PlotSettingDxfCode.ShadePlotId:
                            // The shade plot reference is cleared to the null object id rather
                            // than left pointing at an object.
                            pRb.setObjectId(OdDbObjectId.kNull);
                            break;
                    }
                }
                res = TD_Db.oddbEntMod(pLayout, pRbOrig);
            }
            return res;
        }

        /// <summary>
        /// Collects plot settings into a dictionary keyed by display name. List values are stored
        /// as comma-joined strings under keys that start with an underscore, and scalar settings
        /// are stored as numbers, booleans or formatted text. Failed list queries store "Error: "
        /// followed by the result instead of throwing.
        /// </summary>
        internal static Dictionary<string, object> DumpPlotSettings(OdDbPlotSettingsValidator psv, OdDbPlotSettings ps)
        {
            var result = new Dictionary<string, object>();
            // The lists are refreshed first, so the media names below match the device currently
            // set on ps.
            psv.refreshLists(ps);
            using (var pMediaNames = new OdStringArray())
            {
                var res = psv.canonicalMediaNameList(ps, pMediaNames);
                if (res == OdResult.eOk)
                    result["_MediaNameList"] = pMediaNames.Aggregate((current, next) => current + ", " + next);
                else
                    result["_MediaNameList"] = string.Format("Error: {0}", res);
            }
            using (var pDeviceNames = new OdStringArray())
            {
                // The result of plotDeviceList is not checked, unlike the other two list queries.
                psv.plotDeviceList(pDeviceNames);
                result["_PlotDeviceList"] = pDeviceNames.Aggregate((current, next) => current + ", " + next);
            }
            using (var pPlotStyleSheetNames = new OdStringArray())
            {
                var res = psv.plotStyleSheetList(pPlotStyleSheetNames);
                if (res == OdResult.eOk)
                    result["_PlotStyleSheetList"] = string.Join(", ", pPlotStyleSheetNames);
                else
                    result["_PlotStyleSheetList"] = string.Format("Error: {0}", res);
            }
            // The four margins are stored as double values. Most other numeric settings are
            // formatted into strings.
            double v = ps.getBottomMargin();
            result["MarginBottom"] = v;
            v = ps.getTopMargin();
            result["MarginTop"] = v;
            v = ps.getLeftMargin();
            result["MarginLeft"] = v;
            v = ps.getRightMargin();
            result["MarginRight"] = v;
            result["CanonicalMediaName"] = ps.getCanonicalMediaName();
            result["CurrentStyleSheet"] = ps.getCurrentStyleSheet();

            // The scale is shown as "numerator:denominator", the same shape as Fraction.ToString.
            // For example, 1 and 100 give "1:100".
            double num, den;
            ps.getCustomPrintScale(out num, out den);
            result["CustomPrintScale"] = string.Format("{0}:{1}", num, den);

            OdGePoint2d po = ps.getPaperImageOrigin();
            result["PaperImageOrigin"] = po.ToString();
            result["PlotCfgName"] = ps.getPlotCfgName();
            double x, y;
            ps.getPlotOrigin(out x, out y);
            result["PlotOrigin"] = string.Format("X:{0}, Y:{1}", x, y);
            double left, bottom, right, top;
            // The out parameters come back as left, bottom, right, top, but the text lists top
            // before right.
            ps.getPlotPaperMargins(out left, out bottom, out right, out top);
            result["PlotPaperMargins"] = string.Format("L:{0}, B:{1}, T:{2}, R:{3}", left, bottom, top, right);
            double w, h;
            ps.getPlotPaperSize(out w, out h);
            result["PlotPaperSize"] = string.Format("W:{0}, H:{1}", w, h);
            result["PlotSettingsName"] = ps.getPlotSettingsName();
            result["PlotViewName"] = ps.getPlotViewName();
            double xmin, ymin, xmax, ymax;
            ps.getPlotWindowArea(out xmin, out ymin, out xmax, out ymax);
            result["PlotWindowArea"] = string.Format("Xm:{0}, Ym:{1}, XM:{2}, YM:{3}", xmin, ymin, xmax, ymax);
            result["UseStdScale"] = ps.useStandardScale();
            OdDbPlotSettings.StdScaleType stdScaleType = ps.stdScaleType();
            result["StdScaleType"] = stdScaleType.ToString();
            // v is reused for the standard scale. Unlike the other numbers, it is formatted with
            // the invariant culture, so the decimal separator is always a point.
            ps.getStdScale(out v);
            result["StdScale"] = v.ToString(CultureInfo.InvariantCulture);

            result["PlotAsRaster"] = ps.plotAsRaster();
            result["ModelType"] = ps.modelType();
            result["PlotCentered"] = ps.plotCentered();
            result["PlotHidden"] = ps.plotHidden();
            // Each of the enum switches below turns a known value into plain text, and anything
            // else into a fallback text.
            switch (ps.plotPaperUnits())
            {
                case OdDbPlotSettings.PlotPaperUnits.kInches:
                    result["PlotPaperUnits"] = "Inches";
                    break;
                case OdDbPlotSettings.PlotPaperUnits.kMillimeters:
                    result["PlotPaperUnits"] = "Millimeters";
                    break;
                case OdDbPlotSettings.PlotPaperUnits.kPixels:
                    result["PlotPaperUnits"] = "Pixels";
                    break;
                default:
                    result["PlotPaperUnits"] = "Undefined";
                    break;
            }
            result["PlotPlotStyles"] = ps.plotPlotStyles();
            switch (ps.plotRotation())
            {
                case OdDbPlotSettings.PlotRotation.k0degrees:
                    result["PlotRotation"] = "0";
                    break;
                case OdDbPlotSettings.PlotRotation.k90degrees:
                    result["PlotRotation"] = "90";
                    break;
                case OdDbPlotSettings.PlotRotation.k180degrees:
                    result["PlotRotation"] = "180";
                    break;
                case OdDbPlotSettings.PlotRotation.k270degrees:
                    result["PlotRotation"] = "270";
                    break;
                default:
                    result["PlotRotation"] = "Undefined";
                    break;
            }
            result["PlotTransparency"] = ps.plotTransparency();
            result["PlotViewportBorders"] = ps.plotViewportBorders();
            result["PlotWireframe"] = ps.plotWireframe();
            switch (ps.plotType())
            {
                case OdDbPlotSettings.PlotType.kDisplay:
                    result["PlotType"] = "Display";
                    break;
                case OdDbPlotSettings.PlotType.kExtents:
                    result["PlotType"] = "Extents";
                    break;
                case OdDbPlotSettings.PlotType.kLimits:
                    result["PlotType"] = "Limits";
                    break;
                case OdDbPlotSettings.PlotType.kView:
                    result["PlotType"] = "View";
                    break;
                case OdDbPlotSettings.PlotType.kWindow:
                    result["PlotType"] = "Window";
                    break;
                case OdDbPlotSettings.PlotType.kLayout:
                    result["PlotType"] = "Layout";
                    break;
                default:
                    result["PlotType"] = "Undefined";
                    break;
            }
            result["PrintLineweights"] = ps.printLineweights();
            result["ScaleLineweights"] = ps.scaleLineweights();
            switch (ps.shadePlot())
            {
                case OdDbPlotSettings.ShadePlotType.kAsDisplayed:
                    result["ShadePlotType"] = "AsDisplayed";
                    break;
                case OdDbPlotSettings.ShadePlotType.kWireframe:
                    result["ShadePlotType"] = "Wireframe";
                    break;
                case OdDbPlotSettings.ShadePlotType.kHidden:
                    result["ShadePlotType"] = "Hidden";
                    break;
                case OdDbPlotSettings.ShadePlotType.kRendered:
                    result["ShadePlotType"] = "Rendered";
                    break;
                case OdDbPlotSettings.ShadePlotType.kVisualStyle:
                    result["ShadePlotType"] = "VisualStyle";
                    break;
                case OdDbPlotSettings.ShadePlotType.kRenderPreset:
                    result["ShadePlotType"] = "RenderPreset";
                    break;
                default:
                    result["ShadePlotType"] = "Undefinded";
                    break;
            }
            switch (ps.shadePlotResLevel())
            {
                case OdDbPlotSettings.ShadePlotResLevel.kDraft:
                    result["ShadePlotResLevel"] = "Draft";
                    break;
                case OdDbPlotSettings.ShadePlotResLevel.kPreview:
                    result["ShadePlotResLevel"] = "Preview";
                    break;
                case OdDbPlotSettings.ShadePlotResLevel.kNormal:
                    result["ShadePlotResLevel"] = "Normal";
                    break;
                case OdDbPlotSettings.ShadePlotResLevel.kPresentation:
                    result["ShadePlotResLevel"] = "Presentation";
                    break;
                case OdDbPlotSettings.ShadePlotResLevel.kMaximum:
                    result["ShadePlotResLevel"] = "Maximum";
                    break;
                case OdDbPlotSettings.ShadePlotResLevel.kCustom:
                    result["ShadePlotResLevel"] = "Custom";
                    break;
                default:
                    result["ShadePlotResLevel"] = "Undefined";
                    break;
            }
            return result;
        }

        /// <summary>
        /// A layout is also a plot settings object, so it is cast and dumped. The layout name is
        /// then added on top.
        /// </summary>
        internal static Dictionary<string, object> DumpPlotSettings(OdDbPlotSettingsValidator psv, OdDbLayout lay)
        {
            var res = DumpPlotSettings(psv, OdDbPlotSettings.cast(lay));
            res["LayoutName"] = lay.getLayoutName();
            return res;
        }

        /// <summary>
        /// Extension method that shows the settings of a layout, including LayoutName, as one "key
        /// = value" line per setting in a modal Windows Forms message box.
        /// </summary>
        internal static void Dump(this OdDbPlotSettingsValidator psv, OdDbLayout lay)
        {
            var dump = DumpPlotSettings(psv, lay);
            var m = new StringBuilder();
            var names = dump.Keys.ToList();
            // Keys are sorted so that the dump is in the same order every time, whatever the
            // dictionary's internal order.
            names.Sort();
            foreach (var k in names)
                m.AppendFormat("{0} = {1}{2}", k, dump[k], Environment.NewLine);
            // TrimEnd drops the newline that the last AppendFormat adds.
            var res = m.ToString().TrimEnd();
            System.Windows
                .Forms
                .MessageBox
                .Show(res);
        }

        /// <summary>
        /// Same display as the layout overload, but for plain plot settings, so there is no
        /// LayoutName entry. Passing an OdDbLayout variable picks the other overload.
        /// </summary>
        internal static void Dump(this OdDbPlotSettingsValidator psv, OdDbPlotSettings lay)
        {
            var dump = DumpPlotSettings(psv, lay);
            var m = new StringBuilder();
            var names = dump.Keys.ToList();
            names.Sort();
            foreach (var k in names)
                m.AppendFormat("{0} = {1}{2}", k, dump[k], Environment.NewLine);
            var res = m.ToString().TrimEnd();
            System.Windows
                .Forms
                .MessageBox
                .Show(res);
        }

        /// <summary>
        /// Finds the canonical media name whose locale name equals localeMediaName, using an exact,
        /// case-sensitive comparison. If none matches, it returns the first canonical name in the
        /// list.
        /// </summary>
        public static string GetCanonicalByLocaleMediaName(OdDbPlotSettings plotSettings,
            OdDbPlotSettingsValidator plotSettingsValidator, string localeMediaName)
        {
            using (var sa = new OdStringArray())
            {
                plotSettingsValidator.canonicalMediaNameList(plotSettings, sa);
                foreach (string mediaName in sa)
                {
                    // The locale name is requested for each candidate, so the cost grows with the
                    // number of media the device offers.
                    string llm = plotSettingsValidator.getLocaleMediaName(plotSettings, mediaName);
                    if (llm == localeMediaName)
                        return mediaName;
                }
                return sa[0];
            }
        }

        /// <summary>
        /// With available set, the names come from the paper sizes of the default printer created
        /// by PrinterSettings, one entry per listed size, so a kind can appear more than once.
        /// Otherwise, every PaperKind member name is listed. Either list is sorted before it is
        /// returned.
        /// </summary>
        public static List<string> GetPaperKindsDescriptions(bool available)
        {
            var resultList = new List<string>();
            if (available)
            {
                var printerSettings = new PrinterSettings();

                foreach (PaperSize ll in printerSettings.PaperSizes)
                {
                    var kind = ll.Kind;
                    resultList.Add(kind.ToString());
                }
            }
            else resultList.AddRange(Enum.GetNames(typeof(PaperKind)));
            resultList.Sort();
            return resultList;
        }

        /// <summary>
        /// Parsing ignores case, so "a4" gives PaperKind.A4. Numeric text also succeeds through
        /// Enum.TryParse.
        /// </summary>
        public static bool GetPaperKind(string pkName, out PaperKind pk)
        {
            return Enum.TryParse(pkName, true, out pk);
        }

        public static bool GetPaperKind(int pkNum, out PaperKind pk)
        {
            // Both out values are set before the conversion, so the caller gets Custom and false
            // if the conversion does not complete.
            pk = PaperKind.Custom;
            bool result = false;
            try
            {
                pk = (PaperKind)pkNum;
                result = true;
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// With available set, the sizes come from the default printer. Otherwise, one PaperSize is
        /// built per PaperKind value. Only its RawKind is set, so its Kind matches but its name and
        /// dimensions keep their defaults.
        /// </summary>
        public static List<PaperSize> GetSystemPaperSizes(bool available)
        {
            var paperSizes = new List<PaperSize>();
            if (available)
            {
                var printerSettings = new PrinterSettings();
                paperSizes.AddRange(printerSettings.PaperSizes.Cast<PaperSize>());
            }
            else
            {
                var paperKinds = Enum.GetValues(typeof(PaperKind));
                foreach (var paperKind in paperKinds)
                {
                    var paperSize = new PaperSize
                    {
                        RawKind = (int)paperKind
                    };
                    paperSizes.Add(paperSize);
                }
            }
            return paperSizes;
        }

        /// <summary>
        /// Returns the default printer's first paper size of the given kind, or null when the
        /// printer lists none of that kind.
        /// </summary>
        public static PaperSize Pk2Ps(PaperKind pk)
        {
            var printerSettings = new PrinterSettings();
            var result = printerSettings.PaperSizes.Cast<PaperSize>().AsQueryable()
                .FirstOrDefault(paperSize => paperSize.Kind.Equals(pk));
            return result;
        }

        /// <summary>
        /// Sets the plot device and media on plotStg through the validator, trying three steps in
        /// order. The first uses the given device and media, the second the given device with an
        /// empty media name, and the last "None" with "none_user_media". Each step runs only when
        /// the previous setPlotCfgName call, or DebugHelper.ValidateResult on its result, throws.
        /// </summary>
        public static void SetPlotCfgName2Validator(OdDbPlotSettingsValidator plotSettingVal, OdDbPlotSettings plotStg,
            string deviceName, string canonicalMediaName, bool validNames = false)
        {
            var currDevice = plotStg.getPlotCfgName();
            var currMedia = plotStg.getCanonicalMediaName();
            // The early return happens only when the caller sets validNames and both names already
            // match. Otherwise, the names are assigned again.
            if (validNames && currDevice == deviceName && currMedia == canonicalMediaName)
                return;
            try
            {
                var res = plotSettingVal.setPlotCfgName(plotStg, deviceName,
                    canonicalMediaName);
                DebugHelper.ValidateResult(res);
            }
            catch (Exception)
            {
                try
                {
                    var res = plotSettingVal.setPlotCfgName(plotStg, deviceName, string.Empty);
                    DebugHelper.ValidateResult(res);
                }
                catch (Exception)
                {
                    try
                    {
                        var res = plotSettingVal.setPlotCfgName(plotStg, "None", "none_user_media");
                        DebugHelper.ValidateResult(res);
                    }
                    catch (Exception ex)
                    {
                        // When all three attempts fail, the last error is only shown to the user
                        // and not rethrown, so the caller cannot tell that it failed.
                        System.Windows
                            .Forms
                            .MessageBox
                            .Show(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Fetches the device list into a temporary array that is disposed on return. Nothing is
        /// stored or returned, and plotSettings is not read.
        /// </summary>
        public static void InitPlotDevices(OdDbPlotSettingsValidator plotSettingsValidator, OdDbPlotSettings plotSettings)
        {
            using (var devList = new OdStringArray())
            {
                plotSettingsValidator.plotDeviceList(devList);
            }
        }

        /// <summary>
        /// Fetches the canonical media names for plotSettings into a temporary array that is
        /// disposed on return.
        /// </summary>
        public static void InitMediaNames(OdDbPlotSettingsValidator plotSettingsValidator, OdDbPlotSettings plotSettings)
        {
            using (var mediaNames = new OdStringArray())
            {
                plotSettingsValidator.canonicalMediaNameList(plotSettings, mediaNames);
            }
        }

        public static void InitPlotStyles(OdDbPlotSettingsValidator plotSettingsValidator, OdDbPlotSettings plotSettings)
        {
            using (var plotStyles = new OdStringArray())
            {
                OdResult res = plotSettingsValidator.plotStyleSheetList(plotStyles);
                // Only the style sheet query has its result passed to DebugHelper.ValidateResult.
                // The other two Init methods do not check theirs.
                DebugHelper.ValidateResult(res);
            }
        }

        /// <summary>
        /// This multiplies by 25.4/100, as for hundredths of an inch. For example, 100 gives
        /// 25.4.
        /// </summary>
        public static double HundredthsToMillimeters(double val)
        {
            return val * 25.4 / 100;
        }
    }
}
