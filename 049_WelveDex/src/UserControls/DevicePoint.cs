using System.Drawing;
using Teigha.Core;
using Teigha.TD;

namespace WelveDex.UserControls {
    /// <summary>
    /// Classe che rappresenta un punto nel dispositivo: si tratta di un punto in coordinate di pixel del puntatore mouse
    /// </summary>
    class DevicePoint {


        /// <summary>
        /// Coordinata X
        /// </summary>
        public int X { get; set; }

        /// <summary>
        /// Coordinata Y
        /// </summary>
        public int Y { get; set; }

        /// <summary>
        /// Stato di validità del punto
        /// </summary>
        public bool IsValid { get; set; }

        /// <summary>
        /// Costruttore neutro
        /// </summary>
        public DevicePoint() {
            IsValid = true;
            X = 0;
            Y = 0;
        }

        /// <summary>
        /// Costruttore neutro
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public DevicePoint(int x, int y) {
            X = x;
            Y = y;
            IsValid = true;
        }

        /// <summary>
        ///  Costruttore basato su un punto ed una vista: esegue conversione del punto dalle coordinate Wcs a quelle di ekran.
        ///  Le coordinate WCS sono meno sensitive rispetto a quelle di DevicePoint. Le wcs infatti hanno una risoluzione 
        ///  superiore rispetto ai pixel di ekran in quanto rappresentano valori reali.
        ///  Il ktl ecco che risulta piuttosto inutilizzabile per stabilire se un punto in coordinate wcs si trova all'interno di
        ///  un dato riquadro di dimensioni ridotte (ad esempio quello utilizzato per selezionare un record nel tree Navigator) 
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="view"></param>
        /// <param name="aview"></param>
        public DevicePoint(OdGePoint3d pt, OdGsView view, OdAbstractViewPE aview) {
            // Composes device-to-eye with eye-to-world and then inverts the product. The final
            // transform therefore takes a WCS point to device pixels.
            OdGeMatrix3d TEfromWCStoDCcs = (view.screenMatrix() * view.projectionMatrix()).inverse();
            OdGeMatrix3d TEfromECStoWCSm = aview.eyeToWorld(view);
            OdGeMatrix3d TEfromDCStoWCS = TEfromWCStoDCcs.preMultBy(TEfromECStoWCSm);
            // DCS holds the incoming WCS point, and WCS holds the result in device coordinates.
            OdGePoint3d DCS = new OdGePoint3d(pt);
            OdGePoint3d WCS = DCS.transformBy(TEfromDCStoWCS.inverse());
            // Casting truncates toward zero, e.g. 12.9 gives 12 and -0.5 gives 0. Z is dropped.
            X = (int)WCS.x;
            Y = (int)WCS.y;
            IsValid = true;
        }

        /// <summary>
        /// Costruttore di copia
        /// </summary>
        /// <param name="pt"></param>
        public DevicePoint(DevicePoint pt) {
            // Sets IsValid to true even when pt is invalid, unlike Set(DevicePoint), which copies
            // it.
            X = pt.X;
            Y = pt.Y;
            IsValid = true;
        }


        /// <summary>
        /// Restituisce true se il punto corrente è vuoto (0,0)
        /// </summary>
        public bool IsEmpty {
            // Ignores IsValid, so a real point at pixel (0,0) also counts as empty.
            get {
                return X == 0 && Y == 0;
            }
        }

        /// <summary>
        /// Restituisce il punto corrente nel formato di una coppia di coordinate
        /// </summary>
        /// <returns></returns>
        public Point AsPoint() {
            return new Point(X, Y);
        }

        /// <summary>
        /// Restituisce la rappresentazione del punto corrente sotto forma di stringa
        /// </summary>
        /// <returns></returns>
        public override string ToString() {
            return new Point(X, Y).ToString();
        }

        /// <summary>
        /// Imposta il punto affinchè abbia X,Y come coordinate
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public void Set(int x, int y) {
            X = x;
            Y = y;
            IsValid = true;
        }

        /// <summary>
        ///  Imposta il punto affinchè abbia gli stessi valori di pt
        /// </summary>
        /// <param name="pt"></param>
        public void Set(DevicePoint pt) {
            X = pt.X;
            Y = pt.Y;
            IsValid = pt.IsValid;
        }

        /// <summary>
        /// Restituisce se il punto corrente (this) ha delle coordinate identiche
        /// al punto pt
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public bool HasSameCoordinatesOf(DevicePoint pt) {
            // Compares X and Y only; IsValid is not considered.
            return X == pt.X && Y == pt.Y;
        }

        /// <summary>
        /// Restituisce la coppia di coordinate del mondo da questo punto di vista
        /// </summary>
        /// <param name="view"></param>
        /// <returns></returns>
        public OdGePoint3d AsWcsCoordinates(OdGsView view) {
            // Without a view there is no transform, so the result is null rather than a point.
            if (view == null) return null;
            //---  creiamo la il punto a partire da quello selezionato
            OdGePoint3d p1 = new OdGePoint3d(X, Y,0);
            //--- se la proiezione è prospettica la coordinata Z è pari alla posizione dell'eye di osservazione
            if (view.isPerspective())
                p1.z = view.projectionMatrix()[2, 3];

            //--- otteniamo la trasformazione da coordinate ekran a coordinate globali
            OdGeMatrix3d ekranToModel = (view.screenMatrix() * view.projectionMatrix()).inverse();
            //--- applichiamo la trasformazione al punto p1
            OdGePoint3d p2 = p1.transformBy(ekranToModel); p2.z = 0;
            //--- applichiamo la trasformazione inversa (delle coordinate) - passando da coordinate VCS a coordinate WCS
            //--- la trasformazione restituisce una matrice da coordinate WCS in coordinate VCS. Noi cerchiamo la trasformazione
            //--- opposta che viene calcolata con il metodo inverse()
            return p2.transformBy(view.viewingMatrix().inverse());
        }

        /// <summary>
        /// Restituisce la rappresentazione di questo punto nel formato OdGe
        /// </summary>
        /// <returns></returns>
        public OdGePoint3d AsOdGePoint3D() {
            // Z is always 0, and the pixel values are used unchanged as X and Y.
            return new OdGePoint3d(X,Y,0);
        }
        /// <summary>
        /// Restituisce la rappresentazione di questo punto nel formato OdGe
        /// </summary>
        /// <returns></returns>
        public OdGePoint2d AsOdGePoint2D() {
            return new OdGePoint2d(X, Y);
        }

    }
}
