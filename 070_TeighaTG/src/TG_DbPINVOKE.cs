/*
 * Declares the native entry points in tg_swigdb_net5.dll that the two wrapper classes call, one
 * per operation, each bound by an explicit EntryPoint name. Object arguments arrive as HandleRef,
 * which keeps the managed wrapper reachable until the call returns. Raw IntPtr parameters and
 * results carry pointers the callers wrap or convert themselves. The class is partial, so these
 * declarations can be combined with others under the same name. No CharSet is given, so string and
 * bool parameters use the platform default marshalling.
 */
using System;
using System.Runtime.InteropServices;

namespace Teigha.TG {

partial class TG_DbPINVOKE {

  /// <summary>
  /// Takes the derived pointer and returns the pointer the base wrapper class expects. Its
  /// constructor feeds the result to the base.
  /// </summary>
  [DllImport("tg_swigdb_net5.dll", EntryPoint="CSharp_OdDgFileLinkNode_SWIGUpcast")]
  public static extern IntPtr OdDgFileLinkNode_SWIGUpcast(IntPtr jarg1);

  /// <summary>
  /// Returns a raw pointer to a new native node. The managed constructor wraps it with ownership
  /// true.
  /// </summary>
  [DllImport("tg_swigdb_net5.dll", EntryPoint="CSharp_new_OdDgFileLinkNode")]
  public static extern IntPtr new_OdDgFileLinkNode();

  /// <summary>
  /// Returns the node type as an int, which the wrapper casts to the enum.
  /// </summary>
  [DllImport("tg_swigdb_net5.dll", EntryPoint="CSharp_OdDgFileLinkNode_getType")]
  public static extern int OdDgFileLinkNode_getType(HandleRef jarg1);

  /// <summary>
  /// The returned string is marshalled into a managed string on each call.
  /// </summary>
  [DllImport("tg_swigdb_net5.dll", EntryPoint="CSharp_OdDgFileLinkNode_getName")]
  public static extern string OdDgFileLinkNode_getName(HandleRef jarg1);

  /// <summary>
  /// The managed string is marshalled to native text for the duration of the call only.
  /// </summary>
  [DllImport("tg_swigdb_net5.dll", EntryPoint="CSharp_OdDgFileLinkNode_setName")]
  public static extern void OdDgFileLinkNode_setName(HandleRef jarg1, string jarg2);

  [DllImport("tg_swigdb_net5.dll", EntryPoint="CSharp_OdDgFileLinkNode_getFileName")]
  public static extern string OdDgFileLinkNode_getFileName(HandleRef jarg1);

  [DllImport("tg_swigdb_net5.dll", EntryPoint="CSharp_OdDgFileLinkNode_setFileName")]
  public static extern void OdDgFileLinkNode_setFileName(HandleRef jarg1, string jarg2);

  [DllImport("tg_swigdb_net5.dll", EntryPoint="CSharp_OdDgFileLinkNode_getFullPath")]
  public static extern string OdDgFileLinkNode_getFullPath(HandleRef jarg1);

  [DllImport("tg_swigdb_net5.dll", EntryPoint="CSharp_OdDgFileLinkNode_setFullPath")]
  public static extern void OdDgFileLinkNode_setFullPath(HandleRef jarg1, string jarg2);

  /// <summary>
  /// A bool without a MarshalAs attribute is marshalled as a four-byte value by default, for both
  /// arguments and results.
  /// </summary>
  [DllImport("tg_swigdb_net5.dll", EntryPoint="CSharp_OdDgFileLinkNode_getValidFlag")]
  public static extern bool OdDgFileLinkNode_getValidFlag(HandleRef jarg1);

  [DllImport("tg_swigdb_net5.dll", EntryPoint="CSharp_OdDgFileLinkNode_setValidFlag")]
  public static extern void OdDgFileLinkNode_setValidFlag(HandleRef jarg1, bool jarg2);

  [DllImport("tg_swigdb_net5.dll", EntryPoint="CSharp_OdDgFileLinkNode_getRelativeFileLinkFlag")]
  public static extern bool OdDgFileLinkNode_getRelativeFileLinkFlag(HandleRef jarg1);

  [DllImport("tg_swigdb_net5.dll", EntryPoint="CSharp_OdDgFileLinkNode_setRelativeFileLinkFlag")]
  public static extern void OdDgFileLinkNode_setRelativeFileLinkFlag(HandleRef jarg1, bool jarg2);

  /// <summary>
  /// The second argument is passed by reference so the native side can write the clone's pointer
  /// back. The caller wraps that pointer afterward.
  /// </summary>
  [DllImport("tg_swigdb_net5.dll", EntryPoint="CSharp_OdDgFileLinkNode_clone")]
  public static extern bool OdDgFileLinkNode_clone(HandleRef jarg1, ref IntPtr jarg2);

  /// <summary>
  /// Both nodes are passed as HandleRef; a null second node arrives as a zero pointer.
  /// </summary>
  [DllImport("tg_swigdb_net5.dll", EntryPoint="CSharp_OdDgFileLinkNode_isEqual")]
  public static extern bool OdDgFileLinkNode_isEqual(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// Receives a raw pointer with no HandleRef, so nothing here keeps a wrapper alive.
  /// </summary>
  [DllImport("tg_swigdb_net5.dll", EntryPoint="CSharp_OdDgFileLinkNode_getRealClassName")]
  public static extern string OdDgFileLinkNode_getRealClassName(IntPtr jarg1);

  /// <summary>
  /// Converts the derived pointer for the base wrapper, as the constructor of the file-picker class
  /// requires.
  /// </summary>
  [DllImport("tg_swigdb_net5.dll", EntryPoint="CSharp_OdDgFilePickerAttributesClassInstance_SWIGUpcast")]
  public static extern IntPtr OdDgFilePickerAttributesClassInstance_SWIGUpcast(IntPtr jarg1);

  /// <summary>
  /// Returns a raw pointer for the cast result. The caller creates the wrappers and decides
  /// ownership.
  /// </summary>
  [DllImport("tg_swigdb_net5.dll", EntryPoint="CSharp_OdDgFilePickerAttributesClassInstance_cast")]
  public static extern IntPtr OdDgFilePickerAttributesClassInstance_cast(HandleRef jarg1);

  /// <summary>
  /// Takes no object, because the class descriptor is not tied to an instance.
  /// </summary>
  [DllImport("tg_swigdb_net5.dll", EntryPoint="CSharp_OdDgFilePickerAttributesClassInstance_desc")]
  public static extern IntPtr OdDgFilePickerAttributesClassInstance_desc();

  [DllImport("tg_swigdb_net5.dll", EntryPoint="CSharp_OdDgFilePickerAttributesClassInstance_isA")]
  public static extern IntPtr OdDgFilePickerAttributesClassInstance_isA(HandleRef jarg1);

  /// <summary>
  /// Takes the instance and the protocol class pointer and returns a raw pointer that the caller
  /// wraps without ownership.
  /// </summary>
  [DllImport("tg_swigdb_net5.dll", EntryPoint="CSharp_OdDgFilePickerAttributesClassInstance_queryX")]
  public static extern IntPtr OdDgFilePickerAttributesClassInstance_queryX(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// Returns a raw pointer to a new native instance. Ownership is assigned by createObject.
  /// </summary>
  [DllImport("tg_swigdb_net5.dll", EntryPoint="CSharp_OdDgFilePickerAttributesClassInstance_createObject")]
  public static extern IntPtr OdDgFilePickerAttributesClassInstance_createObject();

  [DllImport("tg_swigdb_net5.dll", EntryPoint="CSharp_OdDgFilePickerAttributesClassInstance_getTitle")]
  public static extern string OdDgFilePickerAttributesClassInstance_getTitle(HandleRef jarg1);

  [DllImport("tg_swigdb_net5.dll", EntryPoint="CSharp_OdDgFilePickerAttributesClassInstance_setTitle")]
  public static extern void OdDgFilePickerAttributesClassInstance_setTitle(HandleRef jarg1, string jarg2);

  [DllImport("tg_swigdb_net5.dll", EntryPoint="CSharp_OdDgFilePickerAttributesClassInstance_getFilterList")]
  public static extern string OdDgFilePickerAttributesClassInstance_getFilterList(HandleRef jarg1);

  [DllImport("tg_swigdb_net5.dll", EntryPoint="CSharp_OdDgFilePickerAttributesClassInstance_setFilterList")]
  public static extern void OdDgFilePickerAttributesClassInstance_setFilterList(HandleRef jarg1, string jarg2);

  /// <summary>
  /// The filter index crosses as a plain 32-bit int.
  /// </summary>
  [DllImport("tg_swigdb_net5.dll", EntryPoint="CSharp_OdDgFilePickerAttributesClassInstance_getFilterIndex")]
  public static extern int OdDgFilePickerAttributesClassInstance_getFilterIndex(HandleRef jarg1);

  [DllImport("tg_swigdb_net5.dll", EntryPoint="CSharp_OdDgFilePickerAttributesClassInstance_setFilterIndex")]
  public static extern void OdDgFilePickerAttributesClassInstance_setFilterIndex(HandleRef jarg1, int jarg2);

  [DllImport("tg_swigdb_net5.dll", EntryPoint="CSharp_OdDgFilePickerAttributesClassInstance_getInitialDirectory")]
  public static extern string OdDgFilePickerAttributesClassInstance_getInitialDirectory(HandleRef jarg1);

  [DllImport("tg_swigdb_net5.dll", EntryPoint="CSharp_OdDgFilePickerAttributesClassInstance_setInitialDirectory")]
  public static extern void OdDgFilePickerAttributesClassInstance_setInitialDirectory(HandleRef jarg1, string jarg2);

  [DllImport("tg_swigdb_net5.dll", EntryPoint="CSharp_OdDgFilePickerAttributesClassInstance_getMultiSelectFlag")]
  public static extern bool OdDgFilePickerAttributesClassInstance_getMultiSelectFlag(HandleRef jarg1);

  [DllImport("tg_swigdb_net5.dll", EntryPoint="CSharp_OdDgFilePickerAttributesClassInstance_setMultiSelectFlag")]
  public static extern void OdDgFilePickerAttributesClassInstance_setMultiSelectFlag(HandleRef jarg1, bool jarg2);

  [DllImport("tg_swigdb_net5.dll", EntryPoint="CSharp_OdDgFilePickerAttributesClassInstance_getUseSaveFileFlag")]
  public static extern bool OdDgFilePickerAttributesClassInstance_getUseSaveFileFlag(HandleRef jarg1);

  [DllImport("tg_swigdb_net5.dll", EntryPoint="CSharp_OdDgFilePickerAttributesClassInstance_setUseSaveFileFlag")]
  public static extern void OdDgFilePickerAttributesClassInstance_setUseSaveFileFlag(HandleRef jarg1, bool jarg2);

  [DllImport("tg_swigdb_net5.dll", EntryPoint="CSharp_OdDgFilePickerAttributesClassInstance_getCreatePromptFlag")]
  public static extern bool OdDgFilePickerAttributesClassInstance_getCreatePromptFlag(HandleRef jarg1);

  [DllImport("tg_swigdb_net5.dll", EntryPoint="CSharp_OdDgFilePickerAttributesClassInstance_setCreatePromptFlag")]
  public static extern void OdDgFilePickerAttributesClassInstance_setCreatePromptFlag(HandleRef jarg1, bool jarg2);

  [DllImport("tg_swigdb_net5.dll", EntryPoint="CSharp_OdDgFilePickerAttributesClassInstance_getOverwritePromptFlag")]
  public static extern bool OdDgFilePickerAttributesClassInstance_getOverwritePromptFlag(HandleRef jarg1);

  [DllImport("tg_swigdb_net5.dll", EntryPoint="CSharp_OdDgFilePickerAttributesClassInstance_setOverwritePromptFlag")]
  public static extern void OdDgFilePickerAttributesClassInstance_setOverwritePromptFlag(HandleRef jarg1, bool jarg2);

  /// <summary>
  /// Returns a raw pointer that the caller wraps in an owning OdDgECClassReference.
  /// </summary>
  [DllImport("tg_swigdb_net5.dll", EntryPoint="CSharp_OdDgFilePickerAttributesClassInstance_getDefaultClassReference")]
  public static extern IntPtr OdDgFilePickerAttributesClassInstance_getDefaultClassReference();

  /// <summary>
  /// Like the other getRealClassName entry point, this takes a raw pointer rather than a HandleRef.
  /// </summary>
  [DllImport("tg_swigdb_net5.dll", EntryPoint="CSharp_OdDgFilePickerAttributesClassInstance_getRealClassName")]
  public static extern string OdDgFilePickerAttributesClassInstance_getRealClassName(IntPtr jarg1);
}

}
