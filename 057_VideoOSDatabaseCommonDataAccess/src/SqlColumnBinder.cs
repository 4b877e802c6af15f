/*
 * Reads one named column from the rows of a DatabaseDataReader as typed values. The column's
 * position is looked up by name on the first read and kept in the instance, so every later call
 * reuses that position, whatever the type or reader. Each type has a short overload that passes
 * allowNulls as false, and a long one that returns the caller's default only when allowNulls is
 * true and the field is a database null. In every other case the reader's typed getter is called
 * directly.
 */
using System;
using VideoOS.Utilities.Database;

namespace VideoOS.Database.Common.DataAccess
{
    /// <summary>
    /// Reads typed column values from a DatabaseDataReader
    /// </summary>
    public class SqlColumnBinder
    {
        /// <summary>
        /// Column position in the reader, where -1 means not yet resolved. Once set it is never
        /// reset, so one binder should only serve readers whose queries put this column at the same
        /// position.
        /// </summary>
        private int _column;
        private string _columnName;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="columnName"></param>
        public SqlColumnBinder(string columnName)
        {
            // Starts unresolved so that the first read triggers the name lookup.
            _column = -1;
            _columnName = columnName;
        }

        /// <summary>
        /// The ordinal is resolved lazily because the reader only exists at read time. After the
        /// first successful GetOrdinal call, no further lookups are made.
        /// </summary>
        private void InitColumn(DatabaseDataReader reader)
        {
            if (_column == -1)
            {
                _column = reader.GetOrdinal(_columnName);
            }
        }

        #region Methods to binding data in DatabaseDataReader to DateTime type 
        public DateTime GetDateTime(DatabaseDataReader reader)
        {
            // With allowNulls false the default is never returned, and the value goes straight to
            // the reader's getter.
            return GetDateTime(reader, false, DateTime.MinValue);
        }

        public DateTime GetDateTime(DatabaseDataReader reader, bool allowNulls, DateTime defaultValue)
        {
            InitColumn(reader);

            // The null check runs only when allowNulls is true, so the short overloads never call
            // IsDBNull.
            if (allowNulls && reader.IsDBNull(_column))
            {
                return defaultValue;
            }

            // Keeps the stored ticks and only labels the result as UTC, without any time zone
            // conversion. A stored 14:30 comes back as 14:30 with Kind Utc.
            return new DateTime(reader.GetDateTime(_column).Ticks, DateTimeKind.Utc);
        }
        #endregion

        #region Methods to bind data in DatabaseDataReader to Bool type

        public bool GetBoolean(DatabaseDataReader reader)
        {
            return GetBoolean(reader, false, false);
        }

        public bool GetBoolean(DatabaseDataReader reader, bool allowNulls, bool defaultValue)
        {
            InitColumn(reader);

            if (allowNulls && reader.IsDBNull(_column))
            {
                return defaultValue;
            }

            return reader.GetBoolean(_column);
        }

        #endregion

        #region Methods to bind data in DatabaseDataReader to Int16 type

        public Int16 GetInt16(DatabaseDataReader reader)
        {
            return GetInt16(reader, false, 0);
        }

        public Int16 GetInt16(DatabaseDataReader reader, bool allowNulls, Int16 defaultValue)
        {
            InitColumn(reader);

            if (allowNulls && reader.IsDBNull(_column))
            {
                return defaultValue;
            }

            return reader.GetInt16(_column);
        }

        #endregion

        #region Methods to bind data in DatabaseDataReader to Int32 type

        public Int32 GetInt32(DatabaseDataReader reader)
        {
            return GetInt32(reader, false, 0);
        }

        public Int32 GetInt32(DatabaseDataReader reader, bool allowNulls, Int32 defaultValue)
        {
            InitColumn(reader);

            if (allowNulls && reader.IsDBNull(_column))
            {
                return defaultValue;
            }

            return reader.GetInt32(_column);
        }

        #endregion

        #region Methods to bind data in DatabaseDataReader to Int64 type

        public Int64 GetInt64(DatabaseDataReader reader)
        {
            return GetInt64(reader, false, 0);
        }

        public Int64 GetInt64(DatabaseDataReader reader, bool allowNulls, Int64 defaultValue)
        {
            InitColumn(reader);

            if (allowNulls && reader.IsDBNull(_column))
            {
                return defaultValue;
            }

            return reader.GetInt64(_column);
        }

        #endregion

        #region Methods to bind data in DatabaseDataReader to floating number type

        /// <summary>
        /// Internal, unlike the other getters, so only code in this assembly can read
        /// single-precision values.
        /// </summary>
        internal float GetFloat(DatabaseDataReader reader)
        {
            return GetFloat(reader, false, 0);
        }

        internal float GetFloat(DatabaseDataReader reader, bool allowNulls, float defaultValue)
        {
            InitColumn(reader);

            if (allowNulls && reader.IsDBNull(_column))
            {
                return defaultValue;
            }

            return reader.GetFloat(_column);
        }

        public double GetDouble(DatabaseDataReader reader)
        {
            return GetDouble(reader, false, 0.0);
        }

        public double GetDouble(DatabaseDataReader reader, bool allowNulls, double defaultValue)
        {
            InitColumn(reader);

            if (allowNulls && reader.IsDBNull(_column))
            {
                return defaultValue;
            }

            return reader.GetDouble(_column);
        }
        #endregion

        #region Methods to bind data in DatabaseDataReader to string type

        public string GetString(DatabaseDataReader reader)
        {
            // Because allowNulls is false, this overload never substitutes null for a database
            // null.
            return GetString(reader, false, null);
        }

        /// <summary>
        /// A database null gives null here, because the default passed on is null.
        /// </summary>
        public string GetString(DatabaseDataReader reader, bool allowNulls)
        {
            return GetString(reader, allowNulls, null);
        }

        public string GetString(DatabaseDataReader reader, bool allowNulls, string defaultValue)
        {
            InitColumn(reader);

            if (allowNulls && reader.IsDBNull(_column))
            {
                return defaultValue;
            }

            return reader.GetString(_column);
        }

        #endregion

        #region Methods to bind data in DatabaseDataReader to Guid type

        /// <summary>
        /// For columns that hold a GUID as text. The Guid constructor parses the string and throws
        /// FormatException when the text is not in a valid GUID format.
        /// </summary>
        public Guid GetStringAsGuid(DatabaseDataReader reader)
        {
            return GetStringAsGuid(reader, false, Guid.Empty);
        }

        public Guid GetStringAsGuid(DatabaseDataReader reader, bool allowNulls, Guid defaultValue)
        {
            InitColumn(reader);

            if (allowNulls && reader.IsDBNull(_column))
            {
                return defaultValue;
            }

            return new Guid(reader.GetString(_column));
        }

        /// <summary>
        /// For columns the reader returns as a native GUID, so no text parsing is involved.
        /// </summary>
        public Guid GetGuid2(DatabaseDataReader reader)
        {
            return GetGuid2(reader, false, Guid.Empty);
        }

        public Guid GetGuid2(DatabaseDataReader reader, bool allowNulls, Guid defaultValue)
        {
            InitColumn(reader);

            if (allowNulls && reader.IsDBNull(_column))
            {
                return defaultValue;
            }
            return reader.GetGuid(_column);
        }

        #endregion

        #region Methods to bind data in DatabaseDataReader to Byte type

        public byte GetByte(DatabaseDataReader reader)
        {
            return GetByte(reader, false, 0);
        }

        public byte GetByte(DatabaseDataReader reader, bool allowNulls, byte defaultValue)
        {
            InitColumn(reader);

            if (allowNulls && reader.IsDBNull(_column))
            {
                return defaultValue;
            }

            return reader.GetByte(_column);
        }

        #endregion
    }
}
