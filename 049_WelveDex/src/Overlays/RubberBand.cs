/*
 * Draws one temporary line segment from a start point to the latest tracked point, as a drawable
 * that exists only in a graphics view. Register creates a direct-render model on the view's device
 * and adds the object to the view. SetStartPoint fixes one end. Each Track call copies the other
 * end, sets Tracking and marks the model modified so the view redraws. Nothing is drawn until
 * Track has run once, because subViewportDraw returns early while Tracking is false.
 */
using System;
using System.Drawing;
using QualenixLib.Utils;
using Teigha.Core;

namespace WelveDex.Overlays
{
    public class RubberBand : OdGiDrawable
    {
        #region Private fields

        /// <summary>
        /// Cache node that the graphics system hands in through setGsNode and reads back through
        /// gsNode; it is null until then.
        /// </summary>
        private OdGsCache _pCache;
        private OdGsDevice _device;
        private OdGsView _view;
        private OdGsModel _model;
        private OdCmEntityColor _color;
        /// <summary>
        /// These references are readonly, but their coordinates are overwritten in place, so the
        /// instances created in the constructor last as long as the object.
        /// </summary>
        private readonly OdGePoint3d _startPoint;
        private readonly OdGePoint3d _endPoint;
        #endregion

        #region Public properties

        public Boolean Tracking { get; set; }
        /// <summary>
        /// Converts between System.Drawing.Color and the entity color; subViewportDraw reads that
        /// entity color each time it draws.
        /// </summary>
        public Color GlyphColor
        {
            get => QualenixColor.ToSystemColor(_color);
            set => _color = QualenixColor.ToOdCmEntityColor(value);
        }
        #endregion
        #region Constructors

        /// <summary>
        ///     Class constructor
        /// </summary>
        public RubberBand()
        {
            _pCache = null;
            Tracking = false;
            _startPoint = new OdGePoint3d();
            _endPoint = new OdGePoint3d();

            _color = QualenixColor.ToOdCmEntityColor(Color.DeepSkyBlue);
        }


        #endregion
        #region Public methods

        public void Register(OdGsView view)
        {
            _view = view;
            _device = _view.device();
            // Track only notifies the model once _model is set here, so Register must run before
            // tracking shows anything.
            _model = _device.createModel();
            _model.setRenderType(OdGsModel.RenderType.kDirect);
            _view.add(this, _model);
        }

        public void UnRegister(OdGsView view)
        {
            // Erases from the view that is passed in, while _view and _model stay as Register left
            // them.
            view.erase(this);
        }

        public void SetStartPoint(OdGePoint3d pt)
        {
            // Coordinates are copied rather than keeping pt, so later changes to the caller's
            // point do not move the band.
            _startPoint.x = pt.x;
            _startPoint.y = pt.y;
            _startPoint.z = pt.z;
        }

        public void Track(OdGePoint3d pt)
        {
            _endPoint.x = pt.x;
            _endPoint.y = pt.y;
            _endPoint.z = pt.z;
        
            Tracking = true;
            // Before Register, _model is null, so the end point and Tracking still update but no
            // redraw is requested.
            if (_model != null)
            {
                _model.onModified(this, null);
            }
        }

        /// <summary>
        /// The object is not persistent and has no database id, so it lives only in the view.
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
        #endregion

        #region Protected methods

        protected override void subViewportDraw(OdGiViewportDraw vd)
        {
            // Drawing is skipped until Track sets Tracking; no code in this class sets it back to
            // false.
            if (!Tracking) return;
            OdGiGeometry geom = vd.geometry();
            OdGiSubEntityTraits traits = vd.subEntityTraits();
            traits.setColor((UInt16)_color.colorIndex());
            traits.setTrueColor(_color);
            traits.setFillType(OdGiFillType.kOdGiFillNever);
            if (_startPoint != null &&
                _endPoint != null)
            {
                // A two-point polyline from the start point to the end point of the latest Track
                // call.
                var pts = new[] { _startPoint, _endPoint };
                geom.polyline(pts);
            }
            // the Gs will handle all redrawing
            _view.device().invalidate();
        }

        /// <summary>
        /// Returning false from world draw leaves the per-view drawing to subViewportDraw.
        /// </summary>
        protected override bool subWorldDraw(OdGiWorldDraw wd)
        {
            return false;
        }

        protected override uint subSetAttributes(OdGiDrawableTraits traits)
        {
            // The flags are combined as a bit mask and cast to the uint that the override returns.
            return (UInt32)(OdGiDrawable.SetAttributesFlags.kDrawableIsAnEntity | OdGiDrawable.SetAttributesFlags.kDrawableRegenDraw);
        }
        #endregion
    }
}
