/*
 * Binds CadPoint to Lua. Initialize registers the global constructor Point, so it must run before
 * scripts call Point. Instance methods get the point as self and their arguments from index 2.
 * Getters, comparisons and measurements push one value, and setters push none. The setters and
 * moverel change the point in place, while polar, midTo and clone push new CadPoint objects.
 */
using System;
using GalriZa;

namespace WelveDex.Wrappers
{
    public static class CadPointWrapper
    {
        /// <summary>
        /// Each coordinate comes from the matching numeric argument, and non-numbers or missing
        /// arguments keep 0. Point(1, nil, 3) gives (1, 0, 3).
        /// </summary>
        public static int NewPointWrapper()
        {
            CadPoint pt = new CadPoint();
            if (ApiLua.lua_isnumber(1)) pt.X = ApiLua.lua_tonumber(1);
            if (ApiLua.lua_isnumber(2)) pt.Y = ApiLua.lua_tonumber(2);
            if (ApiLua.lua_isnumber(3)) pt.Z = ApiLua.lua_tonumber(3);

            Push(pt);
            return 1;
        }

        public static void Initialize()
        {
           
            ApiLua.lua_defun("Point", NewPointWrapper);
        }
        #region Utility

        /// <summary>
        /// Pushes the point with CadPointWrapper as its wrapper type and returns lua_pushnetobj's
        /// result.
        /// </summary>
        public static int Push ( CadPoint pt )
        {
            return ApiLua.lua_pushnetobj ( pt , typeof ( CadPointWrapper ) );
        }

        #endregion

        #region LuaTypeWrapper

        public static object Wrap(CadPoint p)
        {
            ApiLua.lua_pushnetobj(p, typeof(CadPointWrapper));
            return ApiLua.lua_tonetobj(-1);
        }
        public static int asString_wrap ( CadPoint pt )
        {
            ApiLua.lua_pushstring(pt.ToString());
            return 1;
        }

        public static int getX_wrap ( CadPoint pt )
        {
            ApiLua.lua_pushnumber(pt.X);
            return 1;
        }

        public static int getY_wrap ( CadPoint pt )
        {
            ApiLua.lua_pushnumber(pt.Y);
            return 1;
        }

        public static int getZ_wrap(CadPoint pt)
        {
            ApiLua.lua_pushnumber(pt.Z);
            return 1;
        }

        /// <summary>
        /// Reads the top of the stack (the last argument) rather than a fixed index; a non-number
        /// leaves X unchanged. The same holds for setY and setZ.
        /// </summary>
        public static int setX_wrap ( CadPoint pt )
        {
            if (ApiLua.lua_isnumber(-1)) pt.X = ApiLua.lua_tonumber(-1);
            return 0;
        }

        public static int setY_wrap ( CadPoint pt )
        {
            if (ApiLua.lua_isnumber(-1)) pt.Y = ApiLua.lua_tonumber(-1);
            return 0;
        }

        public static int setZ_wrap ( CadPoint pt )
        {
            if (ApiLua.lua_isnumber(-1)) pt.Z = ApiLua.lua_tonumber(-1);
            return 0;
        }

        /// <summary>
        /// Builds a point at the given distance and angle (radians) from the origin with Z 0; the
        /// receiving point's own coordinates are not used. polar(2, π/2) gives roughly (0, 2, 0).
        /// </summary>
        public static int polar_wrap ( CadPoint pt )
        {
            if (!ApiLua.lua_isnumber(2))
            {
                ApiLua.lua_error("First parameter is wrong.Expected \"number\"");
                return 0;
            }

            if (!ApiLua.lua_isnumber(3))
            {
                ApiLua.lua_error("Second parameter is wrong.Expected \"number\"");
                return 0;
            }

            double distance = ApiLua.lua_tonumber(2);
            double angle = ApiLua.lua_tonumber(3);

            double y = distance * Math.Sin(angle);
            double x = distance * Math.Cos(angle);

            CadPoint newpt = new CadPoint(x, y, 0);
            Push(newpt);
            return 1;
        }

        public static int equalTo_wrap(CadPoint pt)
        {
            if (!ApiLua.lua_isnetobj(2))
            {
                ApiLua.lua_error("First parameter is wrong.Expected \"Point\"");
                return 0;
            }

            var pt2 = (CadPoint)ApiLua.lua_tonetobj(2);
            double tol = 0.000001;
            // Tolerance defaults to 0.000001 and is replaced by an optional numeric third
            // argument, applied per axis by EqualsTo.
            if (ApiLua.lua_isnumber(3)) tol = ApiLua.lua_tonumber(3);

            bool eq = pt.EqualsTo(pt2, tol);
            ApiLua.lua_pushbool(eq);
            return 1;
        }

        /// <summary>
        /// Adds each numeric argument to the matching coordinate of this same point, then pushes
        /// that point back so calls can be chained.
        /// </summary>
        public static int moverel_wrap(CadPoint pt)
        {
            if (ApiLua.lua_isnumber(2)) pt.X += ApiLua.lua_tonumber(2);
            if (ApiLua.lua_isnumber(3)) pt.Y += ApiLua.lua_tonumber(3);
            if (ApiLua.lua_isnumber(4)) pt.Z += ApiLua.lua_tonumber(4);
            Push(pt);
            return 1;
        }

        /// <summary>
        /// Pushes the XY-plane direction from this point to the argument, in radians within [0,
        /// 2π).
        /// </summary>
        public static int angle_wrap(CadPoint pt)
        {
            if (!ApiLua.lua_isnetobj(2))
            {
                ApiLua.lua_error("First parameter is wrong.Expected \"Point\"");
                return 0;
            }

            var pt2 = (CadPoint)ApiLua.lua_tonetobj(2);
            double angle = pt.AngleTo(pt2);
            ApiLua.lua_pushnumber(angle);
            return 1;
        }

        public static int distanceTo_wrap(CadPoint pt)
        {
            if (!ApiLua.lua_isnetobj(2))
            {
                ApiLua.lua_error("First parameter is wrong.Expected \"Point\"");
                return 0;
            }

            var pt2 = (CadPoint)ApiLua.lua_tonetobj(2);
            double dist = pt.DistanceTo(pt2);
            ApiLua.lua_pushnumber(dist);
            return 1;
        }

        public static int midTo_wrap(CadPoint pt)
        {
            if (!ApiLua.lua_isnetobj(2))
            {
                ApiLua.lua_error("First parameter is wrong.Expected \"Point\"");
                return 0;
            }

            var pt2 = (CadPoint)ApiLua.lua_tonetobj(2);
            var mid = pt.MidTo(pt2);
            Push(mid);
            return 1;
        }

        /// <summary>
        /// Pushes an independent copy, so later setters on either point do not affect the other.
        /// </summary>
        public static int clone_wrap(CadPoint pt)
        {
            CadPoint newpt = new CadPoint(pt.X, pt.Y, pt.Z);
            Push(newpt);
            return 1;
        }
        #endregion

    }
}
