/*
 * Exposes DWG entity references to Lua scripts. CadEntity holds only an object id and opens the
 * database object for each query, disposing it afterwards. CadEntityWrapper's methods receive the
 * wrapped entity, read any further arguments from Lua stack index 2 onward, push their results and
 * return how many values they pushed. entnext_wrap walks an entity's owning block record,
 * getBox_wrap reports extents, and setBlockAttributes_wrap forwards key-value pairs to
 * QualenixBlock.SetAttributes.
 */
namespace WelveDex.Wrappers
{
    using GalriZa;
    using Teigha.Core;
    using Teigha.TD;
    using QualenixLib.Extensions;
    using QualenixLib.Utils;

    /// <summary>
    /// Wrapper functions for 'class CadEntity'
    /// </summary>
    public static class CadEntityWrapper
    {
        /// <summary>
        /// New ac entity
        /// </summary>
        public static int NewEntityWrapper()
        {
            // The parameterless constructor gives a null id, so the new entity refers to nothing
            // until it is replaced.
            var ac = new CadEntity();
            Push(ac);
            return 1;
        }

        /// <summary>
        /// Push ac entity in lua stack
        /// </summary>
        public static int Push(CadEntity ent)
        {
            return ApiLua.lua_pushnetobj(ent, typeof(CadEntityWrapper));
        }

        /// <summary>
        /// Wrap c# object p
        /// </summary>
        /// <param name="p">ac entity</param>
        public static object Wrap(CadEntity p)
        {
            ApiLua.lua_pushnetobj(p, typeof(CadEntityWrapper));
            // The pushed value stays on the stack; the caller gets back whatever lua_tonetobj
            // reads from the top.
            return ApiLua.lua_tonetobj(-1);
        }

        public static int asString_wrap(CadEntity ent)
        {
            ApiLua.lua_pushstring(ent.ToString());
            return 1;
        }

        public static int entget_wrap(CadEntity ent)
        {
            // Pushing the entity data is left to CadEntityDataWrapper; the single result counted
            // here is that value.
            CadEntityDataWrapper.NewEntityDataWrapper(ent);
            return 1;
        }

        public static int entnext_wrap(CadEntity ent)
        {
            if (ent == null)
            {
                ApiLua.lua_pushnil();
                return 1;
            }
            OdDbObjectId nextId = null;
            var id = ent.EntityId;
            // The entity is opened only to reach its owner, the block table record whose iterator
            // gives the drawing order.
            using (var e = id.OpenAs<OdDbEntity>(OpenMode.kForRead))
            using (var blk = e.ownerId().OpenAs<OdDbBlockTableRecord>(OpenMode.kForRead))
            {
                var iterator = blk.newIterator();
                // If this id is not found in the owner, nextId stays null and nil is returned.
                if (iterator.seek(ent.EntityId))
                {
                    iterator.step();
                    nextId = iterator.objectId();
                }
            }

            // After stepping past the last entity the iterator can give a null id, which means
            // there is no next entity.
            if (nextId == null || nextId.isNull())
            { 
                ApiLua.lua_pushnil();
                return 1;
            }
            else
            {
                var newent = new CadEntity(nextId);
                Push(newent);
                return 1;
            }
        }

        public static int equalTo_wrap(CadEntity ent)
        {
            //parameter is wrong
            if (!ApiLua.lua_isnetobj(2))
            {
                ApiLua.lua_error("First parameter is wrong! Expected Entity!");
                return 0;
            }

            //parameter has correct type
            var parameter = (CadEntity)ApiLua.lua_tonetobj(2);
            // Equality compares object ids, so two separate CadEntity instances for the same
            // object count as equal.
            var res = ent.EntityId.IsEqual(parameter.EntityId);
            ApiLua.lua_pushbool(res);
            return 1;
        }


        public static int getBox_wrap(CadEntity ent)
        {
            CadPoint ptMin, ptMax;
            // When the extents cannot be computed, two nils are pushed so that Lua still receives
            // exactly two values.
            if (ent.GetBox(out ptMin, out ptMax))
            {
                CadPointWrapper.Push(ptMin);
                CadPointWrapper.Push(ptMax);
            }
            else
            {
                ApiLua.lua_pushnil();
                ApiLua.lua_pushnil();
            }
            return 2;
        }

        public static int setBlockAttributes_wrap(CadEntity ent)
        {
            LuaTable attributes = null;

            if (ApiLua.lua_istable(2))
            {
                attributes = (LuaTable)ApiLua.lua_tonetobj(2);
            }
            else
            {
                attributes = new LuaTable();

                // parse the arguments
                // expects a set of KEY-VALUE pairs

                int top = ApiLua.lua_gettop();
                // Stack index 1 holds the entity and the pairs follow it, so a valid call has an
                // odd total: entity, "A", "1", "B", "2" gives top 5.
                if(top % 2 == 0)
                {
                    ApiLua.lua_error("setBlockAttributes API: incorrect number of parameters!");
                    ApiLua.lua_pushnumber(0.0);
                    return 1;
                }
                // The loop stops at the first pair that is not two strings, and any later
                // arguments are ignored.
                for (int i = 2; ApiLua.lua_isstring(i) && ApiLua.lua_isstring(i+1); i += 2)
                {
                    string key = ApiLua.lua_tostring(i);
                    string val = ApiLua.lua_tostring(i+1);
                    attributes[key] = val;
                }
                
            }
            // set attrs
            int modified = ent.SetAttributes(attributes);
            // The number pushed is the count that QualenixBlock.SetAttributes returns.
            ApiLua.lua_pushnumber(modified);
            return 1;
        }
    }

    /// <summary>
    /// Semplice struttura per memorizzare un riferiemento ad dll oggetto DWG
    /// </summary>
    public class CadEntity
    {
        public OdDbObjectId EntityId { get; private set; }
        
        public CadEntity(OdDbObjectId id)
        {
            this.EntityId = id;
        }

        public CadEntity()
        {
            this.EntityId = OdDbObjectId.kNull;
        }

        public override string ToString()
        {
            string classSafe = "-";
            // For a null or invalid id no object is opened and the result is "<Entity: ->".
            if (!this.EntityId.isNull() && EntityId.isValid())
            {
                var odDbObject = this.EntityId.safeOpenObject(OpenMode.kForRead);
                var rxClass = odDbObject.isA();
                classSafe = rxClass.dxfName();
                odDbObject.Dispose();
            }
            return string.Format("<Entity: {0}>", classSafe);
        }

        /// <summary>
        /// Set lua table attributes as ac attributes
        /// </summary>
        /// <param name="attributes">table key-value</param>
        public int SetAttributes(LuaTable attributes)
        {
            var dict = new System.Collections.Generic.Dictionary<string, string>();
            
            // Each key and value is cast to string, so a table with a non-string key or value
            // throws InvalidCastException.
            foreach (var key in attributes.Keys)
                dict[(string)key] = (string)attributes[key];

            return QualenixBlock.SetAttributes(this.EntityId, dict);
        }

        public bool GetBox(out CadPoint ptMin, out CadPoint ptMax)
        {
            bool res = false;
            OdGePoint3d min = new OdGePoint3d();
            OdGePoint3d max = new OdGePoint3d();
            OdDbEntity pDbEntity = (OdDbEntity)this.EntityId.safeOpenObject();
            OdResult odResult = OdResult.eOk;
            OdGeExtents3d pOdGeExtents = new OdGeExtents3d();
            // Block references use geomExtentsBestFit, and every other entity uses its plain
            // geometric extents.
            if (pDbEntity.isKindOf(OdDbBlockReference.desc()))
            {
                OdDbBlockReference odDbBlockReference = (OdDbBlockReference)pDbEntity;
                odResult = odDbBlockReference.geomExtentsBestFit(pOdGeExtents);
            }
            else
            {
                odResult = pDbEntity.getGeomExtents(pOdGeExtents);
            }
            if (odResult == OdResult.eOk)
            {
                min = pOdGeExtents.minPoint();
                max = pOdGeExtents.maxPoint();
                res = true;
            }
            // The out points are always assigned, and on failure they are built from
            // default-constructed points, so callers must check the returned bool.
            ptMin = new CadPoint(min);
            ptMax = new CadPoint(max);
            pOdGeExtents.Dispose();
            pDbEntity.Dispose();
            return res;
        }
    }
}
