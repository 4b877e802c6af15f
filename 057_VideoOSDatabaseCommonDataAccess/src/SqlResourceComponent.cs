/*
 * Adds parameter-binding helpers for components that run queries through the base class. The
 * scalar helpers fix a SQL type, a maximum length and a null policy for each kind of value and
 * pass them to the base BindString or BindInt, so callers only supply a name and a value. The
 * table helpers turn a collection of ids or strings into single-column SqlDataRecord rows and pass
 * them to the base BindTable under a named server table type. Those rows use static metadata that
 * all instances share.
 */
using System;
using System.Data;
using VideoOS.Utilities.Database;
using System.Globalization;
using Microsoft.SqlServer.Server;
using System.Collections.Generic;
using System.Linq;

namespace VideoOS.Database.Common.DataAccess
{
    /// <summary>
    /// This is the base class for extended SQL components that define query interaction
    /// with the data store.  The SQL resource class provides abstraction of the data from
    /// the query implementation.  Data is bound to parameters and IO is managed within
    /// the base class.
    /// </summary>
    public abstract class SqlResourceComponent : SqlResourceComponentBase
    {
        // Sql metaData
        private static readonly SqlMetaData[] _metadataIdTable = new[] { new SqlMetaData("Id", SqlDbType.Char, 36), };
        /// <summary>
        /// Each array describes a one-column row named Id and is paired with one table type name
        /// below. The SqlDataRecord setter used for that row has to match the column's declared
        /// type.
        /// </summary>
        private static readonly SqlMetaData[] _metadataIdNvarcharTable = new[] { new SqlMetaData("Id", SqlDbType.NVarChar, SqlMetaData.Max), };
        private static readonly SqlMetaData[] _metadataIdGuidTable = new[] { new SqlMetaData("Id", SqlDbType.UniqueIdentifier), };
        private static readonly SqlMetaData[] _metadataIdIntTable = new[] { new SqlMetaData("Id", SqlDbType.Int), };

        /// <summary>
        /// Constructor 1
        /// </summary>
        /// <param name="sqlConnectionManager"></param>
        /// <param name="deadlockPause"></param>
        /// <param name="deadlockRetries"></param>
        protected SqlResourceComponent(ISqlConnectionManager sqlConnectionManager, int deadlockPause, int deadlockRetries)
        : base(sqlConnectionManager, deadlockPause, deadlockRetries)
        {
        }

        /// <summary>
        /// Constructor 2
        /// </summary>
        /// <param name="component"></param>
        /// <param name="deadlockPause"></param>
        /// <param name="deadlockRetries"></param>
        protected SqlResourceComponent(SqlResourceComponent component, int deadlockPause, int deadlockRetries)
        : base(component, deadlockPause, deadlockRetries)
        {
        }

        #region Methods to binding data to database parameters

        /// <summary>
        /// GUIDs are bound here as fixed Char(36) text. The default Guid string is 32 hex digits
        /// plus 4 hyphens, which is exactly 36 characters.
        /// </summary>
        protected void BindGuidType(string parameterName, string parameterValue)
        {
            BindString(parameterName, parameterValue, 36, false, SqlDbType.Char);
        }

        protected void BindGuidType(string parameterName, Guid parameterValue)
        {
            BindString(parameterName, parameterValue.ToString(), 36, false, SqlDbType.Char);
        }

        protected void BindGuidType(string parameterName, Guid? parameterValue, bool allowNullOrEmpty)
        {
            // A null Guid? becomes a null string, and allowNullOrEmpty is passed on to BindString
            // to decide how that null is treated.
            BindString(parameterName, parameterValue != null ? parameterValue.ToString() : null, 36, allowNullOrEmpty, SqlDbType.Char);
        }

        protected void BindLogIDType(string parameterName, Int32 paramenterValue)
        {
            BindInt(parameterName, paramenterValue);
        }

        protected void BindUserIdType(string parameterName, string parameterValue)
        {
            BindString(parameterName, parameterValue, 256, false, SqlDbType.NVarChar);
        }

        /// <summary>
        /// Uses the same 256-length NVarChar binding as user ids. This two-argument form passes
        /// allowNull as false.
        /// </summary>
        protected void BindPasswordType(string parameterName, string parameterValue)
        {
            BindString(parameterName, parameterValue, 256, false, SqlDbType.NVarChar);
        }

        protected void BindPasswordType(string parameterName, string parameterValue, bool allowNull)
        {
            BindString(parameterName, parameterValue, 256, allowNull, SqlDbType.NVarChar);
        }

        /// <summary>
        /// Name lengths are 128 for short names, 512 for names and 1024 for long names, all bound
        /// as NVarChar. These two-argument overloads pass allowNull as false.
        /// </summary>
        protected void BindNameType(string parameterName, string parameterValue)
        {
            BindString(parameterName, parameterValue, 512, false, SqlDbType.NVarChar);
        }

        protected void BindNameType(string parameterName, string parameterValue, bool allowNull)
        {
            BindString(parameterName, parameterValue, 512, allowNull, SqlDbType.NVarChar);
        }

        protected void BindShortNameType(string parameterName, string parameterValue)
        {
            BindString(parameterName, parameterValue, 128, false, SqlDbType.NVarChar);
        }

        protected void BindLongNameType(string parameterName, string parameterValue)
        {
            BindString(parameterName, parameterValue, 1024, false, SqlDbType.NVarChar);
        }

        protected void BindEnumType(string parameterName, Type enumType, Enum parameterValue)
        {
            // Binds the enum member's name as VarChar(128), not its numeric value, so renaming a
            // member changes the bound text. Enum.GetName returns null for a value that has no
            // defined member.
            BindString(parameterName, Enum.GetName(enumType, parameterValue), 128, false, SqlDbType.VarChar);
        }

        protected void BindDescription(string parameterName, string parameterValue)
        {
            BindString(parameterName, parameterValue, 1073741823, false, SqlDbType.NVarChar);
        }

        /// <summary>
        /// Unlike the two-argument overload, this one binds as NText rather than NVarChar, with the
        /// same length.
        /// </summary>
        protected void BindDescription(string parameterName, string parameterValue, bool allowNull)
        {
            BindString(parameterName, parameterValue, 1073741823, allowNull, SqlDbType.NText);
        }

        protected void BindUriType(string parameterName, string parameterValue)
        {
            // Passes allowNull as true with no choice for the caller, unlike every other helper
            // here.
            BindString(parameterName, parameterValue, 1073741823, true, SqlDbType.NVarChar);
        }

        protected void BindSIDType(string parameterName, string parameterValue)
        {
            BindString(parameterName, parameterValue, 256, false, SqlDbType.VarChar);
        }

        /// <summary>
        /// Gives time text such as 13:05:09:007, with 24-hour hours and the milliseconds set off by
        /// a colon rather than a dot. The invariant culture keeps the digits and separators the
        /// same whatever the current culture is.
        /// </summary>
        protected string FormatDateTime(DateTime dateTime)
        {
            return dateTime.ToString("yyyy-MM-dd HH:mm:ss:fff", CultureInfo.InvariantCulture);
        }

        #endregion

        #region Methods to binding data to database table type

        /// <summary>
        /// A null collection is treated as empty, so the bound table has zero rows instead of
        /// failing inside Select. ToList builds all the rows at once, here.
        /// </summary>
        protected DatabaseParameter BindIdTable(string parameterName, IEnumerable<string> idArray)
        {
            idArray = idArray ?? Enumerable.Empty<string>();

            return BindTable(
                parameterName,
                "tvp_StringTableGuidType",
                idArray.Select(ids => BindTableRow(ids, _metadataIdTable)).ToList(),
                true);
        }

        /// <summary>
        /// GUIDs are bound here as native uniqueidentifier rows, unlike BindGuidType, which sends
        /// them as Char(36) text.
        /// </summary>
        protected DatabaseParameter BindIdTable(string parameterName, IEnumerable<Guid> idArray)
        {
            idArray = idArray ?? Enumerable.Empty<Guid>();

            return BindTable(
                    parameterName,
                    "tvp_IdTableUniqueIdentifier",
                    idArray.Select(ids => BindTableRow(ids, _metadataIdGuidTable)).ToList(),
                    true);
        }

        protected DatabaseParameter BindIdTable(string parameterName, IEnumerable<int> idArray)
        {
            idArray = idArray ?? Enumerable.Empty<int>();

            // There is no ToList here, so the row sequence is deferred. New SqlDataRecord rows are
            // created each time the sequence is enumerated.
            return BindTable(
                 parameterName,
                 "tvp_IdTableInt",
                 idArray.Select(id => BindTableRow(id, _metadataIdIntTable)),
                 true);
        }

        /// <summary>
        /// Works like the string id table, but the rows are unbounded NVarChar, so values are not
        /// limited to 36 characters.
        /// </summary>
        protected DatabaseParameter BindResultTable(string parameterName, IEnumerable<string> idArray)
        {
            idArray = idArray ?? Enumerable.Empty<string>();

            return BindTable(
                parameterName,
                "tvp_StringTableNvarchar",
                idArray.Select(ids => BindTableRow(ids, _metadataIdNvarcharTable)).ToList(),
                true);
        }

        /// <summary>
        /// Each value gets its own new record with column 0 set, because the metadata describes
        /// exactly one column.
        /// </summary>
        private static SqlDataRecord BindTableRow(string value, SqlMetaData[] type)
        {
            SqlDataRecord sqlDataRecord = new SqlDataRecord(type);
            sqlDataRecord.SetString(0, value);
            return sqlDataRecord;
        }

        private static SqlDataRecord BindTableRow(Guid value, SqlMetaData[] type)
        {
            SqlDataRecord sqlDataRecord = new SqlDataRecord(type);
            sqlDataRecord.SetGuid(0, value);
            return sqlDataRecord;
        }

        private static SqlDataRecord BindTableRow(int value, SqlMetaData[] type)
        {
            SqlDataRecord sqlDataRecord = new SqlDataRecord(type);
            sqlDataRecord.SetInt32(0, value);
            return sqlDataRecord;
        }
        #endregion
    }
}
