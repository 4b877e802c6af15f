/*
 * Keeps a flat 2D view window as a centre (_cx, _cy) and a scale (_unitsPerPixel); ZoomExtents,
 * the ZoomWindow pair, ZoomIn/ZoomOut and the mouse wheel change it, and ToWorld maps pixels to
 * world points through it. GetPoint waits for a pick by pumping messages until OnMouseDown or
 * Escape in ProcessCmdKey clears _waiting. GetPointWindow, SelectEntity and the measures Distance,
 * Angle, Radius and Dimension are built on GetPoint. CreateViews must set the database first:
 * without it ZoomExtents returns at once and GetPoint fails. Most view settings only store a value
 * and repaint.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Teigha.Core;
using Teigha.TD;
using TopNet;
using WelveDex.Forms;
using WelveDex.Services;
using WelveDex.Various;

namespace WelveDex.UserControls {
  // The drawing view's own logic: whether it takes input, the view window (centre and size) that the zoom commands
  // and the mouse wheel change, picking points and entities in it, and the measures taken from the picked points.
  // Drawing the view is the engine's graphics device: the views are asked of the engine (none here: GetActiveView
  // gives null), and Regen/shade/UCS icon/view widget settings are kept for it.
  partial class DwgPreviewControl {
    /// <summary>
    /// SelectEntity returns RtNorm on a hit, RtCan when the pick is cancelled or no drawing is
    /// open, and RtError when nothing lies within reach; SelectEntities returns RtError.
    /// </summary>
    private const int RtNorm = 5100, RtCan = -5002, RtError = -5001;
    /// <summary>
    /// While a pick is pending, _waiting is true; the mouse-down or Escape that ends it sets
    /// _pickedOk.
    /// </summary>
    private bool _interaction = true, _opening, _waiting, _pickedOk;
    private OdDbDatabase _db;
    private SessionData _session;
    private Part _topPart;
    private PartsTreeControl _partsTree;
    /// <summary>
    /// The world point at the control's centre and the world units per pixel; the scale starts at 1
    /// so ToWorld works before any zoom.
    /// </summary>
    private double _cx, _cy, _unitsPerPixel = 1;
    private OdGePoint3d _picked;
    private ViewDirection _view = ViewDirection.Top;
    private int _shadeMode, _ucsIcon;
    private bool _viewWidget, _gameMode, _perspective;

    public double MouseWheelScaleFactor { get; set; }

    /// <summary>
    /// Between StartOpening and EndOpening this is false even when interaction is enabled, so the
    /// wheel does nothing then.
    /// </summary>
    public bool IsInteractionEnabled() { return _interaction && !_opening; }
    public void DisableInteraction() { _interaction = false; }
    public void EnableInteraction() { _interaction = true; }
    public void StartOpening() { _opening = true; }
    public void EndOpening() { _opening = false; }

    public void CreateViews(OdDbDatabase db, SessionData session) {
      _db = db;
      _session = session;
      ZoomExtents();
    }

    /// <summary>
    /// With _db cleared, later zooms and picks return early.
    /// </summary>
    public object DeleteViews() {
      _db = null;
      _topPart = null;
      Invalidate();
      return null;
    }

    public OdGsView GetActiveView() { return null; }
    public object GetView(int index) { return null; }

    public void InitPartStructure(Part top) { _topPart = top; }
    public void SetPartsTreeControl(PartsTreeControl tree) { _partsTree = tree; }

    public void Regen() { Invalidate(); }
    public void Regen3() { Invalidate(); }
    public void Resized() { Invalidate(); }
    public void UpdateBackground() { Invalidate(); }
    public void UpdateSnapMode() { }
    public void UpdateUnderMouseCheck() { }
    public void TestSection() { }
    public void SetView(ViewDirection direction) { _view = direction; ZoomExtents(); }
    public void ShadeMode(int mode) { _shadeMode = mode; Invalidate(); }
    public void SetGameMode(bool on) { _gameMode = on; }
    public void SetViewPerspective(bool on) { _perspective = on; Invalidate(); }
    public void SetUcsIcon(int icon) { _ucsIcon = icon; Invalidate(); }
    public void SetViewWidget(bool on) { _viewWidget = on; Invalidate(); }

    // The view window over the model-space extents (lines, circles, arcs) of the open drawing.
    public void ZoomExtents() {
      if (_db == null) return;
      // Start values are inverted so the first point sets both bounds; if model space holds no
      // line, circle or arc, minX stays above maxX.
      double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
      Action<double, double> add = (x, y) => { minX = Math.Min(minX, x); minY = Math.Min(minY, y); maxX = Math.Max(maxX, x); maxY = Math.Max(maxY, y); };
      using (var ms = (OdDbBlockTableRecord)_db.getModelSpaceId().safeOpenObject()) {
        var it = ms.newIterator();
        for (it.start(); !it.done(); it.step()) {
          var ent = it.entity();
          // Circles and arcs add the square around their full circle, so an arc can widen the
          // extents past its drawn part.
          if (ent is OdDbLine line) { add(line.startPoint().x, line.startPoint().y); add(line.endPoint().x, line.endPoint().y); }
          else if (ent is OdDbCircle c) { add(c.center().x - c.radius(), c.center().y - c.radius()); add(c.center().x + c.radius(), c.center().y + c.radius()); }
          else if (ent is OdDbArc a) { add(a.center().x - a.radius(), a.center().y - a.radius()); add(a.center().x + a.radius(), a.center().y + a.radius()); }
        }
      }
      if (minX > maxX) return;
      ZoomWindow(new OdGePoint3d(minX, minY, 0), new OdGePoint3d(maxX, maxY, 0));
    }

    /// <summary>
    /// The centre is the window's midpoint and the scale is the larger of the two axis ratios, so
    /// the whole window fits. For example, a 200×100 window in a 400×400 control gives max(0.5,
    /// 0.25) = 0.5 units per pixel. The floor of 1 pixel avoids dividing by zero, and 1e-9 keeps
    /// the scale positive when both points are the same.
    /// </summary>
    public void ZoomWindow(OdGePoint3d p1, OdGePoint3d p2) {
      _cx = (p1.x + p2.x) / 2;
      _cy = (p1.y + p2.y) / 2;
      double w = Math.Max(Width, 1), h = Math.Max(Height, 1);
      _unitsPerPixel = Math.Max(Math.Max(Math.Abs(p2.x - p1.x) / w, Math.Abs(p2.y - p1.y) / h), 1e-9);
      Invalidate();
    }

    public void ZoomWindow() {
      if (GetPointWindow(out var p1, out var p2)) ZoomWindow(p1, p2);
    }

    /// <summary>
    /// Halving the units per pixel doubles the magnification and keeps the centre.
    /// </summary>
    public void ZoomIn() { _unitsPerPixel /= 2; Invalidate(); }
    public void ZoomOut() { _unitsPerPixel *= 2; Invalidate(); }

    /// <summary>
    /// The pixel offset from the control's centre is scaled, and Y is flipped because screen Y
    /// grows downward. For example, with a 400×300 control, centre (10, 20) and scale 0.5, pixel
    /// (300, 50) maps to (60, 70).
    /// </summary>
    private OdGePoint3d ToWorld(Point p) {
      return new OdGePoint3d(_cx + (p.X - Width / 2.0) * _unitsPerPixel, _cy - (p.Y - Height / 2.0) * _unitsPerPixel, 0);
    }

    protected override void OnMouseWheel(MouseEventArgs e) {
      base.OnMouseWheel(e);
      if (!IsInteractionEnabled() || MouseWheelScaleFactor <= 0) return;
      // The point under the mouse stays where it is.
      var at = ToWorld(e.Location);
      // For example, a factor of 0.2 multiplies the scale by 0.8 on wheel-up and by 1.25 on
      // wheel-down; the clamp keeps the divisor at least 0.1.
      double f = e.Delta > 0 ? 1 - MouseWheelScaleFactor : 1 / (1 - Math.Min(MouseWheelScaleFactor, 0.9));
      _unitsPerPixel *= f;
      // This is ToWorld solved for the centre with the new scale, so `at` maps back to the mouse
      // pixel.
      _cx = at.x - (e.X - Width / 2.0) * _unitsPerPixel;
      _cy = at.y + (e.Y - Height / 2.0) * _unitsPerPixel;
      Invalidate();
    }

    protected override void OnMouseDown(MouseEventArgs e) {
      base.OnMouseDown(e);
      // Any button ends a pending pick, but only the left one accepts it.
      if (!_waiting) return;
      _pickedOk = e.Button == MouseButtons.Left;
      _picked = ToWorld(e.Location);
      _waiting = false;
    }

    protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
      // Returning true consumes Escape so it goes no further while a pick is pending.
      if (_waiting && keyData == Keys.Escape) { _pickedOk = false; _waiting = false; return true; }
      return base.ProcessCmdKey(ref msg, keyData);
    }

    // Asks for a point: a left click in the view gives it, Escape or another button cancels.
    public bool GetPoint(string prompt, out OdGePoint3d point) {
      point = null;
      if (_db == null) return false;
      // The prompt goes to standard output and is not drawn in the view.
      Console.WriteLine(prompt);
      Focus();
      _waiting = true;
      while (_waiting && !IsDisposed) {
        // DoEvents runs the mouse and key handlers on this same thread, and other UI events can
        // also run inside the loop.
        Application.DoEvents();
        Thread.Sleep(10);
      }
      _waiting = false;
      if (!_pickedOk) return false;
      point = _picked;
      return true;
    }

    /// <summary>
    /// p2 is set first because &amp;&amp; skips the second pick when the first is cancelled.
    /// </summary>
    public bool GetPointWindow(out OdGePoint3d p1, out OdGePoint3d p2) {
      p2 = null;
      return GetPoint(Properties.Resources.LuaService_RegisterViewerOnlyFunction_Pick_first_point___, out p1)
        && GetPoint(Properties.Resources.LuaService_RegisterViewerOnlyFunction_Pick_second_point___, out p2);
    }

    /// <summary>
    /// Up to four decimals with trailing zeros dropped: 2.5 gives "2.5" and 1/3 gives "0.3333".
    /// </summary>
    private static string F(double v) { return v.ToString("0.####", CultureInfo.CurrentCulture); }

    public string Distance() {
      if (!GetPointWindow(out var p1, out var p2)) return "Cancel";
      // ToWorld gives z = 0, so Delta Z is 0 for clicked points; picking (0,0) then (3,4) gives
      // Distance = 5.
      double dx = p2.x - p1.x, dy = p2.y - p1.y, dz = p2.z - p1.z;
      return $"Distance = {F(Math.Sqrt(dx * dx + dy * dy + dz * dz))}, Delta X = {F(dx)}, Delta Y = {F(dy)}, Delta Z = {F(dz)}";
    }

    // The angle at the first point picked, between the directions to the second and third points.
    public string Angle() {
      if (!GetPoint("Pick the vertex", out var v) || !GetPointWindow(out var p1, out var p2)) return "Cancel";
      double a = Math.Atan2(p2.y - v.y, p2.x - v.x) - Math.Atan2(p1.y - v.y, p1.x - v.x);
      // The absolute difference is taken mod 360 and folded into 0–180, so pick order does not
      // matter. For example, directions of 350° and 10° give 20.
      double deg = Math.Abs(a * 180 / Math.PI) % 360;
      if (deg > 180) deg = 360 - deg;
      return $"Angle = {F(deg)}";
    }

    public string Radius() {
      if (SelectEntity("Select a circle or an arc", out var id, out _) != RtNorm) return "Cancel";
      using (var ent = id.safeOpenObject()) {
        if (ent is OdDbCircle c) return $"Radius = {F(c.radius())}, Diameter = {F(2 * c.radius())}";
        if (ent is OdDbArc a) return $"Radius = {F(a.radius())}, Diameter = {F(2 * a.radius())}";
      }
      return "The entity is not a circle or an arc";
    }

    // Aligned: the distance of the two points; linear: its part along the direction the third point gives.
    public string Dimension(bool aligned) {
      if (!GetPointWindow(out var p1, out var p2) || !GetPoint("Pick the dimension line position", out var at)) return "Cancel";
      double dx = p2.x - p1.x, dy = p2.y - p1.y, angle = DimensionService.GetLinearRadAngle(p1, p2, at);
      // The linear value is the projection of p1→p2 onto the direction at `angle`; an angle of 0
      // gives |dx|.
      double value = aligned ? Math.Sqrt(dx * dx + dy * dy) : Math.Abs(Math.Cos(angle) * dx + Math.Sin(angle) * dy);
      var text = $"Dimension = {F(value)}";
      Console.WriteLine(text);
      return text;
    }

    // Picks the model-space line, circle or arc nearest to the clicked point, within 10 pixels.
    public int SelectEntity(string prompt, out OdDbObjectId id, out OdGePoint3d picked) {
      id = null;
      if (!GetPoint(prompt, out picked)) return RtCan;
      // The 10-pixel reach is converted to world units (5 at a scale of 0.5). Because best shrinks
      // with each hit and ties use <=, the nearest entity wins, and of equals the later one.
      double best = 10 * _unitsPerPixel;
      using (var ms = (OdDbBlockTableRecord)_db.getModelSpaceId().safeOpenObject()) {
        var it = ms.newIterator();
        for (it.start(); !it.done(); it.step()) {
          var ent = it.entity();
          double d = double.MaxValue;
          // This is the distance to the full circle, so an arc also matches near its undrawn part.
          if (ent is OdDbCircle c) d = Math.Abs(Dist(picked, c.center()) - c.radius());
          else if (ent is OdDbArc a) d = Math.Abs(Dist(picked, a.center()) - a.radius());
          else if (ent is OdDbLine l) d = SegmentDist(picked, l.startPoint(), l.endPoint());
          if (d <= best) { best = d; id = it.objectId(); }
        }
      }
      return id == null ? RtError : RtNorm;
    }

    // Selection sets (Lua ssget) are the engine's selection: the engine stand-in makes none.
    public int SelectEntities(string mode, OdGePoint3d[] points, OdResBuf filter, out OdDbObjectIdArray ids) {
      ids = null;
      return RtError;
    }

    private static double Dist(OdGePoint3d a, OdGePoint3d b) { return Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y)); }

    private static double SegmentDist(OdGePoint3d p, OdGePoint3d a, OdGePoint3d b) {
      double dx = b.x - a.x, dy = b.y - a.y, len = dx * dx + dy * dy;
      // t is clamped to 0–1 to keep the nearest point on the segment, and a zero-length line
      // measures to its start. For example, segment (0,0)–(10,0) and point (15,3) give t = 1 and a
      // distance of about 5.83.
      double t = len == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.x - a.x) * dx + (p.y - a.y) * dy) / len));
      return Dist(p, new OdGePoint3d(a.x + t * dx, a.y + t * dy, 0));
    }
  }
}
