/*
 * Carries a property name and a replaceable PropertyAttributes to PropertyDescriptorRequired
 * handlers, which can edit it or assign a new one.
 */
using System;

namespace WelveDex.CustomProperties.Events
{
    public class PropertyDescriptorRequiredEventArgs : EventArgs
    {
        private readonly string _propertyName;

        public PropertyDescriptorRequiredEventArgs(string propertyName, PropertyAttributes propertyAttributes)
        {
            _propertyName = propertyName;
            Attributes = propertyAttributes;
        }

        public string PropertyName => _propertyName;

        public PropertyAttributes Attributes { get; set; }
    }
}
