using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DwgParts;
using GalriZa;
using TopNet;

namespace WelveDex.UserControls {
  // The "find part" panel's own logic: the attribute to search (the part name, or one the Top environment's
  // attrib.txt lists in its TopAttribList table), the text to look for, and the parts of the open drawing whose
  // name or attribute holds it; choosing a result focuses the part in the parts tree.
  partial class SearchPartsControl {
    private const string PartName = "Name";
    private PartManager _partManager;
    private PartsTreeControl _partsTree;
    private readonly List<string> _attributes = new List<string>();
    private ComboBox _cbAttribute;
    private TextBox _tbText;
    private Button _btFind;
    private ListBox _lbResults;

    private void BuildLayout() {
      if (_cbAttribute != null) return;
      _cbAttribute = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList, Name = "cbAttribute" };
      _tbText = new TextBox { Dock = DockStyle.Top, Name = "tbText" };
      _btFind = new Button { Dock = DockStyle.Top, Text = "Find", Name = "btFind" };
      _lbResults = new ListBox { Dock = DockStyle.Fill, Name = "lbResults", DisplayMember = "Text" };
      _btFind.Click += (s, e) => Find();
      _tbText.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) Find(); };
      _lbResults.SelectedIndexChanged += (s, e) => {
        if (_lbResults.SelectedItem is Result r) _partsTree?.PartFocused(r.Part, true);
      };
      Controls.Add(_lbResults);
      Controls.Add(_btFind);
      Controls.Add(_tbText);
      Controls.Add(_cbAttribute);
    }

    public void BindPartsControls(PartManager partManager, PartsTreeControl partsTree) {
      BuildLayout();
      _partManager = partManager;
      _partsTree = partsTree;
      _lbResults.Items.Clear();
      UpdAttributes();
    }

    // attrib.txt is a Lua script that leaves the global table TopAttribList, one table with a "name" per attribute.
    public void ReadAttribTxt(string path) {
      if (!File.Exists(path)) return;
      ApiLua.lua_dofile(path);
      var n = ApiLua.lua_gettop();
      ApiLua.lua_getglobal("TopAttribList");
      if (ApiLua.lua_istable(-1)) {
        _attributes.Clear();
        var list = (LuaTable)ApiLua.lua_tonetobj(-1);
        for (int i = 1; list != null && i <= list.GetN(); i++) {
          var name = (list[i] as LuaTable)?["name"]?.ToString();
          if (!string.IsNullOrEmpty(name)) _attributes.Add(name);
        }
      }
      ApiLua.lua_settop(n);
    }

    public void UpdAttributes() {
      BuildLayout();
      var current = _cbAttribute.SelectedItem as string;
      _cbAttribute.Items.Clear();
      _cbAttribute.Items.Add(PartName);
      foreach (var a in _attributes) _cbAttribute.Items.Add(a);
      _cbAttribute.SelectedItem = current != null && _cbAttribute.Items.Contains(current) ? current : PartName;
    }

    /// <summary>The parts whose name (or chosen attribute) holds the text, ignoring case, top-down.</summary>
    internal List<Part> Search(string attribute, string text) {
      var top = _partManager?.TopPrt;
      if (top == null || string.IsNullOrEmpty(text)) return new List<Part>();
      return top.DepthFirstTopDownTraversal()
        .Where(p => (attribute == PartName ? p.GetName() : p.GetAttr(attribute))?.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0)
        .ToList();
    }

    private void Find() {
      _lbResults.Items.Clear();
      foreach (var p in Search(_cbAttribute.SelectedItem as string ?? PartName, _tbText.Text))
        _lbResults.Items.Add(new Result { Part = p, Text = p.GetName() });
    }

    private class Result {
      public Part Part { get; set; }
      public string Text { get; set; }
    }
  }
}
