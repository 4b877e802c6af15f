/*
 * Hooks assembly resolution so that assemblies the runtime cannot find are loaded from a QS folder
 * under Common Program Files, and registers the TopDist commands with the Lua interpreter.
 * Initialize first makes sure the resolver is subscribed, then initializes QsXmx and exposes the
 * Lua functions. The resolver subscription happens once, during type initialization, through the
 * ResolverLoaded field. Repeated Initialize calls run the QsXmx and Lua registration again, but do
 * not add another handler.
 */
using System;
using System.IO;
using System.Reflection;
using GalriZa;
using TopDistNet.Source;

namespace TopDistNet
{
    public static class Initialization
    {
        /// <summary>
        /// Set when the class is first used. LoadTrick runs while this field still holds its
        /// default false, so that first call subscribes the resolver. The true it returns makes
        /// every later LoadTrick call return early.
        /// </summary>
        static readonly bool ResolverLoaded = LoadTrick();

        static bool LoadTrick()
        {
            // This guard keeps MyResolveEventHandler from being subscribed a second time when
            // Initialize calls LoadTrick after type initialization.
            if (ResolverLoaded)
                return true;
            AppDomain.CurrentDomain.AssemblyResolve += MyResolveEventHandler;
            return true;
        }

        /// <summary>
        /// The runtime raises this event when normal probing fails. The handler turns the requested
        /// name into a file name and checks two fixed folders in order.
        /// </summary>
        static Assembly MyResolveEventHandler(object sender, ResolveEventArgs e)
        {
            // A display name such as "Foo, Culture=neutral" has its comma at index 3 and yields
            // "Foo.dll". A name with no comma, or one starting with a comma, is used whole.
            var lenght = e.Name.IndexOf(',');
            string name;
            if (lenght > 0)
                name = e.Name.Substring(0, lenght) + ".dll";
            else
            {
                name = e.Name;
                // The suffix check ignores case, so "Bar.DLL" stays as it is while "Bar" becomes
                // "Bar.dll".
                if (!e.Name.EndsWith(".dll", StringComparison.InvariantCultureIgnoreCase))
                    name += ".dll";
            }

            // The QS folder is probed first, so a file found here wins over the DevExpress
            // subfolder checked next.
            var assemblyFilename = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), @"QS\" + name);
            if (File.Exists(assemblyFilename))
                return Assembly.LoadFrom(assemblyFilename);

            assemblyFilename = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), @"QS\DevExpress\" + name);

            if (File.Exists(assemblyFilename))
                return Assembly.LoadFrom(assemblyFilename);

            // Null tells the runtime that this handler could not supply the assembly, so the
            // original load failure goes on.
            return null;
        }

        public static void ExposeLuaClasses()
        {
            // Each command is first registered as a Lua global. All except TOPDISTNETLOADED and
            // TopBomDlg are later moved into the TOPDIST table.
            ApiLua.lua_defun("TOPDISTNETLOADED", LuaCmd.TopDistNetLoaded);
            // The "or {}" form keeps any fields an existing TOPDIST table already has. The table
            // must exist before the assignments below index into it.
            ApiLua.lua_dostring("TOPDIST = TOPDIST or {}");

            ApiLua.lua_defun("TopBomDlg", LuaCmd.TopBomDlg);
            ApiLua.lua_defun("setListSize", LuaCmd.TOPDIST_setListSize); // int listCount; - dimensione lista (numero di colonne)
            ApiLua.lua_defun("addColumn", LuaCmd.TOPDIST_addColumn);// char* desc, int align = 1, int weigth = -1, int resizeToContain = 0
            ApiLua.lua_defun("addColumnSubTotal", LuaCmd.TOPDIST_addColumnSubTotal); // add a new "sub total view column header" number;char* desc, int align = 1, int weigth = -1,int resizeToContain = 0
            ApiLua.lua_defun("addBomType", LuaCmd.TOPDIST_addBomType); // inserisce un tipo di bom BomType*;char* desc
            ApiLua.lua_defun("dlgSetFilter", LuaCmd.TOPDIST_dlgSetFilter); // void TOPDIST_dlgSetFilter(int filter);
            ApiLua.lua_defun("dlgSetTitle", LuaCmd.TOPDIST_dlgSetTitle); // void TOPDIST_dlgSetTitle(char* title)
            ApiLua.lua_defun("enableCloseButton", LuaCmd.TOPDIST_enableCloseButton); // void TOPDIST_enableCloseButton(int enable);
            ApiLua.lua_defun("enableActiveButton", LuaCmd.TOPDIST_EnableActiveButton); // void TOPDIST_EnableActiveButton(int enable);
            ApiLua.lua_defun("enableExportButton", LuaCmd.TOPDIST_EnableExportButton); // void TOPDIST_EnableExportButton(int enable);
            ApiLua.lua_defun("enableDrawButton", LuaCmd.TOPDIST_EnableDrawButton); // void TOPDIST_EnableDrawButton(int enable);
            ApiLua.lua_defun("enableSubTotalList", LuaCmd.TOPDIST_EnableSubTotalList); // void TOPDIST_EnableSubTotalList(int enable);
            ApiLua.lua_defun("enableFilterList", LuaCmd.TOPDIST_EnableFilterList); // void TOPDIST_EnableFilterList(int enable);
            ApiLua.lua_defun("dlgSetType", LuaCmd.TOPDIST_DlgSetType); // void TOPDIST_DlgSetType(int type);
            ApiLua.lua_defun("addBomFilter", LuaCmd.TOPDIST_addBomFilter); // "add to the end of  the BomFilterList";int type;char* desc
            ApiLua.lua_defun("textSize", LuaCmd.TOPDIST_textSize); // alpareis size of string
            ApiLua.lua_defun("setSubTot", LuaCmd.TOPDIST_setSubTot); // set test for subtotali
            ApiLua.lua_defun("getSubTot", LuaCmd.TOPDIST_getSubTot); // get text ro subtotali
            ApiLua.lua_defun("setDelim", LuaCmd.TOPDIST_setDelim); // set text delimitatore
            ApiLua.lua_defun("getDelim", LuaCmd.TOPDIST_getDelim); // get text delimitatore

            // Each line copies the global created by lua_defun above into TOPDIST and then sets
            // the global to nil. These lines must therefore come after the registrations.
            ApiLua.lua_dostring("TOPDIST.setListSize = setListSize setListSize = nil");
            ApiLua.lua_dostring("TOPDIST.addColumn = addColumn addColumn = nil");
            ApiLua.lua_dostring("TOPDIST.addColumnSubTotal = addColumnSubTotal addColumnSubTotal = nil");
            ApiLua.lua_dostring("TOPDIST.addBomType = addBomType addBomType = nil");
            ApiLua.lua_dostring("TOPDIST.dlgSetFilter = dlgSetFilter dlgSetFilter = nil");
            ApiLua.lua_dostring("TOPDIST.dlgSetTitle = dlgSetTitle dlgSetTitle = nil");
            ApiLua.lua_dostring("TOPDIST.enableCloseButton = enableCloseButton enableCloseButton = nil ");
            ApiLua.lua_dostring("TOPDIST.enableActiveButton = enableActiveButton enableActiveButton = nil");
            ApiLua.lua_dostring("TOPDIST.enableExportButton = enableExportButton enableExportButton = nil");
            ApiLua.lua_dostring("TOPDIST.enableDrawButton = enableDrawButton enableDrawButton = nil");
            ApiLua.lua_dostring("TOPDIST.enableSubTotalList = enableSubTotalList enableSubTotalList = nil");
            ApiLua.lua_dostring("TOPDIST.enableFilterList = enableFilterList enableFilterList = nil");
            ApiLua.lua_dostring("TOPDIST.dlgSetType = dlgSetType dlgSetType = nil");
            ApiLua.lua_dostring("TOPDIST.addBomFilter = addBomFilter addBomFilter = nil");
            ApiLua.lua_dostring("TOPDIST.textSize = textSize textSize = nil");
            ApiLua.lua_dostring("TOPDIST.setSubTot = setSubTot setSubTot = nil");
            ApiLua.lua_dostring("TOPDIST.getSubTot = getSubTot getSubTot = nil");
            ApiLua.lua_dostring("TOPDIST.setDelim = setDelim setDelim = nil");
            ApiLua.lua_dostring("TOPDIST.getDelim = getDelim getDelim = nil");

            LuaCmd.AutoLoad2010091307388136574074073();
        }

        /// <summary>
        /// QsXmx is initialized before the Lua commands are exposed.
        /// </summary>
        private static void Init()
        {
            TopDistNet.Source.QsXmx.Initialize();
            ExposeLuaClasses();
        }

        public static void Initialize()
        {
            // This makes sure the assembly resolver is subscribed before Init runs code that may
            // need assemblies from the QS folders.
            LoadTrick();
            Init();
        }

        public static void Terminate()
        {
        }
    };
}
