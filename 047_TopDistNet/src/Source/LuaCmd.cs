/*
 * Connects Lua scripts to the dialog: each public static method reads its arguments from the Lua
 * stack, and the getters push one value and return 1. TopBomDlg copies its argument table into the
 * globals TOPDIST.args and TOPDIST.partList, fires the TopDistPre event, builds a TopDistNetDlg
 * and shows it unless told not to, then fires TopDistPost. The TOPDIST_ functions act on the
 * dialog held in the shared DlgDistInfo singleton, so they need one stored there first. The
 * helpers record the stack height on entry and reset it before returning.
 */
using System;
using System.Windows.Forms;

using GalriZa;

using TopDistNet.Form;

namespace TopDistNet.Source {
	class LuaCmd {
		#region lua utility
		/// <summary>
		/// Assigns the value at the stack top to a dotted global path, creating tables on the way;
		/// for "TOPDIST.args" the global TOPDIST is fetched or created as a table, then
		/// TOPDIST.args receives the value. The value stays on the stack, because only the
		/// temporaries above it are dropped.
		/// </summary>
		static void lua_setglobalmulti(string glob) {
			int top = ApiLua.lua_gettop();

			string[] parts = glob.Split('.');
			if (parts.Length > 0) {
				LuaTable table = null;

				for (int i = 0; i < parts.Length; i++) {
					string part = parts[i];

					if (i == 0) {
						ApiLua.lua_getglobal(part);
						ApiLua.lua_gettop();

						// An existing global table is kept by reference, so new keys are added to
						// it instead of replacing it.
						if (ApiLua.lua_istable(-1)) {
							ApiLua.lua_pushvalue(-1);
							table = new LuaTable(ApiLua.lua_ref(1));
						} else {
							table = new LuaTable();
							table.Push();
							ApiLua.lua_setglobal(part);
						}
					} else if (i == (parts.Length - 1)) {
						if (table == null)
							return;

						// Going back to the entry height drops the fetched global and leaves the
						// value to assign at index top, which the pushvalue below copies after the
						// table and key.
						ApiLua.lua_settop(top);
						int old_table = table.Push();
						ApiLua.lua_pushstring(part);
						ApiLua.lua_pushvalue(top);
						ApiLua.lua_settable(old_table);
					} else {
						if (table == null)
							return;

						// A middle part reuses an existing subtable; a missing or non-table entry
						// under that key is replaced by a new LuaTable.
						if (table.Keys.Count > 0) {
							if (table[part] != null && (table[part] is LuaTable)) {
								table = table[part] as LuaTable;
							} else {
								table[part] = new LuaTable();
								table = table[part] as LuaTable;
							}
						} else {
							table[part] = new LuaTable();
							table = table[part] as LuaTable;
						}
					}
				}
			}

			ApiLua.lua_settop(top);
		}
		/// <summary>
		/// Fetches the table stored under key in the table at iTable and publishes it under the
		/// dotted globalName. A missing or non-table entry raises a Lua error naming the key, and
		/// the method returns false.
		/// </summary>
		static bool CopiaParamListaInGlobal(int iTable, string key, string globalName) {
			// salva posizione corrente della pila
			int index = ApiLua.lua_gettop();
			// verifica che il valore ingresso 1-bis sia una tabella (e quindi anche una stringa)
			if (!ApiLua.lua_istable(-1))
				MessageBox.Show("NO");

			ApiLua.lua_pushstring(key);
			ApiLua.lua_gettable(iTable);

			if (!ApiLua.lua_istable(-1)) {
				ApiLua.lua_error(string.Format("missing parameter [{0}]", key)); return false;
			}

			lua_setglobalmulti(globalName);

			// ripristina posizione corrente della pila
			ApiLua.lua_settop(index);
			return true;

		} // copiaParamListaInGlobal
		/// <summary>
		/// Calls the Lua global LuaStartEvent with the event name and no results, then restores the
		/// stack, so the loaded scripts are expected to define that function.
		/// </summary>
		static void LuaBomEvent(string name) {
			int top = ApiLua.lua_gettop();

			ApiLua.lua_getglobal("LuaStartEvent");
			//at this point, the function is in index top+1 in the stack.
			ApiLua.lua_pushstring(name);
			ApiLua.lua_call(1, 0);
			ApiLua.lua_settop(top);
		}
		#endregion

		public static int TopDistNetLoaded() {
			return 1;
		}

		/// <summary>
		/// Shared singleton that every entry point reads; the dialog stored by TopBomDlg is the one
		/// the TOPDIST_ functions act on.
		/// </summary>
		private static DlgDistInfo dinfo = DlgDistInfo.Instance;

		/// <summary>
		/// Invocata da TopDistNet.lua
		/// </summary>
		/// <returns></returns>
		public static int TopBomDlg() {
			// 1o parametro +
			if (!ApiLua.lua_istable(1)) {
				ApiLua.lua_error("need table");
				return 0;
			}
			int top = ApiLua.lua_gettop();
			ApiLua.lua_pushstring("byViewer");
			ApiLua.lua_gettable(1);
			// An option is on whenever its field is anything but nil, so showAttr = false still
			// yields attr true.
			bool en = !ApiLua.lua_isnil(-1);

			ApiLua.lua_pushstring("showAttr");
			ApiLua.lua_gettable(1);
			bool attr = !ApiLua.lua_isnil(-1);

			ApiLua.lua_pushstring("showPreview");
			ApiLua.lua_gettable(1);
			bool showprv = !ApiLua.lua_isnil(-1);

			ApiLua.lua_pushstring("noShow");
			ApiLua.lua_gettable(1);
			bool noshow = !ApiLua.lua_isnil(-1);

			// Ripristina anche la posizione iniziale dello stack
			ApiLua.lua_settop(top);

			// This copy is the value lua_setglobalmulti assigns. It stays on the stack until the
			// final settop, and it is the table that CopiaParamListaInGlobal finds at its top.
			ApiLua.lua_pushvalue(1);
			lua_setglobalmulti("TOPDIST.args");

			//copia parametri in tabella globale
			if (!CopiaParamListaInGlobal(1, "partList", "TOPDIST.partList"))
				return 0;

			// Takes the length of the argument table; TOPDIST_setListSize can override it later.
			dinfo.NumElements = ApiLua.lua_getn(1);

			// dinfo.dlg is assigned only after this event, so TopDistPre handlers still see any
			// earlier dialog.
			LuaBomEvent("TopDistPre");

			TopDistNetDlg dlg = new TopDistNetDlg(false, en, attr, showprv);
			DevExpress.Skins.SkinManager.EnableFormSkins();
			dinfo.dlg = dlg;

			// With noShow set, the dialog is still built and stored and TopDistPost still fires;
			// only ShowDialog is skipped.
			if (!noshow)
				dlg.ShowDialog();

			LuaBomEvent("TopDistPost");

			// Drops the argument copy pushed for TOPDIST.args and anything the events left behind.
			ApiLua.lua_settop(top);
			return 0;
		}
		/// <summary>
		/// Invocata da cpyini.lua
		/// </summary>
		/// <returns></returns>
		public static int TOPDIST_setListSize() {
			if (!ApiLua.lua_isnumber(1)) {
				ApiLua.lua_error("need number");
				return 0;
			}

			// Fractional sizes are truncated, so 12.9 becomes 12.
			int num = (int)ApiLua.lua_tonumber(1);
			dinfo.NumElements = num;

			return 0;
		}
		static bool getTableBool(int iTable, string key) {
			int top = ApiLua.lua_gettop();

			ApiLua.lua_pushstring(key);
			ApiLua.lua_gettable(iTable);

			// Reads the field as a Lua boolean, so a missing field gives false.
			bool value = ApiLua.lua_tobool(-1);
			ApiLua.lua_settop(top);
			return value;
		}
		/// <summary>
		/// A missing or non-number field sets val to 0 and returns false; both paths reset the
		/// stack height.
		/// </summary>
		static bool getTableDbl(int iTable, string key, out double val) {
			int top = ApiLua.lua_gettop();

			ApiLua.lua_pushstring(key);
			ApiLua.lua_gettable(iTable);

			if (!ApiLua.lua_isnumber(-1)) {
				val = 0;
				ApiLua.lua_settop(top);
				return false;
			}

			val = ApiLua.lua_tonumber(-1);
			ApiLua.lua_settop(top);
			return true;
		}
		/// <summary>
		/// Same contract for strings, with val set to null on failure.
		/// </summary>
		public static bool getTableStr(int iTable, string key, out string val) {
			int top = ApiLua.lua_gettop();

			ApiLua.lua_pushstring(key);
			ApiLua.lua_gettable(iTable);

			if (!ApiLua.lua_isstring(-1)) {
				val = null;
				ApiLua.lua_settop(top);
				return false;
			}

			val = ApiLua.lua_tostring(-1);
			ApiLua.lua_settop(top);
			return true;
		}
		/// <summary>
		/// Invocata da TopDistNet.lua
		/// 
		/// ( table ) result
		/// Add to "CbAddColonna:Add", add columns to dialog
		/// </summary>
		/// <returns></returns>
		static int addColumn(bool subTot = false) {
			int pos = 1;

			// A non-table argument clears the main or the subtotal column set instead of adding a
			// column.
			if (!ApiLua.lua_istable(1)) {
				dinfo.dlg.ClearColumns(subTot);
				return 0;
			}

			int align = 0;
			if (getTableBool(pos, "isnumber"))
				align = 1;

			// A missing idx leaves 0, and a missing name passes null to InsertColumn.
			double idx = 0;
			getTableDbl(pos, "idx", out idx);
			string name;
			getTableStr(pos, "name", out name);
			double width = 70.0;
			// A missing width keeps the 70 default, restored because the out value is reset on
			// failure.
			if (!getTableDbl(pos, "width", out width))
				width = 70.0;
			// align starts at 1 when isnumber is set, but an explicit numeric align field
			// overrides it.
			double tmp = 0;
			if (getTableDbl(pos, "align", out tmp))
				align = (int)tmp;
			bool hidden = getTableBool(pos, "hidden");

			// idx is truncated and 20 is added to the width: idx 2.0 with width 70 inserts at 2
			// with width 90.
			dinfo.dlg.InsertColumn((int)idx, name, align, (int)width + 20, subTot, hidden);

			return 0;
		}
		/// <summary>
		/// Both entry points share addColumn and differ only in the column set they target.
		/// </summary>
		public static int TOPDIST_addColumn() {
			return addColumn();
		}
		public static int TOPDIST_addColumnSubTotal() {
			return addColumn(true);
		}

		public static int TOPDIST_addBomType() {
			// A string argument adds a type; any other argument, including none, clears the list.
			if (ApiLua.lua_isstring(1)) {
				string text = ApiLua.lua_tostring(1);
				dinfo.dlg.AddType(text);
			} else {
				dinfo.dlg.ClearTypes();
			}
			return 0;
		}

		public static int TOPDIST_dlgSetFilter() {
			TopDistNetDlg dlg = dinfo.dlg;

			// A non-number argument is ignored and leaves the selection unchanged.
			if (ApiLua.lua_isnumber(1)) {
				int index = (int)ApiLua.lua_tonumber(1);
				dlg.SetFiltroCurSel(index);
			}
			return 0;
		}
		/// <summary>
		/// ( string ) result
		/// Invocata da cpyini
		/// </summary>
		/// <returns></returns>
		public static int TOPDIST_dlgSetTitle() {
			TopDistNetDlg dlg = dinfo.dlg;

			if (ApiLua.lua_isstring(1)) {
				string title = ApiLua.lua_tostring(1);
				dlg.Text = title;
			}
			return 0;
		}
		/// <summary>
		/// Get int (bool) from control with size greather then 0
		/// </summary>
		/// <returns></returns>
		static int GetEnableStateDlgControl() {
			// Numbers are truncated to int; a missing or non-number argument yields 0.
			if (ApiLua.lua_isnumber(1)) {
				return (int)ApiLua.lua_tonumber(1);
			}
			return 0;
		}
		/// <summary>
		/// Each Enable entry point passes this code unchanged to the matching dialog method.
		/// </summary>
		public static int TOPDIST_enableCloseButton() {
			int code = GetEnableStateDlgControl();
			dinfo.dlg.EnableCloseButton(code);
			return 0;
		}
		public static int TOPDIST_EnableActiveButton() {
			int code = GetEnableStateDlgControl();
			dinfo.dlg.EnableActiveButton(code);
			return 0;
		}
		public static int TOPDIST_EnableExportButton() {
			int code = GetEnableStateDlgControl();
			dinfo.dlg.EnableExportButton(code);
			return 0;
		}
		public static int TOPDIST_EnableDrawButton() {
			int code = GetEnableStateDlgControl();
			dinfo.dlg.EnableDrawButton(code);
			return 0;
		}
		public static int TOPDIST_EnableSubTotalList() {
			int code = GetEnableStateDlgControl();
			dinfo.dlg.EnableSubTotalList(code);
			return 0;
		}
		public static int TOPDIST_EnableFilterList() {
			int code = GetEnableStateDlgControl();
			dinfo.dlg.EnableFilterList(code);
			return 0;
		}
		public static int TOPDIST_DlgSetType() {
			TopDistNetDlg dlg = dinfo.dlg;

			if (ApiLua.lua_isnumber(1)) {
				int typeId = (int)ApiLua.lua_tonumber(1);
				dlg.DlgSetType(typeId);
			}
			return 0;
		}
		/// <summary>
		/// Invocata da TopDistNet.lua
		/// ( table ) result
		/// Fa aggiungere un filtro con il relativo nome al dialog
		/// </summary>
		/// <returns></returns>
		public static int TOPDIST_addBomFilter() {
			TopDistNetDlg dlg = dinfo.dlg;

			if (ApiLua.lua_isstring(1)) {
				string text = ApiLua.lua_tostring(1);
				dlg.AddFilter(text);
			} else {
				dlg.ClearFilters();
			}
			return 0;
		}
		/// <summary>
		/// ( string ) number
		/// Da invocare dentro il file cpyini.lua
		/// </summary>
		/// <returns></returns>
		public static int TOPDIST_textSize() {
			// A missing or non-string argument measures the sample "aaaa", and an empty string
			// gives width 0. The text is measured in the dialog's font, so a dialog must already
			// be stored.
			string text = ApiLua.lua_isstring(1) ? ApiLua.lua_tostring(1) : "aaaa";
			int textWidth = 0;

			if (!String.IsNullOrEmpty(text))
				textWidth = GetStringWidth(dinfo.dlg.Font, text);
			ApiLua.lua_pushnumber(textWidth);
			return 1;
		}
		static int GetStringWidth(System.Drawing.Font font, string text) {
			return System.Windows.Forms.TextRenderer.MeasureText(text, font).Width;
		}
		/// <summary>
		/// Set subtotal flag
		/// </summary>
		/// <returns></returns>
		public static int TOPDIST_setSubTot() {
			// Tests the stack top rather than argument 1; any non-nil value sets the flag.
			if (ApiLua.lua_isnil(-1))
				dinfo.SubTot = false;
			else
				dinfo.SubTot = true;
			return 0;
		}
		/// <summary>
		/// Get subtotal flag
		/// </summary>
		/// <returns></returns>
		public static int TOPDIST_getSubTot() {
			// Pushes 1 or nil, so Lua tests the result as true or false.
			if (dinfo.SubTot)
				ApiLua.lua_pushnumber(1);
			else
				ApiLua.lua_pushnil();
			return 1;
		}

		/// <summary>
		/// Set csv delim
		/// </summary>
		/// <returns></returns>
		public static int TOPDIST_setDelim() {
			if (ApiLua.lua_isstring(1))
				dinfo.dlg.Delim = ApiLua.lua_tostring(1);
			return 0;
		}

		/// <summary>
		/// Get csv delim
		/// </summary>
		/// <returns></returns>
		public static int TOPDIST_getDelim() {
			TopDistNetDlg dlg = dinfo.dlg;
			// A null or empty delimiter falls back to ";".
			if (!String.IsNullOrEmpty(dlg.Delim))
				ApiLua.lua_pushstring(dlg.Delim);
			else
				ApiLua.lua_pushstring(";");
			return 1;
		}

		/// <summary>
		/// Runs the embedded script named TopDistNet.Resources.&lt;name&gt;.lua, so "cpyini"
		/// becomes TopDistNet.Resources.cpyini.lua. A missing resource gives a null stream, which
		/// makes the StreamReader throw; any exception, including that one, returns false.
		/// </summary>
		static bool LoadLuaFileFromResource(string name) {
			try {
				System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
				const string basename = "TopDistNet.Resources.";
				string resname = basename + name + ".lua";

				using (System.IO.Stream stream = assembly.GetManifestResourceStream(resname)) {
					using (System.IO.StreamReader reader = new System.IO.StreamReader(stream)) {
						string contents = reader.ReadToEnd();
						ApiLua.lua_dostring(contents);
					}
				}

				return true;
			} catch (Exception) {
				return false;
			}
		}

		static bool LoadEmbeddedLua(string name) {
			return LoadLuaFileFromResource(name);
		}

		/// <summary>
		/// Runs the four embedded scripts in this order. Their results are ignored, so a failed
		/// load does not stop the ones after it.
		/// </summary>
		public static int AutoLoad2010091307388136574074073() {
			LoadEmbeddedLua("cpyini");
			LoadEmbeddedLua("disegna");
			LoadEmbeddedLua("dist");
			LoadEmbeddedLua("winprpDist");

			return 0;
		}
	}// classe LuaCmd
}
