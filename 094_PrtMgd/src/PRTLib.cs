#pragma warning disable 1591

namespace PrtMgd
{
    /// <summary>
    /// The attribute marks the class as a Visual Basic module, so VB callers can use its static
    /// members without naming the class.
    /// </summary>
    [global::Microsoft.VisualBasic.CompilerServices.StandardModuleAttribute()]
    public sealed class PrtLib
    {
        /// <summary>
        /// fname is a by-value parameter, so the native side gets a reference to this local copy
        /// and any change it makes to the string never reaches the caller; the same holds for every
        /// setter below that takes a plain string.
        /// </summary>
        public static global::System.IntPtr PrtLoad(string fname)
        {
            return PrtNative.prt_load(ref fname);
        }

        /// <summary>
        /// On return, prtName holds the string the native side wrote as a BSTR; the bool is passed
        /// through unchanged.
        /// </summary>
        public static bool PrtGetName(System.IntPtr prtHandle, ref string prtName)
        {
            return PrtNative.prt_get_name(prtHandle, ref prtName);
        }

        public static bool PrtGetLayer(System.IntPtr prtHandle, ref string prtLayer)
        {
            return PrtNative.prt_get_layer(prtHandle, ref prtLayer);
        }

        /// <summary>
        /// The native export is PartGetInsPoint; it writes the three coordinates through the ref
        /// doubles, and its int status is returned unchanged.
        /// </summary>
        public static int PrtGetBasePoint(System.IntPtr prtHandle, ref double x, ref double y, ref double z)
        {
            return PrtNative.prt_getbasepoint(prtHandle, ref x, ref y, ref z);
        }

        /// <summary>
        /// Counterpart of PrtGetBasePoint; the native export is PartSetInsPoint, and the
        /// coordinates are passed by value.
        /// </summary>
        public static int PrtSetBasePoint(System.IntPtr prtHandle, double x, double y, double z)
        {
            return PrtNative.prt_setbasepoint(prtHandle, x, y, z);
        }

        /// <summary>
        /// The returned handle drives PrtAttrNext and must be released with PrtAttrFree, not
        /// PrtIteratorFree.
        /// </summary>
        public static global::System.IntPtr PrtAttrNewIterator(System.IntPtr prtHandle)
        {
            return PrtNative.prt_attr_newiter(prtHandle);
        }

        /// <summary>
        /// Each call that returns true refills both ref strings with the next name and value pair;
        /// the loop in GetPrtAttributes stops at the first false.
        /// </summary>
        public static bool PrtAttrNext(System.IntPtr attrIter, ref string attrName, ref string attrValue)
        {
            return PrtNative.prt_attr_next(attrIter, ref attrName, ref attrValue);
        }

        public static bool PrtAttrFree(System.IntPtr attrIter)
        {
            return PrtNative.prt_attr_free(attrIter);
        }

        /// <summary>
        /// Pairs with PrtIteratorNext to walk the children and with PrtIteratorFree to release the
        /// iterator.
        /// </summary>
        public static System.IntPtr PrtNewIterator(System.IntPtr prtHandle)
        {
            return PrtNative.new_prt_iterator(prtHandle);
        }

        /// <summary>
        /// This takes the iterator handle from PrtNewIterator, not a
        /// part handle. It returns IntPtr.Zero when no more children remain.
        /// </summary>
        public static System.IntPtr PrtIteratorNext(System.IntPtr prtIter)
        {
            return PrtNative.prt_iterator_next(prtIter);
        }

        /// <summary>
        /// Releases the iterator from PrtNewIterator, whether or not it was advanced to the end.
        /// </summary>
        public static bool PrtIteratorFree(System.IntPtr prtIter)
        {
            return PrtNative.prt_iterator_free(prtIter);
        }

        /// <summary>
        /// The native export is PartNew; fname is passed as its part name argument.
        /// </summary>
        public static global::System.IntPtr PrtCreate(string fname)
        {
            return PrtNative.prt_create(ref fname);
        }

        /// <summary>
        /// The native export is PartSetAttrib; its int status is returned unchanged.
        /// </summary>
        public static int PrtSetAttr(System.IntPtr prtHandle, string attrName, string attrValue)
        {
            return PrtNative.prt_set_attr(prtHandle, ref attrName, ref attrValue);
        }

        public static bool PrtSetName(System.IntPtr prtHandle, string prtName)
        {
            return PrtNative.prt_set_name(prtHandle, ref prtName);
        }

        public static bool PrtSetLayer(System.IntPtr prtHandle, string prtLayer)
        {
            return PrtNative.prt_set_layer(prtHandle, ref prtLayer);
        }

        /// <summary>
        /// The native export is PartSavePrt; the file name goes by reference like the other
        /// VB-style strings.
        /// </summary>
        public static int PrtSave(System.IntPtr prtHandle, string fname)
        {
            return PrtNative.prt_save(prtHandle, ref fname);
        }

        public static bool PrtFree(System.IntPtr prtHandle)
        {
            return PrtNative.prt_free(prtHandle);
        }

        /// <summary>
        /// The native export is PartNewSubPart; PrtGetParent on the returned handle leads back to
        /// the parent.
        /// </summary>
        public static global::System.IntPtr PrtCreateChild(System.IntPtr prtHandleParent, string prtName)
        {
            return PrtNative.prt_create_subprt(prtHandleParent, ref prtName);
        }

        public static global::System.IntPtr PrtGetParent(System.IntPtr prtHandle)
        {
            return PrtNative.prt_getparent(prtHandle);
        }

        public static bool PrtHasChildren(System.IntPtr prt)
        {
            bool tmpRes;
            // Probes with a throwaway iterator: a single advance decides the answer, so the cost
            // does not grow with the number of children.
            System.IntPtr prtIt = PrtNative.new_prt_iterator(prt);
            if (PrtNative.prt_iterator_next(prtIt) != System.IntPtr.Zero)
            {
                // Any non-zero handle from the first advance means at least one child exists.
                tmpRes = true;
            }
            else
            {
                tmpRes = false;
            }
            // Freed after the test on both branches, so the iterator is released whichever answer
            // is returned.
            PrtNative.prt_iterator_free(prtIt);
            return tmpRes;
        }

        public static bool PrtIsBomExcluded(System.IntPtr prt)
        {
            // Starting from empty means a native call that leaves the name untouched yields false
            // below.
            string prtName = string.Empty;
            // The success flag is ignored; only the first character of the name matters. Example:
            // ".Bolt" gives true, while "Bolt" and "" give false. CompareString with false does a
            // binary comparison, so culture plays no part.
            PrtNative.prt_get_name(prt, ref prtName);

            // Name is excluded, if it starts with a period.
            return (!string.IsNullOrEmpty(prtName) && Microsoft.VisualBasic.CompilerServices.Operators.CompareString(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(prtName[0]), ".", false) == 0);
        }

        public static System.Collections.Generic.Dictionary<string, string> GetPrtAttributes(System.IntPtr prt)
        {
            // The same empty dictionary comes back for a zero handle and for a part with no
            // attributes.
            var attributes = new System.Collections.Generic.Dictionary<string, string>();

            if (prt != System.IntPtr.Zero)
            {
                System.IntPtr iter = PrtNative.prt_attr_newiter(prt);
                // Both variables are reused: each successful native call overwrites them before
                // the pair is stored.
                string key = string.Empty;
                string val = string.Empty;
                while (PrtNative.prt_attr_next(iter, ref key, ref val))
                {
                    // Names are upper-cased with the current culture, so lookups must use
                    // upper-case keys; Add throws ArgumentException when two names differ only in
                    // case, for example "Mass" and "MASS".
                    attributes.Add(key.ToUpper(), val);
                }
                // Released only after the loop has seen the end of the attributes.
                PrtNative.prt_attr_free(iter);
            }

            return attributes;
        }

    }

    /// <summary>
    /// Holds the raw P/Invoke declarations; with ExactSpelling set, each EntryPoint must match the
    /// native export name as written, with no A or W suffix probing.
    /// </summary>
    [global::Microsoft.VisualBasic.CompilerServices.StandardModuleAttribute()]
    internal sealed class PrtNative
    {
        /// <summary>
        /// Getter strings are marshalled as BSTR: the native side writes a BSTR, and the marshaller
        /// turns it into a managed string and frees it.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImportAttribute("vb_prt.dll", EntryPoint = "PrtGetLayer", CharSet = global::System.Runtime.InteropServices.CharSet.Auto, ExactSpelling = true)]
        public static extern bool prt_get_layer(System.IntPtr prt, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string prtLayer);

        [global::System.Runtime.InteropServices.DllImportAttribute("vb_prt.dll", EntryPoint = "PrtGetName", CharSet = global::System.Runtime.InteropServices.CharSet.Auto, ExactSpelling = true)]
        public static extern bool prt_get_name(System.IntPtr prt, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string prtName);

        /// <summary>
        /// Takes the layer name as a plain input string and returns the matching name through a
        /// BSTR, as the getters do.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImportAttribute("vb_prt.dll", EntryPoint = "PrtLayer2Name", CharSet = global::System.Runtime.InteropServices.CharSet.Auto, ExactSpelling = true)]
        public static extern bool prt_layer2name(System.IntPtr prt, string layerName, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string prtName);

        /// <summary>
        /// Both outputs use BSTR marshalling, so each call replaces the caller's strings with new
        /// managed copies.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImportAttribute("vb_prt.dll", EntryPoint = "PrtAttribIteratorNext", CharSet = global::System.Runtime.InteropServices.CharSet.Auto, ExactSpelling = true)]
        public static extern bool prt_attr_next(System.IntPtr attrIter, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string attrName, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string attrValue);

        /// <summary>
        /// VBByRefStr passes the string as an ANSI buffer the native side may change, and copies it
        /// back into the ref variable after the call; SetLastError lets Marshal.GetLastWin32Error
        /// read the native error code afterwards.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImportAttribute("vb_prt.dll", EntryPoint = "PrtLoad", CharSet = global::System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        public static extern global::System.IntPtr prt_load([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.VBByRefStr)] ref string fname);

        [global::System.Runtime.InteropServices.DllImportAttribute("vb_prt.dll", EntryPoint = "PrtFree", CharSet = global::System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        public static extern bool prt_free(System.IntPtr prt);

        /// <summary>
        /// Takes a part handle and a VB-style layer string and returns a handle.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImportAttribute("vb_prt.dll", EntryPoint = "PrtFindByLayer", CharSet = global::System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        public static extern global::System.IntPtr prt_find_by_layer(System.IntPtr prt, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.VBByRefStr)] ref string layerName);

        /// <summary>
        /// Creates, advances and frees the child iterator behind PrtNewIterator, PrtIteratorNext
        /// and PrtIteratorFree.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImportAttribute("vb_prt.dll", EntryPoint = "PartIteratorNew", CharSet = global::System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        public static extern global::System.IntPtr new_prt_iterator(System.IntPtr prt);

        [global::System.Runtime.InteropServices.DllImportAttribute("vb_prt.dll", EntryPoint = "PartIteratorNext", CharSet = global::System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        public static extern global::System.IntPtr prt_iterator_next(System.IntPtr prtIter);

        [global::System.Runtime.InteropServices.DllImportAttribute("vb_prt.dll", EntryPoint = "PartIteratorFree", CharSet = global::System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        public static extern bool prt_iterator_free(System.IntPtr prtIter);

        /// <summary>
        /// The attribute iterator has its own create and free exports, which are separate from the
        /// child iterator ones.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImportAttribute("vb_prt.dll", EntryPoint = "NewPrtAttribIterator", CharSet = global::System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        public static extern global::System.IntPtr prt_attr_newiter(System.IntPtr prt);

        [global::System.Runtime.InteropServices.DllImportAttribute("vb_prt.dll", EntryPoint = "PrtAttribIteratorFree", CharSet = global::System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        public static extern bool prt_attr_free(System.IntPtr attrIter);

        [global::System.Runtime.InteropServices.DllImportAttribute("vb_prt.dll", EntryPoint = "PartNew", CharSet = global::System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        public static extern global::System.IntPtr prt_create([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.VBByRefStr)] ref string partName);

        [global::System.Runtime.InteropServices.DllImportAttribute("vb_prt.dll", EntryPoint = "PartNewSubPart", CharSet = global::System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        public static extern global::System.IntPtr prt_create_subprt(System.IntPtr prt, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.VBByRefStr)] ref string partName);

        [global::System.Runtime.InteropServices.DllImportAttribute("vb_prt.dll", EntryPoint = "PartGetParent", CharSet = global::System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        public static extern global::System.IntPtr prt_getparent(System.IntPtr prt);

        /// <summary>
        /// Both the attribute name and value travel as VB-style ANSI strings by reference.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImportAttribute("vb_prt.dll", EntryPoint = "PartSetAttrib", CharSet = global::System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        public static extern int prt_set_attr(System.IntPtr prt, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.VBByRefStr)] ref string aname, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.VBByRefStr)] ref string aValue);

        [global::System.Runtime.InteropServices.DllImportAttribute("vb_prt.dll", EntryPoint = "PrtSetName", CharSet = global::System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        public static extern bool prt_set_name(System.IntPtr prt, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.VBByRefStr)] ref string prtName);

        [global::System.Runtime.InteropServices.DllImportAttribute("vb_prt.dll", EntryPoint = "PrtSetLayer", CharSet = global::System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        public static extern bool prt_set_layer(System.IntPtr prt, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.VBByRefStr)] ref string layer);

        [global::System.Runtime.InteropServices.DllImportAttribute("vb_prt.dll", EntryPoint = "PartSavePrt", CharSet = global::System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        public static extern int prt_save(System.IntPtr prt, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.VBByRefStr)] ref string fname);

        /// <summary>
        /// The ref doubles are passed as pointers, so the native side writes the coordinates
        /// straight into the caller's variables.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImportAttribute("vb_prt.dll", EntryPoint = "PartGetInsPoint", CharSet = global::System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        public static extern int prt_getbasepoint(System.IntPtr prt, ref double x, ref double y, ref double z);

        [global::System.Runtime.InteropServices.DllImportAttribute("vb_prt.dll", EntryPoint = "PartSetInsPoint", CharSet = global::System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        public static extern int prt_setbasepoint(System.IntPtr prt, double x, double y, double z);
    }
}
