/*
 * Holds a list of drawing object ids and wraps each one as a CadEntity on request. The id array
 * can stay null until Create is called or an array is passed in. Count and Item accept a null
 * array. Add, Del, Has and GetBox use it directly, so they need an array first. GetBox opens each
 * id and merges the geometric extents into one axis-aligned box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Teigha.Core;
using Teigha.TD;
using TopNet;
namespace WelveDex.Wrappers {
    /// <summary>
    /// Questa classe rappresenta un elenco di riferimenti a oggetti di un Part
    /// </summary>
    public class CadSelset {
        //--- puntatore all'array degli oggetti
        private OdDbObjectIdArray _ids;

        /// <summary>
        /// Returns the live array, not a copy, so changes made through it show up in Count and
        /// Item.
        /// </summary>
        public OdDbObjectIdArray InnerObject => _ids;


        /// <summary>
        /// Leaves the array null: Count reports 0 and Item returns null until Create is called.
        /// </summary>
        public CadSelset() {
            _ids = null;
        }

        /// <summary>
        /// With create set to false this matches the parameterless constructor.
        /// </summary>
        public CadSelset(bool create) {
            _ids = null;
            if ( create )
                Create();
        }

        /// <summary>
        /// Takes the caller's array as is, so both sides share one list of ids.
        /// </summary>
        public CadSelset(OdDbObjectIdArray ids) {
            _ids = ids;
        }

        public override string ToString() {
            return string.Format("CAD Selset: {0} items", Count);
        }

        public void Create() {
            _ids = new OdDbObjectIdArray();
        }

        /// <summary>
        /// A null array counts as empty, which lets Item reject every index instead of
        /// dereferencing null.
        /// </summary>
        public int Count => _ids != null ? _ids.Count : 0;

        public void Add(OdDbObjectId id) {
            _ids.Add(id);
        }

        public void Add(OdDbObjectIdArray ids) {
            _ids.AddRange(ids);
        }

        public void Add(CadEntity ce) {
            _ids.Add(ce.EntityId);
        }

        public void Del(CadEntity ce) {
            _ids.Remove(ce.EntityId);
        }

        public void Del(CadSelset ss) {
            for (int i = 0; i < ss.Count; i++) {
                CadEntity item = ss.Item(i);
                _ids.Remove(item.EntityId);
            }
        }

        public bool Has(CadEntity ce) {
            return _ids.Contains(ce.EntityId);
        }

        /// <summary>
        /// Returns null for any index outside 0..Count-1, including every index on a null array.
        /// Each call builds a new CadEntity around the stored id.
        /// </summary>
        public CadEntity Item(int idx) {
            if (idx < 0 || idx >= Count)
                return null;
            return new CadEntity(_ids[idx]);
        }

        /// <summary>
        /// The box is the union of the extents of every entity whose getGeomExtents succeeds;
        /// entities that fail are skipped. If none succeed, both corners are the origin.
        /// </summary>
        public void GetBox(out CadPoint ptMin, out CadPoint ptMax) {
            OdGePoint3d minP = null;
            OdGePoint3d maxP = null;
            //--- iteratore sull'elenco degli oggetti
            foreach (OdDbObjectId id in _ids) {
                // The using blocks dispose the opened entity and the extents object after each id,
                // so no object stays open between iterations.
                using (OdDbEntity entity = (OdDbEntity)id.safeOpenObject()) {
                    //--- ottiene la bounding box dell'entità
                    using (OdGeExtents3d extentsxy = new OdGeExtents3d()) {
                        OdResult res = entity.getGeomExtents(extentsxy);
                        if (res == OdResult.eOk) {
                            // The first entity whose extents succeed sets both corners. Later ones
                            // only widen them axis by axis. For example, (0,0,0)-(2,1,0) merged
                            // with (-1,3,0)-(1,5,2) gives (-1,0,0)-(2,5,2).
                            if ( minP == null) {
                                minP = extentsxy.minPoint();
                                maxP = extentsxy.maxPoint();
                            } else {
                                OdGePoint3d p = extentsxy.minPoint();
                                if (p.x < minP.x) minP.x = p.x;
                                if (p.y < minP.y) minP.y = p.y;
                                if (p.z < minP.z) minP.z = p.z;
                                p = extentsxy.maxPoint();
                                if (p.x > maxP.x) maxP.x = p.x;
                                if (p.y > maxP.y) maxP.y = p.y;
                                if (p.z > maxP.z) maxP.z = p.z;
                            }
                        }
                    }
                }
            }
            // The corners fall back to a default-constructed point when no extents were read.
            ptMin = new CadPoint(minP ?? new OdGePoint3d());
            ptMax = new CadPoint(maxP ?? new OdGePoint3d());
        }

    } //End CadSelset
}
