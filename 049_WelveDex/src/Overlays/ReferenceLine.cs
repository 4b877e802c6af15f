/*
 * Draws a straight line between two points as an overlay in an OdGsView, not stored in any
 * database. Register attaches it to the view through a new direct-render model. The caller then
 * sets both ends and the Drawing flag, and subViewportDraw emits a two-point polyline only while
 * Drawing is true. Clear resets both ends to the origin, turns drawing off and repaints the
 * device.
 */
using System.Drawing;
using QualenixLib.Utils;
using Teigha.Core;

namespace WelveDex.Overlays
{
    internal class ReferenceLine : OdGiDrawable
    {
        #region Fields

        private OdGsCache _pCache;
        private OdGsDevice _device;
        private OdGsView _view;
        private OdGsModel _model;

        private OdCmEntityColor _color;

        /// <summary>
        /// Allocated once and overwritten by SetStartPoint and SetEndPoint, so the caller's point
        /// objects are never held.
        /// </summary>
        private readonly OdGePoint3d _startPoint;
        private readonly OdGePoint3d _endPoint;
        #endregion

        #region Properties

        private bool _drawing;
        /// <summary>
        /// This flag is the only gate for subViewportDraw. Setting it does not notify the model; in
        /// this class only Clear does that.
        /// </summary>
        public bool Drawing
        {
            get
            {
                return _drawing;
            }
            set
            {
                _drawing = value;
            }
        }

        public Color GlyphColor
        {
            get { return QualenixColor.ToSystemColor(_color); }
            set { _color = QualenixColor.ToOdCmEntityColor(value); }
        }
        #endregion

        public ReferenceLine()
        {
            _pCache = null;
            Drawing = false;
            _startPoint = new OdGePoint3d();
            _endPoint = new OdGePoint3d();
            _color = QualenixColor.ToOdCmEntityColor(Color.DeepSkyBlue);
        }

        #region Methods

        public void Register(OdGsView view)
        {
            _view = view;
            _device = _view.device();
            _model = _device.createModel();
            _model.setRenderType(OdGsModel.RenderType.kDirect);
            _view.add(this, _model);
        }

        public void UnRegister(OdGsView view)
        {
            view.erase(this);
        }

        public void SetStartPoint(OdGePoint3d pt)
        {
            _startPoint.x = pt.x;
            _startPoint.y = pt.y;
            _startPoint.z = pt.z;
        }

        public void SetEndPoint(OdGePoint3d pt)
        {
            _endPoint.x = pt.x;
            _endPoint.y = pt.y;
            _endPoint.z = pt.z;
        }

        public bool Clean()
        {
            return false;
        }
        #endregion

        #region Overrved Methods

        public override bool isPersistent()
        {
            return false;
        }

        public override OdDbStub id()
        {
            return null;
        }

        public override void setGsNode(OdGsCache pGsNode)
        {
            _pCache = pGsNode;
        }

        public override OdGsCache gsNode()
        {
            return _pCache;
        }

        public void Clear()
        {
            // Clear uses _view, so Register must have run first; the device update makes the line
            // disappear immediately.
            SetStartPoint(new OdGePoint3d(0, 0, 0));
            SetEndPoint(new OdGePoint3d(0, 0, 0));
            Drawing = false;
            if (_model != null) _model.onModified(this, null);
            _view.device().invalidate();
            _view.device().update();
        }

        protected override void subViewportDraw(OdGiViewportDraw vd)
        {
            // While Drawing is false the overlay draws nothing, whatever its points hold.
            if (!Drawing) return;

            var gl = vd.geometry();
            var tr = vd.subEntityTraits();

            // The index and true colour both come from GlyphColor, which defaults to DeepSkyBlue.
            tr.setColor((ushort)_color.colorIndex());
            tr.setTrueColor(_color);
            tr.setFillType(OdGiFillType.kOdGiFillNever);

            if (_startPoint != null && _endPoint != null)
            {
                var points = new[] { _startPoint, _endPoint };
                gl.polyline(points);
            }

            _view.device().invalidate();
        }

        /// <summary>
        /// Returning false leaves all drawing to subViewportDraw.
        /// </summary>
        protected override bool subWorldDraw(OdGiWorldDraw wd)
        {
            return false;
        }

        protected override uint subSetAttributes(OdGiDrawableTraits traits)
        {
            return (uint)(SetAttributesFlags.kDrawableIsAnEntity | SetAttributesFlags.kDrawableRegenDraw);
        }
        #endregion
    }
}
