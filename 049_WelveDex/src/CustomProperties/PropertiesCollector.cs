/*
 * Holds a bag of named values that can be read and written by string key, by dynamic member
 * access, or through a property grid. Both write paths store the value and raise PropertyChanged
 * with Added or Changed; Remove and Clear raise Deleted and Empty. When a grid asks for
 * properties, GetProperties raises PropertyDescriptorRequired once per key so handlers can supply
 * display attributes. It then wraps each key in a DynamicPropertyDescriptor that reads and writes
 * back through the indexer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;
using System.Linq;
using WelveDex.CustomProperties.Events;

namespace WelveDex.CustomProperties
{
    public class PropertiesCollector : DynamicObject, ICustomTypeDescriptor
    {
        // using IndexedDictionary instead of Dictionary to keep order of insertion of keys
        private readonly IndexedDictionary<string, object> _innerProperties = 
            new IndexedDictionary<string, object>();

        public event PropertyDescriptorRequiredEventHandler PropertyDescriptorRequired;

        public event MyPropertyChangedEventHandler PropertyChanged;

        public object this[string key]
        {
            get
            {
                // A missing key yields null, which cannot be told apart here from a key stored
                // with a null value.
                _innerProperties.TryGetValue(key, out var val);
                return val;
            }
            set
            {
                // The old value is read before overwriting so the event can report it; the event
                // fires even when the new value equals the old one.
                var hasVal = _innerProperties.TryGetValue(key, out var oldValue);

                _innerProperties[key] = value;
                OnPropertyChanged(key, value, hasVal ? oldValue : null,
                    (hasVal ? PropertyChangedReason.Changed : PropertyChangedReason.Added));
            }
        }

        #region ICustomTypeDescriptor implementation

        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetClassName()
        {
            return GetType().Name;
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public PropertyDescriptorCollection GetProperties()
        {
            var attribs = new Attribute[] { };
            return GetProperties(attribs);
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            var pdc = new List<DynamicPropertyDescriptor>();
            foreach (var item in _innerProperties)
            {
                // Fresh defaults are built per key on every call, so attributes a handler changes
                // last only for this descriptor set.
                var propAttribs = DynamicPropertyDescriptor.CreateDefaultAttributes(item.Key);

                var args = new PropertyDescriptorRequiredEventArgs(item.Key, propAttribs);
                OnPropertyDescriptorRequired(args);

                // PropertyType is the runtime type of the current value, or null for a null value;
                // the attributes argument is handed to each descriptor rather than used to filter
                // keys.
                if (item.Value != null)
                    pdc.Add(new DynamicPropertyDescriptor(this, item.Key, item.Value.GetType(), attributes, args.Attributes));
                else
                    pdc.Add(new DynamicPropertyDescriptor(this, item.Key, null, attributes, args.Attributes));
            }

            return new PropertyDescriptorCollection(pdc.ToArray().Cast<PropertyDescriptor>().ToArray());
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        #endregion

        #region Overriding DynamicObject class

        /// <summary>
        /// Unknown names return false, which makes the dynamic binder throw on reading an unset
        /// member, unlike the indexer which returns null.
        /// </summary>
        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            var name = binder.Name;
            return _innerProperties.TryGetValue(name, out result);
        }

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            var name = binder.Name;

            var hasVal = _innerProperties.TryGetValue(name, out var oldValue);

            // Same bookkeeping as the indexer setter, so dynamic assignments raise the same
            // events.
            _innerProperties[name] = value;
            OnPropertyChanged(name, value, hasVal ? oldValue : null,
                (hasVal ? PropertyChangedReason.Changed : PropertyChangedReason.Added));

            return true;
        }

        public override IEnumerable<string> GetDynamicMemberNames()
        {
            return _innerProperties.OrderedKeys;
        }


        #endregion




        public void Remove(string key)
        {
            // Removing an absent key does nothing and raises no event.
            if (!_innerProperties.ContainsKey(key))
                return;

            var value = _innerProperties[key];
            _innerProperties.Remove(key);

            OnPropertyChanged(key, null, value, PropertyChangedReason.Deleted);
        }

        public void Clear()
        {
            _innerProperties.Clear();

            // Raised even if the collector was already empty, with a null property name.
            OnPropertyChanged(null, null, null, PropertyChangedReason.Empty);
        }

        /// <summary>
        /// PropertyChangedEventArgs here resolves to the WelveDex.CustomProperties type carrying
        /// old and new values, not the System.ComponentModel one.
        /// </summary>
        private void OnPropertyChanged(string propertyName, object newValue, object oldValue, PropertyChangedReason reason)
        {
            if (null == PropertyChanged) return;

            var args = new PropertyChangedEventArgs(propertyName, newValue, oldValue, reason);
            PropertyChanged(this, args);
        }

        protected virtual void OnPropertyDescriptorRequired(PropertyDescriptorRequiredEventArgs e)
        {
            PropertyDescriptorRequired?.Invoke(this, e);
        }
    }
}
