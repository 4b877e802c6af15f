/*
 * Shows an object-snap marker at a snapped point, as a drawable that exists only in a graphics
 * view. Its color, marker size and aperture start from application settings. Register adds it to a
 * view with its own direct-render model. Snap then stores a copy of the point and the mode
 * converted by QualenixOsnap, sets IsSnapping and invalidates the device. Clear zeroes the point,
 * resets the mode and updates the device. subViewportDraw converts AutoSnapSize pixels into
 * drawing units at the snap point, moves the point into eye space and lets DrawSnapGlyph draw the
 * shape for the first mode bit it finds.
 */
using Teigha.Core;
using QualenixLib.Utils;
using System;
using System.Drawing;
using WelveDex.Properties;

namespace WelveDex.Overlays
{
    public class Snapper : OdGiDrawable
    {
        #region Private fields

        /// <summary>
        /// The graphics system stores its cache node here through setGsNode and reads it back
        /// through gsNode; it is null until then.
        /// </summary>
        private OdGsCache _pCache;
        private OdGsView _view;
        private OdCmEntityColor _color;
        private OdGsDevice _device;
        /// <summary>
        /// This reference is readonly, but Snap and Clear overwrite its coordinates in place.
        /// </summary>
        private readonly OdGePoint3d _snapPoint;
        /// <summary>
        /// Flags tested bit by bit in DrawSnapGlyph; kNone matches no branch, so nothing is drawn.
        /// </summary>
        private SnapMode _snapMode;
        /// <summary>
        /// Created in Register; while it is null, Snap and Clear skip the modified notification.
        /// </summary>
        private OdGsModel _model;

        #endregion

        #region Public properties

        public int Aperture { get; set; }

        /// <summary>
        /// Returns a new point on each call, so editing the result cannot move the stored snap
        /// point.
        /// </summary>
        public OdGePoint3d SnappedPoint => new OdGePoint3d(_snapPoint.x, _snapPoint.y, _snapPoint.z);

        public Color GlyphColor
        {
            get => QualenixColor.ToSystemColor(_color);
            set => _color = QualenixColor.ToOdCmEntityColor(value);
        }

        /// <summary>
        /// Marker size in pixels; subViewportDraw divides it by pixels per unit to get a size in
        /// drawing units.
        /// </summary>
        public int AutoSnapSize { get;set; }

        /// <summary>
        /// Set only by Snap and Clear; drawing is skipped while it is false.
        /// </summary>
        public bool IsSnapping { get; private set; }
        #endregion

        #region Constructors

        /// <summary>
        ///     Class constructor
        /// </summary>
        public Snapper()
        {
            _pCache = null;
            IsSnapping = false;
            var col = Settings.Default.AutoSnapColor;
            _color = QualenixColor.ToOdCmEntityColor(col);
            AutoSnapSize = Settings.Default.AutoSnapSize;
            Aperture = Settings.Default.Aperture;

            _snapPoint = new OdGePoint3d();
            _snapMode = SnapMode.kNone;
        }


        #endregion
        #region Public methods

        /// <summary>
        /// Must run before Snap or Clear, because both reach the device through _view or _device
        /// set here.
        /// </summary>
        public void Register(OdGsView view)
        {
            _view = view;
            _device = _view.device();
            _model = _device.createModel();
            _model.setRenderType(OdGsModel.RenderType.kDirect);
            _view.add(this, _model);
        }

        /// <summary>
        /// Erases from the view that is passed in, while _view, _device and _model stay as Register
        /// left them.
        /// </summary>
        public void UnRegister(OdGsView view)
        {
            view.erase(this);
        }

        public void Snap(OdGePoint3d pt, OsnapMode snMode)
        {
            // Coordinates are copied, so later changes to pt do not move the marker.
            _snapPoint.x = pt.x;
            _snapPoint.y = pt.y;
            _snapPoint.z = pt.z;
            // The OsnapMode is converted into the SnapMode flags that DrawSnapGlyph tests.
            _snapMode = QualenixOsnap.OsnapModeToSnapMode(snMode);
            IsSnapping = true;
            if (_model != null)   _model.onModified(this, null);
            _view.device().invalidate();
        }

        /// <summary>
        /// Resets to the state the constructor leaves and, unlike Snap, follows the invalidate with
        /// an update of the device.
        /// </summary>
        public void Clear()
        {
            _snapPoint.x = 0;
            _snapPoint.y = 0;
            _snapPoint.z = 0;
            _snapMode = SnapMode.kNone;
            IsSnapping = false;
            if (_model != null)  _model.onModified(this, null);
            _device.invalidate();
            _device.update();
        }

        /// <summary>
        /// Not persistent and with no database id, the marker exists only in the view.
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
            // Drawing stops here while no snap is active, which is the state right after Clear.
            if (!IsSnapping) return;
            OdGiViewport vpFlags = vd.viewport();
            OdGiViewportGeometry geom = vd.geometry();
            OdGiSubEntityTraits traits = vd.subEntityTraits();
            // The indexed color and the true color both come from the same entity color.
            traits.setColor((UInt16)_color.colorIndex());
            traits.setTrueColor(_color);
            traits.setFillType(OdGiFillType.kOdGiFillNever);
         
        
            OdGePoint2d lowerLeft=new OdGePoint2d();
            OdGePoint2d upperRight = new OdGePoint2d();
            // getViewportDcCorners fills both corners; the subtractions then turn upperRight into
            // the viewport's width and height.
            vpFlags.getViewportDcCorners(lowerLeft, upperRight);
            upperRight.x -= lowerLeft.x;
            upperRight.y -= lowerLeft.y;

            OdGePoint2d szUnitsOnVp = new OdGePoint2d();
            // Asks how many pixels one drawing unit covers at the snap point; only the x count is
            // used below.
            vpFlags.getNumPixelsInUnitSquare(_snapPoint, szUnitsOnVp);

            // Pixels divided by pixels per unit gives drawing units: with AutoSnapSize 10 and 4
            // pixels per unit, the glyph is 2.5 units wide.
            double glyphSizeVpUnits = AutoSnapSize / szUnitsOnVp.x;

            // The point moves to eye space and z is flattened, so the glyph is built in the view
            // plane.
            OdGeMatrix3d m = vpFlags.getModelToEyeTransform();
            OdGePoint3d devSnapPoint =new OdGePoint3d(_snapPoint);
            devSnapPoint.transformBy(m);
            devSnapPoint.z = 0;
            // While the saver lives, geometry calls use the eye-to-model transform, so glyph
            // points given in eye space land where the snap point is. Leaving the using block
            // disposes the saver.
            using(var tr=new OdGiModelTransformSaver(geom, vpFlags.getEyeToModelTransform()))
            {
                DrawSnapGlyph(devSnapPoint, geom, glyphSizeVpUnits);
            }
        }

        /// <summary>
        /// Returning false from world draw leaves the drawing to subViewportDraw.
        /// </summary>
        protected override bool subWorldDraw(OdGiWorldDraw wd)
        {
            return false;
        }

        /// <summary>
        /// The flags are combined as a bit mask and cast to the uint that the override returns.
        /// </summary>
        protected override uint subSetAttributes(OdGiDrawableTraits traits)
        {
            return (UInt32)(OdGiDrawable.SetAttributesFlags.kDrawableIsAnEntity | OdGiDrawable.SetAttributesFlags.kDrawableRegenDraw);
        }
        #endregion
        #region Private methods

        ///<summary>
        /// Draw the Osnap cursors
        ///</summary>
        ///<param name="snapPoint">The position of the snap in eye space</param>
        ///<param name="geom">The geometry drawer</param>
        ///<param name="glyphSize">The Cursor size </param>
#pragma warning disable CS0675
        private void DrawSnapGlyph(OdGePoint3d snapPoint, OdGiViewportGeometry geom, double glyphSize)
        {
            // A null point draws nothing.
            if (snapPoint == null) return;
            // Every shape is measured from halfSize, so the marker spans glyphSize around the
            // point: a glyphSize of 2.5 puts the square's corners 1.25 away on each axis.
            double halfSize = glyphSize * 0.50;
            // Bits are tested in a fixed order and each branch returns, so when several bits are
            // set only the first match is drawn: end point, mid point, center, node, quadrant,
            // intersection, insertion, perpendicular, tangent, then nearest.
            if ((_snapMode & SnapMode.kEndPoint) != 0)
            {
                // End point: a square with corners at plus and minus halfSize. It is the only
                // branch that draws with polygonEye.
                OdGePoint3d[] pts = { new OdGePoint3d(snapPoint.x - halfSize, snapPoint.y - halfSize, snapPoint.z), new OdGePoint3d(snapPoint.x - halfSize, snapPoint.y + halfSize, snapPoint.z) 
                    , new OdGePoint3d(snapPoint.x + halfSize, snapPoint.y + halfSize, snapPoint.z), new OdGePoint3d(snapPoint.x + halfSize, snapPoint.y - halfSize, snapPoint.z) };
                geom.polygonEye(pts);
                return;
            }
            if ((_snapMode & SnapMode.kMidPoint) != 0)
            {
                {
                    // Mid point: a triangle whose base lies halfSize below the point and whose
                    // apex lies halfSize above it.
                    OdGePoint3d[] pts2 = { new OdGePoint3d(), new OdGePoint3d(), new OdGePoint3d() };
                    OdGePoint3d rigthPt = new OdGePoint3d(snapPoint.x, snapPoint.y - halfSize, snapPoint.z);
                    pts2[0] = new OdGePoint3d(rigthPt.x - halfSize, rigthPt.y, rigthPt.z);
                    pts2[1] = new OdGePoint3d(rigthPt.x + halfSize, rigthPt.y, rigthPt.z);
                    pts2[2] = new OdGePoint3d(snapPoint.x, snapPoint.y + halfSize, snapPoint.z);
                    // rigthPt is disposed once its coordinates have been copied into the base
                    // points.
                    rigthPt.Dispose();
                    geom.polygon(pts2);
                    return;
                }
            }
            if ((_snapMode & SnapMode.kCenter) != 0)
            {
                // Center: a circle of radius halfSize in the eye XY plane.
                geom.circle(snapPoint, halfSize, OdGeVector3d.kZAxis);
                return;
            }
            if ((_snapMode & SnapMode.kNode) != 0)
            {
                {
                    // Node: the square's two diagonals plus the center circle, forming an X inside
                    // a circle.
                    OdGePoint3d[] pts4 = { new OdGePoint3d(snapPoint.x - halfSize, snapPoint.y - halfSize, snapPoint.z), new OdGePoint3d(snapPoint.x + halfSize, snapPoint.y + halfSize, snapPoint.z) };
                    geom.polyline(pts4);
                    OdGePoint3d[] pts5 = { new OdGePoint3d(snapPoint.x - halfSize, snapPoint.y + halfSize, snapPoint.z), new OdGePoint3d(snapPoint.x + halfSize, snapPoint.y - halfSize, snapPoint.z) };
                    geom.polyline(pts5);
                    geom.circle(snapPoint, halfSize, OdGeVector3d.kZAxis);
                }
                return;
            }
            if ((_snapMode & SnapMode.kQuadrant) != 0)
            {
                // Quadrant: a diamond through the points halfSize above, right, below and left of
                // the snap point.
                OdGePoint3d [] pts =
                {
                    new OdGePoint3d(snapPoint.x, snapPoint.y + halfSize, snapPoint.z),
                    new OdGePoint3d(snapPoint.x + halfSize, snapPoint.y, snapPoint.z),
                    new OdGePoint3d(snapPoint.x, snapPoint.y - halfSize, snapPoint.z),
                    new OdGePoint3d(snapPoint.x - halfSize, snapPoint.y, snapPoint.z),
                };
                geom.polygon(pts);
                return;
            }
            if ((_snapMode & SnapMode.kIntersection) != 0)
            {
                {
                    // Intersection: the two diagonals alone, without the node marker's circle.
                    OdGePoint3d[] pts2 = { new OdGePoint3d(snapPoint.x - halfSize, snapPoint.y - halfSize, snapPoint.z), new OdGePoint3d(snapPoint.x + halfSize, snapPoint.y + halfSize, snapPoint.z) };
                    geom.polyline(pts2);
                    OdGePoint3d[] pts3 = { new OdGePoint3d(snapPoint.x - halfSize, snapPoint.y + halfSize, snapPoint.z), new OdGePoint3d(snapPoint.x + halfSize, snapPoint.y - halfSize, snapPoint.z) };
                    geom.polyline(pts3);
                }
                return;
            }
            if ((_snapMode & SnapMode.kInsertion) != 0)
            {
                {
                    {
                        // Insertion: a stepped eight-point outline. localGlypSz equals glyphSize /
                        // 6, which is a third of halfSize, and sets where the inner steps sit; for
                        // example, glyphSize 3 gives steps at 0.5 inside a 1.5 half-width.
                        double localGlypSz = glyphSize / 6;
                        OdGePoint3d[] pts = { new OdGePoint3d(snapPoint.x - (halfSize), snapPoint.y + (halfSize), snapPoint.z)/*top left*/
                        , new OdGePoint3d(snapPoint.x + localGlypSz, snapPoint.y + (halfSize), snapPoint.z)/*top 1/3*/
                        , new OdGePoint3d(snapPoint.x + localGlypSz, snapPoint.y + localGlypSz, snapPoint.z)
                        , new OdGePoint3d(snapPoint.x + (halfSize), snapPoint.y + localGlypSz, snapPoint.z)/*upper right step out*/
                        , new OdGePoint3d(snapPoint.x + (halfSize), snapPoint.y - (halfSize), snapPoint.z)/*bottom right*/
                        , new OdGePoint3d(snapPoint.x - (localGlypSz), snapPoint.y - (halfSize), snapPoint.z)/*lower left step in*/
                        , new OdGePoint3d(snapPoint.x - (localGlypSz), snapPoint.y - (localGlypSz), snapPoint.z)
                        , new OdGePoint3d(snapPoint.x - (halfSize), snapPoint.y - (localGlypSz), snapPoint.z)/*lower 1/3 step out*/
                    };
                        geom.polygon(pts);
                    }
                }
                return;
            }
            if ((_snapMode & SnapMode.kPerpendicular) != 0)
            {
                {
                    // Perpendicular: the bottom and right edges of the square, plus a line from
                    // the bottom middle up to the point and across to the right edge.
                    OdGePoint3d[] pts2 = { new OdGePoint3d(snapPoint.x - halfSize, snapPoint.y - halfSize, snapPoint.z), new OdGePoint3d(snapPoint.x + halfSize, snapPoint.y - halfSize, snapPoint.z) };
                    geom.polyline(pts2);
                    OdGePoint3d[] pts3 = { new OdGePoint3d(snapPoint.x + halfSize, snapPoint.y + halfSize, snapPoint.z), new OdGePoint3d(snapPoint.x + halfSize, snapPoint.y - halfSize, snapPoint.z) };
                    geom.polyline(pts3);
                    OdGePoint3d[] pts4 = { new OdGePoint3d(snapPoint.x, snapPoint.y - halfSize, snapPoint.z), new OdGePoint3d(snapPoint.x, snapPoint.y , snapPoint.z) };
                    geom.polyline(pts4);
                    OdGePoint3d[] pts5 = { new OdGePoint3d(snapPoint.x, snapPoint.y, snapPoint.z), new OdGePoint3d(snapPoint.x + halfSize, snapPoint.y, snapPoint.z) };
                    geom.polyline(pts5);
                }
                return;
            }
            if ((_snapMode & SnapMode.kTangent) != 0)
            {
                {
                    // Tangent: the center circle with a line along its bottom, at y minus
                    // halfSize.
                    OdGePoint3d[] pts2 = { new OdGePoint3d(snapPoint.x - halfSize, snapPoint.y - halfSize, snapPoint.z), new OdGePoint3d(snapPoint.x + halfSize, snapPoint.y - halfSize, snapPoint.z) };
                    geom.polyline(pts2);
                    geom.circle(snapPoint, halfSize, OdGeVector3d.kZAxis);
                }
                return;
            }
            if ((_snapMode & SnapMode.kNearest) != 0)
            {
                {
                    // Nearest: the two diagonals. It is the last test, so a mode with none of the
                    // checked bits draws nothing.
                    OdGePoint3d[] pts2 = { new OdGePoint3d(snapPoint.x - halfSize, snapPoint.y + halfSize, snapPoint.z), new OdGePoint3d(snapPoint.x + halfSize, snapPoint.y - halfSize, snapPoint.z) };
                    geom.polyline(pts2); 
                    OdGePoint3d[] pts3 = { new OdGePoint3d(snapPoint.x - halfSize, snapPoint.y - halfSize, snapPoint.z), new OdGePoint3d(snapPoint.x + halfSize, snapPoint.y + halfSize, snapPoint.z) };
                    geom.polyline(pts3);
                }
            }
#pragma warning restore CS0675
        }
        #endregion
    }
}
