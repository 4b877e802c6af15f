using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

using Teigha.Core;
using Teigha.TD;

using QualenixLib.Extensions;
using QualenixLib.Utils;

using TopNet;

namespace DwgParts
{
    
    public static partial class PartDwgService {
        #region Consts
        /// <summary>
        /// 
        /// Tags from the resbuf version of the pat part
        /// 
        /// </summary>
        /// <remarks>Note that tags must be less than 1x1000 which is
        /// the reserved group. See:
        /// http://docs.autodesk.com/ACD/2011/ENU/filesDxf/WS1a9193826455f5ff18cb41610ec0a2e719-7aff.htm#WSfa2d679e6d169c0170b617c911432c4fa5f-7ffc
        /// for more info.
        /// </remarks>
        private const int RbTagNome = 2, RbTagLayer = 3, RbTagParent = 6, RbTagLinktop = 9,
            RbTagPoint = 10, RbTagTopprtver = 61, RbTagIdpart = 300,
            RbTagAttr = 310, RbTagNumchunks = 280;
        /// <summary>
        /// An all-'X0' placeholder used as the "no key" value. Real keys get uid 1 or higher, so
        /// this value never collides with one.
        /// </summary>
        private const string IdPrtNotFound = "X00000000",
            TopMasterKey = "TOP", TopPrtDictKey = "QsTop499";

        /// <summary>
        /// Written next to the root link under group code 61. The loader does not read it back.
        /// </summary>
        private const int TopPrtVer = 14;

        public const string TopPrtName = TopMasterKey;

        /// <summary>
        /// Attributes are packed into one byte buffer and then stored as binary group codes of at
        /// most 255 bytes each. Ten chunks give a hard limit of 2550 bytes per part.
        /// </summary>
        private static class Chunk
        {
            public const int ChunkSize = 255;
            const int MaxChunks = 10;
            /// <summary>
            /// Both the reader and the writer size their buffers with this value, so changing it
            /// changes how much of a stored part can be read back.
            /// </summary>
            public const int MaxSize = MaxChunks * ChunkSize;
        }

        public const string XDATA_APPNAME = "TOP";

        public const string ATTRNAME_SPOTLIGHTCOLOR = ".prtc";

        #region attributes PartExplorer Support
        /// <summary>
        /// Check this listview1 entry to compute the label for the nav. tree leaf
        /// </summary>
        public const string QSNAVTREELABEL = ".TOP_TREE_LBLPRP";

        /// <summary>
        /// attr name used to fill the name tree
        /// </summary>
        public const string QSNAVATTNAME = "$name";

        /// <summary>
        /// attr name reserved for comments
        /// </summary>
        public const string QSNAVPRTCOMMERC = ".COMMERC";


        public const string ATTRNAME_LOCKED = ".lck";
        #endregion attributes PartExplorer Support
        #endregion Consts

        /// <summary>
        /// Extracts name from resbuf
        /// </summary>
        /// <param name="resbuf"></param>
        /// <returns>Name of the part</returns>
        private static string ReadPartName(OdResBuf resbuf) {
            // A chain without group code 2 gives a part with an empty name, not null.
            string sret = string.Empty;
            object objName = QualenixResBuf.Assoc(RbTagNome, resbuf);
            if (objName != null)
                sret = (string)objName;
            return sret;
        }   // ReadPartName


        /// <summary>
        /// Extracts layer from resbuf
        /// </summary>
        /// <param name="resbuf"></param>
        /// <returns>Layer of the part</returns>
        private static string ReadPartLayer(OdResBuf resbuf) {
            // A missing layer tag gives an empty name. The loader then looks this empty name up in
            // the layer state map and the layer table.
            string sret = string.Empty;
            object objLayer = QualenixResBuf.Assoc(RbTagLayer, resbuf);
            if (objLayer != null)
                sret = (string)objLayer;
            return sret;
        }   // ReadPartLayer


        /// <summary>
        /// Extract base point from resbuf
        /// </summary>
        /// <param name="resbuf"></param>
        /// <returns></returns>
        private static OdGePoint3d ReadPartBasePoint(OdResBuf resbuf)
        {
            // The writer leaves out an origin base point entirely, so a missing tag must read back
            // as the origin for a round trip to match.
            OdGePoint3d sret = new OdGePoint3d(0, 0, 0);
            object objPoint = QualenixResBuf.Assoc(RbTagPoint, resbuf);
            if (objPoint != null)
                sret = (OdGePoint3d)objPoint;
            return sret;    // default = {0, 0, 0}
        }   // ReadPartBasePoint

        /// <summary>
        /// Read attr. from parts resbuf. 
        /// </summary>
        /// <param name="resbuf">resbuf representing part</param>
        /// <returns>enumerable of attr. key/value pairs</returns>
        private static IEnumerable<PartAttribute> ReadPartAttributes
            (OdResBuf resbuf)
        {
            var sret = new List<PartAttribute>();

            // This is the same 2550-byte bound the writer uses, so data from this writer always
            // fits.
            byte[] buf = new byte[Chunk.MaxSize];
            object objNumChunks = QualenixResBuf.Assoc(RbTagNumchunks, resbuf);
            // Unboxing needs group code 280 to be present and stored as an 8-bit value. A missing
            // tag or a value of another type throws here.
            sbyte numChunks = (sbyte)objNumChunks;

            // collects all byte chunk to re-reconstruct the attr
            int indstart = 0;
            for (int i = 0; i < numChunks; i++) {
                // Chunks sit under consecutive group codes starting at 310, so 10 chunks use 310
                // to 319. The loop stops at the first missing code, so a gap drops every later
                // chunk.
                object objBin = QualenixResBuf.Assoc(RbTagAttr + i, resbuf);
                OdBinaryData bin = objBin as OdBinaryData;
                if (bin == null) break;
                // Copying is capped so that an oversized chunk cannot overrun the fixed buffer.
                // Once the buffer is full, cnt becomes 0 and the loop ends.
                int cnt = Math.Min(bin.Count, buf.Length - indstart);
                if (cnt <= 0) break;
                bin.CopyTo(0, buf, indstart, cnt);
                indstart += cnt;
            }

            // imax is the number of bytes actually gathered. Everything after it is ignored even
            // if numChunks claimed more.
            int imax = indstart;
            indstart = 0;
            string key = null;
            var enc = Encoding.GetEncoding("windows-1252");

            // The layout is key\0value\0key\0value\0. Even fields are keys and odd fields are
            // values.
            int iskv = 0;   // key <> val toggle
            // Loops terminated by imax O by specific code
            for (int i = 0; i < imax; i++) {
                byte car = buf[i];
                // attribute separated by \0
                if (car == 0) {
                    // Bytes after the last \0 that are not followed by another \0 are never turned
                    // into an attribute.
                    int cnt = i - indstart;
                    byte[] ab2 = new byte[cnt];
                    Array.Copy(buf, indstart, ab2, 0, cnt);
                    indstart = indstart + cnt + 1;
                    // An empty field, meaning two \0 in a row, ends the list. The writer's
                    // zero-filled padding ensures this terminator exists. It also means an empty
                    // key or value cannot be stored.
                    if (cnt == 0) break;    // we're done
                    if (iskv % 2 == 0)  // assumes key first
                        key = enc.GetString(ab2);
                    else {
                        string val = enc.GetString(ab2);
                        // A key with no following value is dropped. Duplicate keys are all
                        // returned, and the caller's SetAttr decides which one survives.
                        if (key != null)
                            sret.Add(new PartAttribute(key, val));
                        key = null;
                    }
                    iskv++;
                }   // car == 0
            }   // loop chars
            
            return sret;
        }   // ReadPartAttributes


        /// <summary>
        /// Manage saving of top master key ptr in dictionary
        /// </summary>
        /// <param name="pDb"></param>
        /// <param name="pTopDic"></param>
        /// <param name="keyTopPrt"></param>
        /// <returns></returns>
        private static bool SaveTopLink(OdDbDatabase pDb, OdDbDictionary pTopDic, string keyTopPrt) {
            // A null database is the only case that throws. The method otherwise always returns
            // true.
            if (pDb == null)
                throw new PartException("Null database: unable to save parts");
            OdResBuf rbTopPrt = OdResBuf.newRb(RbTagLinktop);
            OdResBuf rbNext = rbTopPrt;
            // tag on the link to frame
            rbNext.setString(keyTopPrt);
            rbNext = QualenixResBuf.AppendPair(rbNext, RbTagTopprtver);
            rbNext.setInt16(TopPrtVer);
            // The first save creates the master xrecord. Later saves overwrite its chain in place,
            // so the key keeps its object.
            if (!pTopDic.has(TopMasterKey)) {
                OdDbXrecord xrec = OdDbXrecord.createObject();
                pDb.addOdDbObject(xrec);
                xrec.setFromRbChain(rbTopPrt);
                pTopDic.setAt(TopMasterKey, xrec);
            } else {
                OdDbObjectId id = pTopDic.getAt(TopMasterKey);
                OdDbObject obj = id.safeOpenObject(OpenMode.kForWrite);
                var xrec = (OdDbXrecord)obj;
                xrec.setFromRbChain(rbTopPrt);
                // Only the opened wrapper is disposed here. The xrecord stays in the database.
                xrec.Dispose();
            }

            return true;
        }   // SaveTopLink

        #region part related method
        /// <summary>
        /// create a new layer name not used in any of the provided dbs
        /// or in the toSkip
        /// Uses C# 6 => do not use goto, so we
        /// use for loop
        /// </summary>
        /// <param name="startCount"></param>
        /// <param name="toSkip"></param>
        /// <param name="db"></param>
        /// <param name="db2"></param>
        /// <param name="pref"></param>
        /// <returns></returns>
        public static string CreatePartLayerName(
            int startCount, string pref,
            List<string> toSkip,
            OdDbDatabase db, OdDbDatabase db2,
            Part p = null) {

            // With a null or empty prefix the name starts with "P". For example, prefix "P" and
            // count 0 give "P-00000000".
            if (string.IsNullOrEmpty(pref))
                pref = "P";

            long count = startCount;
            string resul;

            for (;;) {

                // Only the first candidate uses startCount. Every retry replaces count with a
                // random value.
                resul = 
                    string.Format("{0}-{1:X8}", pref, count);
                var rnd = new Random();
                int r1 = rnd.Next(Int16.MaxValue);
                int r2 = rnd.Next(Int16.MaxValue);
                // Both halves are below 32767, so the combined value is a non-negative int and X8
                // always prints exactly eight hex digits.
                count = (r1 << 16) | r2;


                // A candidate is rejected if either database already has a layer with that name. A
                // null database is skipped.
                if (db2 != null) {
                    using (var ltab2 = (OdDbLayerTable)
                        db2.getLayerTableId()
                            .safeOpenObject(OpenMode.kForRead)) {
                        if (ltab2.has(resul)) {
                            continue;
                        }
                    }
                }



                if (db != null) {
                    using (var ltab = (OdDbLayerTable)
                        db.getLayerTableId().safeOpenObject(OpenMode.kForRead)) {
                        if (ltab.has(resul)) {
                            continue;
                        }
                    }
                }



                // The part tree p is searched only when toSkip is null. Passing a list disables
                // the tree check.
                if (toSkip != null) {
                    if (toSkip.Contains(resul)) {
                        continue;
                    }
                } else {
                    if (p != null && p.FindPartFromLayer(resul) != null) {
                        continue;
                    }
                }
                // The loop ends only when a candidate passes every check, so it repeats for as
                // long as collisions continue.
                break;
            }

            return resul;

        }   // CreatePartLayerName


        /// <summary>
        /// Create new part (db only). In addition a layer is created to hold 
        /// part entities
        /// </summary>
        /// <param name="pDb"></param>
        /// <param name="name"></param>
        /// <param name="layer"></param>
        /// <param name="parentPart"></param>
        /// <returns></returns>
        public static Part PrtCreateNewPart(
            OdDbDatabase pDb,
            String name, Part parentPart) {

            // Only db2 receives the database, so uniqueness is checked against this drawing's
            // layer table and nothing else.
            Part part = new Part(name);
            int startCounter = 0;
            string pref = "";

            // create the layer
            string layerName = CreatePartLayerName(startCounter, pref, null,
                null, pDb);
            using (var layt = (OdDbLayerTable)
                pDb.getLayerTableId().safeOpenObject(OpenMode.kForWrite)) {
                OdDbLayerTableRecord ltr
                    = OdDbLayerTableRecord.createObject();
                ltr.setName(layerName);
                OdDbObjectId idNew = layt.add(ltr);
                // add is stil owned by the database then...
                pDb.setCLAYER(idNew);
                part.SetLayer(layerName);
                if (parentPart != null) part.Parent = parentPart;

                // Attributi vari

                PostNewPartAttrib(part);
            }

            return part;
        }   // PrtCreateNewPart
        #endregion part related method


        /// <summary>
        /// Check the existence of part dictionary in db
        /// </summary>
        /// <param name="pDb"></param>
        /// <returns></returns>
        public static bool CheckPartsDictionaryExists(
            OdDbDatabase pDb) {
            // This does a full load only to look at the count. The result is true only for a
            // positive count; a missing dictionary gives 0 and a load mismatch gives -1.
            Part top;
            int badParts = PrtLoadFromDwg(pDb, out top);
            return badParts > 0;
        }   // CheckPartsDictionaryExists




        /// <summary>
        /// Manage the restore of the part structure from a db already opened
        /// </summary>
        /// <param name="db"></param>
        /// <param name="top"></param>
        /// <returns></returns>
        public static int PrtLoadFromDwg(OdDbDatabase pDb, out Part top) {
            // Return values: 0 means no part structure was found, -1 means the number of tree
            // nodes did not match the number of stored xrecords, and any other value is the part
            // count.
            top = null;
            int numPrt = 0;   // number of OK parts found

            OdDbDictionary pDictNod = null, pTopDic = null;
            OdDbXrecord pTopXrec = null;
            try {
                // retrieve the NOD dictionary
                OdDbObjectId pTopDicId = pDb.getNamedObjectsDictionaryId();
                pDictNod = QualenixExtensions.OpenAs<OdDbDictionary>(pTopDicId,
                    OpenMode.kForRead);
                if (pDictNod == null)
                    return numPrt;
                // open QsTop sub-dic
                OdDbObjectId pTopXrecId = pDictNod.getAt(TopPrtDictKey);
                // A drawing without the sub-dictionary is not an error. It simply has no parts.
                if (pTopXrecId == null || pTopXrecId.isNull() ||
                    !pTopXrecId.isValid()) {
                    return numPrt;
                }
                pTopDic = QualenixExtensions.OpenAs<OdDbDictionary>(pTopXrecId,
                    OpenMode.kForRead);
                if (pTopDic == null) return numPrt;
                // read root xrecord
                OdDbObjectId pTopXrecRootId = pTopDic.getAt(TopMasterKey);
                pTopXrec = QualenixExtensions.OpenAs<OdDbXrecord>(
                    pTopXrecRootId, OpenMode.kForRead);
                if (pTopXrec == null) return numPrt;
                OdResBuf rb = pTopXrec.rbChain();

                // extract  link to root element; must be repeated..
                string topRootKey = QualenixResBuf.Assoc(
                    RbTagLinktop, rb) as string;


                // Create a tab with UID as key for (database OdDbXrecord, values Uid)
                int numXrecs = 0;
                // This maps a parent dictionary key to the keys of its children. It is built from
                // the parent tag that every non-root xrecord carries.
                var uid2uids = new Dictionary<string, List<string>>(); // padre, figlio
                using (var iter = pTopDic.newIterator()) {
                    for (; ! iter.done(); iter.next())
                    {
                        using (var xrecT = (OdDbXrecord)iter.getObject())
                        {
                            if (xrecT == null) continue;
                            string uid = iter.name();
                            // The master link record is not a part, so it is left out of the count
                            // that the tree is checked against.
                            if (uid == TopMasterKey) continue;
                            numXrecs++;
                            //Get parent uid
                            string parentId = QualenixResBuf.Assoc(RbTagParent, xrecT.rbChain()) as string;
                            // Records without a parent tag, such as the root, are counted but
                            // never become anyone's child. Only the root is reached through
                            // topRootKey.
                            if (parentId == null) continue;

                            // save madre/figli
                            List<string> uids;
                            // The first child creates the list and later children are appended.
                            if (!uid2uids.TryGetValue(parentId, out uids)) // don't have key >>create
                                uid2uids[parentId] = new List<string>() { uid };
                            else    // there is already a list; add to it
                                uids.Add(uid);
                        }
                    }
                }

                // Sort childrens folder lists
                foreach (var listC in uid2uids)
                    listC.Value.Sort();

                // initialize duplicate search structure
                var dupFind = new Dictionary<string, int>();

                // now recursively builds the tree
                numPrt = 1; // already read master
                // Layer states are captured once before the recursion, so each part's visibility
                // comes from a map lookup instead of opening the layer table.
                MapLayerState(pDb);
                top = PrtLoadFromDwg(pDb, pTopDic, topRootKey, uid2uids,
                    ref dupFind, ref numPrt);

                // check for read errrors
                if (numPrt != numXrecs) {
                    Trace.WriteLine(string.Format(
                        "Error found reading parts. " +
                        "Parts in dwg file {0}. Parts in the structure {1}",
                        numXrecs, numPrt));
                    numPrt = -1;
                }

            }
            finally {
                // The wrappers are released even when a lookup above returns early or throws.
                if (pDictNod != null) pDictNod.Dispose();
                if (pTopDic != null) pTopDic.Dispose();
                if (pTopXrec != null) pTopXrec.Dispose();
            }
            return numPrt;
        }   //  PrtLoadFromDwg

        /// <summary>
        /// PrtLoadFromDwg to be used from CAD host app, just shays if resemble ok
        /// </summary>
        /// <param name="fname"></param>
        /// <returns></returns>

        public static int LoadPartsFromDwg(
            String fname,
            out Part top) {

            top = null;
            
            // The host service object handles password prompts for encrypted drawings through this
            // event.
            Srv hostApp = new Srv();
            hostApp.PasswordRequest += hostApp_PasswordRequest;

            string text = string.Format("PartsService developed using {0} ver {1}",
                hostApp.product(), hostApp.versionString());
            Trace.WriteLine(text);
            if (!File.Exists(fname)) {
                throw new FileNotFoundException(string.Format(
                    "File {0} does not exist", fname), fname);
            }

            int numPrts = -1;
            try {
                using (OdDbDatabase pDb =
                    hostApp.readFile(fname, true, false)) {
                    if (pDb != null) {
                        TD_Db.oddbEvaluateFields(pDb, 1);
                        string format = string.Format("\nFile Version: {0}",
                            pDb.originalFileVersion());
                        Trace.WriteLine(format);
                        numPrts = PrtLoadFromDwg(pDb, out top);
                    }   // pDb <> null
                }   // using
            }
            catch (OdError ex) {
                string format1 = string.Format(
                    "OdError - PartService Teigha Error: {0}",
                    ex.description());
                // Both error paths are wrapped in PartException, so callers only need to catch one
                // type.
                throw new PartException(format1, ex);
            }
            catch (Exception e) {
                throw new PartException(
                    "PartService System Error: {0}.\nPress ENTER to continue...\n",
                    e, e.Message);
            }
            finally {
                // Forcing collection runs the finalizers of any native wrappers that were not
                // disposed before the method returns.
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            return numPrts;
        }   // LoadPartsFromDwg

        /// <summary>
        /// PrtLoadFromDwg to be used from CAD host app to load parts,
        /// Return a pdb too
        /// </summary>
        /// <param name="fname"></param>
        /// <returns></returns>

        public static int LoadPartsAndDbFromDwg(
            String fname,
            out Part top,
            out OdDbDatabase pDb) {

            // If no exception escapes, the caller owns pDb and must dispose it. It stays open
            // after this method returns.
            top = null; pDb = null;

            Srv hostApp = new Srv();
            hostApp.PasswordRequest += hostApp_PasswordRequest;

            string text = string.Format("PartsService developed using {0} ver {1}",
                hostApp.product(), hostApp.versionString());
            Trace.WriteLine(text);
            if (!File.Exists(fname)) {
                throw new FileNotFoundException(string.Format(
                    "File {0} does not exist", fname), fname);
            }

            int numPrts = -1;
            try {
                // The third argument differs from LoadPartsFromDwg, which opens the file with
                // false in that position.
                pDb = hostApp.readFile(fname, true, true);
                if (pDb != null) {
                    TD_Db.oddbEvaluateFields(pDb, 1); // parametric solids
                    string format = string.Format("\nFile Version: {0}",
                        pDb.originalFileVersion());
                    Trace.WriteLine(format);
                    numPrts = PrtLoadFromDwg(pDb, out top);
                }
            }
            catch (OdError ex) {
                throw new PartException(
                    "PartService Teigha Error: {0}", ex, ex.description());
            }
            catch (Exception e) {
                throw new PartException(
                    "PartService System Error: {0}.\nPress ENTER to continue...\n",
                    e, e.Message);
            } finally {
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            return numPrts;
        }   // LoadPartsAndDbFromDwg

        /// <summary>
        /// Saves the parts structure into an existing dwg file
        /// </summary>
        /// <param name="fname"></param>
        /// <returns></returns>

        public static int SavePartsToExistingDwg(
            String fname, Part top) {

            Srv hostApp = new Srv();
            string text = string.Format("PartsService developed using {0} ver {1}",
                hostApp.product(), hostApp.versionString());
            Trace.WriteLine(text);
            if (!File.Exists(fname)) {
                throw new FileNotFoundException(string.Format(
                    "File {0} does not exist", fname), fname);
            }

            // The file is read, changed and written back to the same path. Any exception leaves
            // the file as it was only if writeFile has not started.
            try {
                using (OdDbDatabase pDb =
                    hostApp.readFile(fname, true, true)) {
                    if (pDb != null) {
                        TD_Db.oddbEvaluateFields(pDb, 1);
                        string format = string.Format("\nFile Version: {0}",
                            pDb.originalFileVersion());
                        Trace.WriteLine(format);

                        // Save parts to db
                        PrtSaveToDwg(pDb, top);

                        // try to save in same version as original file
                        var dwgVer = pDb.originalFileVersion();

                        pDb.setRetainOriginalThumbnailBitmap(true);
                        // SAVEROUNDTRIP is turned off only for this write and restored in the
                        // finally block, so the host setting survives a failed write.
                        bool svrt = hostApp.getSAVEROUNDTRIP();
                        try {
                            hostApp.setSAVEROUNDTRIP(false);
                            pDb.writeFile(fname, SaveType.kDwg,
                                dwgVer, true);
                        } finally {
                            hostApp.setSAVEROUNDTRIP(svrt);
                        }
                    }
                }   // using
            }
            catch (OdError ex) {
                throw new PartException(
                    "PartService Teigha Error: {0}",
                    ex, ex.description());
            }
            catch (Exception e) {
                throw new PartException(
                    "PartService System Error: {0}.\nPress ENTER to continue...\n",
                    e, e.Message);
            }
            finally {
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            // The method always returns 1. Failures are reported only by exceptions.
            return 1;
        }   // SavePartsToExistingDwg


        #region PartDwg Layer & Tree Manipulation
        /// <summary>
        /// Retrieve the layer table recordId (generic id??) for the layer
        /// associated with the part
        /// </summary>
        /// <param name="prt"></param>
        /// <param name="db"></param>
        /// <returns></returns>
        public static OdDbObjectId FindPrtLayer(Part prt, OdDbDatabase db)
        {
            // get the part layer
            string layName = prt.GetLayer();
            // An empty or unknown layer name comes back as a null id. GetPartsEntities relies on
            // this to filter parts.
            return db.FindLayerFromName(layName);
        }   // FindPrtLayer

        /// <summary>
        /// Returns top part given a part
        /// </summary>
        /// <param name="prt"></param>
        /// <returns></returns>
        public static Part GetTopPart(Part prt) {
            // This returns the last element that Ancestors yields, or null when it yields nothing.
            return prt.Ancestors().LastOrDefault();
        }   // GetTopPart



        /// <summary>
        /// Gets the current/f.o.c.s PRT (a.k.a CURPROT)
        /// </summary>
        /// <param name="pTop"></param>
        /// <param name="db"></param>
        /// <returns></returns>
        public static Part GetCurPrt(Part pTop, OdDbDatabase db) {
            // read current layer
            OdDbObjectId layCurrId = db.getCLAYER();
            // A current layer that cannot be resolved gives null, the same result as "no part owns
            // it".
            if( layCurrId == null || ! layCurrId.isValid())
                return null;
            string currLayName = QualenixLayer.GetLayerName(layCurrId);

            // be sure it is a part
            return pTop.DepthFirstTopDownTraversal().
                FirstOrDefault((p) => p.GetAttr("$lay")
                    .Equals(currLayName, StringComparison.
                        InvariantCultureIgnoreCase));
        }   // GetCurPrt

        /// <summary>
        /// Sets the current/f.o.c.s PRT (a.k.a CURPROT)
        /// </summary>
        /// <param name="prt"></param>
        /// <param name="db"></param>
        /// <returns></returns>
        public static void SetCurPrt(Part prt, OdDbDatabase db) 
        {
            // ensure exist the part layer and the link to this part
            // if not currently existing generate a "random"/unuevo name
            var layId = EnsurePartLayer(prt, db);
            // Set the new current
            db.setCLAYER(layId);
        }   // SetCurPrt


        /// <summary>
        /// gets the modelspace entities which are
        /// hold/owned-by of a part
        /// </summary>
        /// <param name="prt"></param>
        /// <param name="db"></param>
        /// <returns></returns>
        public static OdDbObjectIdArray GetPartsEntities(
            IEnumerable<Part> prts, OdDbDatabase db) {

            // Parts whose layer is missing from the drawing are dropped, so an empty result can
            // mean either no entities or no layers.
            var layIds = prts.Select((part) => PartDwgService.FindPrtLayer(part, db)).
                Where((idLay) => !idLay.isNull()).ToList();

            
            var oidret = new OdDbObjectIdArray();
            using (var bt = db.GetModelSpace())
            {
                if(bt != null) {
                    // built iterator to read entities
                    var eIter = bt.newIterator();
                    // moves to database begin
                    eIter.start();

                    // loop until the end
                    while (!eIter.done()) {
                        using (OdDbEntity pEnt = eIter.entity()) {
                            var layId = pEnt.layerId();
                            // This is a linear search per entity, so the cost is number of
                            // entities times number of layers.
                            if (layIds.Contains(layId))
                                oidret.Add(pEnt.objectId());
                        }

                        // moves to next item
                        eIter.step();
                    }
                    // The iterator is disposed by hand. An exception inside the loop skips this
                    // line.
                    eIter.Dispose();
                }
            }
            return oidret;
        }   // GetPartsEntities
        #endregion PartDwg Layer & Tree Manipulation



        #region Serialization
        /// <summary>
        /// Serialize Part structure recursively under parent
        /// </summary>
        /// <param name="pDb"></param>
        /// <param name="pTopPrt"></param>
        /// <param name="pTop"></param>
        private static void SerializePrtInDb(OdDbDatabase pDb,
            OdDbDictionary pTopDic, Part pTop) {

            // These maps store, for each tree level, the uid key last written at that level. They
            // are used to build the composite dictionary keys.
            var dictLevKeys = new Dictionary<int, string>();
            var dictLevBigKeys = new Dictionary<int, string>();
            var dictKeyTransform = new Dictionary<string, string>();


            int lastLevel = 0;
            string bigKey = IdPrtNotFound;
            long uid = 0;
            // Top-down depth-first order guarantees that a parent is written before its children,
            // so dictKeyTransform already holds the parent when a child looks it up.
            foreach (Part p in pTop.DepthFirstTopDownTraversal()) {
                int lev = p.GetLev();
                // remove outdated levels

                for (int i = lastLevel; i > lev; i--) {
                    dictLevKeys[i] = IdPrtNotFound;
                }

                // get current key, assume no key
                string currKey;
                if (!dictLevKeys.TryGetValue(lev, out currKey))
                    currKey = IdPrtNotFound;

                string parBigKey;
                if (!dictLevBigKeys.TryGetValue(lev - 1, out parBigKey))
                    parBigKey = IdPrtNotFound;

                // The key is the parent's uid plus the previous sibling's uid at this level. For
                // example, the root gets "X00000000X00000000", its first child
                // "X00000001X00000000", and a second child written as uid 3 gets
                // "X00000001X00000002".
                string dictKey = parBigKey + currKey;
                // The dictionary is emptied before serializing, so a hit here means two parts
                // computed the same key within this pass.
                if (pTopDic.has(dictKey))
                    throw new PartException("Computed duplicate key {0}",
                        dictKey);

                // prepare for next unique id
                ++uid;  // eneumerate top "up to" down alwasy
                // uid counts every part in traversal order, starting at 1 for the root.
                string uidKeyPar = string.Format("X{0}", uid.ToString("X8"));
                dictKeyTransform[uidKeyPar] = dictKey;

                // search for parent key
                string parKeyDicUid = IdPrtNotFound;

                // also save in dict the dict key
                // check if this is the root
                bool fRoot = p.Equals(pTop);
                // The parent tag stores the parent's full dictionary key, which is what the loader
                // groups children by. Only the root records its own key as the master link.
                if (!fRoot) parKeyDicUid = dictKeyTransform[parBigKey];
                else bigKey = dictKey;

                // now serialize part
                PrtSaveDwgSingle(pDb, pTopDic,
                    p, parKeyDicUid, uidKeyPar, dictKey);

                // record in db the parent dictKey
                dictLevKeys[lev] = uidKeyPar;
                dictLevBigKeys[lev] = uidKeyPar;

                // increment level
                lastLevel = lev;
            }
            if (bigKey == IdPrtNotFound) {
                throw new PartException(
                    "Fatal error: unale to define the master key in parts dictionary");
            }

            // The master link is written after every part, so it always points at a key that
            // exists.
            if (!SaveTopLink(pDb, pTopDic, bigKey)) {
                throw new PartException(
                    "Fatal error: unable to update the master key in parts dictionary");
            }
        }   // SerializePrtInDb

        /// <summary>
        /// Makes sure that a layer named after the partName exist.
        /// </summary>
        /// <param name="prt"></param>
        /// <param name="pDb"></param>
        /// <returns></returns>
        public static OdDbObjectId EnsurePartLayer(Part prt, OdDbDatabase pDb)
        {
            // get the part layer
            string layName = prt.GetLayer();
            // A part without a layer name gets a newly generated one, and that name is stored back
            // on the part.
            if (string.IsNullOrEmpty(layName))
            {
                // no layer, make up  new a layer name!
                layName = CreatePartLayerName(0, string.Empty, null, null, pDb);
                prt.SetLayer(layName);
            }

            // make sure there is layer table entry
            var layTable = (OdDbLayerTable)pDb.getLayerTableId().
                safeOpenObject(OpenMode.kForRead);
            OdDbObjectId layId = layTable.getAt(layName);
            if (layId.isNull())
            {
                // create new layer and layer table entry
                OdDbLayerTableRecord lay = OdDbLayerTableRecord.createObject();
                lay.setName(layName);
                // The table is opened for read and upgraded only when a layer actually has to be
                // added.
                layTable.upgradeOpen();
                layTable.add(lay);
                // user friendly in layer manager ...;
                lay.setDescription(prt.GetName());
                layId = lay.objectId();
            }
            // This is disposed by hand. An exception between the open and this line skips it.
            layTable.Dispose();
            return layId;
        }   // EnsurePartLayer

        private static void PostNewPartAttrib(Part part)
        {
        }   // PostNewPartAttrib

        /// <summary>
        /// Serialize a single Prt in Db
        /// </summary>
        /// <param name="pDb"></param>
        /// <param name="pTopDic"></param>
        /// <param name="prt"></param>
        /// <param name="keyParentDictEntry"></param>
        /// <returns></returns>
        private static void PrtSaveDwgSingle(OdDbDatabase pDb,
            OdDbDictionary pTopDic, Part prt, string keyParentDictEntry,
            string keyCurrent, string keyDictEntry) {

            if (pDb == null)
                throw new PartException("Null database: unable to save parts");

            // Crea nuovo record e lo aggiunge a db master
            OdDbXrecord pXRec = OdDbXrecord.createObject();
            // The xrecord is added to the database before its chain is filled and before it is
            // keyed into the dictionary.
            pDb.addOdDbObject(pXRec);
            // Converte part in resbuf
            OdResBuf rbPart = ConvertPart2Resbuf(prt,
                keyParentDictEntry,
                keyCurrent);
            pXRec.setFromRbChain(rbPart);

            // Add dictionary key to xrecord
            pTopDic.setAt(keyDictEntry, pXRec);
        }   // PrtSaveDwgSingle

        /// <summary>
        /// Converts Part to resbuf (recursive)
        /// </summary>
        /// <param name="prt"></param>
        /// <param name="keyParentDictEntry"></param>
        /// <returns></returns>
        private static OdResBuf ConvertPart2Resbuf(Part prt,
                                           string keyParentDictEntry,
                                           string keyCurrent) {
            // save top part info
            OdResBuf rbPart = OdResBuf.newRb(RbTagNome);
            OdResBuf rbNext = rbPart;
            // tag on the link to frame
            rbNext.setString(prt.GetName());
            rbNext = QualenixResBuf.AppendPair(rbNext, RbTagLayer);
            rbNext.setString(prt.GetLayer());
            rbNext = QualenixResBuf.AppendPair(rbNext, RbTagIdpart);
            rbNext.setString(keyCurrent);
            if (!prt.IsTop()) {
                rbNext = QualenixResBuf.AppendPair(rbNext, RbTagParent);
                rbNext.setString(keyParentDictEntry);
            }
            // now attributes
            // First compress attr.
            // unicode up to 255 byte, must add align byte if odd #attr
            // setfrom char* fail if unicode > utf8 transformation in one byte...
            // Let's try with an exception fallback
            Encoding enc = Encoding.GetEncoding("windows-1252",
                     new EncoderReplacementFallback(String.Empty),
                     new DecoderExceptionFallback());
            byte[] abuf = new byte[Chunk.MaxSize];
            // Zero filling provides the \0 separators and the trailing empty field that the reader
            // uses to stop.
            Array.Clear(abuf, 0, abuf.Length);

            // For each attr inserts into binary buffer
            int indbuf = 0, indbufClean = 0;
            foreach (var kvp in prt.GetAllAttr()) {
                string key = kvp.Name;
                string val = kvp.Value;

                // empty attr ignored to lower size
                if (string.IsNullOrEmpty(val))
                    continue;

                // Compute utf8 dimension of the string
                // Attr name should be esclusively ascii, BUT they are read from
                // autocad AutoLisp directly and Acad supplies them as Unicode/utf8
                // so systems as 2013+ seems to accept chars not as ascii.
                var lenW = enc.GetByteCount(key);
                var lenVal = enc.GetByteCount(val);
                // This is the key bytes plus the value bytes plus two separators.
                int lenNecessary = lenW + lenVal + 2;

                // Stop when run out of space, counting the two padding bytes added below
                if (indbuf + lenNecessary + 2 > Chunk.MaxSize)
                {
                    break;
                }

                // Convert from Unicode (the internal C# default) to utf8
                byte[] ab2 = enc.GetBytes(val);
                byte[] ab1 = enc.GetBytes(key);


                // Copy to temp array part1
                // then part2
                Array.Copy(ab1, 0, abuf, indbufClean, lenW);
                indbufClean = indbufClean + lenW + 1;
                Array.Copy(ab2, 0, abuf, indbufClean, lenVal);
                indbufClean = indbufClean + lenVal + 1;
                // indbuf grows by the data plus four bytes, which is two more than are written.
                // The extra zero bytes go into the stored length. For example, key "ab" and value
                // "c" write 5 bytes but add 7 to indbuf.
                indbuf += lenNecessary + 2;
            }


            // -> ceil( / + 1; no align gives +1 also if not needed...)
            Int16 numChunks = (Int16)((indbuf + Chunk.ChunkSize - 1) / Chunk.ChunkSize);
            rbNext = QualenixResBuf.AppendPair(rbNext, RbTagNumchunks);
            // At most 10 chunks, so the value always fits the 8-bit slot the reader unboxes as
            // sbyte.
            rbNext.setInt8((sbyte)numChunks);
            for (int i = 0; i < numChunks; i++) {
                // Each chunk copies from its own 255-byte offset in the packed buffer.
                indbufClean = i * Chunk.ChunkSize;
                rbNext = QualenixResBuf.AppendPair(rbNext, RbTagAttr + i);
                // check if this is the last chunk
                int cntRem = indbuf % Chunk.ChunkSize;
                if (cntRem == 0) cntRem = Chunk.ChunkSize;
                uint count = (uint)((i < numChunks - 1) ? Chunk.ChunkSize : cntRem);
                // create new buffer to save exact quantity
                OdBinaryData binNew = new OdBinaryData();
                binNew.
                resize(count);
                for (int indc = 0; indc < count; indc++)
                    binNew[indc] = abuf[indbufClean + indc];

                rbNext.setBinaryChunk(binNew);
            }   // chunk loop

            // and now insert position - filter out zero value
            var pos = prt.GetBasePoint();
            // An exact origin is not written. The reader's default restores it.
            if (!pos[0].Equals(0.0) || !pos[1].Equals(0.0) || !pos[2].Equals(0.0)) {
                rbNext = QualenixResBuf.AppendPair(rbNext, RbTagPoint);
                rbNext.setPoint3d(new OdGePoint3d(pos[0], pos[1],
                    pos[2]));
            }
            return rbPart;
        }   // ConvertPart2Resbuf

        /// <summary>
        /// Logic to save parts structure in opened db
        /// </summary>
        /// <param name="pDb">db</param>
        /// <param name="top">root part</param>
        public static void PrtSaveToDwg(
            OdDbDatabase pDb, Part top) {
            // retrieve the NOD
            OdDbObjectId pDictNodId = pDb.getNamedObjectsDictionaryId();
            // The named objects dictionary is opened for read and upgraded only if the
            // sub-dictionary has to be created.
            OdDbObject pTopDicIdObj = pDictNodId.safeOpenObject();
            var pDictNod = (OdDbDictionary)pTopDicIdObj;
            // retrieve the subdictionary
            OdDbObjectId pTopDicId = pDictNod.getAt(PartDwgService.TopPrtDictKey);
            bool existing = true;
            OdDbDictionary pTopXrec;
            if (pTopDicId == null || pTopDicId.isNull() || !pTopDicId.isValid()) {
                // add if not existing
                pTopXrec = OdDbDictionary.createObject();
                pTopDicId = pDb.addOdDbObject(pTopXrec);
                bool upgraded = false;
                if (!pDictNod.isWriteEnabled()) {
                    pDictNod.upgradeOpen();
                    upgraded = true;
                }
                pDictNod.setAt(PartDwgService.TopPrtDictKey, pTopXrec);
                // The dictionary is returned to its original open mode so that a caller's
                // read-only access is unchanged.
                if (upgraded) pDictNod.downgradeOpen();
                existing = false;
            }
            pDictNod.Dispose();

            // open as read/write
            OdDbObject pTopDicIdObj2 = pTopDicId.safeOpenObject(
                OpenMode.kForWrite);
            pTopXrec = (OdDbDictionary)pTopDicIdObj2;
            if (existing) {
                // remove all existing parts from master db without deleting...
                // Note that on delete the iterator becomes invalid
                var toDelete = new List<string>();
                // Keys are collected first and removed afterwards, because removing entries
                // invalidates the iterator. The master link xrecord is removed as well and is
                // rewritten by SerializePrtInDb.
                var pIter = pTopXrec.newIterator();
                while (!pIter.done()) {
                    OdDbObjectId id1 = pIter.objectId();
                    OdDbObject obj1 = id1.safeOpenObject();
                    var xrec = OdDbXrecord.cast(obj1);
                    // Only xrecords are removed. Other object types under this dictionary are
                    // kept.
                    if (xrec != null) {
                        var dkey = pIter.name();
                        toDelete.Add(dkey);
                        xrec.Dispose();
                    }
                    pIter.next();
                }

                // delete unconditionally zapped entries...
                foreach (var s in toDelete)
                    pTopXrec.remove(s);
            }

            // save structure in this dic
            SerializePrtInDb(pDb, pTopXrec, top);
            // Chiude opened resource
            pTopXrec.Dispose();
        }   // PrtSave
        #endregion


        /// <summary>
        /// build layer status map for copy
        /// </summary>
        /// <param name="pDb"></param>

        private static void MapLayerState(OdDbDatabase pDb)
        {
            // The map is replaced on every load, so it always reflects the drawing that was opened
            // last.
            _LayerStatusMap = new Dictionary<string, LayerStatus>();
            using (OdDbLayerTable layTab = (OdDbLayerTable)
                    pDb.getLayerTableId().safeOpenObject())
            {
                using (var iter = layTab.newIterator())
                {
                    for (iter.start(); !iter.done(); iter.step())
                    {
                        using (var rec = (OdDbLayerTableRecord)iter.getRecord())
                        {
                            string name = name = rec.getName();
                            var isOff = rec.isOff();
                            var isFrozen = rec.isFrozen();
                            // Layer names in the table are unique, so Add does not meet a
                            // duplicate key here.
                            if (isOff && isFrozen)
                                _LayerStatusMap.Add(name, LayerStatus.Both);
                            else if (isOff)
                                _LayerStatusMap.Add(name, LayerStatus.Off);
                            else if (isFrozen)
                                _LayerStatusMap.Add(name, LayerStatus.Frozen);
                            else
                                _LayerStatusMap.Add(name, LayerStatus.None);
                        }   // using LTR
                    }   // loop
                }   // using
            }   // using LST

         }   // MapLayerState

        /// <summary>
        /// Used only when loading structure to check default value
        /// on visibility in plm tree.
        /// 
        /// for speed create a map and interrogate it
        /// </summary>
        /// <param name="pDb"></param>
        /// <param name="layName"></param>
        /// <returns></returns>
        /// 
        private static bool IsOffOrFrozenMap(string layName)
        {
            // Callers check ContainsKey first. An unknown name would throw here.
            var state = _LayerStatusMap[layName];
            if (state == LayerStatus.None) return false;
            if (state == LayerStatus.Both) return true;
            if (state == LayerStatus.Frozen) return true;
            // Frozen always counts as hidden. Off counts only in on/off mode.
            if( TurnOffLayer)
                if (state == LayerStatus.Off) return true;

            return false;
        }   // IsOffOrFrozenMap


        /// <summary>
        /// Used only when loading structure to check default value
        /// on visibility in plm tree
        /// </summary>
        /// <param name="pDb"></param>
        /// <param name="layName"></param>
        /// <returns></returns>
        private static bool IsOffOrFrozen(OdDbDatabase pDb, string layName)
        {
            using (OdDbLayerTable layTab = (OdDbLayerTable)
                    pDb.getLayerTableId().safeOpenObject())
            {
                // A part whose layer is missing from the table is treated as visible.
                if (!layTab.has(layName))
                {
                    return false;
                }

                using (OdDbLayerTableRecord layRec = (OdDbLayerTableRecord)
                        layTab.getAt(layName, OpenMode.kForRead))
                {
                    bool isFrozen = layRec.isFrozen();
                    // In freeze mode only the frozen state matters. In on/off mode either state
                    // hides the part.
                    if (!PartDwgService.TurnOffLayer)
                    {
                        return isFrozen;
                    } else
                    {
                        if (isFrozen)
                        {
                            return true;
                        } else
                        {
                            return layRec.isOff();
                        }
                    }
                }
            }
        }   // IsOffOrFrozen


        /// <summary>
        /// read a single parts. do not write any dictionary... tend to move
        /// into database...
        /// optimized for multiple called (less searches).
        /// </summary>
        /// <param name="pTopDic"></param>
        /// <returns></returns>
        private static Part PrtLoadFromDwg(OdDbDatabase pDb,
            OdDbDictionary pTopDic, string key,
            Dictionary<string, List<string>> tabPadri,    // keys to padri/figli
            ref Dictionary<string, int> dupFind,
            ref int numPrt) {

            // open the xrec describing QsTop
            OdDbObjectId idrec1 = pTopDic.getAt(key);
            // A key that the parent map names but the dictionary lacks gives a null id here. This
            // path is only reached for keys found while iterating the dictionary.
            OdDbObject obj1 = idrec1.safeOpenObject(OpenMode.kForRead);
            var pTopXrec = (OdDbXrecord)obj1;
            if (pTopXrec == null)
                throw new PartException("Null key found reading parts structure {0}", key);

            // construct a new part and attach to parent
            OdResBuf rbRet = pTopXrec.rbChain();
            // read name
            string partName = ReadPartName(rbRet);
            // Visiting a key twice would mean a parent tag cycle or a shared child, so loading
            // stops with an error instead of recursing forever.
            if (dupFind.ContainsKey(key))
                throw new PartException("Duplicate key found reading parts structure {0}/{1}", key, partName);
            dupFind[key] = 1;
            var prt = new Part(partName);
            // read layer - OLD WAY! Usava nome layer come chiave univoca, invece di prtId!
            string layName = PartDwgService.ReadPartLayer(rbRet);
            // read transformed attributes
            prt.SetLayer(layName);
            // true = on, false = off
            if (_LayerStatusMap != null && _LayerStatusMap.ContainsKey(layName))
                prt.Visible = !IsOffOrFrozenMap(layName);
            else
                prt.Visible = !IsOffOrFrozen(pDb, layName);

            // read gen. attribute - viene fatto dopo permette di sovrascrivere attributi standard!
            foreach (var att in PartDwgService.ReadPartAttributes(rbRet))
                prt.SetAttr(att.Name, att.Value);

            // read base point
            OdGePoint3d basePoint = PartDwgService.ReadPartBasePoint(rbRet);
            prt.SetBasePoint(basePoint.x, basePoint.y, basePoint.z);
            // save xdata key in persistent memory
            prt.SetDictEntry(key);

            // release resource back into pool
            pTopXrec.Dispose();
            idrec1.Dispose();





            // Serialize children - kind of breadth 1st visit of structure
            List<string> figli;
            if (tabPadri.TryGetValue(key, out figli))
            {
                foreach (var ichild in figli)
                {
                    Part child = PrtLoadFromDwg(pDb, pTopDic, ichild, tabPadri, ref dupFind, ref numPrt);
                    if (child == null) // Non capita mai 
                        continue;
                    child.Parent = prt;
                    // The counter is incremented once for every child attached. Together with the
                    // root's initial 1 it is compared against the stored record count.
                    numPrt = numPrt + 1;
                }
            }

            return prt;
        }   // PrtLoadFromDwg


        #region Parts Hide/Highlight

        /// <summary>
        /// Given a set of layers to show/hide being current in the view
        /// </summary>
        /// <param name="layers"></param>
        /// <param name="visible"></param>
        /// <param name="db"></param>
        public static void SetLayersVisibility(List<string> layers,
            bool visible, OdDbDatabase db, bool partEvent = true) {

            // handle error any time inside loop
            using (var layTab = (OdDbLayerTable)
                db.getLayerTableId().safeOpenObject())
            {
                // prepare tabular iterator
                using (var iter = layTab.newIterator())
                {
                    // start...
                    iter.start();
                    // Every layer in the table is visited, and only names in the list are changed.
                    // Matching is exact and case-sensitive.
                    for (; !iter.done(); iter.step())
                    {
                        // you red correctly: can't reuse rec accross loops.. enjoy saving time! (not!)
                        using (OdDbLayerTableRecord rec = (OdDbLayerTableRecord)
                            iter.getRecord())
                        {


                            string name = rec.getName();

                            if (layers.Contains(name))
                            {
                                var isFrozen = rec.isFrozen();
                                // In on/off mode, showing clears Off, and also thaws only for a
                                // part event. Hiding only switches the layer off and never
                                // freezes.
                                if (TurnOffLayer)
                                {
                                    var isOff = rec.isOff();
                                    // point A pg. 34
                                    if (visible && (isOff || isFrozen))
                                    {
                                        rec.upgradeOpen();
                                        rec.setIsOff(false);
                                        if (partEvent) rec.setIsFrozen(false);
                                        rec.downgradeOpen();
                                    }
                                    else if (!visible && !isOff)
                                    {
                                        rec.upgradeOpen();
                                        rec.setIsOff(true);
                                        rec.downgradeOpen();
                                    }

                                } else
                                {
                                    // In freeze mode only the frozen flag is read or changed. Each
                                    // change is made only when the state actually differs.
                                    if (visible && isFrozen)
                                    {
                                        rec.upgradeOpen();
                                        rec.setIsFrozen(false);
                                        rec.downgradeOpen();
                                    } else if (!visible && !isFrozen)
                                    {
                                        rec.upgradeOpen();
                                        rec.setIsFrozen(true);
                                        rec.downgradeOpen();
                                    }

                                }

                            }   // layers.Contains
                        }   // using rec
                    }   // loop

                    /// No explicit end.
                }   // using iter
            }   // using layTab


        }   // SetLayersVisibility



        /// <summary>
        /// On/Off based method used on cut plane
        /// </summary>
        /// <param name="layers"></param>
        /// <param name="visible"></param>
        /// <param name="db"></param>
        public static void SetLayersOnOff(List<string> layers,
            bool visible, OdDbDatabase db)
        {
            // An empty or null list does nothing and leaves the mode flag untouched.
            if (layers == null || layers.Count < 1) return;
            var tvalue = TurnOffLayer;
            // This forces on/off mode for one call and restores the previous value afterwards.
            // Because partEvent is false, frozen layers stay frozen.
            TurnOffLayer = true;
            PartDwgService.SetLayersVisibility(layers,
                visible, db, false);    // no partEvent!
            TurnOffLayer = tvalue;
        }   // SetLayersOnOff


        /// <summary>
        /// Freeze/Thaw based method used for part add/remove visibility state
        /// </summary>
        /// <param name="layers"></param>
        /// <param name="thaw"></param>
        /// <param name="db"></param>
        public static void SetLayersThawnFrozen(List<string> layers,
            bool thaw, OdDbDatabase db)
        {
            if (layers == null || layers.Count < 1) return;
            var tvalue = TurnOffLayer;
            // This forces freeze mode for one call and restores the previous mode afterwards.
            TurnOffLayer = false;
            PartDwgService.SetLayersVisibility(layers,
                thaw, db, false);    // no partEvent!
            TurnOffLayer = tvalue;
        }   // SetLayersThawnFrozen



        /// <summary>
        /// Hide or show part
        /// </summary>
        /// <param name="prts"></param>
        /// <param name="visible"></param>
        /// <param name="pAppWork"></param>
        public static void SetPartsVisibility(IEnumerable<Part> parts,
            bool visible, OdDbDatabase db)
        {
            if (parts == null) return;

            // populate current hilite layers
            var layers = parts.Select((prt) => prt.GetLayer()).ToList();
            // Parts that share a layer add it only once.
            layers = layers.Distinct().ToList();

            // now set layer properties
            SetLayersVisibility(layers, visible, db);
        }   // SetPartsVisibility

        /// <summary>
        /// Set all parts on
        /// </summary>
        /// <param name="visible"></param>
        /// <param name="pAppWork"></param>
        public static void ShowAllPartsLayer(OdDbDatabase db)
        {
            // This acts on every layer in the drawing, not only on part layers.
            using (var layTab = (OdDbLayerTable)
                    db.getLayerTableId().safeOpenObject())
            {
                // prepare tabular iterator
                using (var iter = layTab.newIterator())
                {
                    // start...
                    iter.start();
                    for (; !iter.done(); iter.step())
                    {
                        // you red correctly: can't reuse rec accross loops.. enjoy saving time! (not!)
                        using (OdDbLayerTableRecord rec = (OdDbLayerTableRecord)
                            iter.getRecord())
                        {
                            // point A pg. 34
                            if (TurnOffLayer)
                            {
                                var isOff = rec.isOff();
                                // In on/off mode only layers that are off are touched, and they
                                // are also thawed. A layer that is on but frozen is left frozen.
                                if (!isOff) continue;

                                // The record is not downgraded, because it is disposed at the end
                                // of the using block.
                                rec.upgradeOpen();
                                rec.setIsOff(false);
                                rec.setIsFrozen(false);
                            }
                            else
                            {
                                var isFrozen = rec.isFrozen();
                                if (!isFrozen) continue;
                                rec.upgradeOpen();
                                rec.setIsFrozen(false);
                            }

                        }   // using rec

                    }   // loop

                    /// No explicit end.
                }   // using iter
            }   // using layTab
        }   // ShowAllPartsLayer

        /// <summary>
        /// Set all parts on
        /// </summary>
        /// <param name="visible"></param>
        /// <param name="pAppWork"></param>
        public static void ShowAllParts(OdDbDatabase db)
        {
            ShowAllPartsLayer(db);
        }   // ShowAllParts

        /// <summary>
        /// Set only provided parts on
        /// </summary>
        /// <param name="visible"></param>
        /// <param name="pAppWork"></param>
        public static void IsolateLayer(List<string> layers,
            OdDbDatabase db) {
            using (var layTab = (OdDbLayerTable)
                    db.getLayerTableId().safeOpenObject())
            {
                // prepare tabular iterator
                using (var iter = layTab.newIterator())
                {
                    // start...
                    iter.start();
                    for (; !iter.done(); iter.step())
                    {
                        // you red correctly: can't reuse rec accross loops.. enjoy saving time! (not!)
                        using (OdDbLayerTableRecord rec = (OdDbLayerTableRecord)
                            iter.getRecord())
                        {
                            // Used to check TurnModeOn 26.06.2008
                            string name = rec.getName();

                            // point A pg. 34
                            if (TurnOffLayer)
                            {
                                var isOff = rec.isOff();
                                // Listed layers are shown and every other layer is hidden. Layers
                                // already in the target state are skipped.
                                if (layers.Contains(name))
                                {
                                    if (!isOff) continue;
                                    rec.upgradeOpen();
                                    rec.setIsOff(false);
                                } else
                                {
                                    // checl if already off
                                    if (isOff) continue;
                                    rec.upgradeOpen();
                                    rec.setIsOff(true);

                                }

                            }
                            else
                            {
                                // In freeze mode the same split applies using freeze and thaw.
                                var isFrozen = rec.isFrozen();
                                if (layers.Contains(name))
                                {
                                    if (!isFrozen) continue;
                                    rec.upgradeOpen();
                                    rec.setIsFrozen(false);
                                } else
                                {
                                    // check if already off
                                    if (isFrozen) continue;
                                    rec.upgradeOpen();
                                    rec.setIsFrozen(true);
                                }

                            }
                        }   // using rec

                    }   // loop

                    /// No explicit end.
                }   // using iter
            }   // using layTab
        }   // IsolateLayer

        /// <summary>
        /// Set only provided parts on
        /// </summary>
        /// <param name="visible"></param>
        /// <param name="pAppWork"></param>
        public static void IsolateParts(IEnumerable<Part> parts,
            OdDbDatabase db)
        {
            // Parts that share a layer put it in the list more than once, which does not affect
            // the Contains test.
            if (parts == null) return;

            // populate current isolated layers
            var layers = parts.Select((prt) => prt.GetLayer()).ToList();

            // now set layer properties
            IsolateLayer(layers, db);

        }   // IsolateParts


        #endregion Parts Hide/Highlight

        #region Aggregate

        /// <summary>
        /// Makes sure that the current part is the layer for these _modelspace
        /// </summary>
        /// <param name="prt"></param>
        /// <param name="ents"></param>
        /// <param name="db"></param>
        public static void Aggregate(this Part prt,
            OdDbObjectIdArray ents, OdDbDatabase db) {

            // Memory mgt during commit...
            MemoryTransaction mTransaction =
                MemoryManager.GetMemoryManager().StartTransaction();

            // Check/Create part layer
            // Make a link between layer and part
            var layId = EnsurePartLayer(prt, db);

            // Actually move entities to the layer
            foreach (var id1 in ents)
            {
                // A failure on one entity is logged and skipped, and the remaining entities are
                // still moved.
                try
                {
                    using (OdDbEntity ent1 = (OdDbEntity)id1.safeOpenObject(OpenMode.kForWrite))
                    {
                        var colorIndex = ent1.color().colorIndex();
                        var ltpin = ent1.linetype();
                        var pli = ent1.layerId();
                        using (var pObj = (OdDbLayerTableRecord)
                            pli.safeOpenObject(OpenMode.kForRead))
                        {
                            // continue leaves the using blocks, so both the layer record and the
                            // entity are disposed.
                            if (pObj == null)
                            {
                                continue;
                            }
                            // Modifica per BYLAYER 26.06.2008
                            if (colorIndex == 256)
                                ent1.setColorIndex(pObj.colorIndex());
                            // Modifica per BYLAYER
                            if (ltpin.
                                    Equals("BYLAYER", StringComparison.InvariantCultureIgnoreCase))
                                ent1.setLinetype(pObj.linetypeObjectId());
                        }
                    ent1.setLayer(layId);
                    }
                } catch(Exception e)
                {
                    Debug.WriteLine(e.Message);
                }
            }   // loop

            // The transaction is stopped only when the loop finishes, because exceptions inside
            // the loop are caught.
            MemoryManager.GetMemoryManager().StopTransaction(mTransaction);
            return;
        }   // Aggregate
        #endregion

        public static OdDbObjectIdArray GetEntities(this Part prt,
            bool withChildren, OdDbDatabase db)
        {
            OdDbObjectIdArray ents = new OdDbObjectIdArray();
            List<string> prtLayNames = new List<string>();
            // Matching is case-insensitive because both sides are upper-cased. With children, the
            // part's whole subtree is included.
            if (withChildren)
                prtLayNames.AddRange(prt.DepthFirstTopDownTraversal()
                    .Select((part) => part.GetLayer().ToUpperInvariant()));
            else prtLayNames.Add((prt.GetLayer() ?? string.Empty).ToUpperInvariant());

            using (OdDbBlockTableRecord pBtr = db.GetModelSpace())
            {
                if(pBtr != null) {
                    using (var iter = pBtr.newIterator())
                    {
                        iter.start();
                        for (; !iter.done(); iter.step())
                        {
                            using (OdDbEntity pEnt = iter.entity())
                            {
                                String ltName = pEnt.layer().ToUpperInvariant();
                                if (prtLayNames.Contains(ltName))
                                    ents.Add(iter.objectId());
                            }
                        }
                    }
                }
            }   // using Btr

            return ents;
        }   // GetEntities


        private static Dictionary<string, LayerStatus>_LayerStatusMap = null;
        /// <summary>
        /// true means hiding uses the layer Off flag, and false means it uses Freeze. It is a
        /// static setting shared by every call.
        /// </summary>
        public static bool TurnOffLayer { get; set; } = true;

        /// <summary>
        /// Computed at load time from each layer's Off and Frozen flags.
        /// </summary>
        private enum LayerStatus { Off = 0, Frozen=1, Both = 2, None = 3}





    }
}
