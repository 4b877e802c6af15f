namespace VideoOS.Transact.AdminPlugin.UserControls.HexEditor
{
    using System.Collections.Generic;

    /// <summary>
    /// This filter comparer is an implementation of the IComperator interface.  This Class
    /// will allow the Filter class to be sorted.  Filters that are not special characters
    /// sort before special characters; otherwise the default filter comparer decides.
    /// </summary>
    public class OmitControlsFilterComparer : IComparer<HexEditFilter>
    {
        /// <summary>
        /// Controls which characters will be sorted logically
        /// </summary>
        private List<HexEditFilter> _specialCharactersFilter;

        /// <summary>
        /// Filter comparer to compare two non special characters
        /// </summary>
        private IComparer<HexEditFilter> _defaultHexFilterComparer = new FilterComparer();

        /// <summary>
        /// Constructs a new instance of the OmitControlsFilterComparer class.
        /// </summary>
        /// <param name="specialCharactersFilters">Control which filters are deemed special.</param>
        public OmitControlsFilterComparer(List<HexEditFilter> specialCharactersFilters)
        {
            this._specialCharactersFilter = specialCharactersFilters;
        }

        /// <summary>
        /// Construct a new instance of the OmitControlsFilterComparer class
        /// </summary>
        /// <param name="specialCharactersFilters">Filters considered special characters.</param>
        /// <param name="defaultHexFilterComparer">Comparison of two non special characters.</param>
        public OmitControlsFilterComparer(List<HexEditFilter> specialCharactersFilters, IComparer<HexEditFilter> defaultHexFilterComparer)
        {
            this._specialCharactersFilter = specialCharactersFilters;
            this._defaultHexFilterComparer = defaultHexFilterComparer;
        }

        /// <summary>
        /// This function compares two filters.  The return value denotes the comparison results
        /// The comparision is performed as follows.
        ///		1. Non special characters before special characters
        ///		2. Otherwise by the default filter comparer.
        /// </summary>
        /// <param name="x">Filter</param>
        /// <param name="y">Filter</param>
        /// <returns>
        /// (-) Negative number      ... Indicates x is less than y
        /// ( ) Zero                 ... Indicates x is equal to y
        /// (+) Positive number      ...Indicates x is greater than y
        /// </returns>
        public int Compare(HexEditFilter x, HexEditFilter y)
        {
            int compareResult = 0;

            // Null filters or null texts fall through to the default comparer, so that comparer
            // must handle nulls.
            if ((x == null) || (y == null) || (x.Filter == null) || (y.Filter == null))
            {
                compareResult = this._defaultHexFilterComparer.Compare(x, y);
            }
            else
            {
                // Membership in the special list decides the order first. Non-special filters sort
                // before special ones, and when both filters are on the same side, the default
                // comparer decides.
                if ((this._specialCharactersFilter.Contains(x) && this._specialCharactersFilter.Contains(y)) || (!this._specialCharactersFilter.Contains(x) && !this._specialCharactersFilter.Contains(y)))
                {
                    compareResult = this._defaultHexFilterComparer.Compare(x, y);
                }
                else if (!this._specialCharactersFilter.Contains(x) && this._specialCharactersFilter.Contains(y))
                {
                    compareResult = -1;
                }
                else if (this._specialCharactersFilter.Contains(x) && !this._specialCharactersFilter.Contains(y))
                {
                    compareResult = 1;
                }
            }

            return compareResult;
        }
    }
}
