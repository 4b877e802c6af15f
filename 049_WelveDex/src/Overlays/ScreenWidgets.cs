/*
 * Draws two overlays in a Teigha graphics view: an axis icon near the lower-left corner and a
 * circular view dial with a small cube near the upper-right corner. Register attaches the drawable
 * to a view through a direct-render model. On each redraw, subViewportDraw reads the viewport
 * corners and the model-to-eye transform, then draws the icon and then the dial. Drawing the dial
 * stores its center and radii in fields. TrackPoint reads those fields to hit-test the cursor and
 * pick a WidgetViewPosition, and a changed position forces a repaint. Until the first draw the
 * radii are zero, so TrackPoint can only report None.
 */
using WelveDex.Helpers;
using Teigha.Core;
using QualenixLib.Extensions;
using System;
using System.Linq;
using WelveDex.Forms;
using QualenixLib.Utils;

namespace WelveDex.Overlays
{
    /// <summary>
    /// Non-persistent drawable with no database id, so it exists only as view geometry and carries
    /// its own cache node and display state.
    /// </summary>
    public class ScreenWidgets: OdGiDrawable
    {
        #region #### PRIVATE_MEMBERS ####
        /// <summary>
        /// Cache node handed over by the graphics system through setGsNode and returned by gsNode.
        /// </summary>
        private OdGsCache _pCache;
        /// <summary>
        /// Created in Register; TrackPoint, SetUcsIcon and SetViewWidget mark it modified so the
        /// direct-render cache is rebuilt.
        /// </summary>
        private OdGsModel _model;
        private OdGsView _view;
        /// <summary>
        /// Set only by Register; SetUcsIcon, SetViewWidget and TrackPoint call it without a null
        /// check, so Register must run before any of them.
        /// </summary>
        private OdGsDevice _device;
        private bool _showIcon;
        /// <summary>
        /// Only read when _showIcon is true; chooses whether the icon sits on the model origin or
        /// in the corner.
        /// </summary>
        private bool _showOrigin;
        private bool _showViewWidget;
        /// <summary>
        /// Last hit-test result from TrackPoint; DrawViewCube highlights a face from it and
        /// DrawText picks a label from it.
        /// </summary>
        private WidgetViewPosition _widgetPosition;
        /// <summary>
        /// Half of a 45 degree sector, so the ring divides into eight sectors centered on multiples
        /// of 45 degrees, with boundaries at odd multiples of 22.5 degrees.
        /// </summary>
        private const double DialAng = Math.PI / 8;
        /// <summary>
        /// Refreshed on every subViewportDraw so TrackPoint maps cursor points into the same eye
        /// space the dial was drawn in.
        /// </summary>
        private OdGeMatrix3d _modelToEye;
        /// <summary>
        /// Dial center in eye coordinates, 1.1 external radii in from the top-right viewport
        /// corner; written by DrawViewWidget.
        /// </summary>
        private OdGePoint3d _viewWidgetCenter;
        /// <summary>
        /// The four dial sizes stay zero until DrawViewWidget runs; with a zero external radius no
        /// point can fall inside the dial.
        /// </summary>
        private double _viewWidgetExternalRadius;
        private double _viewWidgetInternalRadius;
        private double _viewWidgetTargetRadius;
        private double _viewWidgetTargetDist;
        /// <summary>
        /// Device name passed to Register; when it equals "WinGDI", DrawViewWidget skips the filled
        /// disc and uses another color index.
        /// </summary>
        private string _graphicsDevice;
        #endregion

        #region #### CONSTRUCTION ####
        /// <summary>
        /// Identity transform and an origin center keep TrackPoint well defined before the first
        /// draw; with zero radii it only yields None.
        /// </summary>
        public ScreenWidgets()
        {
            _pCache = null;
            _modelToEye = OdGeMatrix3d.kIdentity;
            _viewWidgetCenter = new OdGePoint3d();
        }

        /// <summary>
        /// Raised only when the cursor moves from None to a dial position or back; the args tell
        /// which of the two happened.
        /// </summary>
        public event EventHandler<MouseWidgetEventArgs> MouseEnterEvent;
        #endregion

        #region #### MEMBER_FUNCTIONS ####
        public WidgetViewPosition WidgetPosition => _widgetPosition;

        /// <summary>
        /// Takes the device from the view, creates a kDirect model and adds this drawable to the
        /// view. It also resets the flags to icon shown in the corner and dial shown, so calling it
        /// again discards earlier SetUcsIcon or SetViewWidget choices.
        /// </summary>
        public void Register(OdGsView view, string graphicsDevice)
        {
            _view = view;
            _device = _view.device();
            _model = _device.createModel();
            _model.setRenderType(OdGsModel.RenderType.kDirect);
            _view.add(this, _model);
            _showIcon = true;
            _showOrigin = false;
            _showViewWidget = true;
            _graphicsDevice = graphicsDevice;
        }

        /// <summary>
        /// Removes the drawable from the given view; the cached view, device and model fields are
        /// left as they were.
        /// </summary>
        public void UnRegister(OdGsView view)
        {
            view.erase(this);
        }
       
        /// <summary>
        /// Mode 0 hides the icon and leaves _showOrigin unchanged. Mode 1 shows it in the corner,
        /// and modes 2 and 3 both place it at the origin when the origin is on screen. Any other
        /// value changes no flag but still triggers the redraw below.
        /// </summary>
        public void SetUcsIcon(int mode)
        {
            switch (mode)
            {
                case 0:
                    _showIcon = false;
                    break;
                case 1:
                    _showIcon = true;
                    _showOrigin = false;
                    break;
                case 2:
                    _showIcon = true;
                    _showOrigin = true;
                    break;
                case 3:
                    _showIcon = true;
                    _showOrigin = true;
                    break;
            }

            // onModified makes the direct-render model drop its cached geometry; invalidate then
            // schedules a repaint of the device.
            _model?.onModified(this, null);
            _device.invalidate();
        }

        /// <summary>
        /// Errors from the graphics calls or the form lookup are written to the console and not
        /// rethrown, so callers never see them.
        /// </summary>
        public void SetViewWidget(bool visible)
        {
            try
            {
                _showViewWidget = visible;
                _model?.onModified(this, null);
                _device.invalidate();
                MainViewerForm form = SystemHelper.MainForm();
                // An immediate update runs only when a main form exists and is not minimized;
                // otherwise the invalidate above waits for the next normal repaint.
                if (form != null && form.WindowState != System.Windows.Forms.FormWindowState.Minimized)
                {
                    _device.update();
                }
            }
            catch (OdError er)
            {
                var code = er.code();
                var descr = er.description();
                var msg = string.Format("QUALENIX Exception {0}.{1}Description: {2}", code, Environment.NewLine, descr);
                Console.WriteLine(msg);
            }
            catch (Exception ex)
            {
                var errStr = ExceptionsHelper.ExceptionToString(ex);
                Console.WriteLine(errStr);
            }
        }

        public bool IsUcsIconVisible()
        {
            return _showIcon;
        }
        #endregion

        #region #### OVERRIDES ####
        public override bool isPersistent() => false;
        public override OdDbStub id() => null;
        /// <summary>
        /// The graphics system stores its cache node here; gsNode hands the same object back on
        /// later redraws.
        /// </summary>
        public override void setGsNode(OdGsCache pGsNode) { _pCache = pGsNode; }
        public override OdGsCache gsNode() => _pCache;

        /// <summary>
        /// Maps a world point onto the dial. It measures the distance from the dial center and the
        /// angle in [0, 2π). Inside the inner circle the result is Top, or Bottom when Ctrl is
        /// held. In the ring, eight 45 degree sectors are used, and Ctrl turns the four corner
        /// sectors into their Bottom variants. For example, an angle of 100 degrees lies between
        /// 67.5 and 112.5 and gives Back. An angle exactly on a boundary, such as 22.5 degrees,
        /// matches no branch and gives None.
        /// </summary>
        public void TrackPoint(OdGePoint3d wcsRawPoint, bool isCtrlPressed)
        {
            // When the dial is hidden the position is cleared without raising the event or
            // repainting, even if it was not None before.
            if (!_showViewWidget)
            {
                _widgetPosition = WidgetViewPosition.None;
                return;
            }

            // A new point is transformed so the caller's point stays in world coordinates.
            var rawPoint = new OdGePoint3d(wcsRawPoint);
            rawPoint.transformBy(_modelToEye);
            var dist = rawPoint.distanceTo(_viewWidgetCenter);
            var x = rawPoint.x - _viewWidgetCenter.x;
            var y = rawPoint.y - _viewWidgetCenter.y;
            var ang = Math.Atan2(y, x);
            // Atan2 returns values in (-π, π]; adding 2π moves negative angles into one range. For
            // example, -π/2 becomes 3π/2, which is 12 DialAng and falls in the Front sector (11 to
            // 13).
            if (ang < 0) ang += 2 * Math.PI;
            var oldPos = _widgetPosition;
            _widgetPosition = WidgetViewPosition.None;
            if (dist < _viewWidgetExternalRadius)
            {
                if (dist < _viewWidgetInternalRadius)
                {
                    _widgetPosition = isCtrlPressed ? WidgetViewPosition.Bottom : WidgetViewPosition.Top;
                }
                else
                {
                    // The Right sector spans the 0 angle, so it needs two tests: below DialAng or
                    // above 15 DialAng.
                    if (ang < DialAng || ang > 15 * DialAng)
                        _widgetPosition = WidgetViewPosition.Right;
                    else if (ang > DialAng && ang < 3 * DialAng)
                        _widgetPosition = isCtrlPressed ? WidgetViewPosition.BottomBackRight : WidgetViewPosition.TopBackRight;
                    else if (ang > 3 * DialAng && ang < 5 * DialAng)
                        _widgetPosition = WidgetViewPosition.Back;
                    else if (ang > 5 * DialAng && ang < 7 * DialAng)
                        _widgetPosition = isCtrlPressed ? WidgetViewPosition.BottomBackLeft : WidgetViewPosition.TopBackLeft;
                    else if (ang > 7 * DialAng && ang < 9 * DialAng)
                        _widgetPosition = WidgetViewPosition.Left;
                    else if (ang > 9 * DialAng && ang < 11 * DialAng)
                        _widgetPosition = isCtrlPressed ? WidgetViewPosition.BottomFrontLeft : WidgetViewPosition.TopFrontLeft;
                    else if (ang > 11 * DialAng && ang < 13 * DialAng)
                        _widgetPosition = WidgetViewPosition.Front;
                    else if (ang > 13 * DialAng && ang < 15 * DialAng)
                        _widgetPosition = isCtrlPressed ? WidgetViewPosition.BottomFrontRight : WidgetViewPosition.TopFrontRight;
                }
            }

            // A repaint happens only on a change. Moving between two dial positions repaints
            // without the event, which fires only when one side of the change is None.
            if (oldPos != _widgetPosition)
            {
                if (oldPos == WidgetViewPosition.None || _widgetPosition == WidgetViewPosition.None)
                {
                    // isEnter is true when the cursor arrives from outside the dial and false when
                    // it leaves to None.
                    var isEnter = oldPos == WidgetViewPosition.None;
                    var args = new MouseWidgetEventArgs(isEnter);
                    OnMouseEnterEvent(args);
                }

                _model?.onModified(this, null);
                _device.invalidate();
                _device.update();
            }
        }

        /// <summary>
        /// Draws an X letter as the two diagonals of an h by w box centered on pt, using
        /// device-coordinate polylines, so pt must already be in eye coordinates.
        /// </summary>
        private static void DrawX(OdGiViewportGeometry geom, OdGePoint3d pt, double h, double w)
        {
            var halFh = h * 0.5;
            var halFw = w * 0.5;
            var ulPt = new OdGePoint3d(pt.x - halFw, pt.y - halFh, pt.z);
            var brPt = new OdGePoint3d(pt.x + halFw, pt.y + halFh, pt.z);
            var points = new OdGePoint3dArray() { ulPt, brPt };
            geom.polylineDc(points.ToArray());
            ulPt.Dispose();
            brPt.Dispose();
            points.Dispose();
            
            ulPt = new OdGePoint3d(pt.x + halFw, pt.y - halFh, pt.z);
            brPt = new OdGePoint3d(pt.x - halFw, pt.y + halFh, pt.z);
            points = new OdGePoint3dArray() { ulPt, brPt };
            geom.polylineDc(points.ToArray());
            ulPt.Dispose();
            brPt.Dispose();
            points.Dispose();
        }

        /// <summary>
        /// Draws a Y letter as three strokes from pt: one to pt.y - h/2 and two to the corners at
        /// pt.x ± w/2, pt.y + h/2.
        /// </summary>
        private static void DrawY(OdGiViewportGeometry geom, OdGePoint3d pt, double h, double w)
        {
            var halFh = h * 0.5;
            var halFw = w * 0.5;
            var middlePt = new OdGePoint3d(pt.x, pt.y - halFh, pt.z);
            var rightPt = new OdGePoint3d(pt.x + halFw, pt.y + halFh, pt.z);
            var leftPt = new OdGePoint3d(pt.x - halFw, pt.y + halFh, pt.z);
            var points = new OdGePoint3dArray() { pt, middlePt };
            geom.polylineDc(points.ToArray());
            points.Dispose();
            points = new OdGePoint3dArray() { pt, rightPt };
            geom.polylineDc(points.ToArray());
            points.Dispose();
            points = new OdGePoint3dArray() { pt, leftPt };
            geom.polylineDc(points.ToArray());
            points.Dispose();
            middlePt.Dispose();
            rightPt.Dispose();
        }

        /// <summary>
        /// Draws a Z letter as one polyline through four box corners: along the pt.y - h/2 edge,
        /// diagonally across, then along the pt.y + h/2 edge.
        /// </summary>
        private static void DrawZ(OdGiViewportGeometry geom, OdGePoint3d pt, double h, double w)
        {
            var halFh = h * 0.5;
            var halFw = w * 0.5;
            var ulPt = new OdGePoint3d(pt.x - halFw, pt.y - halFh, pt.z);
            var brPt = new OdGePoint3d(pt.x + halFw, pt.y + halFh, pt.z);
            var trPt = new OdGePoint3d(pt.x + halFw, pt.y - halFh, pt.z);
            var blPt = new OdGePoint3d(pt.x - halFw, pt.y + halFh, pt.z);
            var points = new OdGePoint3dArray() { trPt, ulPt, brPt, blPt };
            geom.polylineDc(points.ToArray());
            ulPt.Dispose();
            brPt.Dispose();
            trPt.Dispose();
            blPt.Dispose();
            points.Dispose();
        }

        /// <summary>
        /// Compares two doubles with a strict absolute tolerance. DrawUcsIcon uses it to find model
        /// axes whose screen projection has near-zero x and y, meaning the axis points along the
        /// view direction.
        /// </summary>
        public bool Equals(double v1, double v2, double tol = 1.0e-06)
        {
            return Math.Abs(v1 - v2) < tol;
        }

        /// <summary>
        /// All icon sizes come from the viewport height. For a height of 600, len is 30, the axes
        /// are 60 long, the plane squares have side 20, the letters are 10 high and about 6.67
        /// wide, and each letter sits 10 past its axis end. Axis lines and planes are drawn in
        /// model coordinates, while letters are transformed to eye space and drawn with device
        /// polylines.
        /// </summary>
        private void DrawUcsIcon(OdGiViewport vp, OdGiViewportGeometry geom, OdGiSubEntityTraits traits, OdGePoint2d ptLowLeft, OdGePoint2d ptTopRight)
        {
            if (!_showIcon) return;

            var m2eXform = vp.getWorldToEyeTransform();
            var e2mXform = vp.getEyeToWorldTransform();
            traits.setFillType(OdGiFillType.kOdGiFillNever);
            var len = Math.Abs(ptTopRight.y - ptLowLeft.y) / 20;
            var ll = len * 2;
            var ph = ll / 3;
            var hp = len / 3;
            var phf = hp * 2 / 3;
            var bsp = len / 3;

            
            // vzero is true when model Z projects to a near-zero screen vector, hzero the same for
            // Y and zzero for X; the label of an axis seen end-on is then skipped.
            var normal = new OdGeVector3d(OdGeVector3d.kZAxis);
            normal.transformBy(m2eXform);
            var vzero = Equals(normal.x, 0) && Equals(normal.y, 0);

            normal = new OdGeVector3d(OdGeVector3d.kYAxis);
            normal.transformBy(m2eXform);
            var hzero = Equals(normal.x, 0) && Equals(normal.y, 0);

            normal = new OdGeVector3d(OdGeVector3d.kXAxis);
            normal.transformBy(m2eXform);
            var zzero = Equals(normal.x, 0) && Equals(normal.y, 0);

            // inPrt is true only when the transformed model origin lies strictly inside the
            // viewport corners.
            var orgPt = new OdGePoint3d(OdGePoint3d.kOrigin);
            var eptPt = orgPt.Clone().transformBy(m2eXform);
            var inPrt = eptPt.x > ptLowLeft.x && eptPt.x < ptTopRight.x &&
                        eptPt.y > ptLowLeft.y && eptPt.y < ptTopRight.y;

            // Without origin display, or when the origin is off screen, the icon is anchored 2.5
            // len right of and above the lower-left corner, converted back to world coordinates.
            // For len 30 that is 75 units in each direction.
            if (!_showOrigin || !inPrt)
            {
                orgPt.Dispose();
                var or = new OdGePoint3d(ptLowLeft.x + len * 2.5, ptLowLeft.y + len * 2.5, 0);
                orgPt = or.Clone().transformBy(e2mXform);
                or.Dispose();
            }

            // Axis end points lie ll along the model X, Y and Z axes from the chosen anchor.
            var hPt = new OdGePoint3d(orgPt.x + ll, orgPt.y, orgPt.z);
            var vPt = new OdGePoint3d(orgPt.x, orgPt.y + ll, orgPt.z);
            var zPt = new OdGePoint3d(orgPt.x, orgPt.y, orgPt.z + ll);


            // X axis
            traits.setColor(1);
            using (var pts = new OdGePoint3dArray { orgPt, hPt })
            {
                geom.polyline(pts.ToArray());
            }
            if (!zzero)
            {
                // The label point is placed bsp beyond the axis end and moved into eye space,
                // because DrawX draws in device coordinates.
                using (var xPt = new OdGePoint3d(hPt.x + bsp, hPt.y, hPt.z).transformBy(m2eXform))
                {
                    DrawX(geom, xPt, hp, phf);
                }
            }
            

            // Y axis
            traits.setColor(3);
            using (var pts = new OdGePoint3dArray { orgPt, vPt })
            {
                geom.polyline(pts.ToArray());
            }
            if (!hzero)
            {
                using (var yPt = new OdGePoint3d(vPt.x, vPt.y + bsp, vPt.z).transformBy(m2eXform))
                {
                    DrawY(geom, yPt, hp, phf);
                }
            }
            

            // Z axis
            traits.setColor(5);
            using (var pts = new OdGePoint3dArray { orgPt, zPt })
            {
                geom.polyline(pts.ToArray());
            }
            if (!vzero)
            {
                using (var zzPt = new OdGePoint3d(zPt.x - bsp, zPt.y + bsp, zPt.z).transformBy(m2eXform))
                {
                    DrawZ(geom, zzPt, hp, phf);
                }
            }

            // X plane
            traits.setColor(40);
            // Three squares of side ph at the anchor, lying in the XZ, YZ and XY planes. They are
            // outlined first and then filled with transparency 0.2 using the same point arrays.
            var xplane = new OdGePoint3dArray { orgPt, new OdGePoint3d(orgPt.x + ph, orgPt.y, orgPt.z),
                new OdGePoint3d(orgPt.x + ph, orgPt.y, orgPt.z + ph), new OdGePoint3d(orgPt.x, orgPt.y, orgPt.z + ph) };

            // Y plane
            var yplane = new OdGePoint3dArray { orgPt, new OdGePoint3d(orgPt.x, orgPt.y + ph, orgPt.z),
                new OdGePoint3d(orgPt.x, orgPt.y + ph, orgPt.z + ph), new OdGePoint3d(orgPt.x, orgPt.y, orgPt.z + ph) };

            // Z plane
            var zplane = new OdGePoint3dArray { orgPt, new OdGePoint3d(orgPt.x + ph, orgPt.y, orgPt.z),
                new OdGePoint3d(orgPt.x + ph, orgPt.y + ph, orgPt.z), new OdGePoint3d(orgPt.x, orgPt.y + ph, orgPt.z) };

            geom.polyline(xplane.ToArray());
            geom.polyline(yplane.ToArray());
            geom.polyline(zplane.ToArray());

            traits.setColor(2);
            traits.setFillType(OdGiFillType.kOdGiFillAlways);
            traits.setTransparency(new OdCmTransparency(0.2));
            geom.polygon(xplane.ToArray());
            geom.polygon(yplane.ToArray());
            geom.polygon(zplane.ToArray());
            xplane.Dispose();
            yplane.Dispose();
            zplane.Dispose();
            hPt.Dispose();
            vPt.Dispose();
            zPt.Dispose();
        }

        /// <summary>
        /// Draws a small cube from three parallelograms. Corners are reached from the dial center
        /// and from a point side below it by Polar steps of length cs, 0.86 side, at 30 or 150
        /// degrees. The s1, s2 and tp faces are drawn first with the traits left by DrawViewWidget.
        /// Then the switch draws a highlight for the current position.
        /// </summary>
        private void DrawViewCube(OdGiViewportGeometry geom, OdGiSubEntityTraits traits, double side)
        {
            var cs = side * 0.86;
            var rad = QualenixGeom.ToRadian(30);
            var rightPt = _viewWidgetCenter.Clone();
            var topPt = _viewWidgetCenter.Polar(-Math.PI / 2, side);
            var btrPt = topPt.Polar(rad, cs);
            var rtPt = rightPt.Polar(rad, cs);
            var btlPt = topPt.Polar(Math.PI - rad, cs);
            var ltPt = rightPt.Polar(Math.PI - rad, cs);
            var tblPt = ltPt.Polar(rad, cs);
            var trbPt = btlPt.Polar(rad, cs);
            var tp = new OdGePoint3dArray { rightPt, rtPt, tblPt, ltPt };
            var bs = new OdGePoint3dArray { topPt, btrPt, trbPt, btlPt };
            var s1 = new OdGePoint3dArray { rightPt, topPt, btrPt, rtPt };
            var s2 = new OdGePoint3dArray { rightPt, ltPt, btlPt, topPt };

            var s3 = new OdGePoint3dArray { btrPt, rtPt, tblPt, trbPt };
            var s4 = new OdGePoint3dArray { btlPt, ltPt, tblPt, trbPt };

            // Only the two side faces and the top face form the base cube; bs, s3 and s4 are drawn
            // only as highlights.
            geom.polygon(s1.ToArray());
            geom.polygon(s2.ToArray());
            geom.polygon(tp.ToArray());
            // Step lengths for the corner highlight patches: wdt along the slanted edges and wdl
            // along the vertical ones.
            var wdt = cs * 0.3;
            var wdl = side * 0.3;

            // Highlight traits; the Bottom and BottomBackRight cases lower the transparency to
            // 0.30 for their patch.
            traits.setColor(140);
            traits.setFillType(OdGiFillType.kOdGiFillAlways);
            traits.setTransparency(new OdCmTransparency(0.6));
            switch (_widgetPosition)
            {
                case WidgetViewPosition.None:
                    break;
                case WidgetViewPosition.Top:
                    geom.polygon(tp.ToArray());
                    break;
                case WidgetViewPosition.Bottom:
                    traits.setTransparency(new OdCmTransparency(0.30));
                    geom.polygon(bs.ToArray());
                    break;
                case WidgetViewPosition.Right:
                    // Each side and corner case also circles the target spot on the dial at its
                    // sector angle: Right at 0, Back at π/2, Left at π, Front at -π/2, and corners
                    // at odd multiples of π/4. These match the sector centers used by TrackPoint.
                    // Top and Bottom draw no circle.
                    var rcPt = _viewWidgetCenter.Polar(0, _viewWidgetTargetDist);
                    geom.circle(rcPt, _viewWidgetTargetRadius, OdGeVector3d.kZAxis);
                    geom.polygon(s3.ToArray());
                    break;
                case WidgetViewPosition.Left:
                    var lcPt = _viewWidgetCenter.Polar(Math.PI, _viewWidgetTargetDist);
                    geom.circle(lcPt, _viewWidgetTargetRadius, OdGeVector3d.kZAxis);
                    geom.polygon(s2.ToArray());
                    break;
                case WidgetViewPosition.Front:
                    var fcPt = _viewWidgetCenter.Polar(-Math.PI / 2, _viewWidgetTargetDist);
                    geom.circle(fcPt, _viewWidgetTargetRadius, OdGeVector3d.kZAxis);
                    geom.polygon(s1.ToArray());
                    break;
                case WidgetViewPosition.Back:
                    var bcPt = _viewWidgetCenter.Polar(Math.PI / 2, _viewWidgetTargetDist);
                    geom.circle(bcPt, _viewWidgetTargetRadius, OdGeVector3d.kZAxis);
                    geom.polygon(s4.ToArray());
                    break;
                case WidgetViewPosition.TopBackRight:
                    var btcPt = tblPt.Polar(Math.PI + rad, wdt);
                    var btipPt = btcPt.Polar(-rad, wdt);
                    var rtbPt = btipPt.Polar(rad, wdt);
                    var pts = new OdGePoint3dArray { tblPt, btcPt, btipPt, rtbPt };
                    var tbrCenter = _viewWidgetCenter.Polar(Math.PI / 4, _viewWidgetTargetDist);
                    geom.circle(tbrCenter, _viewWidgetTargetRadius, OdGeVector3d.kZAxis);
                    geom.polygon(pts.ToArray());
                    break;
                case WidgetViewPosition.TopBackLeft:
                    var blbPt = ltPt.Polar(-Math.PI / 2, wdl);
                    var lbcPt = blbPt.Polar(-rad, wdt);
                    var ltrPt = lbcPt.Polar(Math.PI / 2, wdl);
                    var ltbcPt = ltrPt.Polar(rad, wdt);
                    var ltbcpPt = ltbcPt.Polar(Math.PI - rad, wdt);
                    var ltbpts = new OdGePoint3dArray { ltPt, blbPt, lbcPt, ltrPt, ltbcPt, ltbcpPt };
                    var tblCenter = _viewWidgetCenter.Polar(3 * Math.PI / 4, _viewWidgetTargetDist);
                    geom.circle(tblCenter, _viewWidgetTargetRadius, OdGeVector3d.kZAxis);
                    geom.polygon(ltbpts.ToArray());
                    break;
                case WidgetViewPosition.TopFrontLeft:
                    var rtbcPt = rightPt.Polar(rad , wdt);
                    var rrfpPt = rtbcPt.Polar(Math.PI - rad, wdt);
                    var rrfcPt = rrfpPt.Polar(Math.PI + rad, wdt);
                    var rrPt = rrfcPt.Polar(-Math.PI / 2, wdl);
                    var rframPt = rrPt.Polar(-rad, wdt);
                    var rfcPt = rframPt.Polar(rad, wdt);

                    var rp = new OdGePoint3dArray { rtbcPt, rrfpPt, rrfcPt, rrPt, rframPt, rfcPt };
                    var trfCenter = _viewWidgetCenter.Polar(5 * Math.PI / 4, _viewWidgetTargetDist);
                    geom.circle(trfCenter, _viewWidgetTargetRadius, OdGeVector3d.kZAxis);
                    geom.polygon(rp.ToArray());
                    break;
                case WidgetViewPosition.TopFrontRight:
                    var fltbcPt = rtPt.Polar(Math.PI - rad, wdt);
                    var fltbpPt = fltbcPt.Polar(Math.PI + rad, wdt);
                    var fltbcw = fltbpPt.Polar(-rad, wdt);
                    var fltrPt = fltbcw.Polar(-Math.PI / 2, wdl);
                    var flfcPt = fltrPt.Polar(rad, wdt);
                    var lp = new OdGePoint3dArray { rtPt, fltbcPt, fltbpPt, fltbcw, fltrPt, flfcPt };
                    var frtCenter = _viewWidgetCenter.Polar(7 * Math.PI / 4, _viewWidgetTargetDist);
                    geom.circle(frtCenter, _viewWidgetTargetRadius, OdGeVector3d.kZAxis);
                    geom.polygon(lp.ToArray());
                    break;
                case WidgetViewPosition.BottomBackRight:
                    var tblbcPt = rightPt.Polar(rad, wdt);

                    var tblbpPt = tblbcPt.Polar(Math.PI - rad, wdt);
                    var tblbwPt = tblbpPt.Polar(Math.PI + rad, wdt);
                    var tbltrPt = tblbwPt.Polar(-Math.PI / 2, wdl);
                    var blbcPt = tbltrPt.Polar(-rad, wdt);
                    var bbrPt = blbcPt.Polar(rad, wdt);
                    var brbp = new OdGePoint3dArray { tblbcPt, tblbpPt, tblbwPt, tbltrPt, blbcPt, bbrPt };
                    var btrCenter = _viewWidgetCenter.Polar(Math.PI / 4, _viewWidgetTargetDist);
                    geom.circle(btrCenter, _viewWidgetTargetRadius, OdGeVector3d.kZAxis);
                    traits.setTransparency(new OdCmTransparency(0.30));
                    geom.polygon(brbp.ToArray());
                    break;
                case WidgetViewPosition.BottomBackLeft:
                    var bkblbcPt = btlPt.Polar(-rad, wdt);
                    var bkblbtPt = bkblbcPt.Polar(Math.PI / 2, wdl);
                    var bkblbtrPt = bkblbtPt.Polar(Math.PI - rad, wdt);

                    var bkblbp = new OdGePoint3dArray { btlPt, bkblbcPt, bkblbtPt, bkblbtrPt };
                    var bblCenter = _viewWidgetCenter.Polar(3 * Math.PI / 4, _viewWidgetTargetDist);
                    geom.circle(bblCenter, _viewWidgetTargetRadius, OdGeVector3d.kZAxis);
                    geom.polygon(bkblbp.ToArray());
                    break;
                case WidgetViewPosition.BottomFrontLeft:
                    var bflbcPt = topPt.Polar(rad, wdt);
                    var bflbtPt = bflbcPt.Polar(Math.PI / 2, wdl);
                    var bflbtrPt = bflbtPt.Polar(Math.PI + rad, wdt);
                    var bflbcrPt = bflbtrPt.Polar(Math.PI - rad, wdt);
                    var bflbcrtPt = bflbcrPt.Polar(-Math.PI / 2, wdl);
                    var bflbp = new OdGePoint3dArray { topPt, bflbcPt, bflbtPt, bflbtrPt, bflbcrPt, bflbcrtPt };
                    var bflftCenter = _viewWidgetCenter.Polar(5 * Math.PI / 4, _viewWidgetTargetDist);
                    geom.circle(bflftCenter, _viewWidgetTargetRadius, OdGeVector3d.kZAxis);
                    geom.polygon(bflbp.ToArray());
                    break;
                case WidgetViewPosition.BottomFrontRight:
                    var btfblbtPt = btrPt.Polar(Math.PI / 2, wdl);
                    var btfblbtrPt = btfblbtPt.Polar(Math.PI + rad, wdt);
                    var btfblbcrtPt = btfblbtrPt.Polar(-Math.PI / 2, wdl);
                    var btfblbp = new OdGePoint3dArray { btrPt, btfblbtPt, btfblbtrPt, btfblbcrtPt };
                    var btffrtCenter = _viewWidgetCenter.Polar(7 * Math.PI / 4, _viewWidgetTargetDist);
                    geom.circle(btffrtCenter, _viewWidgetTargetRadius, OdGeVector3d.kZAxis);
                    geom.polygon(btfblbp.ToArray());
                    break;
                // Any value outside the listed positions throws, so a new WidgetViewPosition
                // member needs a case here and in DrawText.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Sizes scale with viewport height. For a height of 600, the external radius is 40, the
        /// center sits 44 in from the top-right corner, the internal radius is 20, the target
        /// circles have radius 6 at distance 30 (midway across the ring), and the cube side is 16.
        /// These fields are also the hit-test geometry read by TrackPoint.
        /// </summary>
        private void DrawViewWidget(OdGiViewport vp, OdGiViewportGeometry geom, OdGiSubEntityTraits traits, OdGePoint2d ptLowLeft, OdGePoint2d ptTopRight)
        {
            if (!_showViewWidget) return;

            _viewWidgetExternalRadius = Math.Abs(ptTopRight.y - ptLowLeft.y) / 15;
            var offset = _viewWidgetExternalRadius * 1.1;
            _viewWidgetInternalRadius = _viewWidgetExternalRadius * 0.5;
            _viewWidgetCenter = new OdGePoint3d(ptTopRight.x - offset, ptTopRight.y - offset, 0);
            var plines = new OdGePoint3dArray();
            for (int i = 1; i <= 8; i++)
            {
                var pt = _viewWidgetCenter.Polar(DialAng * (2 * i - 1), _viewWidgetExternalRadius);
                plines.Add(pt);
            }

            // Under WinGDI a different color index is used and the filled outer disc is skipped;
            // only the inner circle outline and the targets are drawn.
            traits.setColor((ushort)((_graphicsDevice.Equals("WinGDI")) ? 140 : 141));
            traits.setFillType(OdGiFillType.kOdGiFillAlways);
            traits.setTransparency(new OdCmTransparency(0.2));
            // Applies the eye-to-model transform so geometry given in eye coordinates lands at the
            // intended screen place, until mtSave is disposed at the end.
            var mtSave = new OdGiModelTransformSaver(geom, vp.getEyeToModelTransform());
            if (!_graphicsDevice.Equals("WinGDI")) geom.circle(_viewWidgetCenter, _viewWidgetExternalRadius, OdGeVector3d.kZAxis);
            traits.setFillType(OdGiFillType.kOdGiFillNever);
            geom.circle(_viewWidgetCenter, _viewWidgetInternalRadius, OdGeVector3d.kZAxis);
            // Transparency set here also applies to the target circles and the base cube faces
            // drawn next.
            traits.setTransparency(new OdCmTransparency(1));

            _viewWidgetTargetRadius = (_viewWidgetExternalRadius - _viewWidgetInternalRadius) * 0.3;
            _viewWidgetTargetDist = _viewWidgetInternalRadius + (_viewWidgetExternalRadius - _viewWidgetInternalRadius) * 0.5;

            // Eight target circles at 45 degree steps, one at the center of each ring sector.
            for (int i = 0; i < 8; i++)
            {
                var pt = _viewWidgetCenter.Polar(Math.PI / 4 * i, _viewWidgetTargetDist);
                geom.circle(pt, _viewWidgetTargetRadius, OdGeVector3d.kZAxis);
            }
            DrawViewCube(geom, traits, _viewWidgetInternalRadius * 0.8);
            // Text height is about 7 pixels whatever the zoom. For example, at 2 pixels per unit
            // in x, textSize is 3.5 units.
            var pixelsInUnitSquare = new OdGePoint2d();
            vp.getNumPixelsInUnitSquare(_viewWidgetCenter, pixelsInUnitSquare);
            var textSize = 7.0 / pixelsInUnitSquare.x;
            DrawText(geom, traits, textSize);
            mtSave.Dispose();
        }

        /// <summary>
        /// Labels shown under the dial, one for each WidgetViewPosition except None.
        /// </summary>
        private const string kTop = "Top";
        private const string kBottom = "Bottom";
        private const string kLeft = "Left";
        private const string kRight = "Right";
        private const string kFront = "Front";
        private const string kBack = "Back";
        private const string kTopBackRight = "Top-Back-Right";
        private const string kTopBackLeft = "Top-Back-Left";
        private const string kTopFrontLeft = "Top-Front-Left";
        private const string kTopFrontRight = "Top-Front-Right";
        private const string kBottomBackLeft = "Bottom-Back-Left";
        private const string kBottomBackRight = "Bottom-Back-Right";
        private const string kBottomFrontLeft = "Bottom-Front-Left";
        private const string kBottomFrontRight = "Bottom-Front-Right";

        /// <summary>
        /// Writes the label for the current position at a point 1.2 external radii from the dial
        /// center at angle -π/2, then shifted 0.9 radii toward lower x. For a radius of 40 that is
        /// 48 and 36 units. None writes nothing.
        /// </summary>
        private void DrawText(OdGiViewportGeometry geom, OdGiSubEntityTraits traits, double textSize)
        {
            var normal = new OdGeVector3d(0, 0, 1);
            var direction = new OdGeVector3d(1, 0, 0);
            var pos = _viewWidgetCenter.Polar(-Math.PI / 2, _viewWidgetExternalRadius * 1.2);
            pos.x -= _viewWidgetExternalRadius * 0.9;
            traits.setColor(140);
            traits.setTransparency(new OdCmTransparency(0.9));
            switch (_widgetPosition)
            {
                case WidgetViewPosition.None:
                    break;
                case WidgetViewPosition.Top:
                    // Each label uses width factor 0.8 and no oblique angle.
                    geom.text(pos, normal, direction, textSize, 0.8, 0, kTop);
                    break;
                case WidgetViewPosition.Bottom:
                    geom.text(pos, normal, direction, textSize, 0.8, 0, kBottom);
                    break;
                case WidgetViewPosition.Right:
                    geom.text(pos, normal, direction, textSize, 0.8, 0, kRight);
                    break;
                case WidgetViewPosition.Left:
                    geom.text(pos, normal, direction, textSize, 0.8, 0, kLeft);
                    break;
                case WidgetViewPosition.Front:
                    geom.text(pos, normal, direction, textSize, 0.8, 0, kFront);
                    break;
                case WidgetViewPosition.Back:
                    geom.text(pos, normal, direction, textSize, 0.8, 0, kBack);
                    break;
                case WidgetViewPosition.TopBackRight:
                    geom.text(pos, normal, direction, textSize, 0.8, 0, kTopBackRight);
                    break;
                case WidgetViewPosition.TopBackLeft:
                    geom.text(pos, normal, direction, textSize, 0.8, 0, kTopBackLeft);
                    break;
                case WidgetViewPosition.TopFrontLeft:
                    geom.text(pos, normal, direction, textSize, 0.8, 0, kTopFrontLeft);
                    break;
                case WidgetViewPosition.TopFrontRight:
                    geom.text(pos, normal, direction, textSize, 0.8, 0, kTopFrontRight);
                    break;
                case WidgetViewPosition.BottomBackRight:
                    geom.text(pos, normal, direction, textSize, 0.8, 0, kBottomBackRight);
                    break;
                case WidgetViewPosition.BottomBackLeft:
                    geom.text(pos, normal, direction, textSize, 0.8, 0, kBottomBackLeft);
                    break;
                case WidgetViewPosition.BottomFrontLeft:
                    geom.text(pos, normal, direction, textSize, 0.8, 0, kBottomFrontLeft);
                    break;
                case WidgetViewPosition.BottomFrontRight:
                    geom.text(pos, normal, direction, textSize, 0.8, 0, kBottomFrontRight);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Runs on every redraw. It refreshes _modelToEye, reads the viewport corners, draws the
        /// icon, then draws the dial, which also recomputes the geometry TrackPoint hit-tests
        /// against.
        /// </summary>
        protected override void subViewportDraw(OdGiViewportDraw vd)
        {
            OdGiViewport pVp = vd.viewport();
            _modelToEye = pVp.getModelToEyeTransform();
            OdGiViewportGeometry geom = vd.geometry();
            OdGiSubEntityTraits traits = vd.subEntityTraits();
            OdGePoint2d ptLowLeft = new OdGePoint2d(), ptTopRight = new OdGePoint2d();
            pVp.getViewportDcCorners(ptLowLeft, ptTopRight);

            DrawUcsIcon(pVp, geom, traits, ptLowLeft, ptTopRight);
            DrawViewWidget(pVp, geom, traits, ptLowLeft, ptTopRight);

            ptLowLeft.Dispose();
            ptTopRight.Dispose();
        }

        /// <summary>
        /// Returning false tells the graphics system that this drawable needs the
        /// viewport-dependent pass, so all drawing happens in subViewportDraw.
        /// </summary>
        protected override bool subWorldDraw(OdGiWorldDraw wd)
        {
            return false;
        }

        /// <summary>
        /// Marks the drawable as an entity, asks for regeneration on each draw and excludes it from
        /// plotting.
        /// </summary>
        protected override uint subSetAttributes(OdGiDrawableTraits traits)
        {
            return (uint)(OdGiDrawable.SetAttributesFlags.kDrawableIsAnEntity | OdGiDrawable.SetAttributesFlags.kDrawableRegenDraw |
                          OdGiDrawable.SetAttributesFlags.kDrawableNotPlottable);
        }

        /// <summary>
        /// Raises MouseEnterEvent; it is virtual so a subclass can intercept the notification.
        /// </summary>
        protected virtual void OnMouseEnterEvent(MouseWidgetEventArgs args)
        {
            MouseEnterEvent?.Invoke(this, args);
        }

        #endregion
    }
}
