/*
 * Draws a dimension preview that exists only in an OdGsView and is not stored in a database. Once
 * registered, it holds two picked points and a cursor point, and each Track call moves the cursor
 * point and asks the graphics model to redraw. On redraw, subViewportDraw builds two extension
 * lines and a dimension line through the cursor, either parallel to the picked segment or along an
 * angle from DimensionService, and emits them as one four-point polyline. Register must run before
 * Clear, because Clear uses the view Register stores; Clear hides the preview until the next
 * Track.
 */
using System;
using System.Drawing;
using QualenixLib.Utils;
using WelveDex.Services;
using WelveDex.Snap;
using Teigha.Core;

namespace WelveDex.Overlays
{
    internal class DimensionPreview : OdGiDrawable
    {
        #region Fields

        /// <summary>
        /// Cache node handed in by the graphics system through setGsNode and returned by gsNode; it
        /// starts null.
        /// </summary>
        private OdGsCache _pCache;

        private OdGsView _view;
        private OdGsModel _model;
        private OdGsDevice _device;

        private OdCmEntityColor _color;

        /// <summary>
        /// The three points are allocated once and then overwritten component by component, so
        /// later changes to a caller's point object do not reach the preview.
        /// </summary>
        private readonly OdGePoint3d _firstPt;
        private readonly OdGePoint3d _secondPt;
        private readonly OdGePoint3d _dimLinePoint;

        #endregion

        #region Properties

        /// <summary>
        /// While false, subViewportDraw draws nothing; Track sets it and Clear resets it.
        /// </summary>
        public bool Tracking { get; set; }

        public Color GlyphColor
        {
            get { return QualenixColor.ToSystemColor(_color); }
            set { _color = QualenixColor.ToOdCmEntityColor(value); }
        }

        /// <summary>
        /// Chooses the branch in subViewportDraw: true draws a dimension parallel to the picked
        /// segment, false one along the angle from DimensionService.
        /// </summary>
        private bool _aligned = true;
        #endregion

        public DimensionPreview()
        {
            _pCache = null;
            Tracking = false;
            _firstPt = new OdGePoint3d();
            _secondPt = new OdGePoint3d();
            _dimLinePoint = new OdGePoint3d();
            _aligned = true;
            _color = QualenixColor.ToOdCmEntityColor(Color.DeepSkyBlue);
        }

        #region Methods

        public void Register(OdGsView view)
        {
            _view = view;
            _device = _view.device();
            // The overlay gets a model of its own in direct render mode; Track and Clear notify
            // this model so that only this drawable is redrawn.
            _model = _device.createModel();
            _model.setRenderType(OdGsModel.RenderType.kDirect);
            _view.add(this, _model);
        }

        public void UnRegister(OdGsView view)
        {
            view.erase(this);
        }

        public void SetFirstPoint(OdGePoint3d pt)
        {
            _firstPt.x = pt.x;
            _firstPt.y = pt.y;
            _firstPt.z = pt.z;
        }

        public void SetSecondPoint(OdGePoint3d pt)
        {
            _secondPt.x = pt.x;
            _secondPt.y = pt.y;
            _secondPt.z = pt.z;
        }

        public void SetAligned(bool aligned)
        {
            _aligned = aligned;
        }

        public void SetPoints(OdGePoint3d first, OdGePoint3d second)
        {
            SetFirstPoint(first);
            SetSecondPoint(second);
        }

        public void Clear()
        {
            Tracking = false;
            // Notifies the model so the now-untracked drawable is redrawn empty, then makes the
            // device repaint at once.
            if (_model != null) _model.onModified(this, null);
            _view.device().invalidate();
            _view.device().update();
        }

        public void Track(OdGePoint3d pt)
        {
            _dimLinePoint.x = pt.x;
            _dimLinePoint.y = pt.y;
            _dimLinePoint.z = pt.z;
            Tracking = true;
            
            // Before Register the model is null, so Track only stores the point and sets the flag.
            if (_model != null)
            {
                _model.onModified(this, null);
            } 
        }
        #endregion

        #region Overrved methods

        /// <summary>
        /// Not persistent and with no database id, so the preview lives only in the view.
        /// </summary>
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

        protected override void subViewportDraw(OdGiViewportDraw vd)
        {
            // Nothing is drawn until Track has supplied a cursor point.
            if (!Tracking) return;

            var gl = vd.geometry();
            var tr = vd.subEntityTraits();

            // The index colour and the true colour both come from the same GlyphColor value.
            tr.setColor((ushort)_color.colorIndex());
            tr.setTrueColor(_color);
            tr.setFillType(OdGiFillType.kOdGiFillNever);

            if (_firstPt != null && _secondPt != null && _dimLinePoint != null)
            {
                OdGePoint3d dimLinePt1;
                OdGePoint3d dimLinePt2;

                if (_aligned)
                {
                    // Aligned case: vLine runs from the first to the second point, and vPerp is
                    // the offset from ptPerp to the cursor. Each extension line leaves a picked
                    // point along vPerp and meets the line through the cursor that runs parallel
                    // to vLine.
                    var vLine = _secondPt - _firstPt;
                    var ptPerp = Overrule.PerpLinePoint(_firstPt, _secondPt, _dimLinePoint);
                    var vPerp = _dimLinePoint - ptPerp;

                    // If either intersection cannot be found, the method returns and nothing is
                    // drawn in this pass.
                    if (!Overrule.IntersLineLine(
                        _firstPt, _firstPt + vPerp,
                        _dimLinePoint, _dimLinePoint + vLine, true, out dimLinePt1))
                        return;

                    if (!Overrule.IntersLineLine(
                        _secondPt, _secondPt + vPerp,
                        _dimLinePoint, _dimLinePoint + vLine, true, out dimLinePt2))
                        return;
                }
                else
                {
                    // The direction is (sin a, cos a) plus its 90° turn. For a = 0, line is (0, 1,
                    // 0) and vOrtoLine is (1, about 0, 0), so the extension lines run along Y and
                    // the dimension line runs along X through the cursor. The float casts round
                    // the direction components.
                    var angle = DimensionService.GetLinearRadAngle(_firstPt, _secondPt, _dimLinePoint);
                    var vLine = new OdGeVector2d((float)Math.Sin(angle), (float)Math.Cos(angle));
                    var line = new OdGeVector3d (vLine.x, vLine.y, 0);

                    vLine = new OdGeVector2d((float)Math.Sin(angle + 90.0.ToRadian()), (float)Math.Cos(angle + 90.0.ToRadian()));
                    var vOrtoLine = new OdGeVector3d(vLine.x, vLine.y, 0);

                    if (!Overrule.IntersLineLine(
                        _firstPt, _firstPt + line,
                        _dimLinePoint, _dimLinePoint + vOrtoLine, true, out dimLinePt1))
                        return;
                    if (!Overrule.IntersLineLine(
                        _secondPt, _secondPt + line,
                        _dimLinePoint, _dimLinePoint + vOrtoLine, true, out dimLinePt2))
                        return;
                }
                // The point order gives an extension line, the dimension line and the other
                // extension line as one polyline.
                var points = new[] { _firstPt, dimLinePt1, dimLinePt2, _secondPt };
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
