/*
 * Describes how one dynamic property is shown and edited: caption, category, order, browsable and
 * read-only flags, an editor name in ControlType, and extra editor settings kept as JSON in
 * JsonProps. Instances sort by Order, then DisplayName.
 */
using System;
using System.Collections.Generic;

namespace WelveDex.CustomProperties
{
    public class PropertyAttributes : IComparable, ICustomizable, ICloneable
    {
        public PropertyAttributes()
        {
            Name = string.Empty;
            IsBrowsable = true;
            IsReadOnly = false;
            IsProtected = false;
            // DisplayName copies Name only at construction; changing Name later does not update
            // it.
            DisplayName = Name;
            Description = string.Empty;
            Category = string.Empty;
            Order = 0;
            ControlType = "Default";
            JsonProps = string.Empty;
            ChildrenReadOnlyCondition = new Dictionary<string, List<object>>();
        }
        public PropertyAttributes(string name)
        {
            Name = name;
            IsBrowsable = true;
            IsReadOnly = false;
            IsProtected = false;
            DisplayName = Name;
            Description = string.Empty;
            Category = string.Empty;
            Order = 0;
            ControlType = "Default";
            JsonProps = string.Empty;
            ChildrenReadOnlyCondition = new Dictionary<string, List<object>>();
        }

        public int Id { get; set; }
        public string Name { get; set; }

        public string DisplayName { get; set; }

        public string Description { get; set; }

        public string Category { get; set; }

        public bool IsBrowsable { get; set; }

        public bool IsReadOnly { get; set; }

        public bool IsProtected { get; set; }

        public int Order { get; set; }

        public string ControlType { get; set; }
        public string JsonProps { get; set; }

        public Dictionary<string, List<object>> ChildrenReadOnlyCondition { get; private set; }
        public void AddChild(string childAttribName, List<object> readOnlyCondition)
        {
            if (ChildrenReadOnlyCondition == null)
                ChildrenReadOnlyCondition = new Dictionary<string, List<object>>();

            // Dictionary.Add throws when the child name is already present.
            ChildrenReadOnlyCondition.Add(childAttribName, readOnlyCondition);
        }

        public int CompareTo(object obj)
        {
            // obj must be a PropertyAttributes or the cast throws. Orders 1 and 2 give -1; equal
            // orders fall back to an ordinal DisplayName comparison.
            var destinationProperty = (PropertyAttributes)obj;
            if (Order == destinationProperty.Order)
                return string.CompareOrdinal(DisplayName, destinationProperty.DisplayName);
            return Order < destinationProperty.Order ? -1 : 1;
        }


        #region Implementation of ICloneable

        public object Clone()
        {
            // Shallow copy: the clone shares the ChildrenReadOnlyCondition dictionary with the
            // original.
            return MemberwiseClone();
        }
        /// <summary>
        /// The constructors do not set it, so it starts false.
        /// </summary>
        public bool IsValid { get; set; }
        #endregion

    }
}
