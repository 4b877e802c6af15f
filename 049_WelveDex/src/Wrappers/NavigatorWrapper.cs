/*
 * Binds the parts tree control to Lua through a Navigator object. Each static callback takes the
 * navigator as self, reads any script argument from stack index 2, forwards the call to the tree
 * and returns how many values it pushed. Results are either a bool or a CadPartArray of CadPart
 * wrappers tied to the main form's CAD service.
 */
using System.Windows.Forms;
using WelveDex.UserControls;
using GalriZa;
using Teigha.Core;
using Teigha.TD;

namespace WelveDex.Wrappers {
    public static class NavigatorWrapper {

        /// <summary>
        /// Leaves the new navigator on the Lua stack and reports one result.
        /// </summary>
        public static int NewNavigatorWrapper(global::WelveDex.UserControls.PartsTreeControl partsTree) {
            Navigator nav = new Navigator(partsTree);
            Push(nav);
            return 1;
        }

        public static int Push(Navigator nav) {
            return ApiLua.lua_pushnetobj(nav, typeof(NavigatorWrapper));
        }

        public static object Wrap(Navigator p) {
            ApiLua.lua_pushnetobj(p, typeof(NavigatorWrapper));
            return ApiLua.lua_tonetobj(-1);
        }


        //------- Metodi

        public static int asString_wrap(Navigator nav) {
            // Navigator does not override ToString, so scripts get the type name.
            ApiLua.lua_pushstring(nav.ToString());
            return 1;
        }

        public static int isTreeItemCollapsed_wrap(Navigator nav) {
            var tree = nav.Tree;
            // A null argument raises a Lua error. A .NET object that is not a CadPart throws
            // InvalidCastException in the cast instead.
            var part = (CadPart)ApiLua.lua_tonetobj(2);
            if (part == null) {
                ApiLua.lua_error("First parameter is wrong. Expected part.");
                return 0;
            }
            TopNet.Part topPart = part.InnerObject;
            var state = tree.IsPartNodeCollapsed(topPart);
            ApiLua.lua_pushbool(state);
            return 1;
        }

        public static int freezeTree_wrap(Navigator nav) {
            var tree = nav.Tree;
            tree.FreezePartsTree();
            return 0;
        }

        public static int thawTree_wrap(Navigator nav) {
            var tree = nav.Tree;
            tree.ThawPartsTree();
            return 0;
        }

        public static int hideTree_wrap(Navigator nav) {
            var tree = nav.Tree;
            tree.HidePartsTree();
            return 0;
        }

        public static int showTree_wrap(Navigator nav) {
            var tree = nav.Tree;
            tree.ShowPartsTree();
            return 0;
        }

        public static int getTreeSelectedItems_wrap(Navigator nav) {
            var tree = nav.Tree;
            var cs = tree.MainForm.CadService;
            // Any non-null, non-nil second argument, even false, turns on the descendant search.
            var andChildren = !(ApiLua.lua_isnull(2) || ApiLua.lua_isnil(2));
            var list = new CadPartArray(cs.Database);
            // The list holds every selected part first. Only after that come each part's
            // descendants, in breadth-first order, one selected part after another.
            foreach (var item in tree.SelectedParts) {
                list.Add(new CadPart(item, cs));
            }
            if (andChildren) {
                foreach (var item in tree.SelectedParts) {
                    foreach (var child in item.BreadthFirstTopDownTraversal())
                        list.Add(new CadPart(child, cs));
                }
            }
            CadPartArrayWrapper.Push(list);
            return 1;
        }

        //------- Metodo Navigator
        public static int updateTree_wrap(Navigator nav) {
            // Refreshes the tree and returns nothing to the script.
            var tree = nav.Tree;
            tree.RefreshPartsTree();
            return 0;
        }

    } //End NavigatorWrapper()
}
