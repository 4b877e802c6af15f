/*
 * Exposes CadSelset to Lua scripts as static callbacks that follow the Lua convention: each
 * returns the number of values it pushed onto the Lua stack. When a method is called on a set, the
 * set itself arrives as the ss argument and the first script argument sits at stack index 2. That
 * is why the error messages call index 2 the first parameter. Results come back through ApiLua
 * pushes, and entities and points are wrapped by CadEntityWrapper and CadPointWrapper.
 */
using System;
using System.Linq;
using GalriZa;
using Teigha.Core;
using Teigha.TD;

namespace WelveDex.Wrappers {
    public class CadSelsetWrapper {
        /// <summary>
        /// Builds the set without an id array, so count reports 0 and item returns nil. It returns
        /// 1 because the new set is left on the stack.
        /// </summary>
        public static int NewSelsetWrapper() {
            CadSelset ss = new CadSelset();
            Push(ss);
            return 1;
        }

        public static int Push(CadSelset ss) {
            return ApiLua.lua_pushnetobj(ss, typeof(CadSelsetWrapper));
        }

        /// <summary>
        /// Pushes the set, then reads back the value at index -1, the top of the stack, to hand the
        /// Lua-side object to .NET callers.
        /// </summary>
        public static object Wrap(CadSelset p) {
            ApiLua.lua_pushnetobj(p, typeof(CadSelsetWrapper));
            return ApiLua.lua_tonetobj(-1);
        }

        //------- Metodi

        public static int asString_wrap(CadSelset ss) {
            ApiLua.lua_pushstring(ss.ToString());
            return 1;
        }

        public static int count_wrap(CadSelset ss) {
            ApiLua.lua_pushnumber(ss.Count);
            return 1;
        }

        public static int add_wrap(CadSelset ss) {
            // The check only confirms a .NET object was passed. Any other .NET type reaches the
            // cast below and throws InvalidCastException.
            if (!ApiLua.lua_isnetobj(2)) {
                ApiLua.lua_error("First parameter is wrong. Expected entity.");
                return 0;
            }
            CadEntity entity = (CadEntity)ApiLua.lua_tonetobj(2);
            ss.Add(entity);
            return 0;
        }

        public static int del_wrap(CadSelset ss) {
            if (!ApiLua.lua_isnetobj(2)) {
                ApiLua.lua_error("First parameter is wrong. Expected entity or selset.");
                return 0;
            }
            //--- check se è un entity
            CadEntity entity = ApiLua.lua_tonetobj(2) as CadEntity;
            if (entity != null) {
                ss.Del(entity);
                return 0;
            }
            //--- check se è un CadSelset
            CadSelset sx = ApiLua.lua_tonetobj(2) as CadSelset;
            if (sx != null) {
                ss.Del(sx);
                return 0;
            }
            //---
            return 0;
        }

        /// <summary>
        /// Nothing is released here, and the set stays usable.
        /// </summary>
        public static int free_wrap(CadSelset ss) {
            return 0;
        }


        public static int has_wrap(CadSelset ss) {
            if (!ApiLua.lua_isnetobj(2)) {
                ApiLua.lua_error("First parameter is wrong. Expected entity.");
                return 0;
            }
            CadEntity entity = (CadEntity)ApiLua.lua_tonetobj(2);
            ApiLua.lua_pushbool(ss.Has(entity));
            return 1;
        }

        /// <summary>
        /// Indexes are zero-based as passed to Item. A fractional number is truncated by the cast,
        /// so 1.7 reads item 1. item(count) or a negative index pushes nil.
        /// </summary>
        public static int item_wrap(CadSelset ss) {
            if (!ApiLua.lua_isnumber(2)) {
                ApiLua.lua_error("First parameter is wrong. Expected index (integer).");
                return 0;
            }
            int idx = (int)ApiLua.lua_tonumber(2);
            CadEntity entity = ss.Item(idx);
            if (entity != null)
                CadEntityWrapper.Push(entity);
            else
                ApiLua.lua_pushnil();
            return 1;
        }

        /// <summary>
        /// Pushes two points, the minimum corner first and then the maximum corner.
        /// </summary>
        public static int getBox_wrap(CadSelset ss) {
            CadPoint ptMin, ptMax;
            ss.GetBox(out ptMin, out ptMax);
            CadPointWrapper.Push(ptMin);
            CadPointWrapper.Push(ptMax);
            return 2;
        }

        /// <summary>
        /// Pushes width, depth and height in that order. For the box (-1,0,0)-(2,5,2) they are 3, 5
        /// and 2.
        /// </summary>
        public static int extent_wrap(CadSelset ss) {
            CadPoint ptMin, ptMax;
            ss.GetBox(out ptMin, out ptMax);
            double sx = Math.Abs(ptMax.X - ptMin.X);
            double sy = Math.Abs(ptMax.Y - ptMin.Y);
            double sz = Math.Abs(ptMax.Z - ptMin.Z);
            ApiLua.lua_pushnumber(sx);
            ApiLua.lua_pushnumber(sy);
            ApiLua.lua_pushnumber(sz);
            return 3;
        }

        /// <summary>
        /// n records the stack height before the loop. Each pass pushes an entity wrapper and calls
        /// the function with it. settop(n) then drops the wrapper and anything the call left
        /// behind, so the stack does not grow with the set size.
        /// </summary>
        public static int apply_wrap(CadSelset ss) {
            if (!ApiLua.lua_isfunction(2)) {
                ApiLua.lua_error("First parameter is wrong. Expected function.");
                return 0;
            }
            //--- iteratore sull'elenco degli oggetti
            LuaFunction func = (LuaFunction)ApiLua.lua_tonetobj(2);
            if (func != null) {
                int n = ApiLua.lua_gettop();

                for (int i = 0; i < ss.Count; i++) {
                    CadEntity entity = ss.Item(i);
                    CadEntityWrapper.Push(entity);
                    object arg = ApiLua.lua_tonetobj(-1);
                    func.Call(arg);
                    ApiLua.lua_settop(n);
                }
            }
            return 0;
        }

    } //End CadSelsetWrapper()
}
