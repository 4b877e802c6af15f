// Stand-in for the entry points of the Teigha/ODA DWG engine (native, not available here) that the code walks
// on a drawing: reading and writing a file, the database's tables, dictionaries and system variables, their
// iterators, and class objects. They answer from the engine stand-in's objects (DxfEngine.cs); an engine error
// is left pending for the wrapper.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Teigha.Core;

namespace Teigha.TD {
  partial class TD_DbPINVOKE {
    private static IntPtr P(NObj o) { return o == null ? IntPtr.Zero : o.Ptr; }
    private static NDb Db(object h) { return NObj.Of<NDb>(h); }

    /// <summary>
    /// Only the file name is used: every readFile overload below passes its second argument here
    /// and ignores the others, whereas the engine honours them when it opens the file.
    /// </summary>
    private static IntPtr ReadFile(object fileName) {
      try { return NDb.Read((string)fileName).Ptr; }
      catch (OdError e) { SWIGPendingException.Set(e); return IntPtr.Zero; }
    }
    public static IntPtr OdDbHostAppServices_readFileSwigExplicitOdDbHostAppServices__SWIG_4(object a0, object a1, object a2, object a3, object a4, object a5) { return ReadFile(a1); }
    public static IntPtr OdDbHostAppServices_readFile__SWIG_4(object a0, object a1, object a2, object a3, object a4, object a5) { return ReadFile(a1); }
    public static IntPtr OdDbHostAppServices_readFileSwigExplicitOdDbHostAppServices__SWIG_5(object a0, object a1, object a2, object a3, object a4) { return ReadFile(a1); }
    public static IntPtr OdDbHostAppServices_readFile__SWIG_5(object a0, object a1, object a2, object a3, object a4) { return ReadFile(a1); }
    public static IntPtr OdDbHostAppServices_readFileSwigExplicitOdDbHostAppServices__SWIG_6(object a0, object a1, object a2, object a3) { return ReadFile(a1); }
    public static IntPtr OdDbHostAppServices_readFile__SWIG_6(object a0, object a1, object a2, object a3) { return ReadFile(a1); }
    public static IntPtr OdDbHostAppServices_readFileSwigExplicitOdDbHostAppServices__SWIG_7(object a0, object a1, object a2) { return ReadFile(a1); }
    public static IntPtr OdDbHostAppServices_readFile__SWIG_7(object a0, object a1, object a2) { return ReadFile(a1); }
    public static IntPtr OdDbHostAppServices_readFileSwigExplicitOdDbHostAppServices__SWIG_8(object a0, object a1) { return ReadFile(a1); }
    public static IntPtr OdDbHostAppServices_readFile__SWIG_8(object a0, object a1) { return ReadFile(a1); }

    // The stand-in writes every drawing as DXF text, whatever type and version are asked for.
    private static void WriteFile(object db, object fileName, object version) {
      try {
        var d = Db(db);
        var v = Versions.FirstOrDefault(kv => (int)kv.Value == (int)version).Key;
        if (v != null) d.Version = v;
        d.Write((string)fileName);
      }
      catch (Exception e) { SWIGPendingException.Set(new OdError(OdResult.eInvalidInput, e.Message)); }
    }
    public static void OdDbDatabase_writeFile__SWIG_3(object a0, object a1, object a2, object a3, object a4, object a5) { WriteFile(a0, a1, a3); }
    public static void OdDbDatabase_writeFile__SWIG_4(object a0, object a1, object a2, object a3, object a4) { WriteFile(a0, a1, a3); }
    public static void OdDbDatabase_writeFile__SWIG_5(object a0, object a1, object a2, object a3) { WriteFile(a0, a1, a3); }

    private static readonly Dictionary<string, DwgVersion> Versions = new Dictionary<string, DwgVersion> {
      { "AC1009", DwgVersion.vAC09 }, { "AC1012", DwgVersion.vAC12 }, { "AC1014", DwgVersion.vAC14 }, { "AC1015", DwgVersion.vAC15 },
      { "AC1018", DwgVersion.vAC18 }, { "AC1021", DwgVersion.vAC21 }, { "AC1024", DwgVersion.vAC24 }, { "AC1027", DwgVersion.vAC27 } };
    /// <summary>
    /// A database whose version string is not in the table, or no database at all, reads as vAC27
    /// here rather than as the file's own version.
    /// </summary>
    public static int OdDbDatabase_originalFileVersion__SWIG_1(object a0) {
      DwgVersion v;
      return (int)(Db(a0) != null && Versions.TryGetValue(Db(a0).Version, out v) ? v : DwgVersion.vAC27);
    }
    /// <summary>
    /// The maintenance release is always left at its default here; the engine reports the file's
    /// own.
    /// </summary>
    public static int OdDbDatabase_originalFileVersion__SWIG_0(object a0, out MaintReleaseVer a1) { a1 = default; return OdDbDatabase_originalFileVersion__SWIG_1(a0); }

    public static IntPtr OdDbDatabase_getBlockTableId(object a0) { return P(Db(a0)?.Blocks); }
    public static IntPtr OdDbDatabase_getLayerTableId(object a0) { return P(Db(a0)?.Layers); }
    public static IntPtr OdDbDatabase_getNamedObjectsDictionaryId(object a0) { return P(Db(a0)?.Nod); }
    public static IntPtr OdDbDatabase_getModelSpaceId(object a0) { return P(Db(a0)?.ModelSpace); }

    private static IntPtr AddObject(object db, object obj) {
      var o = NObj.Of<NObj>(obj);
      if (o == null) return IntPtr.Zero;
      Adopt(o, Db(db));
      return o.Ptr;
    }
    public static IntPtr OdDbDatabase_addOdDbObject__SWIG_0(object a0, object a1, object a2, object a3) { return AddObject(a0, a1); }
    public static IntPtr OdDbDatabase_addOdDbObject__SWIG_1(object a0, object a1, object a2) { return AddObject(a0, a1); }
    public static IntPtr OdDbDatabase_addOdDbObject__SWIG_2(object a0, object a1) { return AddObject(a0, a1); }

    // Dictionaries
    private static NDict Dict(object h) { return NObj.Of<NDict>(h); }
    private static IntPtr DictAt(object d, object name) {
      NObj o;
      return Dict(d) != null && Dict(d).Items.TryGetValue((string)name, out o) && !o.Erased ? o.Ptr : IntPtr.Zero;
    }
    public static IntPtr OdDbDictionary_createObject() { return new NDict(null).Ptr; }
    public static IntPtr OdDbDictionary_getAt__SWIG_0(object a0, object a1, object a2) { return DictAt(a0, a1); }
    public static IntPtr OdDbDictionary_getAt__SWIG_1(object a0, object a1, out OdResult a2) {
      var p = DictAt(a0, a1);
      a2 = p == IntPtr.Zero ? OdResult.eKeyNotFound : OdResult.eOk;
      return p;
    }
    public static IntPtr OdDbDictionary_getAt__SWIG_2(object a0, object a1) { return DictAt(a0, a1); }
    public static string OdDbDictionary_nameAt(object a0, object a1) {
      var o = NObj.Of<NObj>(a1);
      return Dict(a0)?.Items.FirstOrDefault(kv => kv.Value == o && o != null).Key ?? "";
    }
    public static bool OdDbDictionary_has__SWIG_0(object a0, object a1) { return DictAt(a0, a1) != IntPtr.Zero; }
    public static bool OdDbDictionary_has__SWIG_1(object a0, object a1) { var o = NObj.Of<NObj>(a1); return o != null && Dict(a0)?.Items.ContainsValue(o) == true; }
    public static uint OdDbDictionary_numEntries(object a0) { return (uint)(Dict(a0)?.Items.Count(kv => !kv.Value.Erased) ?? 0); }
    public static IntPtr OdDbDictionary_remove__SWIG_0(object a0, object a1) {
      var p = DictAt(a0, a1);
      if (p != IntPtr.Zero) Dict(a0).Items.Remove((string)a1);
      return p;
    }
    public static void OdDbDictionary_remove__SWIG_1(object a0, object a1) {
      var d = Dict(a0); var o = NObj.Of<NObj>(a1);
      if (d == null || o == null) return;
      foreach (var k in d.Items.Where(kv => kv.Value == o).Select(kv => kv.Key).ToList()) d.Items.Remove(k);
    }
    public static IntPtr OdDbDictionary_setAt(object a0, object a1, object a2) {
      var d = Dict(a0); var o = NObj.Of<NObj>(a2);
      if (d == null || o == null) return IntPtr.Zero;
      Adopt(o, d.Db);
      d.Set((string)a1, o);
      return o.Ptr;
    }
    /// <summary>A new object added to a database gets its handle there.</summary>
    internal static void Adopt(NObj o, NDb db) {
      if (o.Db != null || db == null) return;
      o.Db = db;
      o.Handle = ++db.LastHandle;
    }
    private static IntPtr DictIterator(object a0) {
      var d = Dict(a0);
      return d == null ? IntPtr.Zero : new NIter(d.Items.ToList(), typeof(OdDbDictionaryIterator)).Ptr;
    }
    public static IntPtr OdDbDictionary_newIterator__SWIG_0(object a0, object a1) { return DictIterator(a0); }
    public static IntPtr OdDbDictionary_newIterator__SWIG_1(object a0) { return DictIterator(a0); }

    // Symbol tables
    private static NTable Table(object h) { return NObj.Of<NTable>(h); }
    public static IntPtr OdDbSymbolTable_getAt__SWIG_0(object a0, object a1, object a2, object a3) { return P(Table(a0)?.Find((string)a1)); }
    public static IntPtr OdDbSymbolTable_getAt__SWIG_1(object a0, object a1, object a2) { return P(Table(a0)?.Find((string)a1)); }
    public static IntPtr OdDbSymbolTable_getAt__SWIG_2(object a0, object a1, object a2) { return P(Table(a0)?.Find((string)a1)); }
    public static IntPtr OdDbSymbolTable_getAt__SWIG_3(object a0, object a1) { return P(Table(a0)?.Find((string)a1)); }
    public static bool OdDbSymbolTable_has__SWIG_0(object a0, object a1) { return Table(a0)?.Find((string)a1) != null; }
    public static bool OdDbSymbolTable_has__SWIG_1(object a0, object a1) { var r = NObj.Of<NRecord>(a1); return r != null && !r.Erased && Table(a0)?.Records.Contains(r) == true; }
    private static IntPtr TableIterator(object a0) {
      var t = Table(a0);
      return t == null ? IntPtr.Zero : new NIter(t.Records.Select(r => new KeyValuePair<string, NObj>(r.Name, r)), typeof(OdDbSymbolTableIterator)).Ptr;
    }
    public static IntPtr OdDbSymbolTable_newIterator__SWIG_0(object a0, object a1, object a2) { return TableIterator(a0); }
    public static IntPtr OdDbSymbolTable_newIterator__SWIG_1(object a0, object a1) { return TableIterator(a0); }
    public static IntPtr OdDbSymbolTable_newIterator__SWIG_2(object a0) { return TableIterator(a0); }
    public static IntPtr OdDbSymbolTable_add(object a0, object a1) {
      var t = Table(a0); var r = NObj.Of<NRecord>(a1);
      if (t == null || r == null) return IntPtr.Zero;
      if (t.Find(r.Name) != null) { SWIGPendingException.Set(new OdError(OdResult.eDuplicateRecordName, "Duplicate record name: " + r.Name)); return IntPtr.Zero; }
      Adopt(r, t.Db);
      t.Add(r);
      return r.Ptr;
    }
    // The block and linetype tables answer as any symbol table.
    public static System.IntPtr OdDbLinetypeTable_getAt__SWIG_0(object a0, object a1, object a2) { return OdDbSymbolTable_getAt__SWIG_3(a0, a1); }
    public static System.IntPtr OdDbLinetypeTable_getAt__SWIG_1(object a0, object a1) { return OdDbSymbolTable_getAt__SWIG_3(a0, a1); }
    public static System.IntPtr OdDbLinetypeTable_getAt__SWIG_2(object a0, object a1, object a2, object a3) { return OdDbSymbolTable_getAt__SWIG_3(a0, a1); }
    public static System.IntPtr OdDbLinetypeTable_getAt__SWIG_3(object a0, object a1, object a2) { return OdDbSymbolTable_getAt__SWIG_3(a0, a1); }
    public static bool OdDbLinetypeTable_has__SWIG_0(object a0, object a1) { return OdDbSymbolTable_has__SWIG_0(a0, a1); }
    public static bool OdDbLinetypeTable_has__SWIG_1(object a0, object a1) { return OdDbSymbolTable_has__SWIG_1(a0, a1); }
    public static System.IntPtr OdDbLinetypeTable_add(object a0, object a1) { return OdDbSymbolTable_add(a0, a1); }
    public static System.IntPtr OdDbLinetypeTable_newIterator__SWIG_0(object a0, object a1, object a2) { return OdDbSymbolTable_newIterator__SWIG_2(a0); }
    public static System.IntPtr OdDbLinetypeTable_newIterator__SWIG_1(object a0, object a1) { return OdDbSymbolTable_newIterator__SWIG_2(a0); }
    public static System.IntPtr OdDbLinetypeTable_newIterator__SWIG_2(object a0) { return OdDbSymbolTable_newIterator__SWIG_2(a0); }
    public static System.IntPtr OdDbBlockTable_getAt__SWIG_0(object a0, object a1, object a2, object a3) { return OdDbSymbolTable_getAt__SWIG_3(a0, a1); }
    public static System.IntPtr OdDbBlockTable_getAt__SWIG_1(object a0, object a1, object a2) { return OdDbSymbolTable_getAt__SWIG_3(a0, a1); }
    public static System.IntPtr OdDbBlockTable_getAt__SWIG_2(object a0, object a1, object a2) { return OdDbSymbolTable_getAt__SWIG_3(a0, a1); }
    public static System.IntPtr OdDbBlockTable_getAt__SWIG_3(object a0, object a1) { return OdDbSymbolTable_getAt__SWIG_3(a0, a1); }
    public static bool OdDbBlockTable_has__SWIG_0(object a0, object a1) { return OdDbSymbolTable_has__SWIG_0(a0, a1); }
    public static bool OdDbBlockTable_has__SWIG_1(object a0, object a1) { return OdDbSymbolTable_has__SWIG_1(a0, a1); }
    public static System.IntPtr OdDbBlockTable_newIterator__SWIG_0(object a0, object a1, object a2) { return OdDbSymbolTable_newIterator__SWIG_2(a0); }
    public static System.IntPtr OdDbBlockTable_newIterator__SWIG_1(object a0, object a1) { return OdDbSymbolTable_newIterator__SWIG_2(a0); }
    public static System.IntPtr OdDbBlockTable_newIterator__SWIG_2(object a0) { return OdDbSymbolTable_newIterator__SWIG_2(a0); }
    public static System.IntPtr OdDbBlockTable_add(object a0, object a1) { return OdDbSymbolTable_add(a0, a1); }

    // System variables: the drawing's name and folder are those of the file it was read from.
    public static IntPtr OdDbDatabase_getSysVar(object a0, object a1) {
      var file = Db(a0)?.FileName;
      switch (((string)a1).ToUpperInvariant()) {
        case "DWGNAME": return new NRb(1, file == null ? "" : Path.GetFileName(file)).Ptr;
        case "DWGPREFIX": return new NRb(1, file == null ? "" : Path.GetDirectoryName(file) + Path.DirectorySeparatorChar).Ptr;
      }
      SWIGPendingException.Set(new OdError(OdResult.eInvalidInput, "Unknown system variable: " + a1));
      return IntPtr.Zero;
    }

    public static IntPtr OdDbPolyFaceMesh_desc() { return NClass.Of(typeof(OdDbPolyFaceMesh)).Ptr; }

    // Texts and attributes: the text is their group 1.
    public static string OdDbText_textString(object a0) { return NObj.Of<NEnt>(a0)?.Get(1, "") ?? ""; }
    public static void OdDbText_setTextString(object a0, object a1) { NObj.Of<NEnt>(a0)?.Put(1, (string)a1); }
  }
}
