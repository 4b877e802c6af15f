using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace VideoOS.Transact.AdminPlugin.UserControls.HexEditor
{
    /// <summary>
    /// Represents the state and use of a filter in the hex editor.
    /// </summary>
    public struct FilterUse
    {
        internal int Start;
        internal int End;
        internal HexEditFilter Filter;

        /// <summary>
        /// Initializes a new instance of the <see cref="FilterUse" /> struct.
        /// </summary>
        /// <param name="start">The index to the first byte in the document that triggers this filter.</param>
        /// <param name="filter">The triggered filter.</param>
        internal FilterUse(int start, HexEditFilter filter)
        {
            Start = start;
            // End is inclusive; a filter of length 4 at start 10 covers 10 to 13, and an empty
            // filter gives End = Start - 1.
            End = start + filter.Length - 1;

            Filter = filter;
        }
    }

    /// <summary>
    /// Represents a filter in a format suitable for the hex editor control.
    /// </summary>
    public class HexEditFilter
    {
        /// <summary>
        /// Gets or sets the filter as a hex string (course sequence of hex-chars)
        /// </summary>
        public string Filter { get; set; }

        /// <summary>
        /// Gets or sets the substitution string.
        /// </summary>
        /// <value>
        /// The substitution string.
        /// </value>
        /// <remarks>Setting this property to null means that the filter action is "discard".</remarks>
        public string Substitution { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is substitution filter.
        /// </summary>
        public bool IsSubstitution
        {
            get
            {
                return Substitution != null;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this filter is a new line filter.
        /// </summary>
        public bool IsNewLine { get; set; }

        /// <summary>
        /// Gets the length of the <see cref="Filter" /> string.
        /// </summary>
        public int Length
        {
            get
            {
                // Null and empty both report length 0.
                if ( string.IsNullOrEmpty( Filter ) )
                {
                    return 0;
                }
                else
                {
                    return Filter.Length;
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HexEditFilter"/> class.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <param name="substitution">The substitution.</param>
        /// <param name="isNewLine">If set to <c>true</c> [n is new line].</param>
        internal HexEditFilter(string filter, string substitution, bool isNewLine)
        {
            Filter = filter;
            Substitution = substitution;
            IsNewLine = isNewLine;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        ///   </returns>
        [SuppressMessage("Microsoft.Usage", "CA2303:Do not pass literals as localized parameters", MessageId = "System.ArgumentException.#ctor(System.String,System.String)")]
        public override int GetHashCode()
        {
            var result = Filter != null ? Filter.GetHashCode() : 0;
            // The multiplier 29 combines the three fields in order; equal filters always produce
            // equal codes because all fields used in Equals take part.
            result = 29 * result + (Substitution != null ? Substitution.GetHashCode() : 0);
            result = 29 * result + IsNewLine.GetHashCode();
            return result;
        }

        /// <summary>
        /// Determines whether the specified <see cref="Object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="Object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // With no == overload on this class this is a reference check, giving a fast path for
            // the same instance.
            if ( this == obj )
            {
                return true;
            }
            var other = obj as HexEditFilter;
            if ( other == null )
            {
                return false;
            }
            if ( !IsNewLine.Equals( other.IsNewLine ) )
            {
                return false;
            }

            // Strings are compared by value here, and a null substitution equals only another
            // null.
            if ( Filter != other.Filter || Substitution != other.Substitution )
            {
                return false;
            }

            return true;
        }
    }
}
