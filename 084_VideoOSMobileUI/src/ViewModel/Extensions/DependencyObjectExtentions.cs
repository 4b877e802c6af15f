using System;
using System.Windows;
using System.Windows.Threading;

namespace VideoOS.Mobile.UI.ViewModel.Extensions
{
    public static class DependencyObjectExtentions
    {
        /// <summary>
        /// Forces the dispatcher to refresh items and bindings on the object specified, once idle priority is reached.
        /// <para/>
        /// Useful to call after a binding has been updated externally.
        /// </summary>
        /// <param name="objToRefresh">The object to refresh</param>
        public static void ForceRefresh(this DependencyObject objToRefresh)
        {
            // Queues an empty delegate at ApplicationIdle; it does nothing itself, but once it
            // runs, higher-priority binding and render work has been processed.
            objToRefresh.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(delegate { }));
        }
    }
}
