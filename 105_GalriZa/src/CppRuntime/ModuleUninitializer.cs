/*
 * Keeps a process-wide stack of EventHandler callbacks and runs them all when the current
 * AppDomain unloads or the process exits. The static constructor creates the lock and then the
 * single instance, whose private constructor subscribes to both events. AddHandler pushes a
 * handler under the lock, and the unload handler runs the whole stack under the same lock.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Security.Policy;
using System.Security.Permissions;
using System.Threading;

namespace CppRuntime
{
    internal class ModuleUninitializer : Stack
    {
        // Fields
        internal static ModuleUninitializer _ModuleUninitializer;
		/// <summary>
		/// Guards the stack both while handlers are added and while they run; the static
		/// constructor assigns it before creating the instance.
		/// </summary>
		private static object @lock;

        // Methods
        [SecuritySafeCritical]
        internal void AddHandler(EventHandler handler)
        {
            bool lockTaken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                Monitor.Enter(@lock, ref lockTaken);
                // Preparing the delegate in advance lets it run inside the constrained region of
                // the unload path without needing JIT compilation at that point.
                RuntimeHelpers.PrepareDelegate(handler);
                Push(handler);
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(@lock);
                }
            }
        }

        [SecurityCritical]
        static ModuleUninitializer()
        {
            ModuleUninitializer.@lock = new object();
            ModuleUninitializer._ModuleUninitializer = new ModuleUninitializer();
        }

        [SecuritySafeCritical]
        private ModuleUninitializer()
        {
            EventHandler handler = new EventHandler(this.SingletonDomainUnload);
            AppDomain.CurrentDomain.DomainUnload += handler;
            AppDomain.CurrentDomain.ProcessExit += handler;
        }

        [SecurityCritical]
        [PrePrepareMethod]
        private void SingletonDomainUnload(object source, EventArgs arguments)
        {
            bool lockTaken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                Monitor.Enter(@lock, ref lockTaken);
                // Enumerating a Stack starts at the top, so handlers fire in reverse order of
                // registration. An exception from one handler stops the rest, though the finally
                // block still releases the lock.
                foreach (EventHandler handler in this)
                {
                    handler(source, arguments);
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(@lock);
                }
            }
        }
    }
}
