/*
 * Exposes part-tree operations to Lua scripts. Each *_wrap method receives the wrapped CadPart as
 * self, reads further arguments from stack index 2 onward, acts on the inner TopNet.Part, and
 * returns how many values it pushed. Mutating methods do not touch the UI directly. Instead they
 * report through SystemHelper.MainForm().PartStatusChanged with an ActionPartEventArgs tagged
 * PartEventSource.Lua, often carrying prior values in ActionData. Any part handed back to Lua is a
 * fresh CadPart bound to the same CadService and pushed via Push.
 */
using System;
using Teigha.TD;
using Teigha.Core;


using TopNet;

using GalriZa;
using DwgParts;
using WelveDex.Helpers;
using WelveDex.Services;
using WelveDex.Parts;

namespace WelveDex.Wrappers
{
    public static class CadPartWrapper
    {
        #region Utility

        /// <summary>
        /// Pushes the part as a .NET object with CadPartWrapper given as its wrapper type, and
        /// returns lua_pushnetobj's result.
        /// </summary>
        public static int Push ( CadPart p )
        {
            return ApiLua.lua_pushnetobj ( p , typeof ( CadPartWrapper ) );
        }

        #endregion

        /// <summary>
        /// Pushes the part, then reads the top slot back to return the Lua-side object; the pushed
        /// value stays on the stack.
        /// </summary>
        public static object Wrap ( CadPart p )
        {
            ApiLua.lua_pushnetobj ( p , typeof ( CadPartWrapper ) );
            return ApiLua.lua_tonetobj ( -1 );
        }


        /// <summary>
        /// Walks the whole subtree but keeps only nodes whose Parent is this part, giving direct
        /// children in traversal order. For example, A with children B and C, where B has child D,
        /// yields [B, C]. Pushes nothing when there is no inner part.
        /// </summary>
        public static int getChildren_wrap ( CadPart p )
        {
            var part = p.InnerObject;
            if ( part == null ) return 0;

            var cs = p.CadService;
            CadPartArray childPrts = new CadPartArray ( cs.Database );

            foreach ( var child in part.DepthFirstTopDownTraversal () )
            {
                if ( part == child.Parent )
                    childPrts.Add ( new CadPart ( child , cs ) );
            }

            CadPartArrayWrapper.Push ( childPrts );
            return 1;
        }

        public static int asString_wrap ( CadPart p )
        {
            ApiLua.lua_pushstring ( p.ToString () );
            return 1;
        }

        /// <summary>
        /// The argument must be a .NET object that casts to CadPart; any other .NET type makes the
        /// cast throw. The comparison is on the inner parts.
        /// </summary>
        public static int equals_wrap ( CadPart p )
        {
            if ( !ApiLua.lua_isnetobj ( 2 ) )
            {
                ApiLua.lua_error ( "First parameter is wrong.Expected \"part\"" );
                return 0;
            }

            var p2 = (CadPart)ApiLua.lua_tonetobj ( 2 );
            if ( p2 == null )
            {
                ApiLua.lua_error ( "First parameter is wrong.Expected \"part\"" );
                return 0;
            }

            var part1 = p.InnerObject;
            var part2 = p2.InnerObject;
            bool eq = part1.Equals ( part2 );
            ApiLua.lua_pushbool ( eq );
            return 1;
        }

        /// <summary>
        /// Pushes nil rather than nothing when the part is missing or the name is not a string, so
        /// the caller always gets one value.
        /// </summary>
        public static int new_wrap ( CadPart p )
        {
            var part = p.InnerObject;
            if ( part == null )
            {
                ApiLua.lua_pushnil ();
                return 1;
            }

            if ( !ApiLua.lua_isstring ( 2 ) )
            {
                ApiLua.lua_error ( "First parameter is wrong.Expected \"string\"" );
                ApiLua.lua_pushnil ();
                return 1;
            }

            string name = ApiLua.lua_tostring ( 2 );
            // The new part is announced as Create before its wrapper is pushed back to the script.
            var newPart = part.NewPart ( name );

            var sys = SystemHelper.MainForm ();
            sys.PartStatusChanged ( new ActionPartEventArgs ( newPart , PartAction.Create , PartEventSource.Lua ) );

            var prt = new CadPart ( newPart , p.CadService );
            Push ( prt );
            return 1;
        }

        public static int setName_wrap ( CadPart p )
        {
            var part = p.InnerObject;
            if ( part == null ) return 0;

            if ( !ApiLua.lua_isstring ( 2 ) )
            {
                ApiLua.lua_error ( "First parameter is wrong.Expected \"string\"" );
                return 0;
            }

            string name = ApiLua.lua_tostring ( 2 );
            // The old name is captured before SetName so that the Rename event can carry it under
            // "OldName".
            string oldValue = part.Name;
            part.SetName ( name );

            //update the tree information
            var e = new ActionPartEventArgs ( part , PartAction.Rename , PartEventSource.Lua );
            e.ActionData["OldName"] = oldValue;
            var sys = SystemHelper.MainForm ();
            sys.PartStatusChanged ( e );
            return 0;
        }

        public static int setParent_wrap ( CadPart p )
        {
            var part1 = p.InnerObject;
            if ( part1 == null ) return 0;

            // The argument is cast to CadPart without an lua_isnetobj check; a null result raises
            // the Lua error.
            var p2 = (CadPart)ApiLua.lua_tonetobj ( 2 );
            if ( p2 == null )
            {
                ApiLua.lua_error ( "First parameter is wrong.Expected \"part\"" );
                return 0;
            }

            var oldPart = part1.Parent;
            var part2 = p2.InnerObject;
            var activePart = p.CadService.Parts.ActivePart;
            // Evaluated before the parent changes, so the flag reflects the part's position
            // relative to the active part before the move. A part outside the active subtree sets
            // SkipSpotLightUpdate to true.
            bool skipSlUpdate = !part1.IsChildOf ( activePart );
            part1.Parent = part2;
            var e = new ActionPartEventArgs ( part1 , PartAction.SetParent , PartEventSource.Lua );
            e.ActionData["OldValue"] = oldPart;
            e.ActionData["SkipSpotLightUpdate"] = skipSlUpdate;
            var sys = SystemHelper.MainForm ();
            sys.PartStatusChanged ( e );

            return 0;
        }

        public static int setAttr_wrap ( CadPart p )
        {
            var part = p.InnerObject;
            if ( part == null ) return 0;

            if ( !ApiLua.lua_isstring ( 2 ) )
            {
                ApiLua.lua_error ( "First parameter is wrong.Expected \"string\"" );
                return 0;
            }

            string key = ApiLua.lua_tostring ( 2 );
            bool valueChanged = false;
            // Read before any SetAttr so that the event can report the previous value.
            string oldValue = part.GetAttr ( key );

            // Numbers are tested first and formatted with the current culture's default double
            // format, so 3.0 is stored as "3". Strings are stored as given and .NET objects as
            // their ToString text. Any other type (nil, boolean, function) leaves the attribute
            // unchanged and sends no event.
            if ( ApiLua.lua_isnumber ( 3 ) )
            {
                double value = ApiLua.lua_tonumber ( 3 );
                string str = string.Format ( "{0}" , value );
                part.SetAttr ( key , str );
                valueChanged = true;
            }
            else if ( ApiLua.lua_isstring ( 3 ) )
            {
                string value = ApiLua.lua_tostring ( 3 );
                part.SetAttr ( key , value );
                valueChanged = true;
            }
            else if ( ApiLua.lua_isnetobj ( 3 ) )
            {
                object value = ApiLua.lua_tonetobj ( 3 );
                string str = string.Format ( "{0}" , value );
                part.SetAttr ( key , str );
                valueChanged = true;
            }

            if ( valueChanged )
            {
                var e = new ActionPartEventArgs ( part , PartAction.AttributeChange , PartEventSource.Lua );
                e.ActionData["OldValue"] = oldValue;
                e.ActionData["AttrName"] = key;
                var sys = SystemHelper.MainForm ();
                sys.PartStatusChanged ( e );
            }

            return 0;
        }


        /// <summary>
        /// The key is checked before the part. A missing part pushes nil, and otherwise GetAttr's
        /// result is pushed as a string.
        /// </summary>
        public static int getAttr_wrap ( CadPart p )
        {
            if ( !ApiLua.lua_isstring ( 2 ) )
            {
                ApiLua.lua_error ( "First parameter is wrong.Expected \"string\"" );
                return 0;
            }

            var key = ApiLua.lua_tostring ( 2 );
            var part = p.InnerObject;
            if ( part != null )
            {
                var value = part.GetAttr ( key );
                ApiLua.lua_pushstring ( value );
            }
            else ApiLua.lua_pushnil ();

            return 1;
        }

        public static int getAllAttr_wrap ( CadPart p )
        {
            var part = p.InnerObject;
            if ( part != null )
            {
                // Builds a Lua table keyed by attribute name; if two attributes share a name, the
                // later one overwrites the earlier.
                LuaTable dict = new LuaTable ();
                var attrs = part.GetAllAttr ();
                foreach ( var attr in attrs )
                {
                    dict[attr.Name] = attr.Value;
                }
                dict.Push ();
            }
            else ApiLua.lua_pushnil ();

            return 1;
        }

        public static int getName_wrap ( CadPart p )
        {
            var part = p.InnerObject;
            if ( part != null )
            {
                string name = part.GetName ();
                ApiLua.lua_pushstring ( name );
            }
            else ApiLua.lua_pushnil ();

            return 1;
        }

        /// <summary>
        /// A top part returns itself instead of nil. A non-top part with no Parent returns nil.
        /// </summary>
        public static int getParent_wrap ( CadPart p )
        {
            var part1 = p.InnerObject;
            if ( part1 != null )
            {
                if ( part1.IsTop () )
                    Push ( p );
                else if ( part1.Parent != null )
                {
                    var parent = new CadPart ( part1.Parent , p.CadService );
                    Push ( parent );
                }
                else ApiLua.lua_pushnil ();
            }
            else ApiLua.lua_pushnil ();

            return 1;
        }

        /// <summary>
        /// Uses Lua truthiness: number 1 for a top part and nil for everything else, including a
        /// missing inner part.
        /// </summary>
        public static int isTop_wrap ( CadPart p )
        {
            var part = p.InnerObject;
            if ( part != null )
            {
                if ( part.IsTop () )
                    ApiLua.lua_pushnumber ( 1 );
                else ApiLua.lua_pushnil ();
            }
            else ApiLua.lua_pushnil ();

            return 1;
        }

        /// <summary>
        /// Reads the ".lck" attribute as an integer and pushes true when it is not 0. int.Parse throws
        /// if the attribute is missing or not numeric.
        /// </summary>
        public static int isLocked_wrap ( CadPart p )
        {
            // When the inner part is null, nothing is pushed and 0 is returned.
            var part = p.InnerObject;
            if ( part != null )
            {
                string attrStr = part.GetAttr ( ".lck" );
                int locked = int.Parse ( attrStr );
                ApiLua.lua_pushbool ( locked != 0 );
                return 1;
            }
            else return 0;
        }

        /// <summary>
        /// Tests the length of Children directly, so it reflects direct children only.
        /// </summary>
        public static int hasChildren_wrap ( CadPart p )
        {
            var part = p.InnerObject;
            ApiLua.lua_pushbool(part.Children.Length != 0);
            return 1;
        }

        public static int isChildOf_wrap ( CadPart p )
        {
            var part1 = p.InnerObject;
            if ( part1 == null ) return 0;

            // The argument is cast to CadPart; a null result raises the Lua error and returns
            // nothing.
            var p2 = (CadPart)ApiLua.lua_tonetobj ( 2 );
            if ( p2 == null )
            {
                ApiLua.lua_error ( "First parameter is wrong.Expected \"part\"" );
                return 0;
            }

            var part2 = p2.InnerObject;
            ApiLua.lua_pushbool ( part1.IsChildOf ( part2 ) );
            return 1;
        }




        /// <summary>
        /// Never assigns ActivePart itself. It records the currently active part as "ActivePart" in
        /// an Activate event, then asks the main form to make the event's TargetPart visible in the
        /// tree.
        /// </summary>
        public static int activate_wrap ( CadPart p )
        {
            var activePart = p.CadService.Parts.ActivePart;

            var e = new ActionPartEventArgs ( p.InnerObject , PartAction.Activate , PartEventSource.Lua );
            e.ActionData["ActivePart"] = activePart;
            var sys = SystemHelper.MainForm ();
            sys.PartStatusChanged ( e );
            sys.EnsurePartVisibleInTree ( e.TargetPart );
            return 0;
        }

        public static int show_wrap ( CadPart p )
        {
            bool showChildren = false;
            // Only an integer argument equal to 1 turns on WithChildren. A value of 0 or 2, a
            // non-number, or no argument shows just this part.
            if ( ApiLua.lua_isnumber ( 2 ) )
            {
                int showCh = ApiLua.lua_tointeger ( 2 );
                showChildren = showCh == 1;
            }


            var e = new ActionPartEventArgs ( p.InnerObject , PartAction.Show , PartEventSource.Lua );
            e.ActionData["WithChildren"] = showChildren;
            var sys = SystemHelper.MainForm ();
            sys.PartStatusChanged ( e );
            return 0;
        }

        public static int hide_wrap ( CadPart p )
        {
            // Same rule as show: only the integer 1 hides the children as well.
            bool hideChildren = false;
            if ( ApiLua.lua_isnumber ( 2 ) )
            {
                int hhd = ApiLua.lua_tointeger ( 2 );
                hideChildren = hhd == 1;
            }

            var e = new ActionPartEventArgs ( p.InnerObject , PartAction.Hide , PartEventSource.Lua );
            e.ActionData["WithChildren"] = hideChildren;

            var sys = SystemHelper.MainForm ();
            sys.PartStatusChanged ( e );
            return 0;
        }

        public static int foreach_wrap ( CadPart p )
        {
            if ( !ApiLua.lua_isfunction ( 2 ) )
            {
                ApiLua.lua_error ( "First parameter is wrong.Expected \"function\"" );
                return 0;
            }

            // A .NET object that is not a LuaFunction makes the cast throw.
            var func = (LuaFunction)ApiLua.lua_tonetobj ( 2 );
            if ( func != null )
            {
                // The stack height is saved once and restored after each callback, so the pushed
                // wrapper and anything the callback leaves behind do not pile up over a long
                // traversal.
                var top = ApiLua.lua_gettop ();
                foreach ( var child in p.InnerObject.DepthFirstTopDownTraversal () )
                {
                    CadPart childPart = new CadPart ( child , p.CadService );
                    Push ( childPart );
                    // The wrapper is read back from the top slot so that the callback receives the
                    // Lua-side object, not the raw CadPart.
                    var lo = ApiLua.lua_tonetobj ( -1 );
                    func.Call ( new object[] { lo } );
                    ApiLua.lua_settop ( top );
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns the first node in depth-first top-down order whose name matches
        /// case-insensitively under the invariant culture, so "wall" finds "WALL". Pushes nil when
        /// there is no match or no inner part.
        /// </summary>
        public static int find_wrap ( CadPart p )
        {
            if ( !ApiLua.lua_isstring ( 2 ) )
            {
                ApiLua.lua_error ( "First parameter is wrong.Expected \"string\"" );
                return 0;
            }

            TopNet.Part prt = null;
            string name = ApiLua.lua_tostring ( 2 );

            var root = p.InnerObject;
            if ( root != null )
            {
                foreach ( var child in p.InnerObject.DepthFirstTopDownTraversal () )
                {

                    if ( child.Name.Equals ( name , StringComparison.InvariantCultureIgnoreCase ) )
                    {
                        prt = child;
                        break;
                    }
                }
            }

            if ( prt != null )
                Push ( new CadPart ( prt , p.CadService ) );
            else ApiLua.lua_pushnil ();

            return 1;
        }

        /// <summary>
        /// Same search as find but compares GetLayer() against the argument; only the first
        /// matching node is returned.
        /// </summary>
        public static int findLayer_wrap ( CadPart p )
        {
            if ( !ApiLua.lua_isstring ( 2 ) )
            {
                ApiLua.lua_error ( "First parameter is wrong.Expected \"string\"" );
                return 0;
            }

            TopNet.Part prt = null;
            string layer = ApiLua.lua_tostring ( 2 );

            var root = p.InnerObject;
            if ( root != null )
            {
                foreach ( var child in p.InnerObject.DepthFirstTopDownTraversal () )
                {

                    if ( child.GetLayer ().Equals ( layer , StringComparison.InvariantCultureIgnoreCase ) )
                    {
                        prt = child;
                        break;
                    }
                }
            }

            if ( prt != null )
                Push ( new CadPart ( prt , p.CadService ) );
            else ApiLua.lua_pushnil ();

            return 1;
        }

        public static int isEmpty_wrap ( CadPart p )
        {
            var root = p.InnerObject;
            if ( root == null ) return 0;


            bool withChildren = false;
            // Any non-null value that lua_tonetobj yields at index 2 switches on the child
            // entities; the value itself is ignored.
            var arg1 = ApiLua.lua_tonetobj ( 2 );
            if ( arg1 != null )
            {
                withChildren = true;
            }

            bool isEmpty = false;
            // The id array is disposed by the using block once the count has been read. Fewer than
            // one id means the part is empty.
            using ( OdDbObjectIdArray ids = PartDwgService.GetEntities ( root , withChildren , p.CadService.Database ) )
            {
                if ( ids.Count < 1 )
                {
                    isEmpty = true;
                }

            }

            ApiLua.lua_pushbool ( isEmpty );
            return 1;
        }

        /// <summary>
        /// Shared by erase and eraseNoChldren. A top part is never erased. With withChildren, every
        /// descendant gets a Delete event. Without it, direct children are moved to the erased
        /// part's parent, and grandchildren travel with them under their own parents.
        /// </summary>
        private static int InternalErase ( CadPart p , bool withChildren )
        {
            var root = p.InnerObject;
            if ( root == null ) return 0;
            if ( root.IsTop () ) return 0;

            var oldPart = root.Parent;
            var tempPart = p.CadService.Parts.ActivePart;


            // Switches activation to the parent first when the active part is the one being
            // erased, or lies under it and will be deleted too. For example, erasing B (parent A)
            // while D under B is active: with children, A is activated first; without children, D
            // survives and nothing switches.
            if ( tempPart == root || ( tempPart.IsChildOf ( root ) && withChildren ) )
            {
                var e0 = new ActionPartEventArgs ( oldPart , PartAction.Activate , PartEventSource.Lua );
                e0.ActionData["ActivePart"] = tempPart;
                //这么做的原因是需要重定位画刷的位置到指定图层，否则后续删除的时候会activate到被删除的。
                e0.ActionData["SkipSpotLightUpdate"] = true;
                var sys0 = SystemHelper.MainForm ();
                sys0.PartStatusChanged ( e0 );

            }

            foreach ( var child in root.DepthFirstTopDownTraversal () )
            {
                if ( withChildren && child != root )
                {
                    var e = new ActionPartEventArgs ( child , PartAction.Delete , PartEventSource.Lua );
                    var sys = SystemHelper.MainForm ();
                    sys.PartStatusChanged ( e );
                }
                else
                {
                    // Only direct children are re-homed: the parent link is set to root's parent
                    // before root drops the child.
                    if ( child.Parent == root )
                    {
                        child.Parent = root.Parent;
                        root.RemoveChild ( child );

                    }
                }
            }

            // The Delete event for the root fires while it is still attached to its parent; it is
            // detached from oldPart only afterwards.
            var e2 = new ActionPartEventArgs ( root , PartAction.Delete , PartEventSource.Lua );
            e2.ActionData["SkipSpotLightUpdate"] = false;
            e2.ActionData["ActivePart"] = oldPart;
            e2.ActionData["withChildren"] = withChildren;
            var sys2 = SystemHelper.MainForm ();
            sys2.PartStatusChanged ( e2 );

            oldPart.RemoveChild ( root );

            return 0;
        }

        public static int erase_wrap ( CadPart p )
        {
            return InternalErase ( p , true );
        }

        public static int eraseNoChldren_wrap ( CadPart p )
        {
            return InternalErase ( p , false );
        }

        /// <summary>
        /// Accepts a CadSelset, whose own id array is used directly, or a CadEntity, wrapped in a
        /// one-element array that is disposed afterwards. Any other argument, or none, returns
        /// without change or event.
        /// </summary>
        public static int aggr_wrap ( CadPart p )
        {
            var part = p.InnerObject;
            if ( part == null ) return 0;
            var arg1 = ApiLua.lua_tonetobj ( 2 );
            if ( arg1 != null )
            {
                var cs = p.CadService;
                OdDbObjectIdArray ids;

                if ( arg1 is CadSelset )
                {
                    CadSelset selset = arg1 as CadSelset;
                    ids = selset.InnerObject;
                }
                else if ( arg1 is CadEntity )
                {
                    CadEntity ent = arg1 as CadEntity;
                    ids = new OdDbObjectIdArray ();
                    ids.Add ( ent.EntityId );
                }
                else return 0;

                // The ids are taken out of the service's layer-entity map before Aggregate and put
                // back after it, bracketing the move into the part.
                cs.RemoveFromLayEntsMap ( ids );
                PartDwgService.Aggregate ( part , ids , cs.Database );
                cs.AddToLayEntsMap ( ids );
                if ( arg1 is CadEntity )
                    ids.Dispose ();


                var e2 = new ActionPartEventArgs ( part , PartAction.Join , PartEventSource.Lua );
                var sys = SystemHelper.MainForm ();
                sys.PartStatusChanged ( e2 );

            }
            return 0;
        }

        public static int getEntities_wrap ( CadPart p )
        {
            bool withChildren = false;
            // The optional argument is read before the null check. Any non-null .NET value means
            // descendant entities are included.
            var arg1 = ApiLua.lua_tonetobj ( 2 );
            if ( arg1 != null )
            {
                withChildren = true;
            }

            var part = p.InnerObject;
            if ( part == null ) return 0;

            var cs = p.CadService;

            // The array is not disposed here; it is handed to the new CadSelset that is pushed to
            // the script.
            var ids = PartDwgService.GetEntities ( part , withChildren , cs.Database );
            CadSelset selset = new CadSelset ( ids );

            CadSelsetWrapper.Push ( selset );
            return 1;
        }

        public static int explode_wrap ( CadPart p )
        {
            var root = p.InnerObject;
            if ( root == null ) return 0;
            if ( root.IsTop () ) return 0;

            var activePart = p.CadService.Parts.ActivePart;

            // As in InternalErase, an active part being exploded first gives activation to its
            // parent.
            if ( activePart == root )
            {
                var e0 = new ActionPartEventArgs ( root.Parent , PartAction.Activate , PartEventSource.Lua );
                e0.ActionData["ActivePart"] = activePart;
                //这么做的原因是需要重定位画刷的位置到指定图层，否则后续删除的时候会activate到被删除的。
                e0.ActionData["SkipSpotLightUpdate"] = true;
                var sys0 = SystemHelper.MainForm ();
                sys0.PartStatusChanged ( e0 );

            }

            root.Explode ();
            var ed0 = new ActionPartEventArgs ( root , PartAction.Explode , PartEventSource.Lua );
            // Skip is false when the active part was the exploded part or its parent. ActivePart
            // is re-read here, so it reflects any change made while handling the earlier Activate
            // event.
            ed0.ActionData["SkipSpotLightUpdate"] = activePart != root && activePart != root.Parent;
            ed0.ActionData["ActivePart"] = p.CadService.Parts.ActivePart;
            var sys = SystemHelper.MainForm ();
            sys.PartStatusChanged ( ed0 );

            return 0;
        }


        /// <summary>
        /// Walks the parent's subtree, keeping its direct children in traversal order, and pushes
        /// the one just before this part. With children [B, C, D], C yields B. B yields no value,
        /// and a part not found yields none.
        /// </summary>
        public static int prtGetBrotherPrev_wrap ( CadPart p )
        {
            var root = p.InnerObject;
            if ( root == null ) return 0;
            if ( root.IsTop () ) return 0;

            var parent = root.Parent;

            bool isFirstChild = true;
            TopNet.Part prevPart = null;
            foreach ( var child in parent.DepthFirstTopDownTraversal () )
            {
                if ( child.Parent != parent )
                {
                    continue;
                }

                if ( child == root )
                {
                    if ( isFirstChild ) return 0;
                    else if ( prevPart != null )
                    {
                        Push ( new CadPart ( prevPart , p.CadService ) );
                        return 1;
                    }
                    else break;
                }
                //记录前一个child
                prevPart = child;
                isFirstChild = false;
            }
            return 0;
        }



    }
}
