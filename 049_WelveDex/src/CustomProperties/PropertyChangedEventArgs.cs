/*
 * Reports one change to a PropertiesCollector: the key, the new and previous values, and the
 * reason; after Clear the key and both values are null.
 */
using System;

namespace WelveDex.CustomProperties
{
    public class PropertyChangedEventArgs : EventArgs
    {
        public PropertyChangedEventArgs(string propertyName, object newValue, object oldValue, PropertyChangedReason reason)
        {
            PropertyName = propertyName;
            NewValue = newValue;
            OldValue = oldValue;
            Reason = reason;
        }


        public string PropertyName { get; private set; }

        public object NewValue { get; private set; }

        public object OldValue { get; private set; }

        public PropertyChangedReason Reason { get; set; }
    }
}
