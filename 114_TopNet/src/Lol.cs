using GalriZa;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace TopNet
{
    ///<summary>
    ///  Represents the Lol to the rest of the system.
    ///</summary>
    public class Lol : IEnumerable<LuaTable>
    {
        /// <summary>
        /// HeaderToIndex returns the 1-based Lua column, so a missing header yields 0, never -1;
        /// this check therefore always passes and a lookup of an unknown header reads column 0.
        /// </summary>
        private const int IndexNotFound = -1;
        private readonly bool _disposeRequired;

        #region Properties

        ///<summary>
        ///  Access to the underlying Lua data structure
        ///</summary>
        private LuaTable Data { get; set; }

        public List<string> Headers { get; private set; }

        #endregion

        #region Ctor

        public Lol(LuaTable data)
        {
            Data = data;
            _disposeRequired = false;
            Headers = new List<string>();
            // Row 1 of the table holds the column names; data rows start at index 2.
            var listHeaders = Data[1] as LuaTable;
            if (listHeaders != null)
            {
                foreach (string header in listHeaders)
                {
                    Headers.Add(header);
                }
            }
        }

        public Lol()
        {
            Data = new LuaTable();
            _disposeRequired = true;
            Headers = new List<string>();
        }
        #endregion

        #region Destructor
        /// <summary>
        /// Only the table created by the parameterless constructor is disposed here; a table passed
        /// in stays owned by the caller.
        /// </summary>
        ~Lol()
        {
            if (_disposeRequired)
            {
                Data.Dispose();
            }
        }
        #endregion

        #region Methods
        ///<summary>
        ///  Numero di record della Lol, escluso la riga degli header
        ///  In lua i tables partono da indice 1
        ///</summary>
        public int Count
        {
            get
            {
                // GetN counts the header row too, so a table with a header and 5 records reports 4
                // less than... 6 minus 1 = 5 records.
                return Data.GetN() - 1;
            }
        }
        //get column index from header name
        //we ignore case in the search
        private int HeaderToIndex(string header)
        {
            int index = -1;
            for (int i = 0; i < Headers.Count; i++)
            {
                string h = Headers[i];
                if (header.Equals(h, System.StringComparison.OrdinalIgnoreCase))
                {
                    index = i;
                    break;
                }
            }
            // Shifts the 0-based list position to a 1-based Lua index: the third header (i = 2)
            // maps to column 3, and not found (-1) maps to 0.
            return index + 1;
        }

        ///<summary>
        ///  Gets the value of a record.
        ///</summary>
        public object GetValue(int rowidx, int colidx)
        {
            // rowidx is 0-based over records including the header offset only by one: rowidx 1
            // reads Lua index 2, the first data row.
            var rec = Data[rowidx + 1] as LuaTable;
            if (rec == null)
            {
                return null;
            }
            return rec[colidx];
        }

        public object GetValue(int rowidx, string header)
        {
            int colidx = HeaderToIndex(header);
            if (colidx != IndexNotFound)
            {
                return GetValue(rowidx, colidx);
            }
            return null;
        }

        public object GetValue(LuaTable row, string header)
        {
            int colidx = HeaderToIndex(header);
            if (colidx != IndexNotFound)
            {
                return row[colidx];
            }
            return null;
        }

        public IEnumerator<LuaTable> GetEnumerator()
        {
            int n = Count + 1; // In Lua i tables partono da 1, e la prima riga è quella degli header che non mi interessa
            // Starts at 2 to skip the header row; stops early at the first entry that is not a
            // table, so later rows after a gap are never returned.
            for (int i = 2; i <= n; i++)
            {
                var row = Data[i] as LuaTable;
                if (row == null)
                {
                    break;
                }
                yield return row;
            }
            yield break;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion
    }
}
