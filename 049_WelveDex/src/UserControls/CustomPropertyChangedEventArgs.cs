/*
 * Carries the name, new value, kind of change and an optional extra dictionary for each
 * CustomPropertyChanged notification.
 */
using System;
using System.Collections.Generic;

namespace WelveDex.UserControls
{
    public class CustomPropertyChangedEventArgs : EventArgs
    {
        public CustomPropertyChangedEventArgs(string variableName, object val, CustomPropertyChangedAction action, Dictionary<string, object> databag)
        {
            VariableName = variableName;
            Value = val;
            Action = action;
            Databag = databag;
        }


        public string VariableName { get; private set; }
        public object Value { get; private set; }

        /// <summary>
        /// Unlike the name and value, Action and Databag stay writable after construction, so
        /// handlers may change them.
        /// </summary>
        public CustomPropertyChangedAction Action { get; set; }
        public Dictionary<string, object> Databag { get; set; }
    }
}
