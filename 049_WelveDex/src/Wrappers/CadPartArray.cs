/*
 * Gives Lua scripts an ordered, duplicate-free collection of parts linked to one DWG database.
 * Initialize registers the global NewPrtArray, which builds an array for the main form's loaded
 * database. The *_wrap methods receive the array, read arguments from stack index 2 onward, and
 * either push results or act on each part's inner Part. Many of them skip null entries and parts
 * without an inner object. Several forward a part to CadPartWrapper, and view changes go to the
 * main form through PartStatusChanged with PartEventSource.Lua.
 */
namespace WelveDex.Wrappers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using GalriZa;
    using WelveDex.Services;
    using WelveDex.Helpers;
    using WelveDex.Forms;
    using WelveDex.Parts;
    using Teigha.Core;
    using Teigha.TD;
    using TopNet;
    using DwgParts;
    using QualenixLib.Extensions;
    using QualenixLib.Utils;

    /// <summary>
    /// Used functions for handle arrays of parts
    /// </summary>
    public static class CadPartArrayWrapper
    {
        /// <summary>
        /// Push parts array in Lua stack
        /// </summary>
        /// <param name="pa">PartArray</param>
        public static int Push(CadPartArray pa)
        {
            return ApiLua.lua_pushnetobj(pa, typeof(CadPartArrayWrapper));
        }

        public static void Initialize()
        {
            ApiLua.lua_defun("NewPrtArray", (TipoFunzioneLua)(() =>
            {
                MainViewerForm mainForm = SystemHelper.MainForm();
                // Without a main form or a loaded database, a message is printed and Lua receives
                // no value instead of an array.
                if (mainForm == null || mainForm.CadService.Database == null)
                {
                    Console.WriteLine(" ");
                    Console.WriteLine("No DWG File Loaded");
                    return 0;
                }
                var pa = new CadPartArray(mainForm.CadService.Database);
                Push(pa);
                return 1;
            }));
        }

        public static object Wrap(CadPartArray p)
        {
            ApiLua.lua_pushnetobj(p, typeof(CadPartArrayWrapper));
            return ApiLua.lua_tonetobj(-1);
        }

        #region Wrapper functions

        public static int asString_wrap(CadPartArray pa)
        {
            ApiLua.lua_pushstring(pa.ToString());
            return 1;
        }

        public static int add_wrap(CadPartArray pa)
        {
            //first parameter is wrong
            if (!ApiLua.lua_isnetobj(2))
            {
                ApiLua.lua_error("First parameter is wrong! Expected Part!");
                return 0;
            }

            //parameter has correct type
            var prt = (CadPart)ApiLua.lua_tonetobj(2);
            // A null part is ignored, and nothing is returned to Lua in either case.
            if (prt != null)
                pa.Add(prt);
            return 0;
        }

        public static int count_wrap(CadPartArray pa)
        {
            ApiLua.lua_pushint(pa.Count);
            return 1;
        }

        public static int getAt_wrap(CadPartArray pa)
        {
            //first parameter is wrong
            if (!ApiLua.lua_isnumber(2))
            {
                ApiLua.lua_error("First parameter is wrong! Expected integer!");
                return 0;
            }

            //parameter has correct type
            var idx = ApiLua.lua_tointeger(2);
            // The Lua integer is used as a zero-based index into the list, and an index out of
            // range makes List throw ArgumentOutOfRangeException.
            var res = pa.At(idx);
            ApiLua.lua_pushnetobj(res, typeof(CadPartWrapper));
            return 1;
        }

        public static int getBox_wrap(CadPartArray pa)
        {
            CadPoint ptMin, ptMax;
            // Unlike the entity version, this pushes both points even when no extents were found.
            pa.GetBox(out ptMin, out ptMax);
            CadPointWrapper.Push(ptMin);
            CadPointWrapper.Push(ptMax);
            return 2;
        }

        public static int has_wrap(CadPartArray pa)
        {
            var v = ApiLua.lua_tonetobj(2);
            // A missing argument, or one that is not a CadPart, gives nil rather than false.
            if (v == null)
            {
                ApiLua.lua_pushnil();
                return 1;
            }
            var prt = v as CadPart;
            if (prt == null)
            {
                ApiLua.lua_pushnil();
                return 1;
            }
            ApiLua.lua_pushbool(pa.Has(prt));
            return 1;
        }

        public static int del_wrap(CadPartArray pa)
        {
            var v = ApiLua.lua_tonetobj(2);
            if(v == null)
            {
                ApiLua.lua_pushnil();
                return 0;
            }
            var prt = v as CadPart;
            if(prt == null)
            {
                ApiLua.lua_pushnil();
                return 0;
            }
            pa.Del(prt);
            // delete subparts if parameter is true
            var param = ApiLua.lua_tonetobj(3);
            // Any third argument that lua_tonetobj turns into a non-null object also removes the
            // part's subparts from the array.
            if(param != null)
            {
                var part = prt.InnerObject;
                if (part != null)
                {
                    var service = prt.CadService;
                    foreach (var subp in part.DepthFirstTopDownTraversal())
                    {
                        // A new CadPart is built for each subpart, so Has and Del depend on how
                        // CadPart defines equality, not on reference identity.
                        var subcp = new CadPart(subp, service);
                        if (pa.Has(subcp))
                            pa.Del(subcp);
                    }
                }
            }
            return 0;
        }

        public static int clear_wrap(CadPartArray pa)
        {
            pa.Clear();
            return 0;
        }

        public static int eraseAll_wrap(CadPartArray pa)
        {
            for (int i = 0; i < pa.Count; i++)
            {
                var prt = pa.At(i);
                if (prt == null)
                    continue;
                var p = prt.InnerObject;
                // The top part of the tree is never erased, even when it is in the array.
                if (p == null || p.IsTop())
                    continue;
                CadPartWrapper.eraseNoChldren_wrap(prt);
            }
            return 0;
        }

        // cmd-isolate: apply isolation command to parts in array
        public static int cmdIsolate_wrap(CadPartArray pa)
        {
            CadService cs = null;
            List<Part> selParts = new List<Part>();
            for (int i = 0; i < pa.Count; i++)
            {
                var prt = pa.At(i);
                if (prt == null)
                    continue;
                // The service is taken from the first non-null part, and it is assumed to be
                // shared by the rest of the array.
                if (cs == null)
                    cs = prt.CadService;
                var p = prt.InnerObject;
                if (p == null)
                    continue;
                selParts.Add(p);
            }
            if(selParts.Count > 0 && cs != null)
            {
                var topp = cs.Parts.TopPrt;
                // Every part in the whole tree gets an event, not only the selected ones: selected
                // parts are shown and all others hidden.
                foreach (var subp in topp.DepthFirstTopDownTraversal2())
                {
                    var ea = new ActionPartEventArgs(subp, PartAction.Hide, PartEventSource.Lua);
                    if (selParts.Contains(subp))
                    {
                        ea = new ActionPartEventArgs(subp, PartAction.Show, PartEventSource.Lua);
                    }
                    // WithChildren is false because every node receives its own event during the
                    // traversal.
                    ea.ActionData["WithChildren"] = false;
                    SystemHelper.MainForm().PartStatusChanged(ea);
                }
            }

            return 0;
        }
        
        // returns difference between left list and right list as parameter
        public static int diff_wrap(CadPartArray pa)
        {
            var res = new CadPartArray(pa.Database);
            // When the second argument is nil, pa2 is null and the result is a copy of the whole
            // array.
            var pa2 = (CadPartArray)ApiLua.lua_tonetobj(2);
            
            for (int i = 0; i < pa.Count; i++)
            {
                var prt = pa.At(i);
                if (prt == null)
                    continue;
                if (pa2 != null && pa2.Has(prt))
                    continue;
                res.Add(prt);
            }
            Push(res);
            return 1;
        }

        public static int explode_wrap(CadPartArray pa)
        {
            for (int i = 0; i < pa.Count; i++)
            {
                var prt = pa.At(i);
                if (prt == null)
                    continue;
                CadPartWrapper.explode_wrap(prt);
            }
            return 0;
        }

        public static int findFirst_wrap(CadPartArray pa)
        {
            if (!ApiLua.lua_isfunction(2))
            {
                ApiLua.lua_error("First parameter is wrong! Expected function!");
                return 0;
            }

            //optional second parameter for skipping parts

            CadPart startPrt = null;
            // The optional third argument is a start part: parts up to and including it are
            // skipped, and the search begins after it.
            if (ApiLua.lua_isnetobj(3))
            {
                startPrt = (CadPart)ApiLua.lua_tonetobj(3);
            }
            bool skip = false;

            //parameter has correct type
            var cb = (LuaFunction)ApiLua.lua_tonetobj(2);
            if (cb != null)
            {
                var obcount = ApiLua.lua_gettop();
                for (int i = 0; i < pa.Count; i++)
                {
                    var prt = pa.At(i);
                    if (prt == null)
                        continue;

                    //check if part should be skipped
                    if (startPrt != null && !skip)
                    {
                        // The start part is matched by reference to its inner Part. If it is never
                        // found, every part is skipped and nothing is returned.
                        if(startPrt.InnerObject != null)
                            if (startPrt.InnerObject == prt.InnerObject)
                                skip = true;
                        continue;
                    }

                    //performing after-skip second type loop
                    CadPartWrapper.Push(prt);
                    var param = ApiLua.lua_tonetobj(-1);
                    // A first return value other than nil or false counts as a match.
                    var callret = cb.Call(param);
                    // The stack is reset after each call so that the pushed part and the callback
                    // results do not build up across the loop.
                    ApiLua.lua_settop(obcount);
                    // This follows Lua truth rules, so any result other than nil or false,
                    // including 0 or "", counts as a match.
                    if (callret != null && callret.Length > 0 && callret[0] != null && !false.Equals(callret[0]))
                    {
                        CadPartWrapper.Push(prt);
                        return 1;
                    }

                   
                }

            }
            return 0;
        }

        public static int getAttr_wrap(CadPartArray pa)
        {
            //first parameter is wrong
            if (!ApiLua.lua_isstring(2))
            {
                ApiLua.lua_error("First parameter is wrong! Expected string!");
                return 0;
            }

            //parameter has correct type
            var param = ApiLua.lua_tostring(2);
            var first = true;
            var attr = "";
            for (int i = 0; i < pa.Count; i++)
            {
                var prt = pa.At(i);
                if (prt == null)
                    continue;
                var p = prt.InnerObject;
                if (p == null)
                    continue;
                var val = p.GetAttr(param);
                // This returns the shared value if every part has the same attribute value, and
                // "*DIV*" otherwise. For example, "A","A" gives "A" and "A","B" gives "*DIV*".
                // With no usable parts it returns "".
                if (first)
                {
                    attr = val;
                    first = false;
                }
                else if(attr != val)
                {
                    attr = "*DIV*";
                    break;
                }
            }
            ApiLua.lua_pushstring(attr);
            return 1;
        }

        /// <summary>
        /// 'getEntities' function wrapper
        /// </summary>
        public static int getEntities_wrap(CadPartArray pa)
        {
            var selset = new CadSelset(true);
            for (int i = 0; i < pa.Count; i++)
            {
                var prt = pa.At(i);
                if (prt == null)
                    continue;
                var p = prt.InnerObject;
                if (p == null)
                    continue;
                // Entities from every part are collected into one selection set, which is pushed
                // as a single value.
                var entities = PartDwgService.GetEntities(p, false, pa.Database);
                selset.Add(entities);
            }

            CadSelsetWrapper.Push(selset);
            return 1;
        }

        public static int getName_wrap(CadPartArray pa)
        {
            if (pa == null)
                return 0;
            int partsCount = pa.Count;
            // For three parts the name is "Multiple Selection (3)".
            string name = String.Format("{0} ({1})", "Multiple Selection", partsCount);
            ApiLua.lua_pushstring(name);
            return 1;
        }

        // lman: lock, unlock, thaw part layers of part
        public static int lMan_wrap(CadPartArray pa)
        {
            //first parameter is wrong
            if (!ApiLua.lua_isnumber(2))
            {
                ApiLua.lua_error("First parameter is wrong! Expected integer!");
                return 0;
            }

            var act = ApiLua.lua_tonumber(2);
            // Action 0 collects layer names and passes them to SetLayersThawnFrozen with false,
            // action 1 locks each part's layer and action 2 unlocks it. Any other number does
            // nothing.
            if (act < 0 || act > 2)
            {
                return 0;
            }

            var layList = new List<string>();
            for (int i = 0; i < pa.Count; i++)
            {
                var prt = pa.At(i);
                if (prt == null)
                    continue;
                var p = prt.InnerObject;
                if (p == null)
                    continue;
                if (act == 0)
                    layList.Add(p.GetLayer());
                else
                {
                    var ar = PartViewerUtils.LayerIdFromPrt(p, pa.Database, out var l);
                    // Parts whose layer id cannot be resolved, or whose record does not cast to a
                    // layer record, are skipped.
                    if (!ar)
                        continue;
                    var r = OdDbLayerTableRecord.cast(l.safeOpenObject(OpenMode.kForWrite));
                    if (r == null)
                        continue;
                    if (act == 1)
                        r.setIsLocked(true);
                    else if (act == 2)
                        r.setIsLocked(false);
                    r.Dispose();
                }

            }
            if (act == 0)
            {
                PartDwgService.SetLayersThawnFrozen(layList, false, pa.Database);
            }

            // The event is sent for every valid action, but LayList is filled only for action 0
            // and is empty for lock and unlock.
            var ea = new ActionPartEventArgs(null, PartAction.UpdateLayView, PartEventSource.Lua)
            {
                ActionData =
                {
                    ["LayList"] = layList,
                    ["Visible"] = false,
                    ["Action"] = act
                }
            };
            SystemHelper.MainForm().PartStatusChanged(ea);

            return 0;
        }

        // set attribute for all parts in group
        public static int setAttr_wrap(CadPartArray pa)
        {
            if (!ApiLua.lua_isstring(2))
            {
                ApiLua.lua_error("First parameter is wrong! Expected string!");
                return 0;
            }

            var attr = ApiLua.lua_tostring(2);
            var val = ApiLua.lua_tonetobj(3);

            for (int i = 0; i < pa.Count; i++)
            {
                var prt = pa.At(i);
                if (prt == null)
                    continue;
                var p = prt.InnerObject;
                if (p == null)
                    continue;
                // Each part is passed to CadPartWrapper.setAttr_wrap, which reads the attribute
                // name and value from the current Lua stack.
                CadPartWrapper.setAttr_wrap(prt);
            }
            return 0;
        }

        // apply function for all part in group
        public static int apply_wrap(CadPartArray pa)
        {
            //first parameter is wrong
            if (!ApiLua.lua_isfunction(2))
            {
                ApiLua.lua_error("First parameter is wrong! Expected function!");
                return 0;
            }

            //parameter has correct type
            var cb = (LuaFunction)ApiLua.lua_tonetobj(2);
            if (cb != null)
            {
                var obcount = ApiLua.lua_gettop();
                for (int i = 0; i < pa.Count; i++)
                {
                    var prt = pa.At(i);
                    if (prt == null)
                        continue;

                    CadPartWrapper.Push(prt);
                    var param = ApiLua.lua_tonetobj(-1);
                    cb.Call(param);
                    // The stack is restored after each callback, the same way as in
                    // findFirst_wrap.
                    ApiLua.lua_settop(obcount);
                }

            }
            return 0;
        }

        // sort partarray in alphabetical order, preserving parent-sons hierarchy
        public static int sortAsTree_wrap(CadPartArray pa)
        {
            Console.WriteLine(" ");
            if (pa.Count < 1)
            {
                Console.WriteLine("-- LISTA VUOTA");
                return 0;
            }

            Console.WriteLine("-- LISTA ORIGINALE");
            for (int i = 0; i < pa.Count; i++)
            {
                var prt0 = pa.At(i);
                if (prt0 == null)
                    continue;
                Console.WriteLine(prt0.InnerObject.GetName());
            }

            var newPa = new CadPartArray(pa.Database);
            // The service and tree come from the first entry, so that entry must not be null.
            var serv = pa.At(0).CadService;
            var top = serv.Parts.TopPrt;
            // tree traverse
            foreach (var subp in top.DepthFirstTopDownTraversal())
            {
                if(pa.Count < 1)
                {
                    break;
                }
                var p = new CadPart(subp, serv);
                if(pa.Has(p))
                {
                    newPa.Add(p);
                    // Each match is removed from pa so that the traversal can stop early once
                    // every part has been placed.
                    pa.Del(p);
                }
            }
            // Parts that were not found in the tree are still left in pa here, and clearing pa
            // drops them from the result.
            pa.Clear();

            Console.WriteLine("-- LISTA ORDINATA");
            for (int i = 0; i < newPa.Count; i++)
            {
                var tpart = newPa.At(i);
                Console.WriteLine(tpart.InnerObject.GetName());
                pa.Add(tpart);
            }
            newPa.Clear();
            return 0;
        }

        #endregion
    }

    /// <summary>
    /// This class represents a cached ac parts array
    /// </summary>
    public class CadPartArray
    {
        /// <summary>
        /// Array of parts
        /// </summary>
        private readonly List<CadPart> _parts;

        /// <summary>
        /// Linked ac Database
        /// </summary>
        private readonly OdDbDatabase _database;
        public OdDbDatabase Database { get { return _database; } }

        /// <summary>
        /// Constructor with defined database
        /// </summary>
        /// <param name="database">database</param>
        public CadPartArray(OdDbDatabase database)
        {
            _parts = new List<CadPart>();
            _database = database;
        }

		/// <summary>
		/// Constructor for create sel-set by using array of parts
		/// </summary>
        /// <param name="parts">Array of part</param>
        /// <param name="database">database</param>
        public CadPartArray(IEnumerable<CadPart> parts, OdDbDatabase database)
        {
            _parts = new List<CadPart>(parts);
            _database = database;
        }

        public override string ToString()
        {
            return String.Format("<PartArray: {0}>", _parts.Count);
        }

        public int Count
        { 
            get
            {
                return _parts.Count;
            }
        }

        public void Add(CadPart prt)
        {
            // Duplicate parts are ignored, so the list acts as an ordered set. Each check is a
            // linear Contains, which uses CadPart equality.
            if (_parts.Contains(prt))
                return;
            _parts.Add(prt);
        }

        public CadPart At(int idx)
        {
            return _parts[idx];
        }

        public bool Has(CadPart prt)
        {
            return _parts.Contains(prt);
        }

        public void Del(CadPart prt)
        {
            // Deleting a part that is not present does nothing, and Remove takes out only the
            // first equal entry.
            if (!_parts.Contains(prt))
                return;
            _parts.Remove(prt);
        }

        public void Clear()
        {
            _parts.Clear();
        }

        public void GetBox(out CadPoint ptMin, out CadPoint ptMax)
        {
            // The extents of every entity from every part are merged into one box. Entities whose
            // extents fail are left out.
            var parts = PartDwgService.GetPartsEntities(_parts.Select(p => p.InnerObject), _database);
            var eggenerale = new OdGeExtents3d();
            foreach (var itemId in parts)
            {
                var activeEntity = (OdDbEntity)itemId.safeOpenObject();
                OdGeExtents3d localPartent = new OdGeExtents3d();
                var extResult = activeEntity.getGeomExtents(localPartent);
                if(extResult == OdResult.eOk)
                    eggenerale.addExt(localPartent);
                localPartent.Dispose();
                activeEntity.Dispose();
            }

            // If no entity added any extents, the points come from an empty extents object.
            ptMin = new CadPoint(eggenerale.minPoint());
            ptMax = new CadPoint(eggenerale.maxPoint());
        }
    }
}
