// Stand-in for the drawing database inside the Teigha/ODA DWG engine (native, not available here). The engine
// stand-in reads what a DXF (text) file holds: its layers, blocks with their entities, model-space entities
// and inserts with their attributes, and the dictionaries/xrecords of its OBJECTS section; it writes them back
// as DXF. A file it cannot read (a binary DWG, anything else) gives the engine's error (OdError).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Teigha.Core;

namespace Teigha.TD {
  internal abstract class NObj : INativeObject {
    public readonly IntPtr Ptr;
    public NDb Db;
    public NObj Owner;
    public long Handle;
    public bool Erased;
    /// <summary>
    /// Handles come from a per-database counter in creation order, so a read drawing does not keep
    /// the handles its file had (the writer also skips code 5 and writes these new ones), unlike
    /// the engine, which keeps a drawing's handles when it reads it.
    /// </summary>
    protected NObj(NDb db) { Ptr = NativeHeap.Add(this); Db = db; if (db != null) Handle = ++db.LastHandle; }
    public abstract Type Wrapper { get; }
    public static T Of<T>(object handle) where T : class { return NativeHeap.Get<T>(handle); }
  }

  internal sealed class NDict : NObj {
    public readonly SortedDictionary<string, NObj> Items = new SortedDictionary<string, NObj>(StringComparer.OrdinalIgnoreCase);
    public NDict(NDb db) : base(db) { }
    public override Type Wrapper { get { return typeof(OdDbDictionary); } }
    public void Set(string name, NObj obj) { Items[name] = obj; obj.Owner = this; if (obj.Db == null) obj.Db = Db; }
  }

  /// <summary>One result buffer: a DXF group code and its value.</summary>
  internal sealed class NRb : INativeObject {
    public readonly IntPtr Ptr;
    public int Code;
    public object Value;
    public NRb Next;
    public NRb(int code, object value = null) { Ptr = NativeHeap.Add(this); Code = code; Value = value; }
    public Type Wrapper { get { return typeof(OdResBuf); } }
  }

  internal sealed class NXrecord : NObj {
    public NRb Data;
    public NXrecord(NDb db) : base(db) { }
    public override Type Wrapper { get { return typeof(OdDbXrecord); } }
  }

  internal class NRecord : NObj {
    public string Name = "";
    public Type Kind = typeof(OdDbSymbolTableRecord);
    public NRecord(NDb db) : base(db) { }
    public override Type Wrapper { get { return Kind; } }
  }

  internal sealed class NLayer : NRecord {
    public short Color = 7;
    public bool Off, Frozen, Locked, Hidden;
    public bool Plottable = true;
    public string Description = "", Linetype = "Continuous";
    public NLayer(NDb db) : base(db) { }
    public override Type Wrapper { get { return typeof(OdDbLayerTableRecord); } }
  }

  internal sealed class NBlock : NRecord {
    public readonly List<NEnt> Entities = new List<NEnt>();
    public double[] Origin = new double[3];
    public NBlock(NDb db) : base(db) { }
    public override Type Wrapper { get { return typeof(OdDbBlockTableRecord); } }
    public bool IsLayout { get { return Name.StartsWith("*Model_Space", StringComparison.OrdinalIgnoreCase) || Name.StartsWith("*Paper_Space", StringComparison.OrdinalIgnoreCase); } }
    public void Append(NEnt e) { Entities.Add(e); e.Owner = this; e.Db = Db; }
  }

  internal sealed class NTable : NObj {
    public readonly List<NRecord> Records = new List<NRecord>();
    public readonly string Kind;
    private readonly Type wrapper;
    public NTable(NDb db, string kind, Type wrapper) : base(db) { Kind = kind; this.wrapper = wrapper; }
    public override Type Wrapper { get { return wrapper; } }
    public NRecord Find(string name) { return Records.FirstOrDefault(r => !r.Erased && string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase)); }
    public void Add(NRecord r) {
      Records.Add(r); r.Owner = this; r.Db = Db;
      if (r.GetType() == typeof(NRecord))
        r.Kind = Kind == "VPORT" ? typeof(OdDbViewportTableRecord) : Kind == "LTYPE" ? typeof(OdDbLinetypeTableRecord)
          : Kind == "VIEW" ? typeof(OdDbViewTableRecord) : Kind == "DIMSTYLE" ? typeof(OdDbDimStyleTableRecord) : r.Kind;
    }
  }

  /// <summary>An entity: its DXF type, layer and the group codes it was read with.</summary>
  internal class NEnt : NObj {
    public string Type;
    public string Layer = "0";
    public short Color = 256;
    public bool Invisible;
    public readonly List<KeyValuePair<int, string>> Codes = new List<KeyValuePair<int, string>>();
    public NEnt(NDb db, string type) : base(db) { Type = type; }
    public override Type Wrapper {
      get {
        switch (Type) {
          case "LINE": return typeof(OdDbLine);
          case "CIRCLE": return typeof(OdDbCircle);
          case "ARC": return typeof(OdDbArc);
          case "LWPOLYLINE": return typeof(OdDbPolyline);
          case "TEXT": return typeof(OdDbText);
          case "MTEXT": return typeof(OdDbMText);
          case "POINT": return typeof(OdDbPoint);
          case "ELLIPSE": return typeof(OdDbEllipse);
          case "ATTRIB": return typeof(OdDbAttribute);
          default: return typeof(OdDbEntity);
        }
      }
    }
    public string Get(int code, string def = null) {
      foreach (var kv in Codes) if (kv.Key == code) return kv.Value;
      return def;
    }
    public double Num(int code) {
      double d;
      return double.TryParse(Get(code), NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
    }
    /// <summary>The point whose x is under the code, y and z under the code + 10 and + 20.</summary>
    public OdGePoint3d Point(int code) { return new OdGePoint3d(Num(code), Num(code + 10), Num(code + 20)); }
    public void Put(int code, string value) {
      for (int i = 0; i < Codes.Count; i++)
        if (Codes[i].Key == code) { Codes[i] = new KeyValuePair<int, string>(code, value); return; }
      Codes.Add(new KeyValuePair<int, string>(code, value));
    }
  }

  internal sealed class NInsert : NEnt {
    public string Block;
    public readonly List<NEnt> Attributes = new List<NEnt>();
    public NInsert(NDb db) : base(db, "INSERT") { }
    public override Type Wrapper { get { return typeof(OdDbBlockReference); } }
  }

  /// <summary>An iterator over a list of the stand-in's objects (symbol table, dictionary, block, attributes).</summary>
  internal sealed class NIter : INativeObject {
    public readonly IntPtr Ptr;
    public readonly List<KeyValuePair<string, NObj>> Items;
    public int Index;
    private readonly Type wrapper;
    public NIter(IEnumerable<KeyValuePair<string, NObj>> items, Type wrapper) {
      Ptr = NativeHeap.Add(this);
      Items = items.Where(kv => !kv.Value.Erased).ToList();
      this.wrapper = wrapper;
    }
    public Type Wrapper { get { return wrapper; } }
    public bool Done { get { return Index >= Items.Count; } }
    public NObj Current { get { return Done ? null : Items[Index].Value; } }
  }

  internal sealed class NDb : NObj {
    public long LastHandle;
    public string FileName;
    public string Version = "AC1015";
    public bool TileMode = true;
    public NTable Layers, Blocks, Linetypes, TextStyles, Views, Ucs, Viewports, DimStyles, RegApps;
    public NDict Nod;
    public NLayer CLayer;
    public readonly Dictionary<string, string> Header = new Dictionary<string, string>();

    public NDb() : base(null) {
      Db = this;
      Layers = new NTable(this, "LAYER", typeof(OdDbLayerTable));
      Blocks = new NTable(this, "BLOCK_RECORD", typeof(OdDbBlockTable));
      Linetypes = new NTable(this, "LTYPE", typeof(OdDbLinetypeTable));
      TextStyles = new NTable(this, "STYLE", typeof(OdDbSymbolTable));
      Views = new NTable(this, "VIEW", typeof(OdDbViewTable));
      Ucs = new NTable(this, "UCS", typeof(OdDbUCSTable));
      Viewports = new NTable(this, "VPORT", typeof(OdDbViewportTable));
      DimStyles = new NTable(this, "DIMSTYLE", typeof(OdDbSymbolTable));
      RegApps = new NTable(this, "APPID", typeof(OdDbSymbolTable));
      Nod = new NDict(this);
      Layers.Add(CLayer = new NLayer(this) { Name = "0" });
      Linetypes.Add(new NRecord(this) { Name = "Continuous" });
      Blocks.Add(new NBlock(this) { Name = "*Model_Space" });
      Blocks.Add(new NBlock(this) { Name = "*Paper_Space" });
      Viewports.Add(new NRecord(this) { Name = "*Active" });
    }

    public override Type Wrapper { get { return typeof(OdDbDatabase); } }
    public NBlock ModelSpace { get { return (NBlock)Blocks.Find("*Model_Space"); } }
    public NBlock PaperSpace { get { return (NBlock)Blocks.Find("*Paper_Space"); } }

    public IEnumerable<NTable> Tables { get { return new[] { Viewports, Linetypes, Layers, TextStyles, Views, Ucs, RegApps, DimStyles, Blocks }; } }

    /// <summary>Reads a drawing; a file that is not a DXF gives the engine's error.</summary>
    public static NDb Read(string fileName) {
      if (!File.Exists(fileName))
        throw new OdError(OdResult.eFileNotFound, "File not found: " + fileName);
      var pairs = new List<KeyValuePair<int, string>>();
      using (var r = new StreamReader(fileName, Encoding.Default, true)) {
        string code;
        while ((code = r.ReadLine()) != null) {
          string value = r.ReadLine();
          int c;
          if (value == null || !int.TryParse(code.Trim(), out c)) {
            // A binary DXF stops the reading here with no pairs and is then refused below as not a
            // drawing file, though the engine reads binary DXF as well as text DXF.
            if (pairs.Count == 0) break;
            throw new OdError(OdResult.eDwgObjectImproperlyRead, "Bad DXF group code '" + code.Trim() + "' in " + fileName);
          }
          pairs.Add(new KeyValuePair<int, string>(c, value.Trim()));
        }
      }
      if (pairs.Count == 0 || pairs[0].Key != 0 || pairs[0].Value != "SECTION") {
        bool dwg = File.ReadAllBytes(fileName).Take(4).SequenceEqual(Encoding.ASCII.GetBytes("AC10"));
        throw new OdError(dwg ? OdResult.eNotImplemented : OdResult.eInvalidInput,
          dwg ? "The engine stand-in reads DXF drawings only, not binary DWG: " + fileName
              : "Not a drawing file: " + fileName);
      }
      var db = new NDb { FileName = Path.GetFullPath(fileName) };
      new DxfReader(db, pairs).Run();
      return db;
    }

    public void Write(string fileName) {
      using (var w = new StreamWriter(fileName, false, Encoding.Default)) new DxfWriter(this, w).Run();
    }
  }

  internal sealed class DxfReader {
    private readonly NDb db;
    private readonly List<KeyValuePair<int, string>> p;
    private int i;
    public DxfReader(NDb db, List<KeyValuePair<int, string>> pairs) { this.db = db; p = pairs; }
    private bool At(int code, string value) { return i < p.Count && p[i].Key == code && p[i].Value == value; }
    private static short Short(string s) { short v; short.TryParse(s, out v); return v; }

    public void Run() {
      var handles = new Dictionary<string, NObj>(StringComparer.OrdinalIgnoreCase);
      var owners = new List<KeyValuePair<NDict, List<KeyValuePair<string, string>>>>();
      while (i < p.Count) {
        if (!At(0, "SECTION")) { i++; continue; }
        i++;
        string section = i < p.Count ? p[i].Value : "";
        i++;
        while (i < p.Count && !At(0, "ENDSEC")) {
          if (section == "HEADER") ReadHeader();
          else if (section == "TABLES") ReadTable();
          else if (section == "BLOCKS") ReadBlock();
          else if (section == "ENTITIES") { var e = ReadEntity(); if (e != null) Space(e).Append(e); }
          else if (section == "OBJECTS") ReadObject(handles, owners);
          else i++;
        }
        i++;
      }
      // Dictionaries name their entries by handle: join them once all objects are read. The first
      // dictionary is the named objects dictionary.
      foreach (var o in owners)
        foreach (var kv in o.Value) {
          NObj obj;
          if (handles.TryGetValue(kv.Value, out obj)) o.Key.Set(kv.Key, obj);
        }
      string clayer;
      if (db.Header.TryGetValue("$CLAYER", out clayer)) db.CLayer = (db.Layers.Find(clayer) as NLayer) ?? db.CLayer;
      string tile;
      if (db.Header.TryGetValue("$TILEMODE", out tile)) db.TileMode = tile != "0";
      db.Header.TryGetValue("$ACADVER", out db.Version);
      db.Version = db.Version ?? "AC1015";
    }

    private NBlock Space(NEnt e) {
      return e.Get(67) == "1" ? db.PaperSpace : db.ModelSpace;
    }

    private void ReadHeader() {
      if (p[i].Key == 9) {
        string name = p[i].Value;
        i++;
        if (i < p.Count && p[i].Key != 0 && p[i].Key != 9) db.Header[name] = p[i].Value;
      }
      i++;
    }

    private void ReadTable() {
      if (!At(0, "TABLE")) { i++; return; }
      i++;
      string kind = i < p.Count && p[i].Key == 2 ? p[i].Value : "";
      while (i < p.Count && p[i].Key != 0) i++;
      NTable table = db.Tables.FirstOrDefault(t => t.Kind == kind);
      while (i < p.Count && !At(0, "ENDTAB") && !At(0, "ENDSEC")) {
        string type = p[i].Value;
        i++;
        NRecord rec = kind == "LAYER" ? new NLayer(db) : kind == "BLOCK_RECORD" ? new NBlock(db) : new NRecord(db);
        while (i < p.Count && p[i].Key != 0) {
          var kv = p[i++];
          if (kv.Key == 2) rec.Name = kv.Value;
          var l = rec as NLayer;
          if (l == null) continue;
          if (kv.Key == 62) { short c = Short(kv.Value); l.Off = c < 0; l.Color = Math.Abs(c); }
          else if (kv.Key == 70) { int f = Short(kv.Value); l.Frozen = (f & 1) != 0; l.Locked = (f & 4) != 0; }
          else if (kv.Key == 6) l.Linetype = kv.Value;
          else if (kv.Key == 290) l.Plottable = kv.Value != "0";
        }
        if (table == null || type != kind || rec.Name == "") continue;
        var old = table.Find(rec.Name);
        if (old != null) table.Records.Remove(old);
        if (kind == "BLOCK_RECORD" && old != null) continue;
        table.Add(rec);
      }
      i++;
    }

    private void ReadBlock() {
      if (!At(0, "BLOCK")) { i++; return; }
      i++;
      string name = "";
      var origin = new double[3];
      while (i < p.Count && p[i].Key != 0) {
        var kv = p[i++];
        if (kv.Key == 2) name = kv.Value;
        else if (kv.Key >= 10 && kv.Key <= 30 && kv.Key % 10 == 0)
          double.TryParse(kv.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out origin[kv.Key / 10 - 1]);
      }
      var block = db.Blocks.Find(name) as NBlock;
      if (block == null) { block = new NBlock(db) { Name = name }; db.Blocks.Add(block); }
      block.Origin = origin;
      while (i < p.Count && !At(0, "ENDBLK") && !At(0, "ENDSEC")) {
        var e = ReadEntity();
        if (e != null && !block.IsLayout) block.Append(e);
        else if (e != null) (block.Name.StartsWith("*Model", StringComparison.OrdinalIgnoreCase) ? db.ModelSpace : db.PaperSpace).Append(e);
      }
      if (At(0, "ENDBLK")) { i++; while (i < p.Count && p[i].Key != 0) i++; }
    }

    private NEnt ReadEntity() {
      string type = p[i].Value;
      i++;
      NEnt e = type == "INSERT" ? new NInsert(db) : new NEnt(db, type);
      while (i < p.Count && p[i].Key != 0) {
        var kv = p[i++];
        if (kv.Key == 8) e.Layer = kv.Value;
        else if (kv.Key == 62) e.Color = Short(kv.Value);
        else if (kv.Key == 60) e.Invisible = kv.Value == "1";
        else e.Codes.Add(kv);
      }
      var ins = e as NInsert;
      if (ins != null) {
        ins.Block = e.Get(2, "");
        if (e.Get(66) == "1") {
          while (i < p.Count && At(0, "ATTRIB")) {
            var a = ReadEntity();
            ins.Attributes.Add(a);
            a.Owner = ins;
          }
          if (At(0, "SEQEND")) { i++; while (i < p.Count && p[i].Key != 0) i++; }
        }
      }
      if (db.Layers.Find(e.Layer) == null)
        db.Layers.Add(new NLayer(db) { Name = e.Layer });
      // Only INSERT takes the entities that follow it (its ATTRIBs); an old-style POLYLINE's
      // VERTEX records come back as entities of their own in the space or block, whereas the
      // engine makes them sub-entities owned by the polyline.
      return type == "SEQEND" || type == "ENDBLK" ? null : e;
    }

    private void ReadObject(Dictionary<string, NObj> handles, List<KeyValuePair<NDict, List<KeyValuePair<string, string>>>> owners) {
      string type = p[i].Value;
      i++;
      // Objects other than DICTIONARY and XRECORD are read past and dropped (obj stays null),
      // while the engine keeps every object of the OBJECTS section.
      NObj obj = type == "DICTIONARY" ? new NDict(db) : type == "XRECORD" ? (NObj)new NXrecord(db) : null;
      if (obj is NDict && !owners.Any()) obj = db.Nod;
      var entries = new List<KeyValuePair<string, string>>();
      string entryName = null;
      NRb last = null;
      bool data = false;
      while (i < p.Count && p[i].Key != 0) {
        var kv = p[i++];
        if (kv.Key == 5 && obj != null) handles[kv.Value] = obj;
        else if (obj is NDict && kv.Key == 3) entryName = kv.Value;
        else if (obj is NDict && (kv.Key == 350 || kv.Key == 360) && entryName != null) { entries.Add(new KeyValuePair<string, string>(entryName, kv.Value)); entryName = null; }
        else if (obj is NXrecord && kv.Key == 280 && !data) data = true;
        else if (obj is NXrecord && data) {
          // A point is one buffer: its y and z come under the codes 10 and 20 above its x.
          int dim = (kv.Key % 1000) / 10 - 1;
          if (last != null && last.Value is double[] && (kv.Key % 1000) < 40 && dim > 0 && last.Code == kv.Key - 10 * dim) {
            ((double[])last.Value)[dim] = double.Parse(kv.Value, CultureInfo.InvariantCulture);
            continue;
          }
          var rb = new NRb(kv.Key, ResBufValue(kv.Key, kv.Value));
          if (last == null) ((NXrecord)obj).Data = rb; else last.Next = rb;
          last = rb;
        }
      }
      if (obj is NDict) owners.Add(new KeyValuePair<NDict, List<KeyValuePair<string, string>>>((NDict)obj, entries));
    }

    internal static object ResBufValue(int code, string value) {
      if (code >= 310 && code <= 319) {
        var bytes = new byte[value.Length / 2];
        for (int k = 0; k < bytes.Length; k++) bytes[k] = Convert.ToByte(value.Substring(2 * k, 2), 16);
        return bytes;
      }
      if ((code >= 10 && code < 19) || (code >= 1010 && code < 1014)) return new[] { double.Parse(value, CultureInfo.InvariantCulture), 0.0, 0.0 };
      if ((code >= 10 && code < 60) || (code >= 1010 && code < 1060)) return double.Parse(value, CultureInfo.InvariantCulture);
      if ((code >= 60 && code < 100) || (code >= 170 && code < 300) || (code >= 400 && code < 460) || (code >= 1060 && code <= 1071)) return long.Parse(value, CultureInfo.InvariantCulture);
      return value;
    }
  }

  internal sealed class DxfWriter {
    private readonly NDb db;
    private readonly TextWriter w;
    public DxfWriter(NDb db, TextWriter w) { this.db = db; this.w = w; }
    private void G(int code, object value) {
      w.WriteLine(code.ToString(CultureInfo.InvariantCulture).PadLeft(3));
      w.WriteLine(Convert.ToString(value, CultureInfo.InvariantCulture));
    }

    public void Run() {
      // The header written holds only $ACADVER, $CLAYER and $TILEMODE; other variables read into
      // Header are not written back, unlike the engine, which writes the whole header.
      G(0, "SECTION"); G(2, "HEADER");
      G(9, "$ACADVER"); G(1, db.Version);
      G(9, "$CLAYER"); G(8, db.CLayer.Name);
      G(9, "$TILEMODE"); G(70, db.TileMode ? 1 : 0);
      G(0, "ENDSEC");
      G(0, "SECTION"); G(2, "TABLES");
      foreach (var t in new[] { db.Linetypes, db.Layers, db.Blocks }) {
        G(0, "TABLE"); G(2, t.Kind);
        foreach (var r in t.Records.Where(r => !r.Erased)) {
          G(0, t.Kind); G(5, r.Handle.ToString("X")); G(2, r.Name);
          var l = r as NLayer;
          if (l != null) { G(70, (l.Frozen ? 1 : 0) | (l.Locked ? 4 : 0)); G(62, l.Off ? -l.Color : l.Color); G(6, l.Linetype); if (!l.Plottable) G(290, 0); }
          else if (t != db.Blocks) G(70, 0);
        }
        G(0, "ENDTAB");
      }
      G(0, "ENDSEC");
      G(0, "SECTION"); G(2, "BLOCKS");
      foreach (NBlock b in db.Blocks.Records.Where(r => !r.Erased)) {
        G(0, "BLOCK"); G(8, "0"); G(2, b.Name); G(70, 0);
        G(10, b.Origin[0]); G(20, b.Origin[1]); G(30, b.Origin[2]); G(3, b.Name);
        if (!b.IsLayout) foreach (var e in b.Entities.Where(e => !e.Erased)) Entity(e);
        G(0, "ENDBLK"); G(8, "0");
      }
      G(0, "ENDSEC");
      G(0, "SECTION"); G(2, "ENTITIES");
      foreach (var e in db.ModelSpace.Entities.Concat(db.PaperSpace.Entities).Where(e => !e.Erased)) Entity(e);
      G(0, "ENDSEC");
      G(0, "SECTION"); G(2, "OBJECTS");
      // Only the tree under the named objects dictionary is written, each entry under code 350,
      // whereas the engine writes all of a drawing's objects.
      Dictionary(db.Nod);
      G(0, "ENDSEC");
      G(0, "EOF");
    }

    private void Entity(NEnt e) {
      G(0, e.Type); G(5, e.Handle.ToString("X")); G(8, e.Layer);
      if (e.Color != 256) G(62, e.Color);
      if (e.Invisible) G(60, 1);
      foreach (var kv in e.Codes.Where(kv => kv.Key != 5)) G(kv.Key, kv.Value);
      var ins = e as NInsert;
      if (ins != null && ins.Attributes.Count > 0) {
        foreach (var a in ins.Attributes) Entity(a);
        G(0, "SEQEND"); G(8, e.Layer);
      }
    }

    private void Dictionary(NDict d) {
      G(0, "DICTIONARY"); G(5, d.Handle.ToString("X"));
      foreach (var kv in d.Items.Where(kv => !kv.Value.Erased)) { G(3, kv.Key); G(350, kv.Value.Handle.ToString("X")); }
      foreach (var o in d.Items.Values.Where(o => !o.Erased)) {
        if (o is NDict) Dictionary((NDict)o);
        var x = o as NXrecord;
        if (x == null) continue;
        G(0, "XRECORD"); G(5, x.Handle.ToString("X")); G(280, 1);
        for (var rb = x.Data; rb != null; rb = rb.Next) {
          var bytes = rb.Value as byte[];
          var point = rb.Value as double[];
          if (point != null) for (int k = 0; k < point.Length; k++) G(rb.Code + 10 * k, point[k]);
          else G(rb.Code, bytes != null ? string.Concat(bytes.Select(b => b.ToString("X2"))) : rb.Value);
        }
      }
    }
  }
}
