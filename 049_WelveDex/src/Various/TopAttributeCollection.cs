using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;

namespace WelveDex.Various {
    /// <summary>
    /// Questa classe definisce una collezione di attributi associati ad un elemento 
    /// e mostrati all'interno della nostra PropertyGrid
    /// </summary>
    public class TopAttributeCollection : CollectionBase, ICustomTypeDescriptor {
        /// <summary>
        /// Aggiunge un attributo
        /// </summary>
        /// <param name="emp"></param>
        public void Add(TopAttribute emp) {
            // There is no duplicate check, so two attributes with the same name each get a row.
            List.Add(emp);
        }

        /// <summary>
        /// Rimuove un attributo
        /// </summary>
        /// <param name="emp"></param>
        public void Remove(TopAttribute emp) {
            List.Remove(emp);
        }

        /// <summary>
        /// Indicizzatore
        /// </summary>
        public TopAttribute this[int index] {
            get {
                // Read-only indexer. Out-of-range indexes throw from the underlying list.
                return (TopAttribute)List[index];
            }
        }

        /// <summary>
        /// Restituisce il nome della classe specificata
        /// </summary>
        /// <returns></returns>
        public String GetClassName() {
            // Passing true makes TypeDescriptor skip this class's own ICustomTypeDescriptor
            // methods and use plain reflection, so these calls do not loop back here.
            return TypeDescriptor.GetClassName(this, true);
        }

        /// <summary>
        /// Restituisce gli attributi  della classe specificata
        /// </summary>
        /// <returns></returns>
        public AttributeCollection GetAttributes() {
            return TypeDescriptor.GetAttributes(this, true);
        }

        /// <summary>
        /// Restituisce il nome di questo componente
        /// </summary>
        /// <returns></returns>
        public String GetComponentName() {
            return TypeDescriptor.GetComponentName(this, true);
        }

        /// <summary>
        /// Restituisce il convertitore di questo componente
        /// </summary>
        /// <returns></returns>
        public TypeConverter GetConverter() {
            return TypeDescriptor.GetConverter(this, true);
        }

        /// <summary>
        /// Restituisce l'evento predefinito di questo componente
        /// </summary>
        /// <returns></returns>
        public EventDescriptor GetDefaultEvent() {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        /// <summary>
        /// Restituisce la proprietà predefinit di questo componente
        /// </summary>
        /// <returns></returns>
        public PropertyDescriptor GetDefaultProperty() {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        /// <summary>
        /// Restituz l'editor di questo componente
        /// </summary>
        /// <param name="editorBaseType"></param>
        /// <returns></returns>
        public object GetEditor(Type editorBaseType) {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        /// <summary>
        /// Restituisce tutti gli eventi associati 
        /// </summary>
        /// <param name="attributes"></param>
        /// <returns></returns>
        public EventDescriptorCollection GetEvents(Attribute[] attributes) {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        /// <summary>
        /// Restituisce gli eventi associati
        /// </summary>
        /// <returns></returns>
        public EventDescriptorCollection GetEvents() {
            return TypeDescriptor.GetEvents(this, true);
        }

        /// <summary>
        /// Restituisce il propritario
        /// </summary>
        /// <param name="pd"></param>
        /// <returns></returns>
        public object GetPropertyOwner(PropertyDescriptor pd) {
            // Every descriptor reads from this collection, so the collection itself owns all of
            // its properties.
            return this;
        }

        /// <summary>
        /// Restize le proprietà di una data collezione
        /// </summary>
        /// <param name="attributes"></param>
        /// <returns></returns>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes) {
            // The attribute filter is ignored; every item is always listed.
            return GetProperties();
        }

        /// <summary>
        /// Restituisce le proprietà per una data collezione
        /// </summary>
        /// <returns></returns>
        public PropertyDescriptorCollection GetProperties() {
            // Builds one descriptor per item on every call. Row i maps to the item at index i at
            // the moment of the call, and added or removed items show after the grid refreshes.
            PropertyDescriptorCollection pds = new PropertyDescriptorCollection(null);
            for (int i = 0; i < this.List.Count; i++) {
                var pd = new TopAttributeCollectionPropertyDescriptor(this,i);
                pds.Add(pd);
            }

            return pds;
        }
    }

}
