/*
 * Exposes CAD entity data to Lua scripts through the GalriZa.ApiLua stack API. Initialize
 * registers a Lua function entget that takes a .NET entity as its first argument and pushes a
 * CadEntityData wrapping it. assoc_wrap then reads the entity's result-buffer chain from the
 * Teigha database. For every entry whose group code matches the requested number it pushes one Lua
 * value, converted by the code's DXF type. Each wrapper method returns the number of values it
 * left on the Lua stack, as Lua C functions do.
 */
using System;

namespace WelveDex.Wrappers
{
    public static class CadEntityDataWrapper
    {
        /// <summary>
        /// Always reports one result, the wrapper pushed by Push; Push's own return value is
        /// ignored.
        /// </summary>
        public static int NewEntityDataWrapper(CadEntity ce)
        {
            var value = new CadEntityData(ce);
            Push(value);
            return 1;
        }

        public static int Push(CadEntityData ce)
        {
            return GalriZa.ApiLua.lua_pushnetobj(ce, typeof(CadEntityDataWrapper));
        }

        public static object Wrap(CadEntityData p)
        {
            // The object is pushed and then read back from the top stack slot (index -1) with
            // lua_tonetobj.
            GalriZa.ApiLua.lua_pushnetobj(p, typeof(CadEntityDataWrapper));
            return GalriZa.ApiLua.lua_tonetobj(-1);
        }


        public static int asString_wrap(CadEntityData ce)
        {
            GalriZa.ApiLua.lua_pushstring(ce.ToString());
            return 1; // 1 return value
        }

        public static void Initialize()
        {
            GalriZa.ApiLua.lua_defun("entget", () =>
            {
                // Argument 1 must be a .NET object, or a Lua error is raised and 0 results are
                // reported; a .NET object that is not a CadEntity makes the cast below throw
                // InvalidCastException.
                if (!GalriZa.ApiLua.lua_isnetobj(1))
                {
                    GalriZa.ApiLua.lua_error("CadEntityDataWrapper.Initialize First parameter is wrong. Expected entity");
                    return 0;
                }
                var ce = (CadEntity) GalriZa.ApiLua.lua_tonetobj(1);
                NewEntityDataWrapper(ce);
                return 1;
            });
        }

        public static int assoc_wrap(CadEntityData ce)
        {
            // Argument 2 holds the group code and is truncated to int, e.g. 10.7 becomes 10.
            if (!GalriZa.ApiLua.lua_isnumber(2))
            {
                GalriZa.ApiLua.lua_error("CadEntityDataWrapper.assoc_wrap First parameter is wrong. Expected number");
                return 0;
            }
            var v = (int)GalriZa.ApiLua.lua_tonumber(2);
            CadEntity ce1 = ce.Entity;
            Teigha.TD.OdDbObjectId eid = ce1.EntityId;
            var i = 0;
            // The whole chain is walked via next(), so a repeated code yields several results: two
            // entries with code 10 push two values and return 2, while no match pushes nothing and
            // returns 0.
            for (Teigha.TD.OdResBuf o = Teigha.TD.TD_Db.oddbEntGet(eid); o != null; o = o.next())
            {
                int res = o.restype();
                if (res != v) continue;
                // The DXF type of the code picks the Lua form: text types become strings, Bool a
                // boolean, integers, doubles and angles numbers, points CadPoint wrappers, and
                // every handle or id kind the handle's string form.
                var type = Teigha.TD.OdDxfCode._getType(res);
                switch (type)
                {
                    case Teigha.TD.OdDxfCode.Type.Name:
                    case Teigha.TD.OdDxfCode.Type.String:
                    case Teigha.TD.OdDxfCode.Type.LayerName:
                        GalriZa.ApiLua.lua_pushstring(o.getString());
                        i++;
                        break;
                        case Teigha.TD.OdDxfCode.Type.Bool:
                        GalriZa.ApiLua.lua_pushbool(o.getBool());
                        i++;
                        break;
                    case Teigha.TD.OdDxfCode.Type.Integer8:
                        GalriZa.ApiLua.lua_pushnumber(o.getInt8());
                        i++;
                        break;
                    case Teigha.TD.OdDxfCode.Type.Integer16:
                        GalriZa.ApiLua.lua_pushnumber(o.getInt16());
                        i++;
                        break;
                    case Teigha.TD.OdDxfCode.Type.Integer32:
                        GalriZa.ApiLua.lua_pushnumber(o.getInt32());
                        i++;
                        break;
                        case Teigha.TD.OdDxfCode.Type.Double:
                        GalriZa.ApiLua.lua_pushnumber(o.getDouble());
                        i++;
                        break;
                        case Teigha.TD.OdDxfCode.Type.Angle:
                        GalriZa.ApiLua.lua_pushnumber(o.getDouble());
                        i++;
                        break;
                        case Teigha.TD.OdDxfCode.Type.Point:
                        Teigha.Core.OdGePoint3d p = o.getPoint3d();
                        var i1 = new CadPoint(p.x, p.y, p.z);
                        CadPointWrapper.Push(i1);
                        i++;
                        break;
                    // Binary chunk contents are not copied; a fixed placeholder string is pushed
                    // instead.
                    case Teigha.TD.OdDxfCode.Type.BinaryChunk:
                        GalriZa.ApiLua.lua_pushstring("<Binary Data>");
                        i++;
                        break;
                        case Teigha.TD.OdDxfCode.Type.Handle:
                        case Teigha.TD.OdDxfCode.Type.ObjectId:
                        case Teigha.TD.OdDxfCode.Type.SoftPointerId:
                        case Teigha.TD.OdDxfCode.Type.HardPointerId:
                        case Teigha.TD.OdDxfCode.Type.SoftOwnershipId:
                        case Teigha.TD.OdDxfCode.Type.HardOwnershipId:
                        GalriZa.ApiLua.lua_pushstring(o.getHandle().ToString());
                        i++;
                        break;
                    // Unhandled types still push nil and count, so the result count always equals
                    // the number of matching entries.
                    default:
                        GalriZa.ApiLua.lua_pushnil();
                        i++;
                        break;
                }
            }
            return i;
        }
    }

    /// <summary>
    /// Carries the entity that assoc_wrap reads; Entity is null when built with the parameterless
    /// constructor.
    /// </summary>
    public class CadEntityData
    {
        public CadEntity Entity { get; private set; }

        public CadEntityData(CadEntity ce)
        {
            Entity = ce;
        }

        public CadEntityData()
        {
            Entity = null;
        }

        /// <summary>
        /// asString_wrap pushes this fixed text, so every instance prints the same whatever its
        /// entity.
        /// </summary>
        public override string ToString()
        {
            return "CAD Entity Data";
        }
    }
}
