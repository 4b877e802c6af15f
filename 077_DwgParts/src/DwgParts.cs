using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using PrtMgd;
using TopNet;
using System.Diagnostics;

namespace DwgParts {

  public class PartManager : IDisposable {

    private readonly string _dwgFullPath;
    private readonly DwgSession _dwgSession;


    public event EventHandler BeforeSave;
    public event EventHandler AfterSave;
    public event EventHandler BeforeInventorDwgProcessing;
    public event EventHandler AfterInventorDwgProcessing;



    // constructor
    internal PartManager(string dwgFullPath) { 

      // Defaults: parts are read from and stored in the drawing, no .prt file is written, partial
      // loading is on and table checks are off.
      _dwgFullPath = dwgFullPath;
      _dwgSession = new DwgSession(_dwgFullPath);
      StorePrtInDwg = true;
      ReadPrtFromDwg = true;
      WritePrtFile = false;
      DwgSessionPartialLoad = true;
      CheckTablesBeforeSave = false;
    }

    /// <summary>
    /// Forwards straight to the session, so changing it after a read has no effect on that read.
    /// </summary>
    public bool DwgSessionPartialLoad {
      get {
        return _dwgSession.PartialLoad;
      }
      set {
        _dwgSession.PartialLoad = value;
      }
    }

    // events
    protected void OnBeforeSave(string sender, EventArgs e) {
      if (BeforeSave != null)
        BeforeSave(sender, e);
    }

    protected void OnAfterSave(string sender, EventArgs e) {
      if (AfterSave != null)
        AfterSave(sender, e);
    }


    protected void OnAfterInventorDwgProcessing(object sender, EventArgs e) {
      if (AfterInventorDwgProcessing != null)
        AfterInventorDwgProcessing(sender, e);
    }

    protected void OnBeforeInventorDwgProcessing(object sender, EventArgs e) {
      if (BeforeInventorDwgProcessing != null)
        BeforeInventorDwgProcessing(sender, e);
    }

    public void Dispose() {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    ~PartManager() {
      Dispose(false);
    }

    protected virtual void Dispose(bool disposing) {
      // The session is disposed only from Dispose, never from the finalizer, since it may already
      // be finalized.
      if (disposing) {
        if (_dwgSession != null) { _dwgSession.Dispose(); }
      }
    }

    public bool StorePrtInDwg { get; set; } // store parts in Dwg
    public bool ReadPrtFromDwg { get; set; } // if true read the Prt from the Dwg instead of the file
    public bool WritePrtFile { get; set; } // if true also write the prt file

    public string DwgFullPath { get { return _dwgFullPath; } }


    public bool KeepDwgCache { get; set; }

    public bool CheckTablesBeforeSave { get; set; }

    // the top Part
    public Part TopPrt {
      get { return _dwgSession.TopPart; }
      set { _dwgSession.TopPart = value; }
    }

    // the active part
    public Part ActivePart {
      get { return _dwgSession.ActivePart; }
      set { _dwgSession.ActivePart = value; }
    }


    public Part PartFromLayer(string layer) {
      return _dwgSession.PartFromLayer(layer);
    }

    public Part GetPartFromLayName(string layName) {
      // The first match in depth-first top-down order wins, compared without case; TopPrt must not
      // be null.
      foreach (Part p in TopPrt.DepthFirstTopDownTraversal()) {
        if (p.GetAttr("$lay").Equals(layName, StringComparison.InvariantCultureIgnoreCase))
          return p;
      }
      return null;
    }


    // List of xrefs of the Dwg
    // if allLevels == false, only the xref at top level are taken into account
    public List<string> XrefList(bool allLevels = true) {
      string fname = string.Empty;
      return _dwgSession.XrefList(fname, allLevels);
    }

    // true if the opened Dwg has been created by the Inventor "Collect Models" function
    public bool IsInventorDwg() {
      string dummy = string.Empty;
      return _dwgSession.IsInventorDwg(dummy);
    }


    public bool CheckPartsDictionaryExists() {
      string dummy = string.Empty;
      return _dwgSession.CheckPartsDictionaryExists(dummy);
    }

    // get the session Dwg database
    public Teigha.TD.OdDbDatabase DwgDb() {
      return _dwgSession.DwgDb;
    }

    // Read Parts from Dwg or prt file
    // return the number of Parts
    public int Read() {
      // valutiamo se c'e' 1 file PRT
      string pname = Path.ChangeExtension(_dwgFullPath, ".prt");

      int numPrt;
      // The drawing is read even with ReadPrtFromDwg false when no .prt file sits next to it, so
      // the flag only chooses the .prt file when one exists.
      if (ReadPrtFromDwg || !File.Exists(pname)) {
        // read tree from Dwg
        
        Trace.WriteLine(string.Format("\nReading parts from DWG {0}", _dwgFullPath));
        string lowestOniodeName = string.Empty;
        numPrt = _dwgSession.ReadParts(lowestOniodeName);
        Part top = _dwgSession.TopPart;
        // A -1 count or a missing top part means the drawing holds no readable tree; only then is
        // an existing .prt file used, and its count replaces the -1.
        if ((top == null || numPrt == -1) && File.Exists(pname)) {
          // if there's no Dwg parts available read from a .prt files (for backware compatibility)
          Trace.WriteLine(string.Format("\n Dwg parts not available. Reading parts from PRT {0}", pname));
          // read from file prt the whole tree
          numPrt = PartPrtService.LoadPartsFromPrt(pname, out top);

          _dwgSession.TopPart = top;
        }
        else if (numPrt == 0) {
          // no Dwg Part found - the Dwg is thought not containing Parts data - create a top Part and some children Parts
          numPrt = _dwgSession.CreateTopPart(lowestOniodeName);
        }
      }
      else {
        Trace.WriteLine(string.Format("\nReading parts from PRT {0}", pname));
        // read from file prt the whole tree
        Part top;
        numPrt = PartPrtService.LoadPartsFromPrt(pname, out top);

        _dwgSession.TopPart = top;
      }

      return numPrt;
    }



    // save Parts tree to dwg or prt file
    // returns true if the tree has been saved
    public bool SaveToDwg(string dwgFullPath, bool storePrtInDwg, bool writePrtFile, bool fixErrors, bool overwrite = false) {
      // Nothing is written, to the drawing or to the .prt file, while there is no tree.
      if (_dwgSession.TopPart == null)
        return false;

      if (string.IsNullOrEmpty(dwgFullPath) || !File.Exists(dwgFullPath))
        return false;

      // first the tree is saved in Dwg
      if (storePrtInDwg) {
        // Handlers receive the target path as sender and null event arguments.
        OnBeforeSave(dwgFullPath, null);
        // Copied just before saving so a change to the property after construction still takes
        // effect.
        _dwgSession.CheckTablesBeforeSave = CheckTablesBeforeSave;
        // With overwrite the session saves without being given dwgFullPath; otherwise the tree
        // goes to the given path.
        if (overwrite)
          _dwgSession.SaveParts(fixErrors);
        else
          _dwgSession.SavePartsToDwg(dwgFullPath, fixErrors);
        OnAfterSave(dwgFullPath, null);
      }

      // eventually write a file prt
      string pname = Path.ChangeExtension(dwgFullPath, ".prt");
      // An existing .prt file is always rewritten, even with writePrtFile false, so it never falls
      // behind the tree saved in the drawing.
      if (writePrtFile || File.Exists(pname)) {
        OnBeforeSave(pname, null);
        PartPrtService.SavePartsToPrt(pname, _dwgSession.TopPart);
        OnAfterSave(pname, null);
      }
      return true;
    }

    public bool SaveToDwg(string dwgFullPath, bool overwrite = false, bool fixErrors = true) {
      return SaveToDwg(dwgFullPath, StorePrtInDwg, WritePrtFile, fixErrors, overwrite);
    }


    public bool Save(bool fixErrors) {
      // Passes true as overwrite, so Save writes through the session rather than to a separate
      // path.
      return SaveToDwg(_dwgFullPath, true, fixErrors);
    }

    public bool Save() {
      return this.Save(true);
    }

    // process an Inventor dwg (created by "Collect Models" function)
    // child parts are thought to be xref in Inventor dwg
    // Inventor attribute "UNITPARTNUMBER" is transferred to the AttributeType
    public void ProcessInventorDwg(bool firstLevelOnly = false) {
      DwgInvProcessor invProc = new DwgInvProcessor(_dwgSession);
      OnBeforeInventorDwgProcessing(this, null);
      invProc.FirstLevelOnly = firstLevelOnly;
      invProc.Run();
      OnAfterInventorDwgProcessing(this, null);
    }

    public List<DwgSession.LayerInfo> GetAllLayers() {
      return _dwgSession.GetAllLayers();
    }

  } // PartManager



  // service class to save/retrieve parts in PRT db (ASCII files)
  internal static class PartPrtService {

    private static void ReadSinglePartFromPrt(IntPtr handle, out Part prt, ref int numPrt) {
      // name
      string pname = string.Empty;
      PrtLib.PrtGetName(handle, ref pname);
      prt = new Part(pname);
      // Counts every part read, children included, so the final total covers the whole subtree.
      numPrt++;

      // layer
      string player = string.Empty;
      PrtLib.PrtGetLayer(handle, ref player);
      prt.SetLayer(player);

      // basepoint
      double bx = 0, by = 0, bz = 0;
      PrtLib.PrtGetBasePoint(handle, ref bx, ref by, ref bz);
      prt.SetBasePoint(bx, by, bz);

      // attributes
      IntPtr iter = PrtLib.PrtAttrNewIterator(handle);
      string key = null;
      string val = null;
      while (PrtLib.PrtAttrNext(iter, ref key, ref val))
        prt.SetAttr(key, val);
      // Iterators are freed only after the loop ends, so each one is walked to the end before
      // release.
      PrtLib.PrtAttrFree(iter);


      // read children
      IntPtr iter_child = PrtLib.PrtNewIterator(handle);
      IntPtr chandle;
      while ((chandle = PrtLib.PrtIteratorNext(iter_child)) != System.IntPtr.Zero) {
        Part child;
        ReadSinglePartFromPrt(chandle, out child, ref numPrt);
        // The parent is set only after the child's own subtree has been read.
        child.Parent = prt;
      }
      PrtLib.PrtIteratorFree(iter_child);
      return;
    }

    // Load prt parts from file, returns the number of prt parts read
    public static int LoadPartsFromPrt(string fname, out Part top) {
      top = null;
      int numPrt = 0;
      IntPtr handle = PrtLib.PrtLoad(fname);
      // A file that cannot be loaded gives 0 parts with top left null.
      if (handle == System.IntPtr.Zero)
        return numPrt;

      // top part
      ReadSinglePartFromPrt(handle, out top, ref numPrt);

      PrtLib.PrtFree(handle);
      return numPrt;
    }


    private static void SavePartInPrt(Part prt, IntPtr handleParent, string fname) {

      string partName = prt.GetName();

      // A zero parent handle marks the top part; only that call creates a root, and all others
      // hang under their parent.
      IntPtr handle = (handleParent == System.IntPtr.Zero) ? PrtLib.PrtCreate(partName) : PrtLib.PrtCreateChild(handleParent, partName);
      PrtLib.PrtSetLayer(handle, prt.GetLayer());

      foreach (PartAttribute attr in prt.GetAllAttr()) {
        PrtLib.PrtSetAttr(handle, attr.Name, attr.Value);
      }

      double[] basepoint = prt.GetBasePoint();
      PrtLib.PrtSetBasePoint(handle, basepoint[0], basepoint[1], basepoint[2]);

      foreach (Part child in prt.Children) {
        SavePartInPrt(child, handle, fname);
      }

      // Only the root saves and frees, after every child has been added, so the file holds the
      // complete tree and child handles are released along with it.
      if (handleParent == System.IntPtr.Zero) {
        PrtLib.PrtSave(handle, fname);
        PrtLib.PrtFree(handle);
      }
    }


    public static bool SavePartsToPrt(string fname, Part top) {
      // Without a tree no file is created or touched.
      if (top == null) return false;

      IntPtr handle = System.IntPtr.Zero;
      SavePartInPrt(top, handle, fname);

      return true;
    }


  }

}
