/*
 * Event arguments that carry one read-only Boolean, Enter, which is set once in the constructor.
 */
using System;

namespace WelveDex.Overlays
{
    public class MouseWidgetEventArgs : EventArgs
    {
        #region Fields

        public Boolean Enter { get;}

        #endregion

        #region Constructors
        public MouseWidgetEventArgs(Boolean enter)
        {
            Enter = enter;
        }

        #endregion
    }
}
