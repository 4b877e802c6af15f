/*
 * Draws a temporary rectangle between a start point and the latest tracked point. In zoom mode it
 * is a plain outline, and in select mode it is a translucent filled box. Register adds the object
 * to a view with its own direct-render model. SetStartPoint fixes one corner, and Track stores the
 * opposite corner and the mode, sets Tracking and, once registered, marks the model modified. The
 * two-argument Track also maps both corners to device pixels and asks the device to update only
 * their bounding box. subViewportDraw moves the corners into eye space and builds the closed
 * rectangle there.
 */
using System;
using Teigha.Core;
using WelveDex.UserControls;
using System.Drawing;
using QualenixLib.Utils;
using WelveDex.Properties;

namespace WelveDex.Overlays
{
    public class RubberWindow : OdGiDrawable
    {
        #region Private fields

        /// <summary>
        /// The graphics system stores its cache node here through setGsNode and reads it back
        /// through gsNode.
        /// </summary>
        private OdGsCache _pCache;
        private OdGsDevice _device;
        private OdGsView _view;
        private OdGsModel _model;
        private OdCmEntityColor _color;
        /// <summary>
        /// In Select mode the window color is used when the end point lies right of the start point
        /// in eye space; the crossing color is used for every other drag.
        /// </summary>
        private OdCmEntityColor _selWindowColor;
        private OdCmEntityColor _selCrossColor;
        /// <summary>
        /// Set by the last Track call: the two-argument overload passes the mode in, and the
        /// one-argument overload forces Zoom. With None, neither fill branch runs, so the outline
        /// keeps whatever fill type the traits already hold.
        /// </summary>
        private RubberWindowMode _mode;
        /// <summary>
        /// These references are readonly, but SetStartPoint and Track overwrite their coordinates
        /// in place.
        /// </summary>
        private readonly OdGePoint3d _startPoint;
        private readonly OdGePoint3d _endPoint;
        private DevicePoint _ep;
        #endregion

        #region Public fields

        public Teigha.TD.OdDbObjectId _linetypeId;

        #endregion

        #region Public properties

        public Boolean Tracking { get; set; }
        public Color GlyphColor
        {
            get => QualenixColor.ToSystemColor(_color);
            set => _color = QualenixColor.ToOdCmEntityColor(value);
        }
        public Color GlyphCrossColor
        {
            get => QualenixColor.ToSystemColor(_selCrossColor);
            set => _selCrossColor= QualenixColor.ToOdCmEntityColor(value);
        }
        public Color GlyphWindowColor
        {
            get => QualenixColor.ToSystemColor(_selWindowColor);
            set => _selWindowColor = QualenixColor.ToOdCmEntityColor(value);
        }

        #endregion
        #region Constructors

        /// <summary>
        ///     Class constructor
        /// </summary>
        public RubberWindow()
        {
            _pCache = null;
            Tracking = false;
            _startPoint = new OdGePoint3d();
            _endPoint = new OdGePoint3d();
            _mode = RubberWindowMode.None;

            _color = QualenixColor.ToOdCmEntityColor(Color.DeepSkyBlue);
            _selWindowColor = QualenixColor.ToOdCmEntityColor(Color.DeepSkyBlue);
            _selCrossColor = QualenixColor.ToOdCmEntityColor(Color.LightGreen);
        }


        #endregion
        #region Public methods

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

        /// <summary>
        /// Coordinates are copied, so later changes to pt do not move the stored corner.
        /// </summary>
        public void SetStartPoint(OdGePoint3d pt)
        {
            _startPoint.x = pt.x;
            _startPoint.y = pt.y;
            _startPoint.z = pt.z;
        }

        /// <summary>
        /// Mode-aware tracking: it limits the device update to the screen area that the rectangle
        /// covers.
        /// </summary>
        public void Track(OdGePoint3d pt,RubberWindowMode mode)
        {
            _endPoint.x = pt.x;
            _endPoint.y = pt.y;
            _endPoint.z = pt.z;
            _mode = mode;
            Tracking = true;
            if (_model != null)
            { 
                // Copies of both corners are mapped to device pixels, so the stored world points
                // stay unchanged.
                OdGeMatrix3d mat = _view.worldToDeviceMatrix();
                var st = new OdGePoint3d(_startPoint);
                var pt1 = new OdGePoint3d(_endPoint);
                st.transformBy(mat);
                 pt1.transformBy(mat);
                // Min and max give a valid box whichever way the user drags; for example, device x
                // values of 300 and 120 give minX 120 and maxX 300.
                var minX = Math.Min(st.x, pt1.x);
                var maxX = Math.Max(st.x, pt1.x);
                var minY = Math.Min(st.y, pt1.y);
                var maxY = Math.Max(st.y, pt1.y);
                // The cast truncates, and the box grows by one pixel on each side so that edge
                // pixels are included: x from 120.6 to 300.2 becomes 119 to 301.
                var rect = new OdGsDCRect((Int32) minX -1, (Int32) maxX+1, (Int32) minY -1, (Int32) maxY+1);
                // The model is notified before the device update, so redrawing that rectangle
                // picks up the new corner.
                _model.onModified(this, null);
                _device.update(rect);
            }
        }
        /// <summary>
        /// Zoom-only tracking: the mode is forced to Zoom and only the modified notification is
        /// sent, with no limited device update.
        /// </summary>
        public void Track(OdGePoint3d pt)
        {
            _endPoint.x = pt.x;
            _endPoint.y = pt.y;
            _endPoint.z = pt.z;
            _mode = RubberWindowMode.Zoom;
            Tracking = true;
            if (_model != null)
            {
                _model.onModified(this, null);
            }
        }

        /// <summary>
        /// The object is not persistent and has no database id, so it exists only in the view.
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
            // Nothing is drawn until a Track call has set Tracking.
            if (!Tracking) return;
            OdGiViewport vp = vd.viewport();
            OdGiViewportGeometry geom = vd.geometry();
            OdGiSubEntityTraits traits = vd.subEntityTraits();
            traits.setColor((UInt16)_color.colorIndex());
            traits.setTrueColor(_color);
            // Both corners move into eye space and are flattened to z = 0, because polygonEye
            // below takes eye coordinates.
            OdGeMatrix3d mat = vp.getModelToEyeTransform();
            OdGePoint3d start = new OdGePoint3d(_startPoint);
            start.transformBy(mat);
            OdGePoint3d end = new OdGePoint3d(_endPoint);
            end.transformBy(mat);
            start.z = 0;
            end.z = 0;
            if (_startPoint != null &&
                _endPoint !=null)
            {
                if (_mode == RubberWindowMode.Zoom)
                {
                    // Zoom mode never fills, so only the outline shows.
                    traits.setFillType(OdGiFillType.kOdGiFillNever);
                }
                else if (_mode == RubberWindowMode.Select)
                {
                    traits.setFillType(OdGiFillType.kOdGiFillAlways);
                    // Select mode fills the box and applies a transparency built from 0.2.
                    traits.setTransparency(new OdCmTransparency(0.2));
                    // Only the indexed color is replaced here. A drag where end.x equals start.x
                    // counts as a crossing drag.
                    traits.setColor((UInt16)(end.x > start.x?_selWindowColor.colorIndex():_selCrossColor.colorIndex()));
                }
                // Five points close the loop: start, (end.x, start.y), end, (start.x, end.y) and
                // start again, so a drag in any direction gives the same rectangle.
                var pts = new [] { start, new OdGePoint3d(end.x, start.y,start.z), end, new OdGePoint3d(start.x, end.y,start.z), start };
                geom.polygonEye(pts);
            }
            // the Gs will handle all redrawing
            _view.device().invalidate();
        }

        /// <summary>
        /// Returning false from world draw leaves the drawing to subViewportDraw.
        /// </summary>
        protected override bool subWorldDraw(OdGiWorldDraw wd)
        {
            return false;
        }

        protected override uint subSetAttributes(OdGiDrawableTraits traits)
        {
            // Adds kDrawableNotPlottable to the entity and regen flags.
            return (UInt32)(OdGiDrawable.SetAttributesFlags.kDrawableIsAnEntity | OdGiDrawable.SetAttributesFlags.kDrawableRegenDraw | OdGiDrawable.SetAttributesFlags.kDrawableNotPlottable);
        }
        #endregion
    }
}
