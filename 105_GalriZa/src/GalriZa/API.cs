/*
 * Wraps values that live in the one shared Lua state, Module1.GlobLua, as .NET objects that hold
 * integer registry references: functions, tables, userdata and a general tagged wrapper. Almost
 * every method saves the stack top, pushes the referenced value with lua_getref, works on it by
 * stack index and then sets the top back, so calls leave the stack as they found it except where
 * noted. An explicit Dispose frees the reference at once with lua_unref. A finalizer only queues
 * the reference, and the next Dispose or Push on the same base class empties that queue. LuaTable
 * adds conversions to .NET collections, file serialization, change notification and a positional
 * enumerator that keeps the table on the stack until it is disposed.
 */
#define DEBUG

namespace GalriZa
{
    using System;
    using System.Collections;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Text;

    /// <summary>
    /// Base class for LuaFunction, LuaTable and LuaUserData. _reference is the registry slot, and 0
    /// means none. A nonzero value means this object owns the slot and must release it once, after
    /// which the value goes back to 0.
    /// </summary>
    public abstract class LuaRefBase : IDisposable
    {
        // Slots released by the finalizer wait here until the thread that owns the state frees them.
        private static readonly ConcurrentQueue<int> _pendingUnrefs = new ConcurrentQueue<int>();

        /// <summary>
        /// Frees each queued slot with lua_unref. Push and DestroyReference call it from the thread
        /// that uses the state, so the finalizer never calls into Lua itself. While GlobLua is null
        /// the condition fails before TryDequeue runs, so the slots stay queued.
        /// </summary>
        private static unsafe void DrainPendingUnrefs()
        {
            int theref;
            while (Module1.GlobLua != null && _pendingUnrefs.TryDequeue(out theref))
            {
                Module1.lua_unref(Module1.GlobLua, theref);
            }
        }

        internal int _reference;
        internal bool _disposed;

        /// <summary>
        /// Takes nothing from other: _reference stays 0 and _disposed stays false, so the new
        /// object owns no slot and Push on it returns 0.
        /// </summary>
        public LuaRefBase(LuaRefBase other)
        {
        }

        /// <summary>
        /// Adopts an existing registry reference. From here on this object owns it and releases it
        /// when disposed or finalized.
        /// </summary>
        public LuaRefBase(int reference)
        {
            this._reference = reference;
            this._disposed = false;
        }

        public LuaRefBase()
        {
            this._reference = 0;
            this._disposed = false;
        }

        /// <summary>
        /// Runs on the finalizer thread, so it takes the queuing path instead of calling lua_unref
        /// directly.
        /// </summary>
        ~LuaRefBase()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Explicit release path. It drains the queue first, then unrefs this slot and zeroes it,
        /// so a second Dispose finds 0 and does nothing. When GlobLua is null nothing happens, and
        /// _reference and _disposed keep their values.
        /// </summary>
        private void DestroyReference()
        {
            unsafe
            {
                if (Module1.GlobLua != null)
                {
                    int reference;
                    if ((reference = this._reference) != 0)
                    {
                        // The file defines DEBUG at its top, and Debug.WriteLine is compiled only
                        // when DEBUG is defined, so this trace stays in every build of this file.
                        Debug.WriteLine("QSQS Destroying LuaRefBase: " + reference);
                        DrainPendingUnrefs();
                        Module1.lua_unref(Module1.GlobLua, this._reference);
                        this._reference = 0;
                        this._disposed = true;
                    }
                }
            }
        }

        /// <summary>
        /// Finalizer path. It queues the slot for the owning thread to free and leaves _disposed
        /// untouched.
        /// </summary>
        private void ReleaseReference()
        {
            unsafe
            {
                // If the state is already gone, the slot is neither queued nor cleared.
                if (Module1.GlobLua != null)
                {
                    int theref;
                    if ((theref = this._reference) != 0)
                    {
                        _pendingUnrefs.Enqueue(theref);
                        // Zeroing the field means a later call finds nothing to release, so the
                        // slot is queued only once.
                        this._reference = 0;
                    }
                }
            }
        }

        public override string ToString()
        {
            return "luarefbase";
        }

        /// <summary>
        /// Pushes the referenced value and returns its absolute stack index, which is the new top.
        /// Returns 0 when there is no reference or when lua_getref reports failure. The caller owns
        /// the pushed value and must pop it, for example by restoring a saved top.
        /// </summary>
        public virtual int Push()
        {
            // Flushing here lets slots from finalized objects be freed during normal use, not only
            // when something is disposed.
            DrainPendingUnrefs();
            unsafe
            {
                int reference;
                if ((reference = this._reference) == 0)
                {
                    return 0;
                }
                if (Module1.lua_getref(Module1.GlobLua, reference) == 0)
                {
                    return 0;
                }
                return (Module1.GlobLua == null) ? 0 : Module1.lua_gettop(Module1.GlobLua);
            }
        }

        /// <summary>
        /// Returns the raw slot number without touching the stack. It is 0 after an explicit
        /// dispose or when no reference was ever set.
        /// </summary>
        public int GetReference()
        {
            return this._reference;
        }

        /// <summary>
        /// disposing is true from Dispose() and false from the finalizer. Both paths release the
        /// slot (the finalizer through the pending queue); only the explicit path marks the object as disposed.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.DestroyReference();
            }
            else
            {
                this.ReleaseReference();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Keeps the same reference ownership as LuaRefBase but has its own static pending queue. Slots
    /// queued by finalized wrappers are freed only by Push or Dispose on a LuaRefWrapper. Adds
    /// queries for the tag name and tag number of the referenced value.
    /// </summary>
    public abstract class LuaRefWrapper : IDisposable
    {
        // Slots released by the finalizer wait here until the thread that owns the state frees them.
        private static readonly ConcurrentQueue<int> _pendingUnrefs = new ConcurrentQueue<int>();

        /// <summary>
        /// Drains only this class's queue. The queue in LuaRefBase is a separate static field.
        /// </summary>
        private static unsafe void DrainPendingUnrefs()
        {
            int theref;
            while (Module1.GlobLua != null && _pendingUnrefs.TryDequeue(out theref))
            {
                Module1.lua_unref(Module1.GlobLua, theref);
            }
        }

        internal int _reference;
        internal bool _disposed;

        public LuaRefWrapper(int reference)
        {
            this._reference = reference;
            this._disposed = false;
        }

        public LuaRefWrapper()
        {
            this._reference = 0;
            this._disposed = false;
        }

        ~LuaRefWrapper()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Same explicit release as in LuaRefBase. The queue is drained first, then this slot is
        /// unrefed and zeroed and the object is marked disposed.
        /// </summary>
        private void DestroyReference()
        {
            unsafe
            {
                if (Module1.GlobLua != null)
                {
                    int reference;
                    if ((reference = this._reference) != 0)
                    {
                        Debug.WriteLine("QS Destroying LuaRefWrapper: " + reference);
                        DrainPendingUnrefs();
                        Module1.lua_unref(Module1.GlobLua, this._reference);
                        this._reference = 0;
                        this._disposed = true;
                    }
                }
            }
        }

        /// <summary>
        /// Finalizer path: queues the slot and zeroes _reference without calling Lua. _disposed
        /// stays false.
        /// </summary>
        private void ReleaseReference()
        {
            unsafe
            {
                if (Module1.GlobLua != null)
                {
                    int theref;
                    if ((theref = this._reference) != 0)
                    {
                        _pendingUnrefs.Enqueue(theref);
                        this._reference = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the tag name through the state, so it pushes and pops a value. With no reference
        /// the name is null, which the interpolation turns into an empty string, giving
        /// "LuaRefWrapper ".
        /// </summary>
        public override string ToString()
        {
            string tagName = this.GetTagName();
            return $"LuaRefWrapper {tagName}";
        }

        /// <summary>
        /// Returns the absolute index of the pushed value, or 0 when there is no reference or
        /// lua_getref fails. The caller must pop the value.
        /// </summary>
        public int Push()
        {
            DrainPendingUnrefs();
            unsafe
            {
                int reference;
                if ((reference = this._reference) == 0)
                {
                    return 0;
                }
                if (Module1.lua_getref(Module1.GlobLua, reference) == 0)
                {
                    return 0;
                }
                return (Module1.GlobLua == null) ? 0 : Module1.lua_gettop(Module1.GlobLua);
            }
        }

        /// <summary>
        /// Unlike LuaRefBase.GetReference, this pushes the referenced value and returns
        /// lua_getref's status, which is nonzero on success, not the slot number. The pushed value
        /// stays on the stack.
        /// </summary>
        public int GetReference()
        {
            unsafe
            {
                int reference = this._reference;
                return Module1.lua_getref(Module1.GlobLua, reference);
            }
        }

        /// <summary>
        /// Saves the top, pushes the value, asks ApiLua for the name of the tag at index -1, then
        /// restores the top. Returns null when there is no reference or when lua_getref fails.
        /// </summary>
        public string GetTagName()
        {
            unsafe
            {
                if (this._reference == 0)
                {
                    return null;
                }
                int top = (Module1.GlobLua == null) ? 0 : Module1.lua_gettop(Module1.GlobLua);
                int theref = this._reference;
                if (Module1.lua_getref(Module1.GlobLua, theref) == 0)
                {
                    return null;
                }
                string v = ApiLua.lua_gettagname(-1);
                if (Module1.GlobLua != null)
                {
                    Module1.lua_settop(Module1.GlobLua, top);
                }
                return v;
            }
        }

        /// <summary>
        /// Same push, query and restore shape as GetTagName, but returns the numeric tag from
        /// lua_tag, or -1 when lua_getref fails.
        /// </summary>
        public int GetTagNum()
        {
            unsafe
            {
                int top = (Module1.GlobLua == null) ? 0 : Module1.lua_gettop(Module1.GlobLua);
                int theref = this._reference;
                if (Module1.lua_getref(Module1.GlobLua, theref) == 0)
                {
                    return -1;
                }
                int v = Module1.lua_tag(Module1.GlobLua, -1);
                if (Module1.GlobLua != null)
                {
                    Module1.lua_settop(Module1.GlobLua, top);
                }
                return v;
            }
        }

        /// <summary>
        /// Compares with OrdinalIgnoreCase, so a tag named "Vector" matches "vector". A null tag
        /// name matches only a null typeName.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsTypeOf(string typeName)
        {
            return string.Equals(this.GetTagName(), typeName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Throws whenever _reference is 0. That covers disposed wrappers and also wrappers built
        /// with the parameterless constructor.
        /// </summary>
        public void AssertLuaObject()
        {
            if (this._reference == 0)
            {
                throw new InvalidOperationException("Lua Object already disposed.");
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.DestroyReference();
            }
            else
            {
                this.ReleaseReference();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Holds a Lua function by reference. To call it, the function is pushed first and then
    /// Module1.CallLuaFunction runs, which takes only the arguments and the return types.
    /// </summary>
    public class LuaFunction : LuaRefBase
    {
        internal TipoFunzioneLua _luanativefunction;

        /// <summary>
        /// Pushes the function when a reference exists, then passes args and returnTypes to
        /// CallLuaFunction. With reference 0 nothing is pushed, so CallLuaFunction works on
        /// whatever is already on the stack.
        /// </summary>
        internal object[] call(object[] args, Type[] returnTypes)
        {
            int reference = this._reference;
            if (reference == 0)
            {
                return Module1.CallLuaFunction(args, returnTypes);
            }
            unsafe
            {
                Module1.lua_getref(Module1.GlobLua, reference);
            }
            return Module1.CallLuaFunction(args, returnTypes);
        }

        /// <summary>
        /// The finally calls base.Dispose(true) only if the body did not finish, so any slot is
        /// released before the exception leaves the constructor.
        /// </summary>
        public LuaFunction(TipoFunzioneLua function)
        {
            bool constructed = false;
            try
            {
                this._luanativefunction = function;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    base.Dispose(true);
                }
            }
        }

        private void OnDispose()
        {
        }

        private void OnFinalize()
        {
        }

        public override string ToString()
        {
            return "luafunction";
        }

        public int GetReference()
        {
            return this._reference;
        }

        /// <summary>
        /// Same as call, with returnTypes passed as null.
        /// </summary>
        public object[] Call(object[] args)
        {
            Type[] returnTypes = null;
            int reference = this._reference;
            if (reference == 0)
            {
                return Module1.CallLuaFunction(args, returnTypes);
            }
            unsafe
            {
                Module1.lua_getref(Module1.GlobLua, reference);
            }
            return Module1.CallLuaFunction(args, returnTypes);
        }

        /// <summary>
        /// The hook runs inside try, so base.Dispose still releases the slot if the hook throws.
        /// The disposing flag chooses between immediate release and queued release in the base
        /// class.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.OnDispose();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    this.OnFinalize();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }

    /// <summary>
    /// Holds a Lua table by reference. Edits go through the global tinsert and tremove functions or
    /// through lua_settable, and reads convert values with Module1.ReadObject. The indexer setter
    /// raises PropertyChanged, named by the key's text, when the stored value changes.
    /// </summary>
    public class LuaTable : LuaRefBase, INotifyPropertyChanged, IEnumerable<object>
    {
        private PropertyChangedEventHandler propertyChangedHandler;

        /// <summary>
        /// Creates a new empty table and takes a registry reference to it. The table is duplicated
        /// with lua_pushvalue because lua_ref pops the value it references. Restoring itop then
        /// drops the original, so the stack ends unchanged. If anything throws, the finally
        /// releases the slot if one was taken.
        /// </summary>
        public unsafe LuaTable()
        {
            bool constructed = false;
            try
            {
                int itop = (Module1.GlobLua == null) ? 0 : Module1.lua_gettop(Module1.GlobLua);
                Module1.lua_newtable(Module1.GlobLua);
                int tmp = (Module1.GlobLua == null) ? 0 : Module1.lua_gettop(Module1.GlobLua);
                Module1.lua_pushvalue(Module1.GlobLua, tmp);
                // The argument 1 asks for a locked reference, so the registry keeps the table from
                // being collected.
                this._reference = Module1.lua_ref(Module1.GlobLua, 1);
                if (Module1.GlobLua != null)
                {
                    Module1.lua_settop(Module1.GlobLua, itop);
                }
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>Wraps a table already held in the registry under the reference.</summary>
        public LuaTable(int reference) : base(reference)
        {
        }

        private void OnDispose()
        {
        }

        private void OnFinalize()
        {
        }

        /// <summary>
        /// The add and remove accessors are Synchronized, which locks on this instance, so
        /// concurrent subscriptions do not lose handlers.
        /// </summary>
        public virtual  event PropertyChangedEventHandler PropertyChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.propertyChangedHandler = (PropertyChangedEventHandler) Delegate.Combine(this.propertyChangedHandler, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.propertyChangedHandler = (PropertyChangedEventHandler) Delegate.Remove(this.propertyChangedHandler, value);
            }
        }

        /// <summary>
        /// Copies the delegate to a local first, so a concurrent remove cannot set it to null
        /// between the check and the call.
        /// </summary>
        [SpecialName]
        protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PropertyChangedEventHandler handler = this.propertyChangedHandler;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        /// <summary>
        /// The enumerator pushes this table onto the shared stack when it is created and removes it
        /// only on Dispose. It must be disposed (foreach does this) before other code relies on the
        /// stack top.
        /// </summary>
        public IEnumerator<object> GetEnumerator()
        {
            return new LuaTableEnumerator(this._reference);
        }

        /// <summary>
        /// Non-generic enumeration is routed here. Because the method is virtual, a subclass can
        /// replace it without touching the explicit interface member.
        /// </summary>
        public virtual IEnumerator GetEnumeratorNonGeneric()
        {
            return this.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumeratorNonGeneric();
        }

        /// <summary>
        /// Calls tinsert(t, val), which appends val after the last element. cindex is the table's
        /// absolute index, and the table is pushed again as the first argument because lua_call
        /// consumes its arguments. Restoring top then drops the first copy.
        /// </summary>
        public unsafe void Insert(object val)
        {
            int top = (Module1.GlobLua == null) ? 0 : Module1.lua_gettop(Module1.GlobLua);
            Module1.lua_getref(Module1.GlobLua, this._reference);
            int cindex = (Module1.GlobLua == null) ? 0 : Module1.lua_gettop(Module1.GlobLua);
            ApiLua.lua_getglobal("tinsert");
            Module1.lua_pushvalue(Module1.GlobLua, cindex);
            Module1.PushObjectAutoCast(val);
            Module1.lua_call(Module1.GlobLua, 2, 0);
            if (Module1.GlobLua != null)
            {
                Module1.lua_settop(Module1.GlobLua, top);
            }
        }

        /// <summary>
        /// Calls tinsert(t, pos, val), which shifts later elements up: for {a, b}, InsertAt(x, 2)
        /// gives {a, x, b}. pos is pushed as a Lua number.
        /// </summary>
        public unsafe void InsertAt(object val, int pos)
        {
            int top = (Module1.GlobLua == null) ? 0 : Module1.lua_gettop(Module1.GlobLua);
            Module1.lua_getref(Module1.GlobLua, this._reference);
            int cindex = (Module1.GlobLua == null) ? 0 : Module1.lua_gettop(Module1.GlobLua);
            ApiLua.lua_getglobal("tinsert");
            Module1.lua_pushvalue(Module1.GlobLua, cindex);
            Module1.lua_pushnumber(Module1.GlobLua, pos);
            Module1.PushObjectAutoCast(val);
            Module1.lua_call(Module1.GlobLua, 3, 0);
            if (Module1.GlobLua != null)
            {
                Module1.lua_settop(Module1.GlobLua, top);
            }
        }

        /// <summary>
        /// Calls tremove(t), which removes and returns the last element. The single result is
        /// converted with ReadObject before the top is restored.
        /// </summary>
        public unsafe object Remove()
        {
            lua_State* llptr;
            int top = (Module1.GlobLua == null) ? 0 : Module1.lua_gettop(Module1.GlobLua);
            Module1.lua_getref(Module1.GlobLua, this._reference);
            int cindex = (Module1.GlobLua == null) ? 0 : Module1.lua_gettop(Module1.GlobLua);
            ApiLua.lua_getglobal("tremove");
            Module1.lua_pushvalue(Module1.GlobLua, cindex);
            Module1.lua_call(Module1.GlobLua, 1, 1);
            llptr = Module1.GlobLua;
            Module1.GetOrCreateManager(llptr);
            object v = Module1.ReadObject(llptr, -1);
            if (Module1.GlobLua != null)
            {
                Module1.lua_settop(Module1.GlobLua, top);
            }
            return v;
        }

        /// <summary>
        /// Like Remove, but calls tremove(t, pos), which removes element pos and shifts the later
        /// elements down: for {a, b, c}, RemoveAt(2) returns b and leaves {a, c}.
        /// </summary>
        public unsafe object RemoveAt(int pos)
        {
            lua_State* llptr;
            int top = (Module1.GlobLua == null) ? 0 : Module1.lua_gettop(Module1.GlobLua);
            Module1.lua_getref(Module1.GlobLua, this._reference);
            int cindex = (Module1.GlobLua == null) ? 0 : Module1.lua_gettop(Module1.GlobLua);
            ApiLua.lua_getglobal("tremove");
            Module1.lua_pushvalue(Module1.GlobLua, cindex);
            Module1.lua_pushnumber(Module1.GlobLua, pos);
            Module1.lua_call(Module1.GlobLua, 2, 1);
            llptr = Module1.GlobLua;
            Module1.GetOrCreateManager(llptr);
            object v = Module1.ReadObject(llptr, -1);
            if (Module1.GlobLua != null)
            {
                Module1.lua_settop(Module1.GlobLua, top);
            }
            return v;
        }

        /// <summary>
        /// Returns lua_getn for the table: the numeric field n if the table has one, otherwise the
        /// largest numeric index with a non-nil value.
        /// </summary>
        public unsafe int GetN()
        {
            int top = (Module1.GlobLua == null) ? 0 : Module1.lua_gettop(Module1.GlobLua);
            Module1.lua_getref(Module1.GlobLua, this._reference);
            int cindex = (Module1.GlobLua == null) ? 0 : Module1.lua_gettop(Module1.GlobLua);
            int n = Module1.lua_getn(Module1.GlobLua, cindex);
            if (Module1.GlobLua != null)
            {
                Module1.lua_settop(Module1.GlobLua, top);
            }
            return n;
        }

        /// <summary>
        /// Writes the table as Lua source: a prefix, then Module1.SerializeValue for the table at
        /// iindex with indent 0. With tblname "cfg" the file starts with "cfg = ". With a null or
        /// empty tblname it starts with "return ". Deserialize reads back both forms. The file is
        /// overwritten and written in the system default encoding.
        /// </summary>
        public unsafe void Serialize(string fname, string tblname)
        {
            StreamWriter writer;
            string str;
            int itop = (Module1.GlobLua == null) ? 0 : Module1.lua_gettop(Module1.GlobLua);
            writer = null;
            try
            {
                ApiLua.lua_getref(this._reference);
                int iindex = ApiLua.lua_gettop();
                int indent = 0;
                writer = new StreamWriter(fname, false, Encoding.Default);
                str = null;
                if (string.IsNullOrEmpty(tblname))
                {
                    str = "return ";
                }
                else
                {
                    str = $"{tblname} = ";
                }
                writer.Write(str);
                Module1.SerializeValue(writer, iindex, indent);
            }
            catch (Exception exception)
            {
                // Any failure, including failure to open the file, is rethrown with the original
                // exception as the inner exception.
                throw new Exception("Error serializing the LuaTable", exception);
            }
            finally
            {
                // The writer is closed and the stack restored on every path, so a failed write
                // does not leave the table pushed.
                if (writer != null)
                {
                    writer.Close();
                }
                if (Module1.GlobLua != null)
                {
                    Module1.lua_settop(Module1.GlobLua, itop);
                }
            }
        }

        /// <summary>
        /// Runs the file with lua_dofile. The table comes from the named global, or, when tblname
        /// is empty, from the top of the stack, where a "return" chunk leaves its value. Returns
        /// null when that value is not a table. Throws before touching Lua when the path is empty
        /// or the file is missing.
        /// </summary>
        public static unsafe LuaTable Deserialize(string fname, string tblname)
        {
            lua_State* llptr;
            if (string.IsNullOrEmpty(fname))
            {
                throw new ArgumentException("Invalid file path for LuaTable source file.");
            }
            if (!File.Exists(fname))
            {
                throw new FileNotFoundException($"The LuaTable source file does not exist: {fname}.");
            }
            int itop = (Module1.GlobLua == null) ? 0 : Module1.lua_gettop(Module1.GlobLua);
            LuaTable table = null;
            ApiLua.lua_dofile(fname);
            if (!string.IsNullOrEmpty(tblname))
            {
                ApiLua.lua_getglobal(tblname);
            }
            // Only a table on top is converted. The cast relies on ReadObject returning a LuaTable
            // for table values.
            if (Module1.lua_type(Module1.GlobLua, -1) == (int)LuaNetType.Table)
            {
                llptr = Module1.GlobLua;
                Module1.GetOrCreateManager(llptr);
                table = (LuaTable) Module1.ReadObject(llptr, -1);
            }
            // Restoring itop drops everything the file and the global lookup pushed.
            if (Module1.GlobLua != null)
            {
                Module1.lua_settop(Module1.GlobLua, itop);
            }
            return table;
        }

        /// <summary>
        /// Starts a traversal with a nil key. lua_next returns 0 only when the table has no entries
        /// at all. The bool is returned boxed as ValueType. Restoring top also pops the key and
        /// value that lua_next pushed if it found an entry.
        /// </summary>
        public unsafe ValueType IsEmpty()
        {
            int top = (Module1.GlobLua == null) ? 0 : Module1.lua_gettop(Module1.GlobLua);
            Module1.lua_getref(Module1.GlobLua, this._reference);
            int cindex = (Module1.GlobLua == null) ? 0 : Module1.lua_gettop(Module1.GlobLua);
            Module1.lua_pushnil(Module1.GlobLua);
            ValueType empty = Module1.lua_next(Module1.GlobLua, cindex) == 0;
            if (Module1.GlobLua != null)
            {
                Module1.lua_settop(Module1.GlobLua, top);
            }
            return empty;
        }

        /// <summary>
        /// Goes through the indexer setter, so PropertyChanged fires just as it does for a direct
        /// assignment.
        /// </summary>
        public void Set(object field, object val)
        {
            this[field] = val;
        }

        /// <summary>
        /// Builds a new table with arr[i] at key i + 1 and leaves it on the stack for the caller:
        /// {x, y} becomes t[1] = x, t[2] = y. An empty array pushes an empty table.
        /// </summary>
        public static unsafe void PushArrayAsTable(object[] arr)
        {
            Module1.lua_newtable(Module1.GlobLua);
            int index = (Module1.GlobLua == null) ? 0 : Module1.lua_gettop(Module1.GlobLua);
            int i = 0;
            if (0 < arr.Length)
            {
                do
                {
                    object element = arr[i];
                    Module1.lua_pushnumber(Module1.GlobLua, i + 1);
                    lua_State* llptr = Module1.GlobLua;
                    Module1.GetOrCreateManager(llptr);
                    Module1.PushObject(llptr, element, null, false);
                    // lua_settable pops the key and the value, so index stays the top for the next
                    // element.
                    Module1.lua_settable(Module1.GlobLua, index);
                    i++;
                }
                while (i < arr.Length);
            }
        }

        public override string ToString()
        {
            return "table";
        }

        /// <summary>
        /// Walks every entry with lua_next. After pushnil the table sits at -2. Each settop(-2)
        /// pops one value and leaves the key for the next lua_next, so -2 names the table again at
        /// each test. Assigning through the indexer keeps the last value if two Lua keys convert to
        /// equal .NET keys.
        /// </summary>
        public unsafe ListDictionary AsListDictionary()
        {
            lua_State* llptr;
            lua_State* llptr2;
            ListDictionary dictionary = new ListDictionary();
            int top = (Module1.GlobLua == null) ? 0 : Module1.lua_gettop(Module1.GlobLua);
            this.Push();
            Module1.lua_pushnil(Module1.GlobLua);
            while (Module1.lua_next(Module1.GlobLua, -2) != 0)
            {
                llptr = Module1.GlobLua;
                Module1.GetOrCreateManager(llptr);
                object key = Module1.ReadObject(llptr, -2);
                llptr2 = Module1.GlobLua;
                Module1.GetOrCreateManager(llptr2);
                object val = Module1.ReadObject(llptr2, -1);
                dictionary[key] = val;
                if (Module1.GlobLua != null)
                {
                    Module1.lua_settop(Module1.GlobLua, -2);
                }
            }
            if (Module1.GlobLua != null)
            {
                Module1.lua_settop(Module1.GlobLua, top);
            }
            return dictionary;
        }

        /// <summary>
        /// Same traversal as AsListDictionary, but against the absolute tableIndex returned by
        /// Push. Keys that read as null are skipped because Hashtable rejects null keys. The string
        /// key "n" is left out because lua_getn reads that field as the element count.
        /// </summary>
        public unsafe Hashtable AsHashtable()
        {
            object key;
            lua_State* llptr;
            lua_State* llptr2;
            Hashtable hashtable = new Hashtable();
            int top = (Module1.GlobLua == null) ? 0 : Module1.lua_gettop(Module1.GlobLua);
            object val;
            int tableIndex = this.Push();
            Module1.lua_pushnil(Module1.GlobLua);
            while (Module1.lua_next(Module1.GlobLua, tableIndex) != 0)
            {
                llptr = Module1.GlobLua;
                Module1.GetOrCreateManager(llptr);
                key = Module1.ReadObject(llptr, -2);
                llptr2 = Module1.GlobLua;
                Module1.GetOrCreateManager(llptr2);
                val = Module1.ReadObject(llptr2, -1);
                // Skipping a key still pops its value, which keeps the key on top for lua_next.
                if (key == null)
                {
                    if (Module1.GlobLua != null)
                    {
                        Module1.lua_settop(Module1.GlobLua, -2);
                    }
                }
                else if ((key.GetType() == typeof(string)) && (key.ToString() == "n"))
                {
                    if (Module1.GlobLua != null)
                    {
                        Module1.lua_settop(Module1.GlobLua, -2);
                    }
                }
                else
                {
                    hashtable[key] = val;
                    if (Module1.GlobLua != null)
                    {
                        Module1.lua_settop(Module1.GlobLua, -2);
                    }
                }
            }
            if (Module1.GlobLua != null)
            {
                Module1.lua_settop(Module1.GlobLua, top);
            }
            return hashtable;
        }

        /// <summary>
        /// Reads t[1] through t[n], with n from lua_getn, into slots 0 through n - 1: for n = 3,
        /// keys 1, 2 and 3 fill array[0], array[1] and array[2]. Keys outside that integer range
        /// are not read, and n = 0 gives an empty array.
        /// </summary>
        public unsafe object[] AsArray()
        {
            int top = (Module1.GlobLua == null) ? 0 : Module1.lua_gettop(Module1.GlobLua);
            this.Push();
            int tmp = (Module1.GlobLua == null) ? 0 : Module1.lua_gettop(Module1.GlobLua);
            int n = Module1.lua_getn(Module1.GlobLua, tmp);
            object[] array = new object[n];
            int index = 1;
            if (1 <= n)
            {
                do
                {
                    Module1.lua_pushnumber(Module1.GlobLua, index);
                    Module1.lua_gettable(Module1.GlobLua, tmp);
                    Module1.lua_type(Module1.GlobLua, -1);
                    lua_State* llptr = Module1.GlobLua;
                    Module1.GetOrCreateManager(llptr);
                    object value = Module1.ReadObject(llptr, -1);
                    array[index - 1] = value;
                    if (Module1.GlobLua != null)
                    {
                        // Pops only the element, which keeps the table at tmp for the next lookup.
                        Module1.lua_settop(Module1.GlobLua, -2);
                    }
                    index++;
                }
                while (index <= n);
            }
            if (Module1.GlobLua != null)
            {
                Module1.lua_settop(Module1.GlobLua, top);
            }
            return array;
        }

        /// <summary>
        /// Does the same reads as AsArray, but appends the values in order to a list.
        /// </summary>
        public unsafe List<object> AsList()
        {
            lua_State* llptr;
            int top = (Module1.GlobLua == null) ? 0 : Module1.lua_gettop(Module1.GlobLua);
            this.Push();
            int tmp = (Module1.GlobLua == null) ? 0 : Module1.lua_gettop(Module1.GlobLua);
            int n = Module1.lua_getn(Module1.GlobLua, tmp);
            List<object> list = new List<object>();
            int index = 1;
            if (1 <= n)
            {
                do
                {
                    Module1.lua_pushnumber(Module1.GlobLua, index);
                    Module1.lua_gettable(Module1.GlobLua, tmp);
                    Module1.lua_type(Module1.GlobLua, -1);
                    llptr = Module1.GlobLua;
                    Module1.GetOrCreateManager(llptr);
                    object value = Module1.ReadObject(llptr, -1);
                    list.Add(value);
                    if (Module1.GlobLua != null)
                    {
                        Module1.lua_settop(Module1.GlobLua, -2);
                    }
                    index++;
                }
                while (index <= n);
            }
            if (Module1.GlobLua != null)
            {
                Module1.lua_settop(Module1.GlobLua, top);
            }
            return list;
        }

        /// <summary>
        /// Keys, Values and this enumerator each build a fresh Hashtable snapshot. Each call walks
        /// the whole table, and the result does not follow later changes.
        /// </summary>
        public IDictionaryEnumerator GetDictionaryEnumerator()
        {
            return this.AsHashtable().GetEnumerator();
        }

        public ICollection Keys
        {
            get
            {
                return this.AsHashtable().Keys;
            }
        }

        public ICollection Values
        {
            get
            {
                return this.AsHashtable().Values;
            }
        }

        /// <summary>
        /// Pushes the table, then the key. lua_gettable at -2 replaces the key with t[key], which
        /// ReadObject converts before the top is restored.
        /// </summary>
        public unsafe object this[object key]
        {
            get
            {
                int top = (Module1.GlobLua == null) ? 0 : Module1.lua_gettop(Module1.GlobLua);
                Module1.lua_getref(Module1.GlobLua, this._reference);
                Module1.PushObjectAutoCast(key);
                Module1.lua_gettable(Module1.GlobLua, -2);
                Module1.lua_type(Module1.GlobLua, -1);
                lua_State* llptr = Module1.GlobLua;
                Module1.GetOrCreateManager(llptr);
                object value = Module1.ReadObject(llptr, -1);
                if (Module1.GlobLua != null)
                {
                    Module1.lua_settop(Module1.GlobLua, top);
                }
                return value;
            }
            // Reads the old value first through the getter, which restores the stack itself. It
            // then pushes the table, key and value and stores them with lua_settable at -3, which
            // pops the key and value. The event fires only when old and new are not both null and
            // are different references, and it is named by key.ToString(): setting t["hp"] raises
            // PropertyChanged("hp").
            set
            {
                object objA = this[key];
                int top = (Module1.GlobLua == null) ? 0 : Module1.lua_gettop(Module1.GlobLua);
                Module1.lua_getref(Module1.GlobLua, this._reference);
                Module1.PushObjectAutoCast(key);
                Module1.PushObjectAutoCast(value);
                Module1.lua_settable(Module1.GlobLua, -3);
                if (Module1.GlobLua != null)
                {
                    Module1.lua_settop(Module1.GlobLua, top);
                }
                if ((objA != null) || (value != null))
                {
                    if (objA != value)
                    {
                        string propertyName = key.ToString();
                        this.raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    }
                }
            }
        }

        /// <summary>
        /// Lets subclasses raise PropertyChanged for any name, with this as the sender.
        /// </summary>
        protected void OnPropertyChanged(string info)
        {
            this.raise_PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.OnDispose();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    this.OnFinalize();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }

        /// <summary>
        /// Enumerates only the array part, t[1] to t[n], with n read once at construction. The
        /// table stays pushed at absolute index itab for the enumerator's whole life. iter_idx
        /// starts at -1, so for n = 3 MoveNext succeeds three times, for indexes 0, 1 and 2, and
        /// Current reads t[1], t[2] and t[3].
        /// </summary>
        private class LuaTableEnumerator : IEnumerator<object>, IDisposable, IEnumerator
        {
            private int iter_idx;
            private int iter_max;
            private int itop;
            private int itab;

            /// <summary>
            /// Reads t[cindex + 1] from the table at itab on every call, so Current reflects what
            /// the table holds at that moment. Pops the element and leaves the table.
            /// </summary>
            private unsafe object RetrieveValue(int cindex, int itab)
            {
                Module1.lua_pushnumber(Module1.GlobLua, cindex + 1);
                Module1.lua_gettable(Module1.GlobLua, itab);
                Module1.lua_type(Module1.GlobLua, -1);
                lua_State* llptr = Module1.GlobLua;
                Module1.GetOrCreateManager(llptr);
                object value = Module1.ReadObject(llptr, -1);
                if (Module1.GlobLua != null)
                {
                    Module1.lua_settop(Module1.GlobLua, -2);
                }
                return value;
            }

            /// <summary>
            /// Fills the fields by ref: index -1 before the first element, the saved top, the
            /// table's stack index and the element count. With a zero reference nothing is pushed,
            /// so itab and the count refer to whatever value is already on top.
            /// </summary>
            private unsafe void Initialize(int reference, ref int cindex, ref int itop, ref int itab, ref int iter_max)
            {
                cindex = -1;
                itop = (Module1.GlobLua == null) ? 0 : Module1.lua_gettop(Module1.GlobLua);
                if (reference != 0)
                {
                    Module1.lua_getref(Module1.GlobLua, reference);
                }
                itab = (Module1.GlobLua == null) ? 0 : Module1.lua_gettop(Module1.GlobLua);
                iter_max = Module1.lua_getn(Module1.GlobLua, itab);
            }

            private unsafe void ResetLuaStack(int itop)
            {
                if (Module1.GlobLua != null)
                {
                    Module1.lua_settop(Module1.GlobLua, itop);
                }
            }

            /// <summary>
            /// Reports the error through Lua's error printer. Current then returns null instead of
            /// throwing.
            /// </summary>
            private void ReturnErrorFeedback(IndexOutOfRangeException ex)
            {
                ApiLua.lua_printerror(Module1.BuildErrorMessage(ex));
            }

            public object Current
            {
                get
                {
                    object value;
                    try
                    {
                        return this.RetrieveValue(this.iter_idx, this.itab);
                    }
                    catch (IndexOutOfRangeException exception)
                    {
                        this.ReturnErrorFeedback(exception);
                        value = null;
                    }
                    return value;
                }
            }

            object IEnumerator.Current
            {
                get
                {
                    object value;
                    try
                    {
                        return this.RetrieveValue(this.iter_idx, this.itab);
                    }
                    catch (IndexOutOfRangeException exception)
                    {
                        this.ReturnErrorFeedback(exception);
                        value = null;
                    }
                    return value;
                }
            }

            /// <summary>
            /// Stops once iter_idx reaches iter_max - 1, so with iter_max 0 it returns false at
            /// once. iter_idx is left unchanged when it returns false.
            /// </summary>
            [return: MarshalAs(UnmanagedType.U1)]
            public virtual bool MoveNext()
            {
                int iter_idx = this.iter_idx;
                if (iter_idx >= (this.iter_max - 1))
                {
                    return false;
                }
                this.iter_idx = iter_idx + 1;
                return true;
            }

            /// <summary>
            /// Rewinds only the index. iter_max keeps the count read at construction.
            /// </summary>
            public virtual void Reset()
            {
                this.iter_idx = -1;
            }

            public LuaTableEnumerator(int reference)
            {
                this.Initialize(reference, ref this.iter_idx, ref this.itop, ref this.itab, ref this.iter_max);
            }

            ~LuaTableEnumerator()
            {
                this.Dispose(false);
            }

            private void ReleaseStack()
            {
                // The finalizer thread must not touch the shared state, and itop may be stale by
                // now, so an undisposed enumerator leaves the stack to its owner.
            }

            /// <summary>
            /// Only the explicit path resets the stack to itop, which drops the table pushed at
            /// construction.
            /// </summary>
            [HandleProcessCorruptedStateExceptions]
            protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
                if (disposing)
                {
                    // Enumerators must be disposed in reverse order of creation. Resetting to this
                    // itop also removes anything pushed after it, including the table of an
                    // enumerator created later.
                    this.ResetLuaStack(this.itop);
                }
                else
                {
                    this.ReleaseStack();
                }
            }

            public void Dispose()
            {
                this.Dispose(true);
                GC.SuppressFinalize(this);
            }
        }
    }

    /// <summary>
    /// Holds a userdata value by reference. Tag lookups and method calls go through the shared
    /// state.
    /// </summary>
    public class LuaUserData : LuaRefBase
    {
        private void OnDispose()
        {
        }

        private void OnFinalize()
        {
        }

        public override string ToString()
        {
            return "userdata";
        }

        /// <summary>
        /// Pushes the userdata, reads its numeric tag with lua_tag, then restores the top.
        /// </summary>
        public int GetTag()
        {
            unsafe
            {
                int top = (Module1.GlobLua == null) ? 0 : Module1.lua_gettop(Module1.GlobLua);
                Module1.lua_getref(Module1.GlobLua, this._reference);
                int tag = Module1.lua_tag(Module1.GlobLua, -1);
                if (Module1.GlobLua != null)
                {
                    Module1.lua_settop(Module1.GlobLua, top);
                }
                return tag;
            }
        }

        /// <summary>
        /// Maps the tag number to a name through the global TAGS table: tag 5 gives TAGS[5].
        /// Returns null when TAGS is not a table or the entry is not a string. lua_isstring also
        /// accepts numbers, and lua_tostring turns them into text.
        /// </summary>
        public string GetTagName()
        {
            unsafe
            {
                int top = (Module1.GlobLua == null) ? 0 : Module1.lua_gettop(Module1.GlobLua);
                string v = null;
                Module1.lua_getref(Module1.GlobLua, this._reference);
                int tag = Module1.lua_tag(Module1.GlobLua, -1);
                ApiLua.lua_getglobal("TAGS");
                if (Module1.lua_type(Module1.GlobLua, -1) == (int)LuaNetType.Table)
                {
                    Module1.lua_pushnumber(Module1.GlobLua, tag);
                    Module1.lua_gettable(Module1.GlobLua, -2);
                    Module1.lua_type(Module1.GlobLua, -1);
                    if (Module1.lua_isstring(Module1.GlobLua, -1) != 0)
                    {
                        v = ApiLua.lua_tostring(-1);
                    }
                }
                if (Module1.GlobLua != null)
                {
                    Module1.lua_settop(Module1.GlobLua, top);
                }
                return v;
            }
        }

        /// <summary>
        /// Looks up methodname on the userdata, pushes args in order, calls the method keeping all
        /// results (-1), and collects the results above userdataIndex. Returns null only when the
        /// method lookup fails. A failed call is reported on the console and still goes on to
        /// PopResults.
        /// </summary>
        public unsafe object[] Call(string methodname, object[] args, Type[] returnTypes)
        {
            int i;
            int count;
            int argCount;
            Module1.lua_getref(Module1.GlobLua, this._reference);
            // userdataIndex is the stack position of the pushed userdata. PopResults collects the results
            // above it, and the userdata is popped after them.
            int userdataIndex = (Module1.GlobLua == null) ? 0 : Module1.lua_gettop(Module1.GlobLua);
            if (!ApiLua.lua_getmethod(-1, methodname))
            {
                Console.WriteLine("Error retrieving userdata method {0}.", methodname);
                // When the lookup fails this pops the pushed userdata and returns null.
                Module1.lua_settop(Module1.GlobLua, userdataIndex - 1);
                return null;
            }

            argCount = 0;
            if (args != null)
            {
                count = args.Length;
                argCount = count;
                i = 0;
                if (0 < count)
                {
                    do
                    {
                        Module1.PushObjectAutoCast(args[i]);
                        i++;
                    }
                    while(i < args.Length);
                }
            }
            // lua_call takes argCount + 1 arguments, so the value just below args, which
            // lua_getmethod left there, is passed to the method first.
            if (0 != Module1.lua_call(Module1.GlobLua, argCount + 1, -1))
            {
                Console.WriteLine("Error calling userdata method {0}.", methodname);
            }
            object[] results = Module1.PopResults(userdataIndex, returnTypes);
            // Resetting the top to userdataIndex - 1 drops the userdata and anything PopResults
            // left, returning the stack to its height before the call.
            Module1.lua_settop(Module1.GlobLua, userdataIndex - 1);
            return results;
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    OnDispose();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    OnFinalize();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }

    /// <summary>
    /// Forwards event arguments to a LuaFunction set with SetHandler. The constructor leaves the
    /// handler null, so SetHandler must run before handleEvent. Dispose releases nothing, so the
    /// LuaFunction stays owned by whoever created it.
    /// </summary>
    public class LuaEventHandler : IDisposable
    {
        private LuaFunction _handler;

        /// <summary>
        /// Any values the Lua function returns are discarded.
        /// </summary>
        public void handleEvent(object[] args)
        {
            this._handler.Call(args);
        }

        public LuaEventHandler()
        {
            this._handler = null;
        }

        public void SetHandler(LuaFunction hndlr)
        {
            this._handler = hndlr;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
