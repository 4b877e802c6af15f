/*
 * Draws a small circle at the centre of a Teigha view while a gaming flag is set. Register
 * attaches the object to the view through a new direct-render model; EndGaming clears the flag and
 * forces a redraw so the circle goes away.
 */
using Teigha.Core;

namespace WelveDex.Game
{
    public class GameOverlay : OdGiDrawable
    {
        public GameOverlay()
        {
            _gaming = false;
            _pCache = null;
        }

        /// <summary>
        /// Must run before EndGaming, which uses _view and the model made here.
        /// </summary>
        public void Register(OdGsView view)
        {
            _view = view;
            _device = _view.device();
            _model = _device.createModel();
            _model.setRenderType(OdGsModel.RenderType.kDirect);
            _view.add(this, _model);
        }

        public void UnRegister(OdGsView view) => view.erase(this);

        public void StartGaming() => _gaming = true;

        public void EndGaming()
        {
            _gaming = false;
            // Marking this drawable modified in its model and invalidating the device triggers the
            // redraw.
            _model?.onModified(this, null);
            _view.device().invalidate();
        }

        public bool IsGaming() => _gaming;

        public override bool isPersistent() => false;

        public override OdDbStub id() => null;

        public override void setGsNode(OdGsCache pGsNode) => _pCache = pGsNode;

        public override OdGsCache gsNode() => _pCache;

        protected override void subViewportDraw(OdGiViewportDraw vd)
        {
            if (!_gaming) return;
            OdGiViewport viewport = vd.viewport();
            OdGiGeometry pGeom = vd.geometry();
            vd.subEntityTraits().setColor(1);
            vd.subEntityTraits().setFillType(OdGiFillType.kOdGiFillNever);            
            // Lets the circle be given in viewport corner coordinates; the Dispose call below pops
            // the transform again.
            OdGiModelTransformSaver transformSaver = new OdGiModelTransformSaver(pGeom, viewport.getEyeToModelTransform());
            OdGePoint2d sCorner = new OdGePoint2d();
            OdGePoint2d eCorner = new OdGePoint2d();
            viewport.getViewportDcCorners(sCorner, eCorner);

            // eCorner now holds width and height: corners (0,0) and (800,600) give radius 600/100
            // = 6 and centre (400,300).
            eCorner.x -= sCorner.x;
            eCorner.y -= sCorner.y;

            var minVal = System.Math.Min(eCorner.x, eCorner.y);

            //radius of the circle
            var rad = minVal / 100;
            var point2D = new OdGePoint2d(sCorner.x, sCorner.y);
            point2D += eCorner.asVector() / 2;
            var point3D = new OdGePoint3d(point2D.x, point2D.y, 0);

            pGeom.circle(point3D, rad, OdGeVector3d.kZAxis);
            transformSaver.Dispose();
        }



        /// <summary>
        /// Returning false makes the graphics system call subViewportDraw instead.
        /// </summary>
        protected override bool subWorldDraw(OdGiWorldDraw wd) => false;

        protected override uint subSetAttributes(OdGiDrawableTraits traits) => 1u | 256u;

        private OdGsCache _pCache;

        private OdGsModel _model;
        private OdGsView _view;
        private OdGsDevice _device;
        private bool _gaming;
    }
}
