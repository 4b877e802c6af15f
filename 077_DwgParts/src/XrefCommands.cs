/*
 * Wraps a DWG database opened through the Teigha host service and links it to a tree of Part
 * objects kept in the drawing. DwgSession loads the database lazily or through ReadParts and
 * CreateTopPart, and maps layers to parts through each part's "$lay" attribute. It lists
 * referenced files (xrefs, PDF/DWF/DGN underlays, raster images), resolving relative paths against
 * the drawing's folder. It writes the part tree back into the database before saving the drawing
 * in its original version. QualenixManager has to be constructed first, since it hooks assembly
 * resolution and starts the library with ExSystemServices, and its Dispose uninitializes the
 * library.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

using Teigha.Core;
using Teigha.TD;

using TopNet;

using QualenixLib;
using QualenixLib.Utils;

namespace DwgParts
{
    //Classe que encapsula o acesso a sessão DWG
    public class DwgSession : IDisposable
    {
        #region constructors
        /// <summary>
        /// Opens nothing yet: the database is read on first use of DwgDb or by ReadParts,
        /// CreateTopPart or CheckPartsDictionaryExists, in full unless PartialLoad is set later.
        /// </summary>
        public DwgSession(String dwgFileName)
        {
            _dwgDb = null;
            _top = null;
            DwgFilePath = dwgFileName;
            PartialLoad = false;

            _hostApp = new Srv();
            _hostApp.setMtMode(1);
        }
        /// <summary>
        /// Wraps a database that is already open, and the session then owns it, because Dispose
        /// disposes _dwgDb whichever constructor set it. Any later file read uses partial load, and
        /// table repair before save is off.
        /// </summary>
        public DwgSession(OdDbDatabase db, String dwgFileName)
        {
            _dwgDb = db;
            _top = null;
            DwgFilePath = dwgFileName;
            PartialLoad = true;
            CheckTablesBeforeSave = false;

            _hostApp = new Srv();
        }
        #endregion

        #region properties
        /// <summary>
        /// Reads the session file on first access with an empty password; if DwgFilePath is empty
        /// the getter returns null and tries again on each call.
        /// </summary>
        public OdDbDatabase DwgDb
        {
            get { return _dwgDb ?? (_dwgDb = GetDwgdb(string.Empty)); }
            set { _dwgDb = value; }
        }
        public String DwgFilePath { get; set; }
        public Part TopPart
        {
            get { return _top; }
            set { _top = value; }
        }

        /// <summary>
        /// Walks the part tree depth first from the top and returns the first part whose "$lay"
        /// attribute equals the layer name, ignoring case. Returns null when no tree or database is
        /// loaded or when no part matches.
        /// </summary>
        public Part PartFromLayer(string layerName)
        {
            if (_top == null)
                return null;
            if (_dwgDb == null)
                return null;
            return (from p in _top.DepthFirstTopDownTraversal()
                 where p.GetAttr("$lay").Equals(layerName, StringComparison.InvariantCultureIgnoreCase)
                 select p).FirstOrDefault();
        }
        public Part PartFromLayer(OdDbObjectId layerId)
        {
            if (_top == null)
                return null;
            if (_dwgDb == null)
                return null;
            // The layer record is opened only long enough to read its name and is disposed before
            // the name lookup.
            var rec = (OdDbLayerTableRecord)layerId.safeOpenObject();
            var name = rec.getName();
            rec.Dispose();
            return PartFromLayer(name);
        }

        /// <summary>
        /// Cached current layer id; null means it must be read again from CLAYER. ReadParts and
        /// CreateTopPart reset it together with _activePart when they load a new database.
        /// </summary>
        OdDbObjectId _cLayer = null;
        Part _activePart = null;
        /// <summary>
        /// The getter maps the current layer to its part and caches the result; the setter makes a
        /// part's layer current, creating the layer if needed. Example: after ActivePart = p, the
        /// next get uses p's layer and returns the part PartFromLayer finds for that layer's name.
        /// </summary>
        public Part ActivePart
        {
            get
            {
                if (_top == null)
                    return null;
                if (_dwgDb == null)
                    return null;
                if (_activePart != null)
                    return _activePart;

                // CLAYER is read once; a change made to it outside the ActivePart setter is not
                // seen until ReadParts or CreateTopPart clears the cache.
                if (_cLayer == null)
                    _cLayer = _dwgDb.getCLAYER();

                OdDbObjectId clay = _cLayer;
                // A null or invalid current layer gives null, and no part is cached.
                if (clay == null || !clay.isValid())
                    return null;

                // A null result is not cached either, so the tree is searched again on each get
                // until a part matches.
                _activePart = PartFromLayer(clay);
                return _activePart;

            }
            set
            {
                // ensure layer exists
                OdDbObjectId layerId = PartDwgService.EnsurePartLayer(value, _dwgDb);
                // The layer is made current only for a non-null, valid id; otherwise the current
                // layer and both caches stay as they were.
                if (layerId != null && !layerId.isNull() && layerId.isValid())
                {
                    _dwgDb.setCLAYER(layerId);
                    _cLayer = layerId;
                    // Clearing the cached part makes the next get search the tree by the new
                    // layer's name.
                    _activePart = null;
                }
            }
        }

        /// <summary>
        /// Passed to every readFile call in this class as the partial-load flag.
        /// </summary>
        public bool PartialLoad { get; set; }
        /// <summary>
        /// When true, SavePartsToDwg runs CheckTables on the database before writing it.
        /// </summary>
        public bool CheckTablesBeforeSave { get; set; }
        #endregion

        #region methods

        #region dispose
        public void Dispose()
        {
            Dispose(true);
        }
        /// <summary>
        /// Only an explicit Dispose releases the database and host service; the finalizer path does
        /// nothing, because managed objects may already be finalized by then.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_dwgDb != null)
                {
                    _dwgDb.Dispose();
                    _dwgDb = null;
                }
                if (_hostApp != null)
                    _hostApp.Dispose();
            }
        }
        ~DwgSession()
        {
            Dispose(false);
        }
        #endregion

        /// <summary>
        /// Returns true only for an absolute, non-UNC file path that Uri can parse. Examples:
        /// "C:\dwg\a.dwg" gives true; "..\a.dwg" is relative and "\\srv\share\a.dwg" is UNC, so
        /// both give false; a string Uri rejects also gives false. Callers send false results
        /// through FixDefFileName.
        /// </summary>
        private static bool IsAbsolutePath(string p)
        {
            Uri tryIsAbsolutePath;
            if (!Uri.TryCreate(p, UriKind.RelativeOrAbsolute, out tryIsAbsolutePath))
            {
            }
            else
            {
                if (!tryIsAbsolutePath.IsAbsoluteUri)
                {
                    return false;
                }

                if (tryIsAbsolutePath.IsFile)
                {
                    if (tryIsAbsolutePath.IsUnc)
                    {
                        return false;
                    }
                    return true;
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// Lists the files the session drawing references: attached xrefs first, then the underlay
        /// and image files added by GetAllRef. allLevels also includes xrefs nested inside other
        /// xrefs. Duplicates are kept in the order found, and the database is read with the given
        /// password if none is open.
        /// </summary>
        public List<String> XrefList(String password, bool allLevels)
        {
            List<String> result = new List<string>();
            if (_dwgDb == null)
                _dwgDb = GetDwgdb(password);

            OdDbXrefGraph _xGraphRuntime = new OdDbXrefGraph();
            OdDbXrefGraph.getFrom(_dwgDb, _xGraphRuntime);

            // Node 0 of the graph is the host drawing, so iteration starts at 1 and covers
            // numNodes() - 1 xrefs; when there are no xrefs the loop does not run.
            for (int ixIter = 1; ixIter <= (_xGraphRuntime.numNodes() - 1); ixIter++)
            {
                OdDbXrefGraphNode xRefNode = _xGraphRuntime.xrefNode(ixIter);
                if (allLevels || !xRefNode.isNested())
                {
                    OdDbObjectId blockId = xRefNode.blockId();
                    OdDbObject blkObj = blockId.safeOpenObject(OpenMode.kForRead);
                    OdDbBlockTableRecord xrefBlock = (OdDbBlockTableRecord)blkObj;
                    String xRefPath = xrefBlock.pathName();
                    // A UNC path also takes this branch; Path.Combine returns a rooted second
                    // argument unchanged, so the path comes back as the same full path.
                    if (!IsAbsolutePath(xRefPath))
                        xRefPath = FixDefFileName(_dwgDb, xRefPath);
                    result.Add(xRefPath);
                    blockId.Dispose();
                    xrefBlock.Dispose();
                }
                xRefNode.Dispose();
            }
            _xGraphRuntime.Dispose();

            GetAllRef(_dwgDb, result);
            return result;
        }

        /// <summary>
        /// Resolves a relative path against the folder of the database's file. Example: file
        /// "C:\proj\main.dwg" with "..\refs\a.dwg" gives "C:\refs\a.dwg". A database with no
        /// filename, or a file with no folder, leaves the path as it was.
        /// </summary>
        private static String FixDefFileName(OdDbDatabase pDb, String defFileName)
        {
            var file = pDb.getFilename();
            if (String.IsNullOrEmpty(file))
                return defFileName;
            var dir = Path.GetDirectoryName(file);
            if (!String.IsNullOrEmpty(dir))
                return Path.GetFullPath(Path.Combine(dir, defFileName));
            return defFileName;
        }

        /// <summary>
        /// Appends the active file name of each PDF, DWF and DGN underlay definition, then of each
        /// raster image definition, read from their dictionaries in the named objects dictionary. A
        /// missing or invalid dictionary is skipped. Relative names are resolved the same way as in
        /// XrefList.
        /// </summary>
        private static void GetAllRef(OdDbDatabase pDb, ICollection<string> xRefList)
        {
            OdDbObjectId dictId;
            OdDbObjectId pNOD = pDb.getNamedObjectsDictionaryId();
            OdDbObject temp = pNOD.safeOpenObject();
            OdDbDictionary pNamedObjectDict = (OdDbDictionary)temp;

            // Each underlay type has its own dictionary, whose key is derived from the
            // definition's class descriptor instead of written as a literal.
            String pdfKey = OdDbUnderlayDefinition.dictionaryKey(OdDbPdfDefinition.desc());
            if (pdfKey != null)
            {
                dictId = pNamedObjectDict.getAt(pdfKey);

                if (dictId != null && !dictId.isNull() && dictId.isValid())
                {
                    OdDbObject dictObj = dictId.safeOpenObject(OpenMode.kForRead);
                    OdDbDictionary pdfDefs = (OdDbDictionary)dictObj;
                    OdDbDictionaryIterator iter = pdfDefs.newIterator();
                    while (!iter.done())
                    {
                        OdDbObjectId pdfDefId = iter.objectId();
                        OdDbObject pdfDefObj = pdfDefId.safeOpenObject();
                        OdDbPdfDefinition pdfDef = (OdDbPdfDefinition)pdfDefObj;
                        string fName = pdfDef.getActiveFileName();
                        if (!IsAbsolutePath(pdfDef.getActiveFileName()))
                            fName = FixDefFileName(pDb, fName);
                        xRefList.Add(fName);
                        pdfDefId.Dispose();
                        iter.next();
                    }
                    dictId.Dispose();
                }
            }

            String dwfKey = OdDbUnderlayDefinition.dictionaryKey(OdDbDwfDefinition.desc());
            if (dwfKey != null)
            {
                dictId = pNamedObjectDict.getAt(dwfKey);

                if (dictId != null && !dictId.isNull() && dictId.isValid())
                {
                    OdDbObject dictObj = dictId.safeOpenObject(OpenMode.kForRead);
                    OdDbDictionary dwfDefs = (OdDbDictionary)dictObj;
                    OdDbDictionaryIterator iter = dwfDefs.newIterator();
                    while (!iter.done())
                    {
                        OdDbObjectId dwfDefId = iter.objectId();
                        OdDbObject dwfDefObj = dwfDefId.safeOpenObject();
                        OdDbDwfDefinition dwfDef = (OdDbDwfDefinition)dwfDefObj;

                        String fName = dwfDef.getActiveFileName();
                        if (!IsAbsolutePath(dwfDef.getActiveFileName()))
                            fName = FixDefFileName(pDb, fName);
                        xRefList.Add(fName);
                        dwfDefId.Dispose();
                        iter.next();
                    }
                    dictId.Dispose();
                }
            }

            String dgnKey = OdDbUnderlayDefinition.dictionaryKey(OdDbDgnDefinition.desc());
            if (dgnKey != null)
            {
                dictId = pNamedObjectDict.getAt(dgnKey);

                if (dictId != null && !dictId.isNull() && dictId.isValid())
                {
                    OdDbObject dictObj = dictId.safeOpenObject(OpenMode.kForRead);
                    OdDbDictionary dgnDefs = (OdDbDictionary)dictObj;
                    OdDbDictionaryIterator iter = dgnDefs.newIterator();
                    while (!iter.done())
                    {
                        OdDbObjectId dgnDefId = iter.objectId();
                        OdDbObject dgnDefObj = dgnDefId.safeOpenObject();
                        OdDbDgnDefinition dgnDef = (OdDbDgnDefinition)dgnDefObj;

                        string fName = dgnDef.getActiveFileName();
                        if (!IsAbsolutePath(dgnDef.getActiveFileName()))
                            fName = FixDefFileName(pDb, fName);
                        xRefList.Add(fName);

                        dgnDefId.Dispose();
                        iter.next();
                    }
                    dictId.Dispose();
                }
            }

            // Raster image definitions sit under a fixed key instead of one derived from a class.
            dictId = pNamedObjectDict.getAt("ACAD_IMAGE_DICT");
            if (dictId != null && !dictId.isNull() && dictId.isValid())
            {
                OdDbObject dictObj = dictId.safeOpenObject(OpenMode.kForRead);
                OdDbDictionary imageDict = (OdDbDictionary)dictObj;
                OdDbDictionaryIterator iter = imageDict.newIterator();
                while (!iter.done())
                {
                    OdDbObjectId imgId = iter.objectId();
                    OdDbObject imgObj = imgId.safeOpenObject();
                    OdDbRasterImageDef imageDef = (OdDbRasterImageDef)imgObj;
                    var fName = imageDef.activeFileName();
                    if (!IsAbsolutePath(imageDef.activeFileName()))
                        fName = FixDefFileName(pDb, fName);
                    xRefList.Add(fName);
                    imgId.Dispose();
                    iter.next();
                }
                dictId.Dispose();
            }
        }

        /// <summary>
        /// Reads the file again into a separate database, closed by the using block, so the
        /// session's own database is not touched. Returns true when the named objects dictionary
        /// holds a valid "IDW_MAPPINGS" entry.
        /// </summary>
        public Boolean IsInventorDwg(String password)
        {
            using (var dwgDb = _hostApp.readFile(DwgFilePath, true, PartialLoad, FileShareMode.kShareDenyNo, password))
            {
                var invDictId = dwgDb.getNamedObjectsDictionaryId();
                var invObject = invDictId.safeOpenObject();
                var invDict = (OdDbDictionary)invObject;
                OdDbObjectId tmp = invDict.getAt("IDW_MAPPINGS");
                invDict.Dispose();
                invDictId.Dispose();
                return (tmp != null && !tmp.isNull() && tmp.isValid());
            }
        }
        /// <summary>
        /// Returns null for an empty path instead of throwing. Every failure is rethrown as
        /// PartException with the path in its message. The PartException raised in the OdError
        /// handler passes straight out, because one catch clause of a try does not catch what
        /// another throws.
        /// </summary>
        private OdDbDatabase GetDwgdb(String dwgFilePath, String password)
        {
            if (String.IsNullOrEmpty(dwgFilePath))
                return null;
            try
            {

                OdDbDatabase dwgdb = _hostApp.readFile(dwgFilePath, true, PartialLoad, FileShareMode.kShareDenyNo, password);
                if (dwgdb != null)
                {
                    // Fields in the drawing are evaluated right after loading, before any caller
                    // reads the database.
                    TD_Db.oddbEvaluateFields(dwgdb, 1);
                    string msg = string.Format("\nFile Version: {0}", dwgdb.originalFileVersion().ToString());
                    System.Diagnostics.Trace.WriteLine(msg);
                }
                return dwgdb;
            }
            catch (OdError ex)
            {
                string msg = string.Format("OdError - Unable to open the dwg file: {0} - {1} - {2} ", dwgFilePath, ex.description(), ex.code());
                var dwgVer = string.Empty;
                // For errors other than a bad file version, the message gets extra detail: the
                // first six characters of the file read as text, which in a DWG file hold its
                // version tag. Failures while gathering this detail are added to the message
                // instead of thrown.
                if (ex.code() != OdResult.eInvalidFileVersion)
                {
                    Encoding enc = Encoding.Default;
                    try
                    {
                        enc = GetEncoding(dwgFilePath);
                    }
                    catch (Exception ex2)
                    {
                        dwgVer += "Error trying to read file encoding: " + ex2 + " ";
                    }
                    try
                    {
                        //File is a binary file not text
                        var line = File.ReadAllText(dwgFilePath, enc).Substring(0, 6);
                        if (!String.IsNullOrEmpty(line))
                            dwgVer = "dwg file version: " + line;
                    }
                    catch (Exception ex2)
                    {
                        dwgVer += "Error trying to read dwgver: " + ex2;
                    }
                }
                throw new PartException(msg + Environment.NewLine + dwgVer, ex);
            }
            catch (Exception ex)
            {
                String msg = "Unable to open the dwg file: " + dwgFilePath;
                throw new PartException(msg + Environment.NewLine, ex);
            }
        }

        /// <summary>
        /// Picks a text encoding from the byte-order mark in the first four bytes, falling back to
        /// Encoding.Default. In a file shorter than four bytes the unread bytes stay zero.
        /// </summary>
        private static Encoding GetEncoding(string filename)
        {
            // Read the BOM
            var bom = new byte[4];
            using (var file = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                file.Read(bom, 0, 4);
            }

            // Analyze the BOM
            if (bom[0] == 0x2b && bom[1] == 0x2f && bom[2] == 0x76) return Encoding.UTF7;
            if (bom[0] == 0xef && bom[1] == 0xbb && bom[2] == 0xbf) return Encoding.UTF8;
            if (bom[0] == 0xff && bom[1] == 0xfe) return Encoding.Unicode; //UTF-16LE
            if (bom[0] == 0xfe && bom[1] == 0xff) return Encoding.BigEndianUnicode; //UTF-16BE
            if (bom[0] == 0 && bom[1] == 0 && bom[2] == 0xfe && bom[3] == 0xff) return Encoding.UTF32;
            return Encoding.Default;
        }

        /// <summary>
        /// Reads the session's own file; an empty DwgFilePath gives null.
        /// </summary>
        private OdDbDatabase GetDwgdb(String password)
        {
            return GetDwgdb(DwgFilePath, password);
        }

        /// <summary>
        /// Discards any open database and reads the session file again from disk, so unsaved
        /// changes to the old database are lost. Returns false when the file is missing or on any
        /// error. On success the new database stays open as the session database; the part tree is
        /// not reloaded.
        /// </summary>
        public Boolean CheckPartsDictionaryExists(String password)
        {
            Boolean result = false;
            if (_dwgDb != null)
                _dwgDb.Dispose();
            _dwgDb = null;
            if (File.Exists(DwgFilePath))
            {
                try
                {
                    if ((_dwgDb = GetDwgdb(password)) != null)
                    {
                        result = PartDwgService.CheckPartsDictionaryExists(_dwgDb);
                    }
                }
                catch
                {
                    //Do nothing
                }
            }
            return result;
        }

        /// <summary>
        /// Reads the drawing from disk again, rebuilds the part tree from it into TopPart and
        /// returns PrtLoadFromDwg's result, or -1 if no database was read. A missing file throws
        /// FileNotFoundException first; read and load errors come back as PartException.
        /// </summary>
        public Int32 ReadParts(String password)
        {
            if (_dwgDb != null)
                _dwgDb.Dispose();
            _dwgDb = null;
            if (!File.Exists(DwgFilePath))
            {
                throw new FileNotFoundException(
                    String.Format("File {0} does not exist", DwgFilePath),
                    DwgFilePath);
            }
            int result;
            // Read the Dwg to Memory
            try
            {
                // The layer and part caches belong to the old database and tree, so they are
                // cleared before loading.
                _cLayer = null;
                _activePart = null;
                if ((_dwgDb = GetDwgdb(password)) != null)
                    result = PartDwgService.PrtLoadFromDwg(_dwgDb, out _top);
                else
                    result = -1;
            }
            catch (OdError err)
            {
                throw new PartException("PartService Teigha Error: {0}", err, err.description());
            }
            catch (Exception err)
            {
                throw new PartException("PartService System Error: {0}.\nPress ENTER to continue...\n", err, err.Message);
            }
            return result;
        }

        /// <summary>
        /// Reads the drawing again and sets TopPart to a new part named "Top", created in that
        /// database with no parent, and returns 1 on success. PrtLoadFromDwg is not called, so
        /// TopPart is this new part and not a tree read from the drawing.
        /// </summary>
        public Int32 CreateTopPart(String password)
        {
            if (_dwgDb != null)
                _dwgDb.Dispose();
            _dwgDb = null;
            Int32 result  = 0;
            if (!File.Exists(DwgFilePath))
                throw new FileNotFoundException(String.Format("File {0} does not exist", DwgFilePath), DwgFilePath);
            // Read the Dwg to Memory
            try
            {
                _dwgDb = GetDwgdb(password);
                _cLayer = null;
                _activePart = null;
                _top = PartDwgService.PrtCreateNewPart(_dwgDb, "Top", null);
                result = 1;
            }
            catch (OdError err)
            {
                throw new PartException("PartService Teigha Error: {0}", err, err.description());
            }
            catch (Exception err)
            {
                throw new PartException("PartService System Error: {0}.\nPress ENTER to continue...\n", err, err.Message);
            }
            return result;
        }

        /// <summary>
        /// Tests for a lock by opening the file for exclusive read and write and closing it at
        /// once. Only IOException and its subclasses count; other exceptions, such as
        /// UnauthorizedAccessException, reach the caller.
        /// </summary>
        protected virtual Boolean IsFileLocked(FileInfo file)
        {
            FileStream stream = null;
            try
            {
                stream = file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch (IOException)
            {
                //the file is unavailable because it is:
                //still being written to
                //or being processed by another thread
                //or does not exist (has already been processed)
                return true;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }

            //file is not locked
            return false;
        }

        /// <summary>
        /// Selects every table entity with a filter on DXF group 0 (entity type) set to
        /// "ACAD_TABLE". Breaking is turned off on each table whose first break height is under
        /// 0.001.
        /// </summary>
        public void CheckTables(OdDbDatabase dwgDb)
        {
            OdResBuf rb = OdResBuf.newRb(0);
            //Add Table start struct to the buffer
            rb.setString("ACAD_TABLE");

            //Perform the selection
            OdDbSelectionSet pSelSet = OdDbSelectionSet.select(dwgDb, rb);

            //objectIdArray has overrided iteratos so we can enumerate it directly
            OdDbObjectIdArray ids = pSelSet.objectIdArray();

            foreach (OdDbObjectId id in ids)
            {
                var ent = (OdDbEntity)id.safeOpenObject();
                OdDbTable pTable = null;
                // An entity that is not a table leaves pTable null and is only closed.
                if (ent.isKindOf(OdDbTable.desc()))
                    pTable = OdDbTable.cast(ent);

                if (pTable != null && pTable.isBreakEnabled() && pTable.breakHeight(0) < 0.001)
                {
                    // The entity was opened for read, so it is upgraded to write for the change
                    // and downgraded afterwards; if the upgrade does not make it writable, the
                    // table is left as it is.
                    pTable.upgradeOpen();
                    if (pTable.isWriteEnabled())
                    {
                        //BreakFormPdf has a BreakHeight = 0 and cause Accoreconsole crash
                        pTable.enableBreak(false);
                    }
                    pTable.downgradeOpen();
                }
                ent.Dispose();
            }
        }

        /// <summary>
        /// Opens a separate database from the path with no password and repairs its tables in
        /// memory; this overload does not save, so nothing is written to the file.
        /// </summary>
        public void CheckTables(string dwgFullPath)
        {
            using (var dwgDb = GetDwgdb(dwgFullPath, string.Empty))
            {
                CheckTables(dwgDb);
            }
        }

        /// <summary>
        /// Writes TopPart into the database, then saves it to dwgFilePath in the version the
        /// drawing was read in, keeping its thumbnail. The part tree goes into the database before
        /// the lock check, so a locked file still leaves the database changed. A null database is
        /// replaced by a new read of the session file with an empty password.
        /// </summary>
        public void SavePartsToDwg(OdDbDatabase dwgDb, String dwgFilePath, Boolean fixErrors)
        {
            if (dwgDb == null)
                dwgDb = GetDwgdb(string.Empty);
            PartDwgService.PrtSaveToDwg(dwgDb, TopPart);

            // Save Project to Dwg file
            var file2 = new FileInfo(dwgFilePath);
            // IsFileLocked also reports a missing file as locked, so only an existing, unlocked
            // file is written; otherwise InvalidOperationException is thrown.
            if (!IsFileLocked(file2))
            {
                if (CheckTablesBeforeSave)
                    CheckTables(dwgDb);
                DwgVersion pVersion = dwgDb.originalFileVersion();

                dwgDb.setRetainOriginalThumbnailBitmap(true);

                // SAVEROUNDTRIP is a host setting, so it is turned off only for this write and
                // restored in finally, even when writeFile throws.
                Boolean SAVEROUNDTRIP = _hostApp.getSAVEROUNDTRIP();
                try
                {
                    _hostApp.setSAVEROUNDTRIP(false);
                    dwgDb.writeFile(dwgFilePath, SaveType.kDwg, pVersion, true);
                }
                finally
                {
                    _hostApp.setSAVEROUNDTRIP(SAVEROUNDTRIP);
                }
            }
            else
            {
                string Msg = string.Format("Unable to write the file: {0}", dwgFilePath);
                throw new InvalidOperationException(Msg);
            }
        }
        /// <summary>
        /// Opens a separate database from the path, writes the session's TopPart into it and saves
        /// it back to the same path; the session database is not changed.
        /// </summary>
        public void SavePartsToDwg(String dwgFullPath, Boolean fixErrors)
        {
            using (var dwgDb = GetDwgdb(dwgFullPath, string.Empty))
            {
                SavePartsToDwg(dwgDb, dwgFullPath, fixErrors);
            }
        }

        /// <summary>
        /// Saves the session's own database to DwgFilePath, reading it first if none is open.
        /// </summary>
        public void SaveParts(Boolean fixErrors)
        {
            if (_dwgDb == null)
                _dwgDb = GetDwgdb(string.Empty);
            SavePartsToDwg(_dwgDb, DwgFilePath, fixErrors);
        }

        /// <summary>
        /// Layer state as listed by GetAllLayers; Thaw and Visible are the negations of the
        /// record's frozen and hidden flags.
        /// </summary>
        public class LayerInfo
        {
            public string Name { get; set; }
            public string Description { get; set; }
            public bool Visible { get; set; }
            public bool Thaw { get; set; }
        }
        /// <summary>
        /// Returns null, not an empty list, when no database is loaded, and unlike DwgDb it does
        /// not load one. Each layer record is disposed once its values are copied.
        /// </summary>
        public List<LayerInfo> GetAllLayers()
        {
            if (_dwgDb == null)
                return null;
            using (var lt = (OdDbLayerTable)_dwgDb.getLayerTableId().safeOpenObject())
            {
                var iter = lt.newIterator();
                var list = new List<LayerInfo>();
                iter.start();
                for (; !iter.done(); iter.step())
                {
                    using (var record =
                        (OdDbLayerTableRecord)iter.getRecord())
                    {
                        LayerInfo l = new LayerInfo
                        {
                            Name = record.getName(),
                            Description = record.description(),
                            Thaw = !record.isFrozen(),
                            Visible = !record.isHidden()
                        };
                        list.Add(l);
                    }
                }
                return list;
            }
        }

        #endregion

        #region inner classes
        /// <summary>
        /// Audit info that opens its report file when constructed, creating the file if needed,
        /// without denying other readers or writers.
        /// </summary>
        internal class AuditInfo : OdDbAuditInfo
        {
            #region constructors
            public AuditInfo(String reportFileName)
            {
                _isSomething = false;
                _reportFileName = reportFileName;
                _reportFile = Globals.odrxSystemServices().createFile(_reportFileName,
                    FileAccessMode.kFileWrite, FileShareMode.kShareDenyNo, FileCreationDisposition.kOpenAlways);
            }
            #endregion
            #region variables
            private readonly Boolean _isSomething;
            private readonly String _reportFileName;
            private OdStreamBuf _reportFile;
            #endregion
        }
        #endregion

        #region variables
        /// <summary>
        /// Root of the part tree, set by ReadParts, CreateTopPart or the TopPart setter, and read
        /// by the layer lookups and every save.
        /// </summary>
        private TopNet.Part _top;
        /// <summary>
        /// Host service used for every file read and for the SAVEROUNDTRIP setting; disposed
        /// together with the session.
        /// </summary>
        private readonly Srv _hostApp;
        private OdDbDatabase _dwgDb;
        #endregion

    }

    //Manter a dll no padrão com referencia do Teigha
    public class ExSystemServices : Teigha.Core.RxSystemServicesImpl
    {
        /// <summary>
        /// Activation runs in this constructor, before QualenixManager.Initialize passes the object
        /// to odInitialize.
        /// </summary>
        public ExSystemServices()
            : base()
        {
            Globals.odActivate("YOUR_QUALENIX_USER_INFO", "YOUR_QUALENIX_ACTIVATION_KEY");
        }
    }

    //Encapsulate the qualenixLib startup logic
    //id QualenixManager dispose, all Odxxx will be invalid
    //Dont forget to dispose all qualenix references before QualenixManager.Dispose()
    public class QualenixManager : IDisposable
    {
        #region private
        /// <summary>
        /// Created in Initialize and disposed in Dispose after Terminate has uninitialized the
        /// library.
        /// </summary>
        ExSystemServices _qualenixSystemServices;

        /// <summary>
        /// Resolves a failed assembly load by its simple name plus ".dll". It looks first in a
        /// vendor folder under Common Program Files, then in that folder's QualenixLib subfolder. It
        /// returns null if neither holds the file.
        /// </summary>
        private static System.Reflection.Assembly MyResolveEventHandler(Object sender, ResolveEventArgs e)
        {
            System.Reflection.Assembly res = null;
            var posit = e.Name.IndexOf(',');
            string nameDll;
            if (posit > 0)
                nameDll = e.Name.Substring(0, posit) + ".dll";
            else
            {
                nameDll = e.Name;
                if (!e.Name.EndsWith(".dll", StringComparison.InvariantCultureIgnoreCase))
                    nameDll += ".dll";
            }

            var strPath = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), "BRAVEBEX"), nameDll);

            if (!File.Exists(strPath))
            {
                strPath = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), @"BRAVEBEX\QualenixLib"), nameDll);
            }

            if (File.Exists(strPath))
            {
                res = System.Reflection.Assembly.LoadFrom(strPath);
            }
            return res;
        }

        #endregion

        #region constructor
        /// <summary>
        /// The resolver is attached before Initialize, so library assemblies outside the
        /// application folder can be found while the library starts.
        /// </summary>
        public QualenixManager()
        {
            var currentDomain = AppDomain.CurrentDomain;

            currentDomain.AssemblyResolve += MyResolveEventHandler;

            Initialize();
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~QualenixManager()
        {
            Dispose(false);
        }
        /// <summary>
        /// Terminate runs before the services object is disposed. The resolver is removed in
        /// finally, so it is detached even when Terminate throws or when the finalizer calls this
        /// method.
        /// </summary>
        protected virtual void Dispose(Boolean disposing)
        {
            try
            {
                if (disposing)
                {
                    Terminate();
                    if (_qualenixSystemServices != null)
                        _qualenixSystemServices.Dispose();
                }
            }
            finally
            {
                AppDomain currentDomain = AppDomain.CurrentDomain;
                currentDomain.AssemblyResolve -= MyResolveEventHandler;
            }
        }
        #endregion

        #region methods
        /// <summary>
        /// An OdError here is written to the console and swallowed, so the constructor finishes
        /// even if the library did not start; other exceptions propagate.
        /// </summary>
        private void Initialize()
        {
            try
            {
                _qualenixSystemServices = new ExSystemServices();
                TD_Db.odInitialize(_qualenixSystemServices);
            }
            catch (OdError e)
            {
                Console.WriteLine(e.description());
            }
        }
        /// <summary>
        /// Each call returns a new PartManager for the path, and the manager keeps no reference to
        /// it.
        /// </summary>
        public PartManager PartManager(String dwgFullPath)
        {
            return new PartManager(dwgFullPath);
        }

        private void Terminate()
        {
            TD_Db.odUninitialize();
            Helpers.odUninit();
        }

        /// <summary>
        /// Returns null on any failure instead of throwing.
        /// </summary>
        public System.Drawing.Bitmap GetThumbNail(String dwgFullPath)
        {
            try
            {
                return QualenixUtils.GetThumbNail(dwgFullPath);
            }
            catch
            {
                // se arquivo nao for dwg, ou estiver corrompido não deixar ocorrer erros
            }
            return null;
        }
        #region Rarely used/untested
        /// <summary>
        /// These helpers act on the dynamic linker by module name; Load and IsModuleLoaded report
        /// success as a non-null module.
        /// </summary>
        private Boolean Unload(String recomputedimblock)
        {
            return Globals.odrxDynamicLinker().unloadModule(recomputedimblock);
        }

        private Boolean IsModuleLoaded(String recomputedimblock)
        {
            return Globals.odrxDynamicLinker().getModule(recomputedimblock) != null;
        }

        private bool Load(String recomputedimblock)
        {
            return Globals.odrxDynamicLinker().loadModule(recomputedimblock) != null;
        }

        #endregion
        #endregion

        #region ExceptionsHelper

        /// <summary>
        /// Turns an exception into text through ExceptionsHelper.
        /// </summary>
        public static String ResolveQualenixException(Exception error)
        {
            return ExceptionsHelper.ExceptionToString(error);
        }
        #endregion
    }
}
